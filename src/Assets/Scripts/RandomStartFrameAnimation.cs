/*
 * Starts the named Animator state on layer 0 at a random normalized time, using this object's own
 * Animator if none is assigned.
 */
using UnityEngine;

public class RandomStartFrameAnimation : MonoBehaviour
{
    public Animator animator;
    public string animationStateName;

    void Start()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }

        // Does nothing when no Animator is found or the state name is empty.
        if (animator != null && !string.IsNullOrEmpty(animationStateName))
        {
            StartAtRandomFrame();
        }
    }

    void StartAtRandomFrame()
    {
        float randomNormalizedTime = Random.Range(0f, 1f);
        animator.Play(animationStateName, 0, randomNormalizedTime);
    }
}
