using UnityEngine;

public class CharacterController2D : MonoBehaviour
{
    public float jumpForce = 400f; //force of a jump
    public float longerJumpForce = 20f; //extra force each step while jump is held and the player is rising
    [Range(0, 1)] public float crouchSpeed = .36f; //share of the speed while crouching
    public LayerMask whatIsGround; //what the player can stand on
    public Transform groundCheck; //at the player's feet
    public float groundedRadius = .2f; //radius of the ground check

    private bool grounded; //if the player stands on ground
    private bool wasCrouching = false;
    private Rigidbody2D rb;
    private PlayerMovement movement;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        movement = GetComponent<PlayerMovement>();
    }

    private void FixedUpdate()
    {
        bool wasGrounded = grounded;
        grounded = Physics2D.OverlapCircleAll(groundCheck.position, groundedRadius, whatIsGround).Length > 0; //checks for ground under the feet
        if (grounded && !wasGrounded) //back on the ground after being in the air
        {
            movement.OnLanding();
        }
    }

    public void Move(float move, bool crouch, bool jump, bool longerJump)
    {
        if (crouch != wasCrouching) //crouch animation
        {
            wasCrouching = crouch;
            movement.OnCrouching(crouch);
        }
        if (crouch) //slower while crouching
        {
            move *= crouchSpeed;
        }
        rb.velocity = new Vector2(move * 10f, rb.velocity.y); //moves sideways, keeps falling or rising

        if (move > 0) //faces the way it moves
        {
            transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
        }
        else if (move < 0)
        {
            transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
        }

        if (grounded && jump) //jumps
        {
            grounded = false;
            rb.AddForce(new Vector2(0f, jumpForce));
            movement.CreateDust();
        }
        else if (!grounded && longerJump && rb.velocity.y > 0) //higher jumps while holding jump
        {
            rb.AddForce(new Vector2(0f, longerJumpForce));
        }
    }
}
