using System.Collections;
using UnityEngine;

/// <summary>
/// Script for spawning waves periodically.
/// </summary>
public class WaveSpawner : MonoBehaviour
{
    // Prefab of the wave to spawn
    /// <summary>
    /// Prefab of the wave to spawn.
    /// </summary>
    public GameObject wavePrefab;

    // Interval between wave spawns
    /// <summary>
    /// Minimum interval between wave spawns.
    /// </summary>
    public float spawnInterval_min = 2f;

    /// <summary>
    /// Maximum interval between wave spawns.
    /// </summary>
    public float spawnInterval_max = 3f;


    void Start()
    {
        // Start coroutine to spawn waves periodically
        StartCoroutine(SpawnWaves());
    }

    IEnumerator SpawnWaves()
    {
        while (true)
        {
            // Wait for random interval
            float randomInterval = Random.Range(spawnInterval_min, spawnInterval_max);

            yield return new WaitForSeconds(randomInterval);

            // Spawn a wave
            SpawnWave();
        }
    }

    void SpawnWave()
    {
        // Instantiate the wave prefab at the spawner's position
        Instantiate(wavePrefab, transform.position, Quaternion.identity);
    }
}
