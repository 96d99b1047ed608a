using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Script for resetting an object's position and changing its sprite when it reaches a certain position.
/// </summary>
public class ResetObject : MonoBehaviour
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

    // Array of sprites to choose from
    /// <summary>
    /// Array of sprites to choose from.
    /// </summary>
    public Sprite[] sprites;

    // Reference to the SpriteRenderer component
    /// <summary>
    /// Reference to the SpriteRenderer component.
    /// </summary>
    public SpriteRenderer spriteRenderer;

    // Direction of movement
    /// <summary>
    /// Direction of movement.
    /// </summary>
    public bool moveLeft;

    void Start()
    {
        // Set a random sprite at the start
        RandomSprite();

        // Start checking position regularly
        StartCoroutine(CheckPositionRoutine());
    }

    IEnumerator CheckPositionRoutine()
    {
        while (true)
        {
            if (!moveLeft){
                // Check if the object has reached the ending position
                 if (transform.position.x < end_x)
                {
                    // Reset position and sprite
                    ResetPositionAndSprite();
                }
            } else {
                if (transform.position.x > end_x)
                {
                    // Reset position and sprite
                    ResetPositionAndSprite();
                }
            }          

            // Wait for a certain time before checking again
            yield return new WaitForSeconds(0.5f);
        }
    }

    // Method to reset the object's position and sprite
    void ResetPositionAndSprite()
    {

        // Apply randomness to the x position of the new start position
        float newStartXWithRandomness = start_x;
        if (randomness_value > 0)
        {
            newStartXWithRandomness = Random.Range(start_x, start_x + randomness_value);
        }

        // Reset position to start_x, you can adjust this according to your scene
        transform.position = new Vector3(newStartXWithRandomness, transform.position.y, transform.position.z);

        // Change sprite randomly
        RandomSprite();
    }

    // Method to randomly assign a sprite from the array
    void RandomSprite()
    {
        // Select a random index for the sprite
        int randomIndex = Random.Range(0, sprites.Length);

        // Assign the selected sprite to the renderer
        spriteRenderer.sprite = sprites[randomIndex];
    }
}
