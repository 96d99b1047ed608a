/*
 * Shows or hides a category tab's highlight by toggling its SelectedImage object.
 */
using UnityEngine;

public class UI_ObjectCategory : MonoBehaviour
{
    public GameObject SelectedImage;

    public void SelectCategory()
    {
        SelectedImage.SetActive(true);
    }

    public void UnselectCategory()
    {
        SelectedImage.SetActive(false);
    }
}
