/*
 * Keeps an enemy's health, destroying its object once damage brings health to zero or below, and
 * hurts the player through PlayerCombat.Instance on trigger contact.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int health = 100; //starting health

    public void TakeDamage(int damage)
    {
        health -= damage;
        if (health <= 0) //dies
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player")) //hurts the player on touch
        {
            PlayerCombat.Instance.GetHurt(transform);
        }
    }
}
