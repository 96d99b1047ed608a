using UnityEngine;

// An elemental slot of the elementals panel that can be selected
public class UI_ElementalButton : UI_ElementalSlot
{
    public GameObject SelectedImage;

    public void SetUpObject(Elemental _elemental)
    {
        // the undiscovered look is the same sprite, faded
        SetDataNameSprite(_elemental.elementalName, _elemental.elementalSprite, _elemental.elementalSprite);
    }

    public void ElementalIsOwned()
    {
        ElementalDiscovered();
    }

    public void SelectElemental()
    {
        SelectedImage.SetActive(true);
    }

    public void UnselectElemental()
    {
        SelectedImage.SetActive(false);
    }
}
