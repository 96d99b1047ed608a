/*
 * Lists the scenes of one category as buttons and loads the chosen scene if it is unlocked. One
 * button is instantiated from the prefab for each scene whose category matches. The buttons are
 * kept in SceneButtons and destroyed again before the panel closes. Opening the panel starts with
 * the relax category. Hover callbacks record a scene ID and raise events, and listeners read the
 * ID back through GetHoverSceneID.
 */
using I2.Loc;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_SceneSelection : MonoBehaviour
{

    public GameObject Prefab_SceneSelectionButton;
    public Transform objectContainer;

    public UnityEvent onHoverScene;
    public UnityEvent onHoverSceneOff;
    private int hoverSceneID = 0;

    List<UI_SceneSelectionButton> SceneButtons = new List<UI_SceneSelectionButton>();

    void Start()
    {
        
    }
    void OnEnable()
    {
        CreateSceneButtons(SceneCategory.relax);
    }

    /// <summary>
    /// Clears the current buttons, then maps 0 to adventure, 1 to study and 2 to relax; any other
    /// index leaves the list empty.
    /// </summary>
    private void OnClickCategory(int buttonIndex)
    {
        DeleteSceneButtons();
        
        switch (buttonIndex)
        {
            case 0:
                CreateSceneButtons(SceneCategory.adventure);
                break;
            case 1:
                CreateSceneButtons(SceneCategory.study);
                break;
            case 2:
                CreateSceneButtons(SceneCategory.relax);
                break;
            default:
                break;
        }
    }

    private void CreateSceneButtons(SceneCategory _category)
    {
        // i is the position in the scene list, while j counts only matching scenes, so j is the
        // button's position in SceneButtons when the list starts empty. For example, if scenes 0
        // and 2 are relax, their buttons get indices 0 and 1.
        int j = 0;
        for(int i = 0; i < PlayerManager.Instance.sceneDataList.Scenes.Count; i++)
        {
            if (PlayerManager.Instance.GetSceneData(i).sceneCategory == _category)
            {
                GameObject newButton = Instantiate(Prefab_SceneSelectionButton, objectContainer);
                newButton.GetComponent<UI_SceneSelectionButton>().SetUpSceneSelectionButton(PlayerManager.Instance.GetSceneData(i), this);
                SceneButtons.Add(newButton.GetComponent<UI_SceneSelectionButton>());
                int buttonIndex = j; // Capture index for listener
                SceneButtons[j].GetComponent<Button>().onClick.AddListener(() => OnClickScene(buttonIndex));
                j++;
            }
        }
    }

    private void OnClickScene(int buttonIndex)
    {
        // check if scene is unlocked
        if (SceneButtons[buttonIndex].IsUnlock())
        {
            SceneTransitionManager.Instance.LoadNewScene(SceneButtons[buttonIndex].GetSceneID());
            // Closing is delayed by one second through Invoke, which finds ClosePanel by its name;
            // renaming that method would stop the panel from closing.
            Invoke("ClosePanel", 1f);
        }
    }

    private void ClosePanel()
    {
        DeleteSceneButtons();
        gameObject.SetActive(false);
    }

    private void DeleteSceneButtons()
    {
        if (SceneButtons.Count > 0)
        {
            foreach (UI_SceneSelectionButton _button in SceneButtons)
            { Destroy(_button.gameObject); }
        }
        SceneButtons.Clear();
    }

    public void ButtonClosePanel()
    {
        DeleteSceneButtons();
        gameObject.SetActive(false);
    }
    public void ButtonBackToCategory()
    {
    }

    public void SceneHover(int i)
    {
        hoverSceneID = i;
        onHoverScene.Invoke();
    }
    public void SceneHoverOff()
    {
        onHoverSceneOff.Invoke();
    }
    public int GetHoverSceneID()
    {  return hoverSceneID; }


}
