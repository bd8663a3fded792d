using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GameManager : MonoBehaviour
{
    public int score; //gems collected
    public int scoreOnLoad; //the score when the level was entered
    public int deaths; //how many times the player died
    public int numOfKeys; //keys collected
    public int numOfHeartsOnLoad = 3; //hearts the level starts with, a new game has 3
    public int numOfHeartsOnStart = 3; //hearts the game started with, heart containers add to it
    public float restartDelay = 1f; //time for the death animation before the level restarts

    public TMP_Text scoreText; //set by SetScore, each scene has its own
    public TMP_Text deathsText; //set by SetDeaths

    private void Awake()
    {
        DontDestroyOnLoad(gameObject); //lives across levels
    }

    private void Update()
    {
        if (scoreText != null) //shows the values in the current scene's texts
        {
            scoreText.text = score.ToString();
        }
        if (deathsText != null)
        {
            deathsText.text = deaths.ToString();
        }
    }

    public void AddToScore(int amount)
    {
        score += amount;
    }

    public void AddToKeys(int amount)
    {
        numOfKeys += amount;
    }

    public void AddToDeaths(int amount)
    {
        deaths += amount;
    }

    public void EndGame() //restarts the level the player died in
    {
        StartCoroutine(Restart());
    }

    IEnumerator Restart()
    {
        yield return new WaitForSecondsRealtime(restartDelay); //lets the death animation play
        score = scoreOnLoad; //loses the gems of this try
        StartCoroutine(FindObjectOfType<LevelLoader>().LoadLevel(SceneManager.GetActiveScene().buildIndex)); //reloads the level, hearts and all
    }
}
