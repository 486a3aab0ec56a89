using UnityEngine;

/// <summary>
/// Moves the object it sits on upward until it is level with the player, so the camera only ever
/// climbs and never follows the player back down.
/// </summary>
public class CameraScroller : MonoBehaviour {
    /* SceneTitle will scroll along with the player, so only this script will need to be put on the 
     * camera.
     */

    //Player object
    public GameObject player;

    //Interior camera transform
    public Transform cameraTrans;

    // Use this for initialization
    void Start () {

        //Initialize camera transform
        cameraTrans = GetComponent<Transform>();

	}

    // Update camera before anything else - Set camera to player's y position
    void FixedUpdate () {

        //Update camera if the player goes off the screen
        while(player.transform.position.y > cameraTrans.position.y)
        {
            // Each pass adds one frame's deltaTime to the height, so the loop repeats until the
            // gap is closed within a single FixedUpdate.
            transform.Translate(new Vector3(0, Time.deltaTime));
        }

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
