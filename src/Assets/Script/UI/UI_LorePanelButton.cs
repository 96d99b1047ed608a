/*
 * Shows a "new" marker whenever PlayerManager reports a lore unlock, and clears it on the next
 * click on this object; newLore makes only the first click after an unlock act.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_LorePanelButton : MonoBehaviour, IPointerClickHandler
{
    public GameObject newIcon;
    private bool newLore = false;

    private void Start() { 
        PlayerManager.Instance.onUnlockedLore.AddListener(DisplayNewIcon);
    }

    public void DisplayNewIcon() {
        newIcon.SetActive(true);
        newLore = true;
    }

    public void OnPointerClick(PointerEventData eventData) {
        if (newLore) {
            newLore = false;
            newIcon.SetActive(false);
        }
    }
}
