/*
 * Gives a UI element hover feedback. On pointer enter it tweens the scale up by scaleFactor, plays
 * a hover sound and, if hasTooltip is set, shows a tooltip through TooltipManager. On pointer exit
 * it snaps the scale back, cancels the tween and hides the tooltip, and OnDisable also restores
 * the scale.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_ButtonScale : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public float scaleFactor = 1.2f;          // Facteur d'agrandissement
    public float transitionDuration = 0.1f;   // Durée de l'animation

    public float y_offset;
    private Vector3 initialScale;
    private float y_initial;

    public string tooltipMessage;
    public bool hasTooltip;
    public bool sound2;

    void Awake()
    {
        initialScale = transform.localScale;
        y_initial = transform.position.y;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The rest scale is re-read on each enter. This holds because exit and disable restore it
        // first. A scale of 1 grows to 1.2 with the default factor.
        initialScale = transform.localScale;
        y_initial = transform.position.y;

        // Animation avec LeanTween
        LeanTween.scale(gameObject, initialScale * scaleFactor, transitionDuration);

        // sound2 picks the "hover2" clip instead of "hover".
        if (sound2)
            AudioManager.Instance.PlayUISound("hover2");
        else
            AudioManager.Instance.PlayUISound("hover");

        if (hasTooltip)
        {
            TooltipManager.Instance.ShowTooltip(tooltipMessage);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Retour à l'échelle initiale
        transform.localScale = initialScale;
        // Cancelling stops a scale-up that is still running so it cannot overwrite the restored
        // scale.
        LeanTween.cancel(gameObject);

        if (hasTooltip)
        {
            TooltipManager.Instance.HideTooltip();
        }
    }

    // Sécurité : Désactive l'animation si l’objet est détruit ou désactivé
    void OnDisable()
    {
        transform.localScale = initialScale;
        LeanTween.cancel(gameObject);
    }
}
