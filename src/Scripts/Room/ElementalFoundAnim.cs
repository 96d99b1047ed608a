using UnityEngine;

public class ElementalFoundAnim : MonoBehaviour
{
    void Start()
    {
        // Get the length of the animator's current animation
        float animationLength = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;

        // Destroy the game object after the animation ends
        Destroy(gameObject, animationLength);
    }
}
