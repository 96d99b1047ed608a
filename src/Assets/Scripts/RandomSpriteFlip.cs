using UnityEngine;

public class RandomSpriteFlip : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    private void Start()
    {
        // Get the SpriteRenderer component attached to the GameObject
        spriteRenderer = GetComponent<SpriteRenderer>();
        RandomlyFlipSprite();
    }

    private void RandomlyFlipSprite()
    {
        // Generate a random number between 0 and 1
        if(Random.Range(0, 2) == 1){
            // Flip the sprite
            spriteRenderer.flipX = true;
        }
        else{
            // Keep the sprite unflipped
            spriteRenderer.flipX = false;
        }
    }
}
