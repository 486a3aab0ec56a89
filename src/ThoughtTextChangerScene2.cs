using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the second scene's thought bubble text in the chosen language.
/// </summary>
public class ThoughtTextChangerScene2 : MonoBehaviour {

    //Language chosen by player and prints out the thought bubble in that language
    private string language;

    /**
     * Change the text to the chosen language
     */
    void Start () {

        //Get the chosen language
        language = GameObject.Find("LanguageController").GetComponent<LanguageHandler>().language;

        //Print the thought text in the chosen language
        if (language == "english")
        {
            GetComponent<Text>().text = "I need to check the antenna";
        }
        else if (language == "spanish")
        {
            GetComponent<Text>().text = "Necesito comprobar la antena";
        }
        else if (language == "german")
        {
            // Unknown language values leave the scene's text unchanged.
            GetComponent<Text>().text = "Ich muss auf die Antenne schauen";
        }
        else if (language == "russian")
        {
            GetComponent<Text>().text = "Мне нужно проверить антенна";
        }

    }

    // Update is called once per frame
    void Update () {
		
	}
}
