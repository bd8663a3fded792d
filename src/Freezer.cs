/*
 * Hit-stop: Freeze sets Time.timeScale to 0, a coroutine restores 1 after duration real seconds,
 * and isFrozen drops calls meanwhile.
 */
using System.Collections;
using UnityEngine;

public class Freezer : MonoBehaviour
{
    public static Freezer Instance { get; private set; }

    public float duration = 0.05f; //how long time stops for, in real time
    private bool isFrozen = false;

    private void Awake()
    {
        Instance = this;
    }

    public void Freeze() //hit-stop
    {
        if (!isFrozen) //doesn't stack
        {
            StartCoroutine(DoFreeze());
        }
    }

    IEnumerator DoFreeze()
    {
        isFrozen = true;
        Time.timeScale = 0f;
        // A scaled wait would never end while timeScale is 0.
        yield return new WaitForSecondsRealtime(duration);
        Time.timeScale = 1f;
        isFrozen = false;
    }
}
