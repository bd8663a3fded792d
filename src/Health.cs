using UnityEngine;

public class Health : MonoBehaviour
{
    public int health; //2 health a heart
    public int numOfHearts; //heart containers, set by the level loader

    private void Start()
    {
        health = numOfHearts * 2; //starts the level with full health
    }

    private void Update()
    {
        if (health > numOfHearts * 2) //can't heal above the hearts
        {
            health = numOfHearts * 2;
        }
    }
}
