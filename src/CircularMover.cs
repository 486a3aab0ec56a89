using UnityEngine;

/// <summary>
/// Moves the object in a circle of radius around (originX, originY); angle is in radians despite
/// the field name speed.
/// </summary>
public class CircularMover : MonoBehaviour {

    // Speed of rotation 
    public float speed = 60 * Mathf.Deg2Rad;

    // Radius of circle
    public float radius = 2.87f;

    // Determines the direction of rotation
    public bool clockwise;

    //Angle of rotation
    public float angle;

    //Position of the mover
    private Vector3 newPos;

    //Difference between newPos and current pos
    public Vector3 trans;

    //Origin position
    public float originX;
    /// <summary>
    /// The centre comes from these fields and not from the starting position, so the object jumps
    /// onto the circle on its first frame.
    /// </summary>
    public float originY;

    /**
     * This script rotates an object with speed in degrees
     */
    // Use this for initialization
    void Start () {

    }

    /**
    * Updates the circulative motion of the platform
    */
    void Update () {
 
        //Rotate the platform based on clockwise or counterclockwise
        if (clockwise) angle -= speed * Time.deltaTime;
        else if (!clockwise) angle += speed * Time.deltaTime;

        //Calculations to move the platform
        newPos = new Vector3(Mathf.Cos(angle) * radius + originX, Mathf.Sin(angle) * radius + originY, 0);

        //Move the platform
        trans = newPos - transform.position;
        // trans is kept public because PlayerController applies the same step to a rider on the
        // platform.
        transform.Translate(trans);

    }
}
