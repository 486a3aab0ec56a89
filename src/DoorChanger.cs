using UnityEngine;

/// <summary>
/// Swaps the door sprite to match the language chosen on the title screen.
/// </summary>
public class DoorChanger : MonoBehaviour
{

    //Door opening sprites depending on language
    public Sprite english, spanish, german, russian;

    /**
     * Get the current language and then change the sprite depending on the language being used
     */
    void Start()
    {
        //Get the current langugage and change the sprite
        if (GameObject.Find("LanguageController").GetComponent<LanguageHandler>().language == "english")
        {
            // Each branch repeats GameObject.Find; when no LanguageController exists, the first
            // lookup throws.
            GetComponent<SpriteRenderer>().sprite = english;
        }
        else if (GameObject.Find("LanguageController").GetComponent<LanguageHandler>().language == "spanish")
        {
            // Unknown language strings leave the default sprite in place.
            GetComponent<SpriteRenderer>().sprite = spanish;
        }
        else if (GameObject.Find("LanguageController").GetComponent<LanguageHandler>().language == "german")
        {
            GetComponent<SpriteRenderer>().sprite = german;
        }
        else if (GameObject.Find("LanguageController").GetComponent<LanguageHandler>().language == "russian")
        {
            GetComponent<SpriteRenderer>().sprite = russian;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
