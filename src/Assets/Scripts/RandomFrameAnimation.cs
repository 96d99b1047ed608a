using UnityEngine;

public class RandomFrameAnimation : MonoBehaviour
{
    private Animator animator;

    private void Start()
    {
        // Get the Animator component attached to this GameObject
        animator = GetComponent<Animator>();

        // Check if the Animator component is attached
        if (animator != null)
        {
            // Start the animation at a random frame
            StartAnimationAtRandomFrame();
        }
        else
        {
            Debug.LogWarning("No Animator component found on this GameObject.");
        }
    }

    private void StartAnimationAtRandomFrame()
    {
        // Get the current animation state info
        AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);

        // Calculate a random normalized time within the duration of the current animation state
        float randomNormalizedTime = Random.Range(0f, 1f);

        // Set the normalized time to start the animation at a random frame
        animator.Play(currentState.fullPathHash, 0, randomNormalizedTime);
    }
}
