/*
 * Spawns a copy of the enemy prefab at a randomly chosen spawn point every spawnTime seconds, and
 * spawns nothing while the player's health is zero or below.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public PlayerHealth playerHealth;
    public GameObject enemy;
    public float spawnTime = 3f;
    public Transform[] spawnPoints;

    void Start()
    {
        // Spawn first runs spawnTime seconds after Start and then repeats at that interval; with
        // the default 3 that is at 3, 6, 9 seconds and so on.
        InvokeRepeating("Spawn", spawnTime, spawnTime);
    }

    void Spawn()
    {
        // The repeating call keeps running after the player dies; each call just returns early.
        if (playerHealth.currentHealth <= 0f)
        {
            return;
        }

        // The integer overload excludes the upper bound, so with three points the index is 0, 1 or
        // 2.
        int spawnPointIndex = Random.Range(0, spawnPoints.Length);

        Instantiate(enemy, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
    }
}
