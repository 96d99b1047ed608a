using UnityEngine;

public class SlideTaskList : MonoBehaviour
{
    public RectTransform uiWindow; // Le panel UI à déplacer
    public float slideDuration = 0.5f; // Temps pour atteindre le bord
    public float stayDuration = 5f; // Temps d'arrêt avant de disparaître

    private Vector3 offscreenPosition;
    private Vector3 onscreenPosition;

    void OnEnable()
    {
        // Position hors écran
        offscreenPosition = new Vector3(Screen.width, uiWindow.anchoredPosition.y, 0f);

        // Position visible
        onscreenPosition = new Vector3(0f, uiWindow.anchoredPosition.y, 0f);
    }

    public void SlideIn()
    {
        // Position initiale
        uiWindow.anchoredPosition = offscreenPosition;

        LeanTween.move(this.gameObject, onscreenPosition, slideDuration)
            .setEase(LeanTweenType.easeOutQuad)
            .setOnComplete(() =>
            {
                LeanTween.delayedCall(stayDuration, SlideOut);
            });
    }

    public void SlideOut()
    {
        LeanTween.move(this.gameObject, offscreenPosition, slideDuration)
            .setEase(LeanTweenType.easeInQuad)
            .setOnComplete(() =>
            {
            });
    }
}
