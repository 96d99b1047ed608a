using UnityEngine;

public class SpriteStretch : MonoBehaviour
{
    public float squashFactor = 0.8f;
    public float stretchFactor = 1.2f;
    public float animationDuration = 0.3f;
    private Vector3 originalScale;

    void Start()
    {
        // Store the original scale of the sprite
        originalScale = transform.localScale;
    }

    void OnMouseDown()
    {
        // Check if the mouse is over a UI element
        if (IsMouseOverUI())
        {
            return; // Exit if the mouse is over a UI element
        }

        // Scale down on Y axis (Squash effect)
        LeanTween.scaleY(gameObject, originalScale.y * squashFactor, animationDuration / 2f)
            .setEaseOutQuad()
            .setOnComplete(() =>
            {
                LeanTween.scaleY(gameObject, originalScale.y, animationDuration / 2f).setEaseInQuad();
            });

        // Scale up on X axis (Stretch effect)
        LeanTween.scaleX(gameObject, originalScale.x * stretchFactor, animationDuration / 2f)
            .setEaseOutQuad()
            .setOnComplete(() =>
            {
                LeanTween.scaleX(gameObject, originalScale.x, animationDuration / 2f).setEaseInQuad();
            });
    }

    bool IsMouseOverUI()
    {
        return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();
    }
}
