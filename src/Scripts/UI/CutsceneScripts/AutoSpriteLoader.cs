/*
 * Captures the renderer's sprite once in Awake, clears it whenever the object is disabled, and
 * puts the captured sprite back on enable.
 */
using UnityEngine;

public class AutoSpriteLoader : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    private Sprite storedSprite;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        storedSprite = spriteRenderer.sprite;

        if (!gameObject.activeInHierarchy)
        {
            spriteRenderer.sprite = null;
        }
    }

    void OnEnable()
    {
        // A sprite assigned while the object was disabled is kept rather than replaced by the
        // stored one.
        if (spriteRenderer.sprite == null && storedSprite != null)
        {
            spriteRenderer.sprite = storedSprite;
        }
    }

    void OnDisable()
    {
        if (spriteRenderer != null)
        {
            spriteRenderer.sprite = null;
        }
    }
}
