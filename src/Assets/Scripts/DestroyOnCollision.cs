using UnityEngine;

/// <summary>
/// Script for destroying objects when they move beyond a certain threshold.
/// </summary>
public class DestroyOnCollision : MonoBehaviour
{
    // X-coordinate threshold for destroying objects
    /// <summary>
    /// X-coordinate threshold for destroying objects.
    /// </summary>
    public float pos_x;

    void Update()
    {
        // Check if the object's position is less than the threshold
        if (transform.position.x < pos_x)
        {
            // Destroy the game object
            Destroy(gameObject);
        }
    }
}
