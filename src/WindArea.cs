using UnityEngine;

public class WindArea : MonoBehaviour
{
    public Rigidbody2D playerRb; //the gravity on the player
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !collision.isTrigger && playerRb != null) 
        {
            // Gravity is 4 inside the area and 17 after leaving; the earlier value is not
            // restored.
            playerRb.gravityScale = 4f; //makes the gravity lower if they enter the area
        }
        

    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !collision.isTrigger && playerRb != null)
        {
            playerRb.gravityScale = 17f; //makes it higher in the opposite direction once if they leave
        }


    }

}
