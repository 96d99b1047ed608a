/*
 * Matches the clip played by this object's Animator to the player's current outfit, loading each
 * clip by path from Resources. On enable it wraps the Animator's controller in an override
 * controller, subscribes to the outfit-change event and applies the current outfit at once; on
 * disable it unsubscribes. When any scene unloads, it clears the sprite and controller and
 * destroys its object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class IthyaOutfitWithAnimation : MonoBehaviour
{
    private Animator animator;
    public SpriteRenderer spriteRenderer;
    AnimatorOverrideController animatorOverride;

    public string[] AnimationClipPath;

    void Start()
    { 
      
    }

    AnimationClip LoadAnimation(string path)
    {
        Debug.Log(path);
        return Resources.Load<AnimationClip>(path);
    }

    private void OnEnable()
    {
        if (PlayerManager.Instance != null)
        {
            // Removing before adding keeps one subscription when the object is enabled again.
            PlayerManager.Instance.onOutfitChange.RemoveListener(ChangeOutfit);
            PlayerManager.Instance.onOutfitChange.AddListener(ChangeOutfit);
        }

        SceneManager.sceneUnloaded += OnSceneUnloaded;

        animator = GetComponent<Animator>();
        // The override must be assigned before ChangeOutfit runs, since that method writes into
        // it.
        animatorOverride = new AnimatorOverrideController(animator.runtimeAnimatorController);
        animator.runtimeAnimatorController = animatorOverride;

        ChangeOutfit();
    }

    private void OnDisable()
    {
        if (PlayerManager.Instance != null)
        {
            PlayerManager.Instance.onOutfitChange.RemoveListener(ChangeOutfit);
        }

        SceneManager.sceneUnloaded -= OnSceneUnloaded;
    }

    private void ChangeOutfit()
    {
        int outfitID = PlayerManager.Instance.GetCurrentOutfit();
        // Outfit IDs at or past the path count keep the current clip.
        if (outfitID < AnimationClipPath.Length)
        {
            AnimationClip outFitClip = LoadAnimation(AnimationClipPath[outfitID]);
            if (outFitClip == null)
            {
                Debug.Log("It didnt load");
            }
            // Replaces the named clip of the base controller; a clip that failed to load is
            // assigned as null.
            animatorOverride["ithya_study_animV7"] = outFitClip;
            // Frees loaded assets that are no longer referenced, such as the clip just replaced.
            Resources.UnloadUnusedAssets();
        }
    }

    private void OnSceneUnloaded(Scene current)
    {
        spriteRenderer.sprite = null;
        animator.runtimeAnimatorController = null;
        Destroy(this.gameObject);
    }
}
