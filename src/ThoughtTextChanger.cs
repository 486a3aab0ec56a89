using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the first thought bubble text in the chosen language.
/// </summary>
public class ThoughtTextChanger : MonoBehaviour {

   //Language chosen by player and prints out the thought bubble in that language
    private string language;

    /**
     * Change the text to the chosen language
     */
    void Start () {

        //Get the chosen language
        language = GameObject.Find("LanguageController").GetComponent<LanguageHandler>().language;

        //Print the thought text in the chosen language
        if(language == "english")
        {
            // An unknown language leaves the text that was set in the scene.
            GetComponent<Text>().text = "I need to get this message to the broadcast room";
        }
        else if(language == "spanish")
        {
            // The text comes from a LanguageController found by name; Start throws if none exists.
            GetComponent<Text>().text = "Necesito llevar este mensaje a la estación";
        }
        else if(language == "german")
        {
            GetComponent<Text>().text = "Ich muss diese Nachricht in den Sendebereich bringen.";
        }
        else if(language == "russian")
        {
            GetComponent<Text>().text = "Мне нужно получить это сообщение в трансляции комнату";
        }

    }

    // Update is called once per frame
    void Update () {
		
	}
}
