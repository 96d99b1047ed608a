/*
 * Drives one entry in a scene-selection list. SetUpSceneSelectionButton fills in the sprite,
 * localized name and IDs, then the lock state is computed from the player's level and recomputed
 * whenever PlayerManager raises onLevelUp. Unlocked entries show a "new" icon until the scene is
 * visited. Only unlocked entries react to pointer hover, by highlighting themselves and reporting
 * to the owning UI_SceneSelection.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_SceneSelectionButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    public Image imageScene;
    public TextMeshProUGUI textSceneName;

    public GameObject imageSelected;

    private string sceneNameID;
    private int sceneID;

    private UI_SceneSelection sceneSelectionManager;

    public GameObject imageLock;
    private bool isUnlock = false;


    public GameObject iconNew;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start() 
    {
        // The listener stays for the object's lifetime; OnDestroy removes it so a destroyed button
        // is not called on later level-ups.
        PlayerManager.Instance.onLevelUp.AddListener(LevelUp);
    }

    void OnDestroy()
    {
        PlayerManager.Instance.onLevelUp.RemoveListener(LevelUp);
    }

    public void SetUpSceneSelectionButton(SceneData _scene, UI_SceneSelection _sceneSelectionManager)
    {
        imageScene.sprite = _scene.sceneSprite;
        SetSceneNameLocalized(_scene.sceneID); 
        sceneNameID = _scene.sceneNameID;
        imageSelected.SetActive(false);
        
        sceneID = _scene.sceneID;

        sceneSelectionManager = _sceneSelectionManager;

        // Invoked by method name after 0.1 s, so renaming LevelUp silently breaks the initial lock
        // check.
        Invoke("LevelUp", 0.1f);
    }

    private void LevelUp()
    {
        // Locked when sceneID - 1 exceeds the player level; e.g. at level 2, scene 3 is unlocked
        // (2 > 2 is false) and scene 4 is locked (3 > 2).
        if (sceneID-1 > PlayerManager.Instance.GetPlayerLevel())
        {
            imageLock.SetActive(true);
            isUnlock = false;

            iconNew.SetActive(false);
        }
        else
        {
            imageLock.SetActive(false);
            isUnlock = true;
            if (PlayerManager.Instance.CheckIfSceneIsVisited(sceneID)) iconNew.SetActive(false); else iconNew.SetActive(true);
        }
    }

    public string GetSceneNameID()
    {return sceneNameID; }

    public int GetSceneID() { return sceneID; }


    public bool IsUnlock()
    {  return isUnlock; }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hover and the manager callbacks are ignored while locked, so the highlight never shows
        // on a locked scene.
        if (isUnlock)
        {
            imageSelected.SetActive(true);
            sceneSelectionManager.SceneHover(sceneID);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (isUnlock)
        {
            imageSelected.SetActive(false);
            sceneSelectionManager.SceneHoverOff();
        }
    }

    private void SetSceneNameLocalized(int i)
    {
        // IDs 1 to 5 map to their own translation keys; any other ID falls back to the
        // SCENE.NAME.00 key.
        switch (i)
        {
            case 1:
                textSceneName.text = LocalizationManager.GetTranslation("SCENE.NAME.01");
                break;
            case 2:
                textSceneName.text = LocalizationManager.GetTranslation("SCENE.NAME.02");
                break;
            case 3:
                textSceneName.text = LocalizationManager.GetTranslation("SCENE.NAME.03");
                break;
            case 4:
                textSceneName.text = LocalizationManager.GetTranslation("SCENE.NAME.04");
                break;
            case 5:
                textSceneName.text = LocalizationManager.GetTranslation("SCENE.NAME.05");
                break;
            default:
                textSceneName.text = LocalizationManager.GetTranslation("SCENE.NAME.00");
                break;
        }

    }

}
