using UnityEngine;

public class RoomCamera : MonoBehaviour
{
    GameObject room;
    public PlayerMovement player; //controller reference for movement file because i dont have access for that stuff
    void Start()
    {
        room = this.gameObject;    
    }

    void SetRoomChildrenActive(bool active)
    {
        // Only direct children are toggled; grandchildren follow their parent.
        foreach(Transform child in room.transform) //goes through all the children of the room
        {
            child.gameObject.SetActive(active); //sets actives
        }
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        // Trigger colliders on the player are ignored, so only its body enters or leaves rooms.
        if (other.CompareTag("Player") && !other.isTrigger) //when the player enters the room trigger area
        {
            SetRoomChildrenActive(true); //lets all the parallax effects etc be active
        }
    }
    public void OnTriggerExit2D(Collider2D other)
    {
        // An exit while crouching or jumping is ignored and the room stays active; player must be
        // set in the inspector.
        if (other.CompareTag("Player") && !other.isTrigger && !player.crouch && !player.jump && !player.longerJump) //and exits the area, but isnt doing anything that messes with the trigger exit
        {                                                                                                           //because i lose access to super jump because the trigger was for crouching which prevents jumping
            SetRoomChildrenActive(false); //deactives the children
        }
    }
}
