using UnityEngine;
using TMPro;

public class SetDeaths : MonoBehaviour
{
    private void Awake()
    {
        FindObjectOfType<GameManager>().deathsText = GetComponent<TMP_Text>(); //set the ingame text to have the deaths value onb afke
    }

    private void Update()
    {
        // Reassigned every frame so GameManager always points at this scene's text object.
        FindObjectOfType<GameManager>().deathsText = GetComponent<TMP_Text>(); //sets deaths value every update if it was wrong
    }
}
