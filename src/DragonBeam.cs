using UnityEngine;

public class DragonBeam : MonoBehaviour {
 
    // Use this for initialization
    void Start () {
		
	}
	
	/**
	 * Destroys the beam 3 seconds later when the
	 * time exceeds 3
	 */
	void Update () {

        //Destroys the beam after 3 seconds
        if (this.gameObject.GetComponentInParent<DragonBeamer>().timer >= 3.0f)
        {
            // The beam relies on a DragonBeamer parent; removing it makes GetComponentInParent
            // return null and throw.
            Destroy(gameObject);
        }
	}
}
