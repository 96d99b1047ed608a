using UnityEngine;
using UnityEngine.UI;

public class ScrollViewController : MonoBehaviour
{
    public ScrollRect scrollRect;        // Assign the ScrollView's ScrollRect here
    public Button slideLeftButton;       // Assign the slide-left button here
    public Button slideRightButton;      // Assign the slide-right button here
    public float scrollSpeed = 0.2f;     // How fast the scroll moves (normalized positions per click)
    public float tweenDuration = 0.5f;  // Time in seconds to animate the scroll movement

    void Start()
    {
        slideLeftButton.onClick.AddListener(SlideLeft);
        slideRightButton.onClick.AddListener(SlideRight);
    }

    void SlideLeft()
    {
        float targetScrollPosition = Mathf.Clamp01(scrollRect.horizontalNormalizedPosition - scrollSpeed);
        LeanTween.value(scrollRect.gameObject, scrollRect.horizontalNormalizedPosition, targetScrollPosition, tweenDuration)
                 .setOnUpdate((float val) => { scrollRect.horizontalNormalizedPosition = val; });
    }

    void SlideRight()
    {
        float targetScrollPosition = Mathf.Clamp01(scrollRect.horizontalNormalizedPosition + scrollSpeed);
        LeanTween.value(scrollRect.gameObject, scrollRect.horizontalNormalizedPosition, targetScrollPosition, tweenDuration)
                 .setOnUpdate((float val) => { scrollRect.horizontalNormalizedPosition = val; });
    }

}
