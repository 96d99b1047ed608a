using UnityEngine;

public class IthyaReading : MonoBehaviour
{
    public AnimationHandler animationHandler;
    public float animationDelay = 30f;

    private float timer;

    void OnEnable()
    {
        timer = animationDelay;
    }

    void OnDisable()
    {
        timer = -1;
    }

    void Update()
    {
        // Decrement timer
        timer -= Time.deltaTime;

        // Check if timer is less than or equal to 0
        if (timer <= 0f)
        {
            // Play animation
            if (animationHandler != null)
            {
                animationHandler.PlayAnimation();
            }

            // Reset timer
            timer = animationDelay;
        }
    }
}
