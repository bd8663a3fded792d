using UnityEngine;

public class LevelExit : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Both carry-over values are stored before LoadNextLevel, which reads
            // numOfHeartsOnLoad straight away.
            FindObjectOfType<GameManager>().scoreOnLoad = FindObjectOfType<GameManager>().score; //sets the score variable to be loaded on the next level
            FindObjectOfType<GameManager>().numOfHeartsOnLoad = FindObjectOfType<Health>().numOfHearts; //sets number of hearts variable to be loaded on next level
            FindObjectOfType<LevelLoader>().LoadNextLevel();
        }
    }

}
