/*
 * Gives a map spot a hover tooltip and a lore panel that opens on click. Start writes the
 * translated title into the tooltip text and hides the tooltip; pointer enter and exit show and
 * hide it. A mouse press on the object's collider opens UI_LorePanelMap, plays a sound, and fills
 * the panel with the translated title, the description and the sprite.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using I2.Loc;

public class Map_Tooltip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public string tooltipTitle;
    [TextArea(5, 20)] public string loreDescription;
    public Sprite spriteLore;
    public TextMeshProUGUI textDisplay;
    public GameObject ObjectTooltip;
    public UI_LorePanelMap LorePanel;

    private void Start() {
        textDisplay.text = LocalizationManager.GetTranslation(tooltipTitle);
        ObjectTooltip.SetActive(false);
    }

    public void OnPointerEnter(PointerEventData eventData) {
        ObjectTooltip.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData) {
        ObjectTooltip.SetActive(false);
    }
    private void OnMouseDown() {
        LorePanel.gameObject.SetActive(true);
        AudioManager.Instance.PlayUISound("book");
        LorePanel.SetUpLore(LocalizationManager.GetTranslation(tooltipTitle), LocalizationManager.GetTranslation(loreDescription), spriteLore);
    }
}
