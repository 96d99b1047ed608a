/*
 * Builds one button per lore entry and shows the chosen entry's image, title and text. Start
 * subscribes to PlayerManager's unlock event and creates the buttons. Locked entries keep the
 * prefab's default look until UpdateLore fills them in after an unlock. Button i matches
 * loreData.Lores[i], and only unlocked entries respond to clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;


public class UI_LorePanel : MonoBehaviour
{
    public LoreData loreData;
    public GameObject UI_loreButtonPrefab;
    public Transform objectContainer;
    public GameObject PanelDisplay;
    public List<UI_LoreButton> loreButtons = new List<UI_LoreButton>();
    public Image imageLore;
    public TextMeshProUGUI loreTitle;
    public TextMeshProUGUI loreContent;

    private void Start() {
        PlayerManager.Instance.onUnlockedLore.AddListener(UpdateLore);
        CreateLoreButtons();
    }

    private void CreateLoreButtons() {
        for (int i = 0; i < loreData.Lores.Count; i++) {
            GameObject gameObject = Instantiate(UI_loreButtonPrefab, objectContainer);
            loreButtons.Add(gameObject.GetComponent<UI_LoreButton>());   
                    
            if (PlayerManager.Instance.LoreIsUnlocked(i)) {
                loreButtons[i].SetUpObject(loreData.Lores[i]);
            }

            // Entry 0 is selected and shown at start whether or not it is unlocked.
            if (i == 0) {
                loreButtons[i].SelectLore();
                SetUpLoreDisplay(i);
            }

            int buttonIndex = i;
            loreButtons[i].GetComponent<Button>().onClick.AddListener(() => OnButtonClick(buttonIndex));
        }
    }

    public void UpdateLore() {
        // Applies setup to every unlocked entry, so entries that were already unlocked are simply
        // set up again.
        for (int i = 0; i < loreData.Lores.Count; i++) {
            if (PlayerManager.Instance.LoreIsUnlocked(i)) {
                loreButtons[i].SetUpObject(loreData.Lores[i]);
            }
        }
    }

    private void OnButtonClick(int buttonIndex) {
        if (PlayerManager.Instance.LoreIsUnlocked(buttonIndex)) {
            UnselectAllLore();
            loreButtons[buttonIndex].SelectLore();
            SetUpLoreDisplay(buttonIndex);
        }
    }

    private void SetUpLoreDisplay(int i){
        PanelDisplay.SetActive(true);
        imageLore.sprite = loreData.Lores[i].mainImage;
        loreTitle.text = loreData.Lores[i].title;
        loreContent.text = loreData.Lores[i].contentText;
    }

    /// <summary>
    /// Only clears the highlights; OnButtonClick refills the display right after.
    /// </summary>
    private void UnselectAllLore() {
        foreach (UI_LoreButton loreButton in loreButtons)
        {
            loreButton.UnselectLore();
        }
    }
}
