using UnityEngine;

/// <summary>
/// Script for resetting an object's position when it reaches a certain threshold, without randomizing its sprite.
/// </summary>
public class ResetObjectNotRandom : MonoBehaviour
{
    // X-coordinate of the starting position
    /// <summary>
    /// X-coordinate of the starting position.
    /// </summary>
    public float start_x;

    // Random variation applied to the starting position on x
    /// <summary>
    /// Random variation applied to the starting position on x.
    /// </summary>
    public float randomness_value;

    // X-coordinate of the ending position
    /// <summary>
    /// X-coordinate of the ending position.
    /// </summary>
    public float end_x;

    // Reference to the SpriteRenderer component
    /// <summary>
    /// Reference to the SpriteRenderer component.
    /// </summary>
    public SpriteRenderer spriteRenderer;

    /// <summary>
    /// Indicates whether the object should move left.
    /// </summary>
    public bool moveLeft;

    void Start()
    {
    }

    void Update()
    {
        if (!moveLeft){
             if (transform.position.x < end_x)
              {
               ResetPositionAndSprite();
              }
        } else {
            if (transform.position.x > end_x)
            {
                ResetPositionAndSprite();
            }
        }  
    }

    void ResetPositionAndSprite()
    {
        // Apply randomness to the x position of the new start position
        float newStartXWithRandomness = Random.Range(start_x , (start_x + randomness_value));

        // Reset position to start_x, you can adjust this according to your scene
        transform.position = new Vector3(newStartXWithRandomness, transform.position.y, transform.position.z);
    }
}
