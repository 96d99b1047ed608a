using System.Collections;
using UnityEngine;

public class AnimationHandler : MonoBehaviour
{
    public Animator animator; // The Animator component attached to the GameObject
    public string animationName; // The name of the animation clip to play
    public GameObject armIdle;

    public void PlayAnimation()
    {
        // Enable the GameObject
        gameObject.SetActive(true);

        armIdle.SetActive(false);

        // Play the animation from the beginning
        animator.Play(animationName, -1, 0f);

        // Start a coroutine to disable the GameObject after the animation
        StartCoroutine(DisableAfterAnimation());
    }

    private IEnumerator DisableAfterAnimation()
    {
        // Wait for the animation to finish
        yield return new WaitForSeconds(GetAnimationLength(animationName));

        armIdle.SetActive(true);
        // Disable the GameObject
        gameObject.SetActive(false);
    }

    private float GetAnimationLength(string name)
    {
        foreach (var clip in animator.runtimeAnimatorController.animationClips)
        {
            if (clip.name == name)
            {
                return clip.length;
            }
        }
        return 0f;
    }
}
