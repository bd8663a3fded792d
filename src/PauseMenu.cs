using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across scene loads; LoadMenu resets it explicitly.
    /// </summary>
    public static bool gameIsPaused = false; //bool for if the game is paused or not
    public GameObject pauseMenuUI; //has the prefab for the pause menu

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) //if they preess the escape key in game
        {
            if (gameIsPaused) //if the game is paused already, un pause
            {
                Resume();
            } 
            else
            {
                Pause(); //otherwise pause the game
            }
           
        }
    }
    public void Resume()
    {
        Time.timeScale = 1f; //game is running again
        pauseMenuUI.SetActive(false); //disables pause menu prefab
        FindObjectOfType<PlayerMovement>().enabled = true; //unfreezes the player and lets them move
        FindObjectOfType<PlayerCombat>().enabled = true;
        gameIsPaused = false; //the game isn't paused anymore
    }

    void Pause()
    {
        // Update still runs at timeScale 0, so Escape can still unpause.
        Time.timeScale = 0f; //pauses game time
        pauseMenuUI.SetActive(true); //activates pause menu prefab
        // The player scripts read input in Update, so they are disabled too.
        FindObjectOfType<PlayerMovement>().enabled = false; //freezes player and stops them from moving
        FindObjectOfType<PlayerCombat>().enabled = false;
        gameIsPaused = true; //game is now paused
    }

    public void LoadMenu()
    {
        // Time is restored first, or the menu scene would start with time stopped.
        Time.timeScale = 1f; //unpauses
        gameIsPaused = false;
        //resets game
        FindObjectOfType<GameManager>().score = 0;
        FindObjectOfType<GameManager>().deaths = 0;
        FindObjectOfType<GameManager>().numOfKeys = 0;
        SceneManager.LoadScene(0); //loads main menu scene
    }

    public void QuitGame()
    {
        Application.Quit(); //game gone poof
    }
}
