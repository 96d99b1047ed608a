/*
 * Popup that slides above a parent transform when enabled and then hides itself after
 * transitionDuration seconds. Hiding runs OnDisable, which starts a quick move to 20 units below
 * the parent's y.
 */
using UnityEngine;

public class UI_xpPopup : MonoBehaviour
{
    private float y_initial;

    public float y_offset;
    public LeanTweenType leanTweenType;

    public RectTransform ParentButtonTransform;
    public float transitionDuration = 0.1f;

    void Start()
    {
        y_initial = transform.position.y;
    }

    private void OnEnable()
    {
        LeanTween.moveY(gameObject, ParentButtonTransform.position.y + Screen.height * y_offset, transitionDuration).setEase(leanTweenType);
        // Invoked by name, so renaming EndAnimation stops the popup from hiding itself.
        Invoke("EndAnimation", transitionDuration);

    }

    void EndAnimation()
    {
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        LeanTween.moveY(gameObject, ParentButtonTransform.position.y - 20, 0.1f);
    }
}
