using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles input, animation state, riding moving platforms, hazards and the scene changes for the
/// player.
/// </summary>
public class PlayerController : MonoBehaviour {

    /// <summary>
    /// These values are sent to the Animator as its integer "state" parameter.
    /// </summary>
    private const int STATE_IDLE = 0;
    private const int STATE_WALK = 1;
    private const int STATE_JUMP = 2;
    private const int STATE_CLIMB = 3;
    private int currentAnimation = STATE_IDLE;
    /// <summary>
    /// Facing left unless the scene is one that starts facing right.
    /// </summary>
    private string currentDirection = "left";

    //Movement coordinates of the mover
    private Vector3 newPos;

    //Current scene being played by the player
    public int currentSceneIndex;

    //Knockback force added after impacting the bumper hazards 
    public float hitForceX;
    public float hitForceY;

    //References to the two types of platform movers
    public PlatformMover platformMover;
    public CircularMover circularMover;

    //Player's thought bubble
    public GameObject thought;

    //Timer for the player's thought bubble when starting the scene
    public float thoughtTimer;

    //If the player has been hit by a dragon
    private bool launched;

    //LLocks the controls of the player under certian circumstances
    public bool moveControlsLocked;

    //Boolean that locks player controls until thought timer has expired
    public bool thinking;

    /// <summary>
    /// Set every fixed step but never read here.
    /// </summary>
    private bool isPlayingWalk;

    //Animator variable so that the player can be animated
    private Animator animator;

    private bool followMover;
    private bool followCircle;
    /// <summary>
    /// Set by a platform contact and cleared by a jump, a knockback or leaving every surface.
    /// </summary>
    private bool isGrounded;
    //Number of surfaces the player is touching
    private int surfacesTouched;
    //Jump key pressed in Update, kept for the next fixed step
    private bool jumpPressed;
    private bool hasDoubleJumped;
    private bool doubleJump;

    /// <summary>
    /// Never used.
    /// </summary>
    private int nothing;

    public bool onLadder;
    public bool lowGrav;

    public float walkSpeed;
    public float jumpForce;
    public float decel;
    public float timer;
    /**
     * Initialize current scene, animator,
     * and the instantiation of the beginning
     * thought
     */
    void Start()
    {

        //Set the player to start moving right on the building level
        if (SceneManager.GetActiveScene().name == "GGJ2018_building")
            currentDirection = "right";

        //Set the players to start moving left on the clouds level
        if (SceneManager.GetActiveScene().name == "GGJ2018_clouds")
        {
            // Double jump is only allowed in the clouds scene.
            doubleJump = true;
            currentDirection = "left";
        }
        else doubleJump = false;

        //Set the players to start moving right on the space level
        if (SceneManager.GetActiveScene().name == "GGJ2018_space")
            currentDirection = "right";

        //Get the current scene index
        currentSceneIndex = SceneManager.GetActiveScene().buildIndex;

        //Initialize the animator script to play the animations
        animator = GetComponent<Animator>();

        //Player cannot move and thinking is active when the scene starts
        moveControlsLocked = true;
        thinking = true;
        // Control stays locked for three seconds while the thought bubble is on screen.
        thoughtTimer = 0;
    }

    /**
     * Updates the movement of the player depending on which scene is running
     */
    void FixedUpdate()
    {

        //Show the thought bubble in th eoffset
        if(thoughtTimer == 0)
        {
            // Runs only on the first step, while thoughtTimer is still exactly zero.
            thought.SetActive(true);
        }

        //While the thought timer is less than 3 seconds, continue incrementing the thought timer and locking playe controls
        if (thoughtTimer < 3.0f)
        {
            // Once the timer passes three seconds, the else branch runs on every later step.
            thoughtTimer += Time.deltaTime;    
        }

        //Unlock player controls and delete the thought bubble
        else
        {
            //Stop thinking
            thinking = false;

            //Unlock player controls
            moveControlsLocked = false;

            // Destroying an object that is already destroyed does nothing, so repeating this each
            // step is harmless.
            Destroy(thought);
        }

        //Lock the movement controls of the player after getting hit and while thinking
        if (launched == true || thinking == true)
        {
            // Recomputed every step, so the unlock above only counts when neither launched nor
            // thinking is set.
            moveControlsLocked = true;
        }
        else moveControlsLocked = false;

        //Controls are used to climb ladders
        if (onLadder)
        {
            // On a ladder, knockback lock lasts half a second; off a ladder it is only cleared on
            // landing.
            if(launched == true)
                timer += Time.deltaTime;

            //Unlock controls off the ladder
            if (timer >= 0.5) {

                //Player can control movement
                moveControlsLocked = false;

                //Player can be launched again
                launched = false;

                //Reset the timer
                timer = 0;
            }

            //Used to climb the ladder
            if (Input.GetKey(KeyCode.UpArrow))
            {
                // Climbing moves the transform directly; gravity is still active until the freeze
                // below.
                transform.Translate(Vector3.up * walkSpeed * Time.deltaTime);
            }

            //Used to descend the ladder
            else if (Input.GetKey(KeyCode.DownArrow))
            {
                // Climbing down also moves the transform directly.
                transform.Translate(Vector3.down * walkSpeed * Time.deltaTime);
            }

            //If not climbing a ladder, then disable all movements
            else
            {
                //Deactivate movement on the y axis and rotation
                gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY |
                                                                      RigidbodyConstraints2D.FreezeRotation;
            }
        }

        /**
         * Jump controls checks if the space is being pressed and the player is on the ground
         * or checks if the player is using a double jump in clouds level and the player
         * has a double jumped
         */
        else if (jumpPressed)
            if (moveControlsLocked == false)
            {
                //A normal jump
                if (isGrounded == true && onLadder == false)
                {
                    // Jumps set the vertical velocity outright, so any current fall speed is
                    // cancelled.
                    changeState(STATE_JUMP);
                    GetComponent<Rigidbody2D>().velocity = new Vector2(
                    GetComponent<Rigidbody2D>().velocity.x, jumpForce);
                    // This also blocks a second normal jump until the next platform contact.
                    isGrounded = false;
                } //If the player has not double jumped yet in the clouds level

                //The double jump controls
                else if (doubleJump == true && hasDoubleJumped == false && onLadder == false)
                {
                    // Double jump is allowed only when not grounded and only once per landing.
                    changeState(STATE_JUMP);
                    GetComponent<Rigidbody2D>().velocity = new Vector2(
                        GetComponent<Rigidbody2D>().velocity.x,
                        jumpForce);
                    // Cleared again when isGrounded is next true.
                    hasDoubleJumped = true;
                }
            }
        jumpPressed = false;

        /**
         * Right movement control, changes the state and direction to walk to the right.
         */
        if (Input.GetKey(KeyCode.RightArrow) && moveControlsLocked == false)
        {
            //Change to walk if the player is on the ground
            if (isGrounded) changeState(STATE_WALK);

            //Change to the right direction
            changeDirection("right");

            //Walk forward in the facing direction
            transform.Translate(Vector3.left * walkSpeed * Time.deltaTime);
        }
        /**
         * Left movement control, changes the state and direction to walk to the left.
         */
        else if (Input.GetKey(KeyCode.LeftArrow) && moveControlsLocked == false)
        {
            //Change to walk if the player is on the ground
            if(isGrounded) changeState(STATE_WALK);

            //Change to the left direction
            changeDirection("left");

            //Walk forward in the facing direction
            transform.Translate(Vector3.left * walkSpeed * Time.deltaTime);
        }

        /**
         * Else the player has no space pressed, no arrow keys pressed, and stops animating
         */
        else
        {

            //Change the animation to idle animation
            if(isGrounded) changeState(STATE_IDLE);
        }

        /**
         * Quits the game by pressing escape
         */
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            //End game
            Application.Quit();

        }

        //Reset double jumping and when the player falls from a ledge
        if (isGrounded == true)
        {
            // Landing clears the knockback lock.
            hasDoubleJumped = false;
            // Landing also lets the player be launched again.
            launched = false;
        }

        /**
         * This is used to set the player on the mover by setting its transform to mover's
         * transform so that the player follows the mover's movements when grounded
         */
        if (followMover == true)
        {
            //Right
            if (platformMover.movingRight == true && platformMover.noX == false && currentDirection == "left" ||
                platformMover.movingRight == false && platformMover.noX == false && currentDirection == "right")
                transform.Translate(new Vector3(Time.deltaTime, 0));

            //Left
            if (platformMover.movingRight == false && platformMover.noX == false && currentDirection == "left" ||
                platformMover.movingRight == true && platformMover.noX == false && currentDirection == "right")
                transform.Translate(new Vector3(-Time.deltaTime, 0));

            //Up
            if (platformMover.movingUp == true && platformMover.noY == false)
                transform.Translate(new Vector3(0, Time.deltaTime));

            //Down
            if (platformMover.movingUp == false && platformMover.noY == false)
                transform.Translate(new Vector3(0, -Time.deltaTime));
        }else if (followCircle == true)
        {
            // The player is rotated 180 degrees about y when facing right, which flips the x of a
            // local translate but not its y, so only x is negated to follow the platform.
            if (currentDirection == "left")
                transform.Translate(circularMover.trans);

            if (currentDirection == "right")
                transform.Translate(new Vector3(-circularMover.trans.x, circularMover.trans.y));
        }

        //Checks if the player is playing its walk animation
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("k Walking")) isPlayingWalk = true;
        else isPlayingWalk = false;

    }

    // Update is called once per frame
    void Update () {

        //Remember a jump press until the next fixed step, which may not run in this frame
        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Space))
            jumpPressed = true;

        //Bring the velocity to a stop if the player is grounded
        if (gameObject.GetComponent<Rigidbody2D>().velocity.x != 0)
            if (isGrounded == true || (onLadder == true && timer >= 0.5))
        {

                //When on the surface, set the velocity to zero
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

                //Code for deceleration end in the air, no effect on the ground, motion goes 
                //until stops completely
                return;
            }

            //Decelerate to a stop to the right
            if (gameObject.GetComponent<Rigidbody2D>().velocity.x > 0)
                gameObject.GetComponent<Rigidbody2D>().velocity -= 
                    new Vector2(Time.deltaTime * decel, 0);

            //Decelerate to a stop to the left
            else if (gameObject.GetComponent<Rigidbody2D>().velocity.x < 0)
                gameObject.GetComponent<Rigidbody2D>().velocity += 
                    new Vector2(Time.deltaTime * decel, 0);
        }

    /**
     * Checks if the player has grounded itself on one of the surfaces.
     */
    void OnCollisionEnter2D(Collision2D collision)
    {

        //Player has been grounded on any surface and is ready to stop animating
        if (collision.gameObject.tag == "Platform" || collision.gameObject.tag == "Mover"
            || collision.gameObject.tag == "CircleMover" || collision.gameObject.tag == "Goal")
        {
            // Any qualifying contact counts as ground, including a wall hit from the side.
            isGrounded = true;
            surfacesTouched++;
            changeState(STATE_IDLE);
        }

        /**
         * Touching the static hazard destroys the player
         */
        if (collision.gameObject.tag == "StaticHazard")
        {
            // Touching a static hazard ends the run.
            Destroy(this.gameObject);
        }

        /**
         * This if-then statement is used to check if the platform is immediately below the player.
         * If the platform is the current surface the player is standing on, the player will then be
         * on the platformMover
         */
        if (collision.gameObject.tag == "Mover" && collision.transform.position.y < transform.position.y)
        {
            // The platform must be below the player's pivot to count as being ridden, not touched
            // from the side.
            platformMover = collision.gameObject.GetComponent<PlatformMover>();
            followMover = true;
        }

        /**
        * Follows the circular mover if the player is grounded on the platform
        */
        else if (collision.gameObject.tag == "CircleMover" && collision.transform.position.y < transform.position.y)
        {
            // Same test for circular platforms.
            circularMover = collision.gameObject.GetComponent<CircularMover>();
            followCircle = true;
        }
        else
        {
            // Any other contact, such as a wall or a hazard, stops platform following.
            followMover = false;
            followCircle = false;
        }

        /**
         * Dragons will impact the player, if the dragon hit the player on the right, the player
         * will travel left. Locking player controls for 0.5 seconds
         */
        if (collision.gameObject.tag == "BumperHazard")
        {
            // The launched check keeps a second bumper contact during the same knockback from
            // resetting the velocity.
            if(collision.transform.position.x > transform.position.x && launched == false)
            {
                //Do a launch from left to right
                GetComponent<Rigidbody2D>().velocity = 
                    new Vector2(-hitForceX, hitForceY);
                // Knocked to the left, away from a bumper on the player's right.
                launched = true;
                isGrounded = false;

            }else if(collision.transform.position.x < transform.position.x && launched == false)
            {
                //Do a launch from right to left
                GetComponent<Rigidbody2D>().velocity =
                    new Vector2(hitForceX, hitForceY);
                // Knocked to the right, away from a bumper on the player's left.
                launched = true;
                isGrounded = false;

            }
        }

        //Goal
        if(collision.gameObject.tag == "Goal" )
        {
            //Move the player to the alien scene
            SceneManager.LoadScene(4);               
        }
    }

    /**
     * Checks if the player has left the last surface it touched, so that it is in the air and no
     * longer follows a mover.
     */
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Platform" || collision.gameObject.tag == "Mover"
            || collision.gameObject.tag == "CircleMover" || collision.gameObject.tag == "Goal")
        {
            surfacesTouched--;
            if (surfacesTouched == 0)
            {
                isGrounded = false;
                followMover = false;
                followCircle = false;
            }
        }
    }

    /**
     * Checks if the player's in contact with a ladder or the camera, or the door or the 
     * egg.
     */
    void OnTriggerEnter2D(Collider2D collision)  {
        if (collision.gameObject.tag == "Ladder")
        {
            // Stays true until the ladder trigger is left.
            onLadder = true;
        }

        //Destroy player if the player collides with the camera
        if (collision.gameObject.tag == "MainCamera")
        {

            // The camera only moves upward, so falling out of view ends the run.
            Destroy(this.gameObject);

        }

        //Opens the loading screen after closing the door
        if (collision.gameObject.tag == "Door")
        {

            // Doors depend on the level scenes being in build order.
            SceneManager.LoadScene(currentSceneIndex + 1);

        }

        //Egg objectives based on languages
        if(collision.gameObject.tag == "Egg")
        {
            // Build index 5 is loaded for an egg.
            SceneManager.LoadScene(5);
        }

        //Load the secret juniper level
        if(collision.gameObject.tag == "SecretDoor")
        {
            // Build index 3 is loaded for a secret door.
            SceneManager.LoadScene(3);
        }
    }

    /**
     * Checks if the player has left the ladder by unlocking all axes of attachment and allowing
     * the player to move
     */
    void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving the ladder is what clears the y freeze set while idle on it.
        if (collision.gameObject.tag == "Ladder")
        {
            onLadder = false;
            // Only the rotation freeze is restored, so gravity acts again.
            gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;

        }
    }

    /**
     * Changes the animation depending on the state integer number
     */
    void changeState(int state)
    {
        // Skips the Animator call when the state has not changed.
        if (currentAnimation == state) return;

        //Changes the current animation to match the current state
        switch (state)
        {
            case STATE_WALK:
                animator.SetInteger("state", STATE_WALK);
                break;
            case STATE_JUMP:
                animator.SetInteger("state", STATE_JUMP);
                break;
            case STATE_IDLE:
                animator.SetInteger("state", STATE_IDLE);
                break;
            case STATE_CLIMB:
                animator.SetInteger("state", STATE_CLIMB);
                break;
        }

        //Sets the current animation to the state
        currentAnimation = state;
    }

    /**
     * Changes the direction of the player depending on the string received
     */
    void changeDirection(string direction)
    {

        //Changes the sprite direction depending on the direction the player is facing
        if (currentDirection != direction)
        {
            //RIGHT
            if (direction == "right")
            {

                // Facing is flipped by rotating the transform, which also flips the direction of
                // local translations.
                transform.Rotate(0, 180, 0);
                currentDirection = "right";

            }
            else if (direction == "left")
            {

                // Rotates back to face left.
                transform.Rotate(0, -180, 0);
                currentDirection = "left";

            }   
        }
    }
}
