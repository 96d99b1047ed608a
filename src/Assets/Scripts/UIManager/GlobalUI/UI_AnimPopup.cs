/*
 * Scales its GameObject with LeanTween when it is shown or hidden. Enabling tweens to targetScale
 * and disabling tweens back to initialScale, both over transitionDuration seconds with the chosen
 * easing.
 */
using TMPro;
using UnityEngine;

public class UI_AnimPopup : MonoBehaviour
{
    public float transitionDuration = 0.1f;   // Durée de l'animation
    public LeanTweenType leanTweenType;
    public Vector3 targetScale;
    public Vector3 initialScale;


    void Start()
    {

    }

    void OnEnable()
    {
        LeanTween.scale(this.gameObject, targetScale, transitionDuration).setEase(leanTweenType);
    }

    void OnDisable()
    {
        LeanTween.scale(this.gameObject, initialScale, transitionDuration).setEase(leanTweenType);
    }
}
