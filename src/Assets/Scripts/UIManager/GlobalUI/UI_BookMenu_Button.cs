/*
 * Shows a book-menu tab as selected or not by swapping its button sprite and sliding it
 * horizontally with LeanTween. The rest position is captured on enable and restored on disable,
 * and UI_BookMenu calls ButtonSelected when tabs change.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_BookMenu_Button : MonoBehaviour
{
    public float transitionDuration = 0.1f;   // Durée de l'animation
    private Button button;
    /// <summary>
    /// Remembered so that OnEnable can reapply the last state after the tab is shown again.
    /// </summary>
    private bool isSelected = false;
    public Sprite spriteSelected;
    public Sprite spriteNormal;

    float x_initial;
    public float x_offset;

    private RectTransform rectTransform;
    private Vector2 initialAnchoredPos;

    void Awake()
    {
        button = this.gameObject.GetComponent<Button>();
        rectTransform = GetComponent<RectTransform>();
    }

    void OnEnable()
    {
        // Captured before the state is reapplied. OnDisable snaps back to it first, so a tab
        // disabled while shifted does not record the shifted x as its rest position.
        initialAnchoredPos = rectTransform.anchoredPosition;
        ButtonSelected(isSelected);
    }

    void OnDisable()
    {
        rectTransform.anchoredPosition = initialAnchoredPos;
    }

    void Start()
    {

    }

    public void ButtonSelected(bool selected)
    {
        if (selected)
        {
            button.image.sprite = spriteSelected;
            isSelected = true;
            // Selected tabs slide left by x_offset: a rest x of 100 with x_offset 20 ends at 80.
            LeanTween.moveX(rectTransform, initialAnchoredPos.x - x_offset, transitionDuration).setEaseOutQuad();
        }
        else
        {
            button.image.sprite = spriteNormal;
            isSelected = false;
            LeanTween.moveX(rectTransform, initialAnchoredPos.x, transitionDuration).setEaseOutQuad();
        }
    }
}
