using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public void PlayGame()
    {
        FindObjectOfType<LevelLoader>().LoadNextLevel(); //loads next level, called on main menu to load campfire
    }

    public void QuitGame()
    {
        Debug.Log("Quit... oh wait are you still here?");
        // Application.Quit does nothing in the editor, hence the log line.
        Application.Quit(); //its gone.
    }

}
