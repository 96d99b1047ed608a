/*
 * Builds a grid of elemental buttons from ElementalData and shows details for the one the player
 * picks. Start subscribes to PlayerManager's found event and creates one button per elemental,
 * marking the owned ones and the saved selection. OnEnable moves the camera and reopens the saved
 * selection's details. Button i and Elementals[i] share an index, which is also the id passed to
 * PlayerManager, and -1 means nothing is selected. Only owned elementals can be selected;
 * selecting one clears the others, fills the display and stores the choice.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using I2.Loc;

public class UI_ElementalsPanel : MonoBehaviour
{
    public ElementalData elementalData;
    public GameObject UI_elementalButtonPrefab;
    public Transform objectContainer;
    public GameObject PanelDisplay;
    public AnimationClip spriteNotDiscovered;
    public Image imageElemental;
    public TextMeshProUGUI elementalName;
    public TextMeshProUGUI elementalDescription;
    public Sprite imageEmpty;
    /// <summary>
    /// Filled in Start in the same order as elementalData.Elementals, so a list position equals the
    /// elemental index.
    /// </summary>
    public List<UI_ElementalButton> elementalButtons = new List<UI_ElementalButton>();
    
    private CameraDrag cameraDrag;
    private void Start() {
        PlayerManager.Instance.onElementalFound.AddListener(UpdateElemental);
        CreateElementalButtons();
    }

    private void OnEnable() {
        GameObject cameraManager = GameObject.FindWithTag("CameraManager");
        if (cameraManager != null)
            {
                cameraDrag = cameraManager.GetComponent<CameraDrag>();
            }
        cameraDrag.CameraGoMidLeft();
        int savedElemental = PlayerManager.Instance.selectedElemental;
        // -1 is the no-selection value stored by ButtonHideElemental.
        if (savedElemental != -1) {
            PanelDisplay.SetActive(true);
            SetUpElementalDisplay(savedElemental);
        } else {
            PanelDisplay.SetActive(false);
        }
    }

    private void CreateElementalButtons() {
        for (int i = 0; i < elementalData.Elementals.Count; i++) {
            GameObject gameObject = Instantiate(UI_elementalButtonPrefab, objectContainer);
            elementalButtons.Add(gameObject.GetComponent<UI_ElementalButton>());
            elementalButtons[i].SetUpObject(elementalData.Elementals[i]);
            if (PlayerManager.Instance.ElementalIsOwned(i)) {
                elementalButtons[i].ElementalIsOwned();
            }
            if (i == PlayerManager.Instance.selectedElemental) {
                elementalButtons[i].SelectElemental();
            }
            // Add listener
            int buttonIndex = i; //must be defined before so that each listener works
            elementalButtons[i].GetComponent<Button>().onClick.AddListener(() => OnButtonClick(buttonIndex));
        }
    }

    private void OnButtonClick(int buttonIndex) {
        if (PlayerManager.Instance.ElementalIsOwned(buttonIndex))
        {
            // Clearing first keeps at most one button marked as selected.
            UnselecAllElementals();
            elementalButtons[buttonIndex].SelectElemental();
            SetUpElementalDisplay(buttonIndex);
            PlayerManager.Instance.ElementalSelection(buttonIndex);
            AudioManager.Instance.PlayUISound("elementalChange");
        }
    }
    private void UnselecAllElementals() {
        foreach (UI_ElementalButton elementalButton in elementalButtons)
        {
            elementalButton.UnselectElemental();
        }
        // Blanks the detail fields so a hidden or changed selection leaves no stale text.
        elementalName.text = "";
        elementalDescription.text = "";
        imageElemental.sprite = imageEmpty;
    }

    private void SetUpElementalDisplay(int i){
        if (PlayerManager.Instance.ElementalIsOwned(i)) {
            PanelDisplay.SetActive(true);
            imageElemental.sprite = elementalData.Elementals[i].elementalSprite;
            elementalName.text = LocalizationManager.GetTranslation(elementalData.Elementals[i].elementalName);
            elementalDescription.text = LocalizationManager.GetTranslation(elementalData.Elementals[i].elementalDescription);
        } else {
            elementalName.text = "???";
            elementalDescription.text = "??????";
        }
    }

    /// <summary>
    /// Runs on each found event and marks every owned elemental again, so buttons already owned get
    /// the call again too.
    /// </summary>
    private void UpdateElemental() {
        for (int i = 0; i < elementalData.Elementals.Count; i++) {
            if (PlayerManager.Instance.ElementalIsOwned(i)) {
                elementalButtons[i].ElementalIsOwned();
            }
        }
    }

    /// <summary>
    /// Stores -1 so the next OnEnable hides the detail panel.
    /// </summary>
    public void ButtonHideElemental() {
        PlayerManager.Instance.ElementalSelection(-1);
        UnselecAllElementals();
    }





}
