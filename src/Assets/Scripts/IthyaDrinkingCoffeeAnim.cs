using UnityEngine;

public class IthyaDrinkingCoffeeAnim : MonoBehaviour
{
    public Animator animator;
    public string animationName;
    public float animationDelay = 30f;
    public GameObject IthyaDrinking;
    public GameObject IthyaIdle;

    private float timer;

    void OnEnable()
    {
        timer = animationDelay;
    }

    void Update()
    {
        // Decrement timer
        timer -= Time.deltaTime;

        // Check if timer is less than or equal to 0
        if (timer <= 0f)
        {
            // Play animation
            PlayAnimation();

            // Reset timer
            timer = animationDelay;
        }
    }

    public void PlayAnimation()
    {
        Debug.Log("Playing anim");
        IthyaDrinking.SetActive(true);
        IthyaIdle.SetActive(false);
        // Play the specified animation
        animator.Play(animationName, -1, 0f);

        // Start a coroutine to switch back to idle after the animation finishes
        StartCoroutine(DisableAfterAnimation());
    }

    private System.Collections.IEnumerator DisableAfterAnimation()
    {
        // Wait for the duration of the animation
        yield return new WaitForSeconds(GetAnimationLength(animationName));
        IthyaIdle.SetActive(true);
        IthyaDrinking.SetActive(false);
    }

    private float GetAnimationLength(string name)
    {
        // Find the animation clip with the specified name and return its length
        foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips)
        {
            if (clip.name == name)
            {
                return clip.length;
            }
        }
        return 0f;
    }
}
