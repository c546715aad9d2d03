using UnityEngine;

/// <summary>
/// The player's health: each hit by an enemy or its attack takes one, and at zero the player is
/// disabled, which playerDeath treats as its death.
/// </summary>
public class playerHealth : MonoBehaviour
{
    public static int health = 3;

    void Awake()
    {
        // Reset here so a reloaded scene starts again at full health.
        health = 3;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Enemy") || collision.gameObject.CompareTag("EnemyAttack"))
        {
            health--;
            if (health <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
