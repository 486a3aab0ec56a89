using UnityEngine;

/// <summary>
/// Loops a platform around the rectangle minX..maxX by minY..maxY, one axis at a time, at one unit
/// per second.
/// </summary>
public class MoverStraight : MonoBehaviour {

    //Direction the platform starts at
    public bool movingRight;
    public bool movingUp;

    //Check if the platform is parallel to X or Y axis
    public bool noX;
    /// <summary>
    /// Exactly one of noX and noY should be true between corners, or the platform moves diagonally.
    /// </summary>
    public bool noY;

    //The two coordinates the platform moves in a square
    public float minX;
    public float minY;
    public float maxX;
    public float maxY;

    // Use this for initialization
    void Start () {

	}

    /// <summary>
    /// All movement happens in FixedUpdate.
    /// </summary>
    private void Update()
    {
     
    }

    /**
     * Push the platforms accordingly with respect to FixedUpdate
     */
    void FixedUpdate()
    {

        //Moving right
        if (movingRight == true && noX == false)
        {
            transform.Translate(new Vector3(Time.deltaTime, 0));
        }

        //Moving left
        if (movingRight == false && noX == false)
        {
            transform.Translate(new Vector3(-Time.deltaTime, 0));
        }

        //Moving up
        if (movingUp == true && noY == false)
        {
            transform.Translate(new Vector3(0, Time.deltaTime));
        }

        //Movign down
        if (movingUp == false && noY == false)
        {
            transform.Translate(new Vector3(0, -Time.deltaTime));
        }

        //Turn at the minX and moving upwards 
        if (minX - 0.1f < transform.position.x && minX + 0.1f > transform.position.x &&
            maxY - 0.1f < transform.position.y && maxY + 0.1f > transform.position.y)
        {
            // Corners are caught within a 0.1 window, so at one unit per second each fixed step
            // must land inside it; faster steps can skip a corner.
            movingRight = true;
            noX = false;
            noY = true;
        }

        //Turn at the minY and moving rightwards 
        if (minY - 0.1f < transform.position.y && minY + 0.1f > transform.position.y &&
            minX - 0.1f < transform.position.x && minX + 0.1f > transform.position.x)
        {
            // Bottom-left corner: switch to moving up.
            movingUp = true;
            noY = false;
            noX = true;
        }

        //Turn at the maxX and moving downwards
        if (maxX - 0.1f < transform.position.x && maxX + 0.1f > transform.position.x &&
            minY - 0.1f < transform.position.y && minY + 0.1f > transform.position.y)
        {
            // Bottom-right corner: switch to moving left along the bottom edge.
            movingRight = false;
            noX = false;
            noY = true;
        }

        //Turn at the maxY and moving leftwards
        if (maxY - 0.1f < transform.position.y && maxY + 0.1f > transform.position.y &&
            maxX - 0.1f < transform.position.x && maxX + 0.1f > transform.position.x)
        {
            // Top-right corner: switch to moving down.
            movingUp = false;
            noY = false;
            noX = true;
        }

    }


}
