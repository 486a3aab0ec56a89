using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/**
 * This script goes with the object that switches scenes.
 */
public class LanguageHandler : MonoBehaviour {

    //English, Spanish, German, Russian
    public Button english, spanish, german, russian;

    //Language chosen by player
    public string language;

    // Initialize functions to save and act when the player clicks on a button
    void Start () {

        //This object persists from scene to scene
        DontDestroyOnLoad(this.gameObject);

        //Check the first scene only.
        if (SceneManager.GetActiveScene().name == "GGJ2018_title")
        {

            //Create four objects for their respective buttons
            Button englishButton = english.GetComponent<Button>();
            // Listeners are added only in the title scene; in other scenes the button fields may
            // be left unassigned.
            Button spanishButton = spanish.GetComponent<Button>();
            Button germanButton = german.GetComponent<Button>();
            Button russianButton = russian.GetComponent<Button>();

            //Call their respective functions depending on the button
            englishButton.onClick.AddListener(English);
            spanishButton.onClick.AddListener(Spanish);
            germanButton.onClick.AddListener(German);
            russianButton.onClick.AddListener(Russian);
        }

    }

    // Update is called once per frame
    void Update () {

    }

    /**
     * If English button is clicked on, saves English string in
     * langauge string and transitions to next scene
     */
    void English()
    {
        //Transition to next scene after saving the language
        language = "english";
        // The language field is set before loading, and the object survives the load, so later
        // scenes can read it by finding LanguageController.
        SceneManager.LoadScene(1);
    }

    /**
    * If Spanish button is clicked on, saves Spanish string in
    * langauge string and transitions to next scene
    */
    void Spanish()
    {
        //Transition to next scene after saving the language
        language = "spanish";
        // Build index 1 is the first level for every language choice.
        SceneManager.LoadScene(1);
    }

    /**
    * If German button is clicked on, saves German string in
    * langauge string and transitions to next scene
    */
    void German()
    {
        //Transition to next scene after saving the language
        language = "german";
        // Later scripts compare against these exact lowercase strings.
        SceneManager.LoadScene(1);
    }

    /**
    * If Russian button is clicked on, saves Russian string in
    * langauge string and transitions to next scene
    */
    void Russian()
    {
        //Transition to next scene after saving the language
        language = "russian";
        // Any other spelling leaves those scripts at their default text or sprite.
        SceneManager.LoadScene(1);
    }
}
