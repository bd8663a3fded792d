using UnityEngine;

public class Lever : MonoBehaviour
{
    public Sprite leverOn; //has the 'on' sprite for the lever
    public GameObject effector; //has the corresponding platform effector for the lever, used to open blue doors in level two
    private bool leverFlipped = false; //checks if the lever needs flipping

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only a capsule collider tagged AttackPoint counts, and only once per lever.
        if (collision is CapsuleCollider2D && collision.CompareTag("AttackPoint") && !leverFlipped) //if the player's attack hits the lever and the lever isn't on
        {
            leverFlipped = true; //it has been flipped so no more flipping
            FindObjectOfType<AudioManager>().Play("PlayerSwordHit"); //plays a sok
            CameraShaker.Instance.ShakeCamera(3f, 0.2f); //camera shake effect
            Freezer.Instance.Freeze();//stops time
            SwitchOn(); //stuff that happens when they are flipped
        }
    }

    //should just be changing the sprite/destroying the platform effector, to turn on its corresponding doors
    private void SwitchOn()
    {
        FindObjectOfType<AudioManager>().Play("LeverActivated"); //gravel sound
        gameObject.GetComponent<SpriteRenderer>().sprite = leverOn; //changes sprite
        // Nothing here brings the effector back, so a flipped lever stays on.
        Destroy(effector); //destroys effector
    }
}
