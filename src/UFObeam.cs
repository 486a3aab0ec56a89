using UnityEngine;

public class UFObeam : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        //Destroys the beam after 3 seconds
        if (this.gameObject.GetComponentInParent<UFObeamer>().timer >= 3.0f)
        {
            // The beam relies on a UFObeamer parent; without one, GetComponentInParent returns
            // null and throws.
            Destroy(gameObject);
        }
	}
}
