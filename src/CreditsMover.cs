using UnityEngine;

/// <summary>
/// Shows the credits card for the chosen language and scrolls it up until it reaches the camera
/// trigger.
/// </summary>
public class CreditsMover : MonoBehaviour {

    //Value to determine speed of credit
    public float creditSpeed;

    //Language controller
    private GameObject languageController;

    //Title card for all languages
    public Sprite engCred;
    public Sprite spaCred;
    public Sprite gerCred;
    public Sprite rusCred;

    //Checks if title card is colliding with mid space
    public bool colliding;
    /// <summary>
    /// This throws in Start when no LanguageController is present, for example if the scene is
    /// started directly.
    /// </summary>
    private string language;

    // Use this for initialization
    void Start () {

        //Initialize language controller
        languageController = GameObject.Find("LanguageController");

        //Get the language
        language = languageController.GetComponent<LanguageHandler>().language;

        //Change the titlte card based on the language
        if(language == "english")
        {
            // Any language other than these four leaves the sprite set in the scene unchanged.
            GetComponent<SpriteRenderer>().sprite = engCred;
        }

        if (language == "spanish")
        {
            GetComponent<SpriteRenderer>().sprite = spaCred;
        }

        if (language == "german")
        {
            GetComponent<SpriteRenderer>().sprite = gerCred;
        }

        if (language == "russian")
        {
            GetComponent<SpriteRenderer>().sprite = rusCred;
        }
    }

    // Update the title card for them to scroll up.
    void FixedUpdate()
    {


        // Scrolls at creditSpeed units per second; a negative value would move the card down.
        transform.Translate(new Vector3(0, creditSpeed * Time.deltaTime, 0));

    }

    // Update is called once per frame
    void Update()
    {

    }

    /**
     *  Destroy title card when it reaches the camera
     */
    void OnTriggerEnter2D(Collider2D collision)
    {
        //If the title card collides with the interior camera
        if (collision.gameObject.tag == "MainCamera")
        {

            //Destory title card
            Destroy(this.gameObject);
        }
    }
}
