using UnityEngine;

/// <summary>
/// Spawns a beam under this object every eight seconds; each beam destroys itself once the shared
/// timer reaches three seconds.
/// </summary>
public class DragonBeamer : MonoBehaviour {

    //Timer for the dragon beam
    public float timer;

    //Dragon beam sprite that charges and shoots from its mouth
    public GameObject beam;
	// Use this for initialization
	void Start () {

        //Initialize timer
        timer = 0.0f;

	}
	
	/**
	 * Count the timer up to 8 seconds then reset the timer and
	 * initialize the beam after 8 seconds
	 */
	void Update () {

        //Increment to 8
        if (timer < 8.0f) timer += Time.deltaTime;

        //If the timer exceeds 8, charge up the beam and set off the beam
        if (timer >= 8.0f)
        {
            // The beam becomes a child with its world position kept, so DragonBeam can read this
            // timer.
            Instantiate(beam, GetComponent<Transform>(), true);
            timer = 0.0f;
        }
    }
}
