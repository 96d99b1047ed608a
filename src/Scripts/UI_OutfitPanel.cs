/*
 * Builds one button per outfit when the panel starts. Each button is locked when the outfit costs
 * something and PlayerManager.outfitList does not mark it owned, and the outfit saved as current
 * is shown selected. A click on a locked button opens the purchase panel for that outfit, and any
 * other click wears it. WearOutfit clears every highlight, marks the chosen button owned and
 * selected, plays a sound and saves the choice through PlayerManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_OutfitPanel : MonoBehaviour
{
    public OutfitData outfitData;
    public GameObject UI_outfitButtonPrefab;
    public Transform objectContainer;
    public UI_PurchasePanel PanelPurchase;

    private List<UI_OutfitButton> outfitButtons = new List<UI_OutfitButton>();

    private void Start()
    {
        for (int i = 0; i < outfitData.Outfits.Count; i++)
        {
            GameObject outfitButton = Instantiate(UI_outfitButtonPrefab, objectContainer);
            outfitButtons.Add(outfitButton.GetComponent<UI_OutfitButton>());
            outfitButtons[i].SetUpObject(outfitData.Outfits[i]);

            // free outfits and bought ones are owned
            outfitButtons[i].isLocked = outfitData.Outfits[i].outfitPrice > 0 && !PlayerManager.Instance.outfitList[i];
            if (!outfitButtons[i].isLocked)
            {
                outfitButtons[i].OutfitIsOwned();
            }
            if (i == PlayerManager.Instance.GetCurrentOutfit())
            {
                outfitButtons[i].SelectOutfit();
            }

            // The index is copied so each listener keeps its own value, instead of every listener
            // seeing the loop variable's final value.
            int buttonIndex = i;
            outfitButtons[i].GetComponent<Button>().onClick.AddListener(() => OnButtonClick(buttonIndex));
        }
    }

    private void OnButtonClick(int buttonIndex)
    {
        if (outfitButtons[buttonIndex].GetIsLocked())
        {
            PanelPurchase.gameObject.SetActive(true);
            PanelPurchase.SetDisplayOutfit(outfitData.Outfits[buttonIndex], buttonIndex);
        }
        else
        {
            WearOutfit(buttonIndex);
        }
    }

    public void WearOutfit(int _id)
    {
        foreach (UI_OutfitButton outfitButton in outfitButtons)
        {
            outfitButton.UnselectOutfit();
        }
        // Wearing also unlocks the button, so an outfit worn right after buying shows as owned
        // without rebuilding the panel.
        outfitButtons[_id].isLocked = false;
        outfitButtons[_id].OutfitIsOwned();
        outfitButtons[_id].SelectOutfit();
        AudioManager.Instance.PlayUISound("changeClothes");
        PlayerManager.Instance.SetCurrentOutfit(_id);
    }
}
