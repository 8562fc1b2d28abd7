using UnityEngine;

/// <summary>
/// The survival player's health, full at the start; EnemyManager, EnemyMovement and GameOverManager
/// read it.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
    public int startingHealth = 100;
    public int currentHealth;

    void Awake ()
    {
        currentHealth = startingHealth;
    }
}
