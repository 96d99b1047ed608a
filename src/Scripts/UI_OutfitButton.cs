/*
 * Drives one outfit button. SetUpObject copies an Outfit's name and UI sprite onto the button and
 * writes its price as text. OutfitIsOwned hides the price display. SelectOutfit and UnselectOutfit
 * toggle the highlight object together with a private flag. The getters return the name, the
 * display sprite and the lock flag.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UI_OutfitButton : MonoBehaviour
{
    public string outfitName;
    public Sprite spriteOutfitIcon;
    public Sprite spriteOutfitDisplay;
    public Image imageIcon;

    private bool isSelected;
    public bool isLocked;
    public GameObject SelectedImage;
    public GameObject priceDisplay;
    public TextMeshProUGUI textPrice;

    public void SetUpObject(Outfit _outfit)
    {
        outfitName = _outfit.outfitName;
        // Only the icon fields are filled here, and spriteOutfitDisplay is left unchanged.
        spriteOutfitIcon = _outfit.spriteOutfitUI;
        imageIcon.sprite = spriteOutfitIcon;
        textPrice.text = _outfit.outfitPrice.ToString();
    }
    public void OutfitIsOwned()
    {
        priceDisplay.SetActive(false);
    }
    public void SelectOutfit()
    {
        SelectedImage.SetActive(true);

        isSelected = true;
    }

    public void UnselectOutfit()
    {
        SelectedImage.SetActive(false);

        isSelected = false;
    }
    public Sprite GetSpriteOutfit()
    {
        return spriteOutfitDisplay;
    }
    public string GetTextOutfit()
    {
        return outfitName;
    }
    public bool GetIsLocked()
    {
        return isLocked;
    }
}
