using UnityEngine;

public class CatController : MonoBehaviour {


    /// <summary>
    /// Filled in every frame by the raycast along aimer; only the first collider on that ray is
    /// examined.
    /// </summary>
    private RaycastHit2D hit;          
    public Vector2 aimer;               //Direction the raycast goes
    public Vector2 jumpForce;           //Force added to the cat when it is launched
    public float triggerDist;           //The trigger distance for the cat
    public Sprite catJump;              //Cat falling sprite
    public AudioClip meow;              //Audio clip of cat meowing
    private bool jumped = false;        //Whether or not the cat jumped yet


    // Use this for initialization
    void Start () {

	}

    // Update is called once per frame
    void Update () {

        //Sends out the raycast and saves data to hit
        hit = Physics2D.Raycast(transform.position, aimer);

        //Checks if the player is in the raycast
        if (hit.collider != null && hit.collider.gameObject.tag == "Player")
        {
            //Checks if the cat has jumped or is already launched
            if (jumped == false && !IsInvoking("Jumped"))
            {
                //Checks the distance the raycast hit the player's collider at
                if (hit.distance <= triggerDist )
                {
                    //Start the cat's behavior patterns shortly after getting close
                    tag = "BumperHazard";       //Makes the cat a bumperhazard to the player
                    // The Rigidbody2D stays unsimulated until this point, so the cat sits still on
                    // its perch until it is triggered.
                    GetComponent<Rigidbody2D>().simulated = true;          //Makes the cat fall
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, 43.758f));  //This is the rotation the cat is facing
                    GetComponent<SpriteRenderer>().sprite = catJump;       //Changes the cat's sprite to falling sprite
                    GetComponent<AudioSource>().Play();     //The cat meows
                    GetComponent<Rigidbody2D>().AddForce(jumpForce);       //Launching force of the cat
                    // Delaying jumped by half a second keeps the collision the cat is already
                    // touching at launch from disabling its collider straight away.
                    Invoke("Jumped", 0.5f);         //Make the cat's jump use its current collider
                }
            }
        }

	}

    /*
     * If the cat has jumped and meets the ground, then its collider gets disabled.
     */
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Before jumped is set, contacts are ignored, so the perch or the player touched during
        // launch leaves the collider on.
        if(jumped == true)
        {
            //Disable the cat's collider when it hits the ground
            if(GetComponent<PolygonCollider2D>() != null)
            {
                // A PolygonCollider2D is checked first; without one the cat must carry a
                // BoxCollider2D or this line throws.
                GetComponent<PolygonCollider2D>().enabled = false;
            } else
            {
                GetComponent<BoxCollider2D>().enabled = false;
            }

        }
    }

    /**
     * Sets jumped to true indicating that the cat is mid-air
     */
    void Jumped()
    {
        // Once set, the raycast branch is skipped on later frames, so the cat only launches one
        // time.
        jumped = true;
    }

}
