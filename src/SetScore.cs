using UnityEngine;
using TMPro;

public class SetScore : MonoBehaviour
{


    private void Awake()
    {
       FindObjectOfType<GameManager>().scoreText = GetComponent<TMP_Text>();//set the ingame text to have the gems give value on awake
    }

    private void Update()
    {
        // Reassigned every frame so GameManager always points at this scene's text object.
        FindObjectOfType<GameManager>().scoreText = GetComponent<TMP_Text>(); //sets gems the text value every update if it was wrong
    }
}
