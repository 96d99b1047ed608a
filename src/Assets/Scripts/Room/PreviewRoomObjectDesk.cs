/*
 * Switches a desk sprite between a gray preview tint and its starting color; either method can be
 * called repeatedly and in any order.
 */
using UnityEngine;

public class PreviewRoomObjectDesk : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    private Color originalColor;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Captured once here, so RestoreOriginal returns to the color present at Awake, not to any
        // later change.
        originalColor = spriteRenderer.color; 
    }

    
    public void SetPreviewMode()
    {
        if (spriteRenderer != null)
        {
            
            spriteRenderer.color = new Color(0.6f, 0.6f, 0.6f, 1f);
        }
    }

   
    public void RestoreOriginal()
    {
        if (spriteRenderer != null)
        {
            spriteRenderer.color = originalColor;
        }
    }
}
