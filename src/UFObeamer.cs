using UnityEngine;

/// <summary>
/// Spawns a beam every eight seconds; each beam lasts three seconds.
/// </summary>
public class UFObeamer : MonoBehaviour {

    //Timer for the UFO beam
    public float timer;

    //UFO beam object that is spawned periodically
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
            // Unlike DragonBeamer, the beam keeps its local prefab offset under this parent.
            Instantiate(beam, GetComponent<Transform>());
            timer = 0.0f;
        }
    }
}
