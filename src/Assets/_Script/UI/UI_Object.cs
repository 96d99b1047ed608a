/*
 * Drives one collectible's slot in the room objects panel. SetUpObject copies the collectible's
 * ID, sprite and price, then locks the slot only when it costs something and its ID is not in
 * PlayerManager.ownedObjectID. UnlockObject adds the ID to that list and hides the price, but the
 * list is written to disk only when PlayerManager.SetRoomObject saves it. Select and Unselect just
 * toggle the highlight.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UI_Object : MonoBehaviour
{
    public string objectID;
    public Sprite spriteObject;
    public Image imageIcon;

    private bool isSelected;
    public bool isLocked;
    private int objectPrice;
    public GameObject SelectedImage;
    public GameObject priceDisplay;
    public TextMeshProUGUI textPrice;

    public void SetUpObject(Collectible _object)
    {
        objectID = _object.objectID;
        spriteObject = _object.objectSprite;
        imageIcon.sprite = spriteObject;
        objectPrice = _object.objectPrice;
        textPrice.text = objectPrice.ToString();

        // free objects and bought ones are owned
        isLocked = objectPrice > 0 && !PlayerManager.Instance.ownedObjectID.Contains(objectID);
        priceDisplay.SetActive(isLocked);
    }
    public void UnlockObject()
    {
        isLocked = false;
        // The check keeps each ID in the owned list once, even if the slot is unlocked again.
        if (!PlayerManager.Instance.ownedObjectID.Contains(objectID))
        {
            PlayerManager.Instance.ownedObjectID.Add(objectID);
        }
        priceDisplay.SetActive(false);
    }
    public void SelectObject()
    {
        SelectedImage.SetActive(true);

        isSelected = true;
    }

    public void UnselectObject()
    {
        SelectedImage.SetActive(false);

        isSelected = false;
    }
    public Sprite GetObjectSprite()
    {
        return spriteObject;
    }
    public int GetObjectPrice()
    {
        return objectPrice;
    }
    public bool GetIsLocked()
    {
        return isLocked;
    }
}
