/*
 * Shows hoverText while the pointer is over this element and hides it otherwise, starting hidden;
 * a missing hoverText is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_LevelHoverText : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject hoverText;

    void Start()
    {
        if (hoverText != null)
            hoverText.SetActive(false);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (hoverText != null)
            hoverText.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (hoverText != null)
            hoverText.SetActive(false);
    }
}
