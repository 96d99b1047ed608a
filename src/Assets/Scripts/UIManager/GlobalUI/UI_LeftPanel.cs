/*
 * Toggles a set of left-side panels, and each toggle plays a UI sound first. Most openers call
 * CloseAllLeftPanel before showing their own panel, so only that panel is left open. The hub
 * buttons are shown only when the active scene is the MAIN entry of GameScenes, which is checked
 * on every scene load. The sceneLoaded handler is subscribed in OnEnable and removed in OnDisable.
 * When a scene change begins, the transition manager's onChangingScene event also closes the
 * panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_LeftPanel : MonoBehaviour
{
    public GameObject PanelHubButtons;
    public GameObject PanelWeatherButtons;
    public GameObject PanelNotes;
    public GameObject PanelOutfit;
    public GameObject PanelElemental;
    public GameObject PanelObjectRoom;
    public GameObject PanelTask;
    public GameObject PanelPurchaseConfirm;
    public GameObject PanelTimer;
    public NoteManager noteManager;
    public GameObject PanelOption;
    public GameObject PanelSoundSettings;

    void Start()
    {
        // Registered once in Start on the transition manager singleton, so every panel in
        // CloseAllLeftPanel closes when a scene change begins.
        SceneTransitionManager.Instance.onChangingScene.AddListener(CloseAllLeftPanel);
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Reads the active scene's build index rather than the loaded scene parameter.
        if (SceneManager.GetActiveScene().buildIndex == (int)GameScenes.MAIN)
        {
            PanelHubButtons.SetActive(true);
        }
        else PanelHubButtons.SetActive(false);
    }

    public void OpenWeatherPanel()
    {
        AudioManager.Instance.PlayUISound("clickIcon");

        // A second click hides the weather buttons, and opening them leaves the other panels as
        // they are.
        if (PanelWeatherButtons.activeSelf)
        {
            PanelWeatherButtons.SetActive(false);
        }
        else
        {
            PanelWeatherButtons.SetActive(true);
        }
    }

    public void OpenTaskPanel()
    {
        AudioManager.Instance.PlayUISound("clickIcon");

        if (PanelTask.activeSelf)
        {
            PanelTask.SetActive(false);
        }
        else
        {
            // Notes is not part of CloseAllLeftPanel, so it is hidden here explicitly; the other
            // panels stay as they are.
            PanelNotes.SetActive(false);
            PanelTask.SetActive(true);
        }
    }

    public void OpenTimerPanel()
    {
        AudioManager.Instance.PlayUISound("clickIcon");

        if (PanelTimer.activeSelf)
        {
            PanelTimer.SetActive(false);
        }
        else
        {
            // Must run before the SetActive(true) below, because CloseAllLeftPanel also
            // deactivates PanelTimer; in the reverse order the timer would never appear.
            CloseAllLeftPanel();
            PanelTimer.SetActive(true);
        }
    }

    public void OpenNotesPanel()
    {
        AudioManager.Instance.PlayUISound("book");

        if (PanelNotes.activeSelf)
        {
            PanelNotes.SetActive(false);
        }
        else
        {
            CloseAllLeftPanel();
            // CloseAllLeftPanel leaves PanelTask open, so it is closed separately before notes is
            // shown.
            PanelTask.SetActive(false);
            PanelNotes.SetActive(true);
        }
    }

    public void OpenOutfitPanel()
    {
        AudioManager.Instance.PlayUISound("clickIcon");
        if (PanelOutfit.activeSelf)
        {
            PanelOutfit.SetActive(false);
        }
        else
        {
            CloseAllLeftPanel();
            PanelOutfit.SetActive(true);
        }
    }

    public void OpenElementalPanel()
    {
        AudioManager.Instance.PlayUISound("clickIcon");

        if (PanelElemental.activeSelf)
        {
            PanelElemental.SetActive(false);
            // After hiding, asks Unity to release assets that nothing references any more.
            Resources.UnloadUnusedAssets();
        }
        else
        {
            CloseAllLeftPanel();
            PanelElemental.SetActive(true);
        }
    }

    public void OpenObjectRoomPanel()
    {
        AudioManager.Instance.PlayUISound("clickIcon");

        if (PanelObjectRoom.activeSelf)
        {
            // The purchase confirmation closes together with the object room panel, so it cannot
            // remain on screen on its own.
            PanelPurchaseConfirm.SetActive(false);
            PanelObjectRoom.SetActive(false);
            Resources.UnloadUnusedAssets();
        }
        else
        {
            CloseAllLeftPanel();
            PanelObjectRoom.SetActive(true);
        }
    }

    /// <summary>
    /// Hides every panel except the hub buttons, notes and task panels; it is shared by the
    /// scene-change event and the openers above.
    /// </summary>
    public void CloseAllLeftPanel()
    {
        PanelWeatherButtons.SetActive(false);
        PanelOutfit.SetActive(false);
        PanelElemental.SetActive(false);
        PanelObjectRoom.SetActive(false);
        PanelTimer.SetActive(false);
        PanelPurchaseConfirm.SetActive(false);
        PanelOption.SetActive(false);
        PanelSoundSettings.SetActive(false);
    }
}
