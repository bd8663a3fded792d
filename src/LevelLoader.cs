using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public Animator transition; //has the animations for the transition
    public float transitionTime = 1f;

    public void LoadNextLevel()
    {
        // StartCoroutine runs LoadLevel only up to its first wait here, so the hearts below are
        // set before the scene changes.
        StartCoroutine(LoadLevel(SceneManager.GetActiveScene().buildIndex + 1)); //loads the next level to come after 'transitiontime'
        if(FindObjectOfType<Health>() != null) //the main menu has no player
        {
            FindObjectOfType<Health>().numOfHearts = FindObjectOfType<GameManager>().numOfHeartsOnLoad;  //sets hearts
        }
    }
    
    public IEnumerator LoadLevel (int levelIndex)
    {
        transition.SetTrigger("Start"); //starts the transition effect
        // Realtime wait, so the transition still finishes when timeScale is zero.
        yield return new WaitForSecondsRealtime(transitionTime); //wait for the transition time
        SceneManager.LoadScene(levelIndex); //loads new scene

        if(FindObjectOfType<PlayerCombat>() != null)
        {
            FindObjectOfType<PlayerCombat>().isDead = false;
        }
        if(FindObjectOfType<Health>() != null) //the main menu has no player
        {
            FindObjectOfType<Health>().numOfHearts = FindObjectOfType<GameManager>().numOfHeartsOnLoad;
        }
    }
}
