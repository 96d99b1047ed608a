using UnityEngine;

/// <summary>
/// Script for spawning prefabs at random intervals within a specified range.
/// </summary>
public class CreatePrefabTimer : MonoBehaviour
{
    // Prefab to spawn
    /// <summary>
    /// Prefab to spawn.
    /// </summary>
    public GameObject prefab;

    // Reference object for positioning
    /// <summary>
    /// Reference object for positioning.
    /// </summary>
    public GameObject positionReference;

    // Minimum interval between spawns
    /// <summary>
    /// Minimum interval between spawns.
    /// </summary>
    public float intervalMin = 1f;

    // Maximum interval between spawns
    /// <summary>
    /// Maximum interval between spawns.
    /// </summary>
    public float intervalMax = 2f;

    // Current interval between spawns
    private float interval = 1f;

    // Timer to keep track of time
    private float timer;

    void Update()
    {
        // Increment the timer by the time elapsed since the last frame
        timer += Time.deltaTime;

        // Check if the timer exceeds the interval
        if (timer >= interval)
        {
            //  Instantiate the prefab at the position of the position reference
            Instantiate(prefab, positionReference.transform.position, transform.rotation);

            // Reset the timer
            timer = 0f;

            // Generate a new random interval within the specified range
            interval = Random.Range(intervalMin, intervalMax);
        }
    }
}
