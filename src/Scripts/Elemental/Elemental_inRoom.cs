/*
 * Shows the elemental chosen in the elementals panel inside the room: each selection event and
 * each enable re-reads the selected id, hides the sprite for -1, and swaps the in-room animation
 * clip for that id's clip. Clicking it plays a sound unless the pointer is over UI.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Elemental_inRoom : MonoBehaviour
{
    public int ElementalId;

    private Animator animator;
    private string elementalAnimPath = "Elemental/anim/anim_elemental_";
    AnimatorOverrideController animatorOverride;

    void Awake()
    {
        animator = this.gameObject.GetComponent<Animator>();
    }

    void Start()
    {
        UpdateElemental();
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps one listener per enabled period;
        // OnDisable tolerates a null manager instance with ?.
        PlayerManager.Instance.onElementalSelection.AddListener(UpdateElemental);
        UpdateElemental();
    }

    void OnDisable()
    {
        PlayerManager.Instance?.onElementalSelection.RemoveListener(UpdateElemental);
    }

    private void UpdateElemental()
    {
        // the elemental selected in the elementals panel, -1 = none shown
        ElementalId = PlayerManager.Instance.selectedElemental;
        GetComponent<SpriteRenderer>().enabled = ElementalId != -1;
        animatorOverride = new AnimatorOverrideController(animator.runtimeAnimatorController);
        animator.runtimeAnimatorController = animatorOverride;
        string animClipPath = elementalAnimPath + ElementalId;
        animatorOverride["anim_elemental_inRoom"] = LoadAnimation(animClipPath);
    }

    AnimationClip LoadAnimation(string path)
    {
        Debug.Log(path);
        return Resources.Load<AnimationClip>(path);
    }

    void OnMouseDown()
    {
        if (IsMouseOverUI())
        {
            return;
        }

        else
        {
            AudioManager.Instance.PlayUISound("elementalClick");
        }
    }

    private bool IsMouseOverUI()
    {
        return EventSystem.current.IsPointerOverGameObject();
    }
}
