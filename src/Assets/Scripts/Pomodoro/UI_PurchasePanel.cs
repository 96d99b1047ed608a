/*
 * Confirms the purchase of either a furniture object or an outfit, depending on which setup method
 * ran last. SetDisplay or SetDisplayOutfit stores the price and sprite and sets the mode.
 * OnClickConfirm then tries to spend the coins through PlayerManager. On success it unlocks the
 * item, selects or wears it, and hides the panel. Hiding the panel in furniture mode also closes
 * the object preview.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_PurchasePanel : MonoBehaviour
{
    public TextMeshProUGUI textPrice;
    public TextMeshProUGUI textPurchase;
    public GameObject textNotEnoughCoins;

    private int objectPrice;

    private UI_Object objectUI;
    public Image objectDisplay;

    private bool isOutfit = false; // to distinguish the two pop up types
    private int ObjectID;
    public UI_ObjectPanel objectPanel;

    private int ui_id;

    public UI_OutfitPanel outfitPanel;


    public void SetDisplay(UI_Object _object, int UI_id)
    {
        ui_id = UI_id;
        objectUI = _object;
        objectPrice = _object.GetObjectPrice();
        textPrice.text = objectPrice.ToString();
        objectDisplay.sprite = _object.GetObjectSprite();
        isOutfit = false;
    }

    public void SetDisplayOutfit(Outfit _outfit, int _id)
    {
        ObjectID = _id;
        objectPrice = _outfit.outfitPrice;
        textPrice.text = objectPrice.ToString();
        objectDisplay.sprite = _outfit.spriteOutfitUI;
        isOutfit = true;
    }

    public void OnClickCancel()
    {
        this.gameObject.SetActive(false);
    }

    public void OnClickConfirm()
    {
        if (isOutfit)
        {
            // On a false result nothing is unlocked, and the panel stays open with the
            // not-enough-coins message shown.
            if(PlayerManager.Instance.SpendCoins(objectPrice))
            {
                PlayerManager.Instance.UnlockOutfit(ObjectID);
                AudioManager.Instance.PlayUISound("purchase");
                outfitPanel.WearOutfit(ObjectID);
                gameObject.SetActive(false);
            }
            else
            {
                AudioManager.Instance.PlayUISound("noMoney");
                textNotEnoughCoins.SetActive(true);
            }
        }
        else
        {
            
            if (PlayerManager.Instance.SpendCoins(objectPrice))
            {
                objectUI.UnlockObject();
                AudioManager.Instance.PlayUISound("purchase");
                objectPanel.SelectFurniture(ui_id);
                gameObject.SetActive(false);
            }
            else
            {
                AudioManager.Instance.PlayUISound("noMoney");
                textNotEnoughCoins.SetActive(true);

            }
        }
    }


    /// <summary>
    /// Hides the warning each time the panel opens, so a failed attempt does not carry over to the
    /// next item.
    /// </summary>
    void OnEnable()
    {
        textNotEnoughCoins.SetActive(false);
    }

    /// <summary>
    /// Runs after a cancel and after a successful purchase alike, since both deactivate this
    /// object.
    /// </summary>
    void OnDisable()
    {
        if (!isOutfit)
        {
            // destroy object preview
            PlayerManager.Instance.PreviewObjectClose();
        }
    }
}
