/*
 * Once the player's health reaches zero, sets the GameOver animator trigger every frame and adds
 * up frame time, then reloads the current level after restartDelay seconds.
 */
using UnityEngine;

public class GameOverManager : MonoBehaviour
{
    public PlayerHealth playerHealth;
    public float restartDelay = 5f;

    Animator anim;
    float restartTimer;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if(playerHealth.currentHealth <= 0)
        {
            anim.SetTrigger("GameOver");

            restartTimer += Time.deltaTime;

            // With the default delay of 5, the reload happens about five seconds after death; the
            // reload replaces the scene, so the timer is never reset here.
            if(restartTimer >= restartDelay)
            {
                Application.LoadLevel(Application.loadedLevel);
            }
        }
    }
}
