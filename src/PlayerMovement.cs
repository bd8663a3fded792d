using UnityEngine;


public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private float runSpeed = 40f; //running speed
    public float climbSpeed = 20f; //climbing speed
    public ParticleSystem dust; //for the dust effect after the jumping

    private Rigidbody2D rb;
    private CharacterController2D controller; //main controller
    private Animator animator; //animations controller

    float horizontalMove = 0f; //to track horizontal movement
    public bool jump = false; //checks if player is jumping
    public bool longerJump = false; //for high jumping
    public bool crouch = false; //checks if they are crouching
    public float distance; //raycasting distance for the ladder climb
    float verticalMove = 0f; //to track vertical movement
    public LayerMask whatIsLadder; //the layer the ladders are on
    private bool isClimbing = false; //if the player is able to climb

    // Start is called before the first frame update
    void Start()
    {
        controller = GetComponent<CharacterController2D>();
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();

        jump = false;
        longerJump = false;
        crouch = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Input is read only while alive; FixedUpdate checks the same flag before moving.
        if (!(GetComponent<PlayerCombat>().isDead))
        {
            // The raw axis is -1, 0 or 1, so speed is ±40 by default; at a 0.02 s physics step
            // that is 0.8 per step.
            horizontalMove = Input.GetAxisRaw("Horizontal") * runSpeed; //multiply get key to get speed value
            animator.SetFloat("Speed", Mathf.Abs(horizontalMove)); //gets the abs value of it tryign to convert into +/- values to animation system
                                                                   //basically, whether its changing +/-, as to not conflict with the 'runspeed'
            RaycastHit2D hitInfo = Physics2D.Raycast(transform.position, Vector2.up, distance, whatIsLadder); //raycast to see if the player is touching the ladder
            if (hitInfo.collider != null) //if they are touching the ladder
            {
                if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow)) //to climb the ladder
                {
                    isClimbing = true;
                }
            }
            else if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                isClimbing = false; //if they move off the ladder while climbing, stops the climbing
            }

            if (isClimbing == true && hitInfo.collider != null) //if they are climbing and on the ladder
            {
                verticalMove = Input.GetAxisRaw("Vertical"); //moves vertically
                // Horizontal speed is zeroed while climbing.
                rb.velocity = new Vector2(0, verticalMove * climbSpeed); //changes velocity of the movement to move '=' amounts vertically instead of horizontally
                rb.gravityScale = 0; //negate gravity
            }
            else //if not climbing, scale back for gravity
            {
                // Written every frame, so any other gravityScale on this body lasts only until the
                // next Update.
                rb.gravityScale = 5f;
            }



            if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Jump")) //jump event
            {
                if (crouch == false) //can't jump while crouching
                {
                    jump = true; //they are jumping
                    animator.SetBool("isJumping", true); //animation
                    if (!FindObjectOfType<AudioManager>().IsThisSoundPlaying(5)) //jump sound tracking
                        FindObjectOfType<AudioManager>().Play("PlayerJump"); //jump sound
                }

            }
            if (Input.GetButton("Jump") && crouch == false) //if holding jump for higher jumps, have to be not crouching
            {
                // Cleared again on Space release or in OnLanding.
                longerJump = true; //for the jump value in the characterController file
            }
            if (Input.GetKeyUp(KeyCode.Space)) //when they let go of jump button
            {
                longerJump = false; //for the jump value in the characterController2D file
            }
            // No crouching mid-jump; jump stays true until OnLanding clears it.
            if (Input.GetButtonDown("Crouch") && jump == false) //checking crouch key
            {

                crouch = true;
            }
            else if (Input.GetButtonUp("Crouch"))//not crouching
            {
                crouch = false;
            }
        }
        // The run sound follows the animator state and is checked even when dead.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("PlayerRun") && !FindObjectOfType<AudioManager>().IsThisSoundPlaying(4)) //if player is running but no running sound playing
        {
            FindObjectOfType<AudioManager>().Play("PlayerRun"); //play the running sound
        }
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("PlayerRun")) //if they stop, stop the run sound that was playing
        {
            FindObjectOfType<AudioManager>().Stop("PlayerRun");
        }
    }

    /// <summary>
    /// Clears all jump state so crouching and a new jump are allowed again.
    /// </summary>
    public void OnLanding() //just resets jumps
    {
        longerJump = false;
        jump = false;
        animator.SetBool("isJumping", false);
    }

    public void OnCrouching(bool isCrouching) //animation for crouch
    {
        animator.SetBool("isCrouching", isCrouching);
    }

    private void FixedUpdate()
    {
        //move player
        if (!(GetComponent<PlayerCombat>().isDead)) //if they aren't dead
        {
            // jump is passed every physics step until OnLanding clears it.
            controller.Move(horizontalMove * Time.fixedDeltaTime, crouch, jump, longerJump); //moves player with given times
        }

    }

    public void CreateDust() //creation of dust
    {
        dust.Play();
    }
}
