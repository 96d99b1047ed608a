/*
 * One lore entry button: SetUpObject shows the lore title and the unlocked icon, and SelectLore
 * and UnselectLore toggle a highlight image. UI_LorePanel calls SetUpObject only for unlocked
 * entries.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_LoreButton : MonoBehaviour
{
    public TextMeshProUGUI textName;
    public Image iconDisplay;
    public GameObject SelectedImage;
    public Sprite spriteUnlock;

    public void SetUpObject(Lore lore)
    {   
        textName.text = lore.title;
        iconDisplay.sprite = spriteUnlock;
    }

    public void SelectLore() {
        SelectedImage.SetActive(true);
    }

    public void UnselectLore() {
        SelectedImage.SetActive(false);
    }
}
