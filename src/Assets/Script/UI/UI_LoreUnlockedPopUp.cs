using UnityEngine;

public class UI_LoreUnlockedPopUp : MonoBehaviour
{
    public RectTransform uiWindow; // Assign the UI Window in Inspector
    public float slideDuration = 0.5f; // Time to slide in and out
    public float stayDuration = 5f; // How long the window stays visible
    private Vector3 offscreenPosition;//position right of the sreen
    private Vector3 onscreenPosition;//position not moved

    void OnEnable() {
        offscreenPosition = new Vector3(Screen.width, uiWindow.anchoredPosition.y, 0); 
        onscreenPosition = new Vector3(0, uiWindow.anchoredPosition.y, 0);
        SlideIn();
    }

    void SlideIn() {
        uiWindow.anchoredPosition = offscreenPosition; // Position the window
        LeanTween.move(uiWindow, onscreenPosition, slideDuration).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>{//what happens after tween
            LeanTween.delayedCall(stayDuration, SlideOut);
        });
    }

    void SlideOut() {
        LeanTween.move(uiWindow, offscreenPosition, slideDuration).setEase(LeanTweenType.easeInQuad).setOnComplete(() => {
            gameObject.SetActive(false);
        });
    }
}
