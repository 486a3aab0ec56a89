using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cycles the prompt through four languages, showing each for two seconds, for an eight second
/// loop.
/// </summary>
public class ChooseLanguage : MonoBehaviour {

    //Four Choose a Language texts - respective languages
    private string eng = "Choose a Language to Start";
    private string spa = "Elija un idioma para comenzar";
    private string ger = "Wählen Sie eine Sprache zum Starten";
    private string rus = "Bыбepитe язык чтобы нaчaть";

    //Timer delegates which text is displayed 
    private float timer = 0.0f;

    // Use this for initialization
    void Start () {
		
	}

    /**
     * Shifts strings between the four languages to spin the label
     */
    void Update () {

        //Increment timer
        timer += Time.deltaTime;

        //This part rotates the texts
        if (timer >= 0 && timer < 2)
        {
            // The timer starts at zero and is only ever reset to zero, so the >= 0 checks always
            // hold.
            GetComponent<Text>().text = eng;
        }
        else if (timer >= 2 && timer < 4)
        {
            GetComponent<Text>().text = spa;
        }
        else if (timer >= 4 && timer < 6)
        {
            GetComponent<Text>().text = ger;
        }
        else if (timer >= 6 && timer < 8)
        {
            GetComponent<Text>().text = rus;
        }
        else
        {
            // The reset costs one frame, during which the Russian text stays on screen.
            timer = 0;
        }
		
	}
}
