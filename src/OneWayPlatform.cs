using UnityEngine;

public class OneWayPlatform : MonoBehaviour
{
    private PlatformEffector2D effector; //one way platform
    /// <summary>
    /// Starts at zero, so the very first down press drops the player at once.
    /// </summary>
    private float waitTime; //tracks when to move the platform
    public float timeTillFall = 0.3f; //how long it takes for you to fall through platform

    // Start is called before the first frame update
    void Start()
    {
        effector = GetComponent<PlatformEffector2D>(); //gets effector
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.DownArrow)) //resets the timer for the platform while its not being used
        {
            waitTime = timeTillFall;
        }
        if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow)) //if player is actually trying to use the platform, makes it so they can fall through
        {
            // After that, down must be held for timeTillFall seconds (0.3 by default), and the
            // timer restarts after each drop.
            if (waitTime <= 0)
            {
                // Turning the effector 180 degrees lets the player pass down through the platform.
                effector.rotationalOffset = 180f;
                waitTime = timeTillFall;
            }
            else
            {
                waitTime -= Time.deltaTime;
            }
        }

        if (Input.GetKey(KeyCode.Space)) //if they press jump, resets the effector to stop them falling through
        {
            effector.rotationalOffset = 0;
        }

    }
}
