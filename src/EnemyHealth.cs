using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public int startingHealth = 100;
    public int currentHealth;
    public int scoreValue = 10;
    public float sinkDelay = 2f;

    bool isDead;

    void Awake ()
    {
        currentHealth = startingHealth;
    }

    public void TakeDamage (int amount, Vector3 hitPoint)
    {
        // A dead enemy takes no more damage, so it is scored only once.
        if(isDead)
            return;

        currentHealth -= amount;

        if(currentHealth <= 0)
        {
            Death ();
        }
    }

    void Death ()
    {
        isDead = true;

        // ScoreManager shows this static score.
        ScoreManager.score += scoreValue;

        Destroy (gameObject, sinkDelay);
    }
}
