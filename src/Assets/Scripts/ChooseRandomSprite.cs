using UnityEngine;

/// <summary>
/// Script for randomly choosing a sprite from an array of sprites and assigning it to a SpriteRenderer component.
/// </summary>
public class ChooseRandomSprite : MonoBehaviour
{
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

    private void Start()
    {
        // Get a random index within the range of the sprites array
        int randomIndex = Random.Range(0, sprites.Length);

        // Set the sprite renderer's sprite to the randomly selected sprite
        spriteRenderer.sprite = sprites[randomIndex];
    }
}
