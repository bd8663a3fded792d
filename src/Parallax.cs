using UnityEngine;

public class Parallax : MonoBehaviour
{

    private float length, startPosX, startPosY; //for size and position of game object
    public GameObject cam; //for camera accesss
    [SerializeField] private float parallaxEffect; //for speed of the game object movement
    [SerializeField] private float yParallaxEffect; //for speed in the y
    [SerializeField] private bool useYParallax = false; //for the y parallax
    public bool setCustomLength = false; //if setting custom length in the editor
    public float customLength; //the custom length set in the editor


    // Start is called before the first frame update
    void Start()
    {
        startPosX = transform.position.x; //sets x
        startPosY = transform.position.y; //sets y
        if (GetComponent<SpriteRenderer>() != null) //if game object has a sprite
        {
            // Without a SpriteRenderer, length stays zero unless setCustomLength is on.
            length = GetComponent<SpriteRenderer>().bounds.size.x; //set length to the size of it
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Applied every frame, so a custom length changed while running takes effect.
        if (setCustomLength)
        {
            length = customLength; //sets custom length
        }

        // temp is the camera position relative to this layer's own movement; once it passes a
        // whole length, the tile jumps over to stay under the camera.
        float temp = cam.transform.position.x * (1 - parallaxEffect); //temp variable for horizontal movement
        // parallaxEffect 1 moves the layer with the camera and 0 keeps it still, e.g. 0.5 with
        // camera x 10 moves it 5.
        float dist = cam.transform.position.x * parallaxEffect; //another temp for movement
        float yDist = 0; //another temp for movment
        
        if (useYParallax) //if the parallax is also in the y
        {
            yDist = cam.transform.position.y * yParallaxEffect;
        }
        transform.position = new Vector3(startPosX + dist, startPosY + yDist, transform.position.z); //moves the bgs however to create the effect

        //infinite parallax scrolling
        if (temp > startPosX + length) //goes on inifintely
        {
            startPosX += length;

        }
        else if (temp < startPosX - length) //goes on inifinetly to the left
        {
            startPosX -= length;
        }
    }
}
