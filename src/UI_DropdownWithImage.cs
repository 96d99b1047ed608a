/*
 * Fills a TextMeshPro dropdown with one image-only option per sprite and mirrors the chosen
 * option's sprite into a separate Image, so option indices must match the order of optionImages.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UI_DropdownWithImage : MonoBehaviour
{
    public TMP_Dropdown dropdown;
    public List<Sprite> optionImages; // Match each dropdown option
    public Image selectedImage;

    void Start()
    {
        PopulateDropdown();
        dropdown.onValueChanged.AddListener(UpdateSelectedImage);
    }

    void PopulateDropdown()
    {
        dropdown.options.Clear();

        foreach (var sprite in optionImages)
        {
            TMP_Dropdown.OptionData option = new TMP_Dropdown.OptionData();
            option.image = sprite;
            dropdown.options.Add(option);
        }

        dropdown.RefreshShownValue();
        // This is called directly because the listener isn't attached yet; the lookup needs at
        // least one sprite in the list.
        UpdateSelectedImage(dropdown.value);
    }

    void UpdateSelectedImage(int index)
    {
        selectedImage.sprite = optionImages[index];
    }
}
