/*
 * Fills a lore popup with the title, text and image that Map_Tooltip passes in, and hides itself
 * when its close button calls ButtonClose.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_LorePanelMap : MonoBehaviour
{
    public Image imageLore;
    public TextMeshProUGUI loreTitle;
    public TextMeshProUGUI loreContent;
    public void SetUpLore(string _title, string _description, Sprite _imageLore) {
        loreTitle.text = _title;
        loreContent.text = _description;
        imageLore.sprite = _imageLore;
    }

    public void ButtonClose() {
        this.gameObject.SetActive(false);
    }

}
