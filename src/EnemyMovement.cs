/*
 * Each frame steers this enemy's NavMeshAgent toward the object tagged Player while both are
 * alive. Once either health reaches zero the agent is switched off.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    Transform player;
    PlayerHealth playerHealth;
    EnemyHealth enemyHealth;
    NavMeshAgent nav;


    void Awake ()
    {
        // A Player-tagged object must exist at Awake.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        playerHealth = player.GetComponent <PlayerHealth> ();
        enemyHealth = GetComponent <EnemyHealth>();
        nav = GetComponent <NavMeshAgent> ();
    }

    void Update ()
    {
        if(enemyHealth.currentHealth > 0 && playerHealth.currentHealth > 0)
        {
            nav.SetDestination (player.position);
        }
        else
        {
            // Runs every frame after a death, and nothing here turns the agent back on.
            nav.enabled = false;
        }
    }
}
