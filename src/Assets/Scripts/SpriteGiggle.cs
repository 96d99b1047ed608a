using UnityEngine;

public class SpriteGiggle : MonoBehaviour
{
    public float shakeAmount = 10f;  // Adjust as needed
    public float shakeDuration = 0.5f;  // Adjust as needed
    /// <summary>
    /// Loop count is shakeVibrato / 2 with integer division: 10 gives 5, and 11 also gives 5.
    /// </summary>
    public int shakeVibrato = 10;  // Adjust as needed

    /// <summary>
    /// Needs a Collider on this object to receive clicks.
    /// </summary>
    void OnMouseDown()
    {
        // Skipping clicks during a tween keeps originalPosition from being captured mid-shake.
        if (LeanTween.isTweening(gameObject)) return;

        // Store the original position of the sprite
        Vector3 originalPosition = transform.localPosition;

        // Perform the shake animation along the x-axis
        LeanTween.moveLocalX(gameObject, originalPosition.x + shakeAmount, shakeDuration / shakeVibrato)
            .setEase(LeanTweenType.easeShake)
            .setLoopPingPong(shakeVibrato / 2)  // Divide by 2 for a smooth effect
            .setOnComplete(() =>
            {
                // Reset the position after the animation completes
                transform.localPosition = originalPosition;
            });
    }
}
