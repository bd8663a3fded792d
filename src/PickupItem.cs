using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickupItem : MonoBehaviour
{

    public enum PickupObject
    {
        GEM, HEARTCONTAINER, SMALLHEALTH, BIGHEALTH, KEY
    }

    public PickupObject currentObject; //denotes the different item types

    private bool hasBeenPickedUp = false; //has the item been picked up
    private Animator animator; //animation controls

    private void Start()
    {
        animator = GetComponent<Animator>(); //sets animations
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Matches by object name, not tag, so only an object named exactly Player collects items.
        if (collision.name == "Player" && !hasBeenPickedUp) //if the player touches the item and it hasnt been picked up before
        {
            // Set before the effects, so triggers during the 0.2 s destroy animation are ignored.
            hasBeenPickedUp = true; //has been picked up and you cant pick it up anymore

            //checks the type of item and direcectly modifys player values, if it is gem, will add to score. Otherwise will up the number of hearts/health
            if (currentObject == PickupObject.GEM)
            {
                FindObjectOfType<GameManager>().AddToScore(1);
                FindObjectOfType<AudioManager>().Play("GemPickup");
            }
            else if(currentObject == PickupObject.HEARTCONTAINER)
            {
                FindObjectOfType<Health>().numOfHearts += 1;
                FindObjectOfType<Health>().health += 2;
                // Unlike the health pickups, a heart container also raises GameManager's starting
                // heart count.
                FindObjectOfType<GameManager>().numOfHeartsOnStart += 1;
                FindObjectOfType<AudioManager>().Play("HeartContPickup");
            }
            else if (currentObject == PickupObject.SMALLHEALTH)
            {
                FindObjectOfType<Health>().health += 1;
                FindObjectOfType<AudioManager>().Play("HealthPickupSmall");
            }
            else if (currentObject == PickupObject.BIGHEALTH)
            {
                FindObjectOfType<Health>().health += 2;
                FindObjectOfType<AudioManager>().Play("HealthPickupBig");
            }
            else if (currentObject == PickupObject.KEY)
            {
                FindObjectOfType<GameManager>().AddToKeys(1);
                FindObjectOfType<AudioManager>().Play("GemPickup");
            }
            StartCoroutine(DestroyItem()); //destroys item
        }
    }

    IEnumerator DestroyItem() //used for smalls little 'destroy' animations
    {
        animator.SetTrigger("Poof"); //smoke animation
        // Realtime wait, so the item still disappears while time is frozen or paused.
        yield return new WaitForSecondsRealtime(0.2f); //some time
        Destroy(this.gameObject); //destroys item
        hasBeenPickedUp = false;
    }
}
