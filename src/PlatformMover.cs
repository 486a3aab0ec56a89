using UnityEngine;

/// <summary>
/// Moves a platform back and forth between min and max on each axis at one unit per second per
/// axis.
/// </summary>
public class PlatformMover : MonoBehaviour {

    //Directions the platform moves
    public bool movingRight;
    public bool movingUp;

    //Booleans that indidcate if the platform moves in x and y coordinates
    public bool noY;
    public bool noX;

    //Min and max x and y coordinates
    public float minX;
    public float maxX;
    public float minY;
    public float maxY;

    /**
     * Check if the platform moves in x or y coordinates.
     * true  - no movement in that axis, 
     * false - movement in that axis 
     */
    void Start () {

        //If the min and max are the same, the platform does not move in that axis
        if (minX == maxX) noX = true;
        else noX = false;

        //If the min and max are the same, the platform does not move in that axis
        if (minY == maxY) noY = true;
        else noY = false;
    }
	
	
	/**
     * Begin the platform's movements in four directions bounded by the minimum
     * and maximum x and y coordinates
     */
	void FixedUpdate () {

        //if the platform is moving rightwards, then translate it rightwards
        if (movingRight == true && noX == false)
        {
            // Translate is in local space, so a rotated platform moves along its own axes.
            transform.Translate(new Vector3(Time.deltaTime, 0));
        }   

        //Move leftwards if not moving rightwards
        if (movingRight == false && noX == false)
        {
            transform.Translate(new Vector3(-Time.deltaTime, 0));
        }

        //Move upwards if true
        if (movingUp == true && noY == false)
        {
            transform.Translate(new Vector3(0, Time.deltaTime));
        }

        //Move downwards if not movign upwards
        if (movingUp == false && noY == false)
        {
            transform.Translate(new Vector3(0, -Time.deltaTime));
        }

        //Turn the platform right once it reaches minX
        if (minX - 0.1f < transform.position.x && minX + 0.1f > transform.position.x)
        {
            // The 0.1 window is checked every step, so the direction stays set while the platform
            // is within 0.1 of a bound.
            movingRight = true;
        }

        //turn the platform upwards once it reahces minY
        if (minY - 0.1f < transform.position.y && minY + 0.1f > transform.position.y)
        {
            movingUp = true;
        }

        //Turn the platform left once it reaches maxX
        if (maxX - 0.1f < transform.position.x && maxX + 0.1f > transform.position.x)
        {
            movingRight = false;
        }

        //Turn teh platform downwards once it reaches maxY
        if (maxY - 0.1f < transform.position.y && maxY + 0.1f > transform.position.y)
        {
            // If both bounds on an axis are set equal, Start has already frozen that axis.
            movingUp = false;
        }


    }
}
