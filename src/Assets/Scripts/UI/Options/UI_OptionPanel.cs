/*
 * Each time the panel is enabled, fills a resolution dropdown and a fullscreen toggle from the
 * current screen state. The player's choices are applied through Screen.SetResolution. Duplicate
 * sizes from Screen.resolutions are collapsed so each width and height pair appears once.
 * SelectedResolutionList keeps the Resolution behind each dropdown entry at the same index. The
 * panel also toggles the help, credit and advanced option subpanels, and has buttons that grant
 * fixed amounts of coins and XP.
 */
using I2.Loc;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_OptionPanel : MonoBehaviour
{
    public TMP_Dropdown resolutionDropdown;
    public Toggle isFullScreenToggle;

    private List<Resolution> SelectedResolutionList = new List<Resolution>();

    private float currentRefreshRate;
    private Resolution[] allResolutions;

    private bool isFullScreen = false;
    private int selectedResolution;
    public GameObject cheatPanel;

    public GameObject helpPanel;
    public GameObject creditPanel;
    public GameObject advancedOptionPanel;

    int gameWidth;
    int gameHeight;

    void Update()
    {
    }

    void OnEnable()
    {
        // The size at enable time is kept so SetResolution can skip calls that would not change
        // it.
        gameWidth = Screen.width;
        gameHeight = Screen.height;

        allResolutions = Screen.resolutions;
        List<string> resolutions = new List<string>();

        string newRes;
        int selected = 0;
        SelectedResolutionList.Clear();
        int listSize = 0;
        foreach (Resolution resolution in allResolutions)
        {
            newRes = string.Format("{0} x {1}", resolution.width, resolution.height);
            // Screen.resolutions can list the same size at several refresh rates. Only the first
            // is kept, so dropdown index and list index stay aligned.
            if (resolutions.Contains(newRes) == false)
            {
                resolutions.Add(newRes);
                SelectedResolutionList.Add(resolution);
                if (resolution.width == gameWidth && resolution.height == gameHeight)
                    selected = listSize;
                listSize++;
            }

        }
        resolutionDropdown.ClearOptions();
        resolutionDropdown.AddOptions(resolutions);

        resolutionDropdown.value = selected;
        resolutionDropdown.RefreshShownValue();

        isFullScreen = Screen.fullScreenMode == FullScreenMode.FullScreenWindow || Screen.fullScreenMode == FullScreenMode.ExclusiveFullScreen;
        isFullScreenToggle.isOn = isFullScreen;
        // The listener is added on every enable and removed in OnDisable, so it is registered once
        // while the panel is open.
        isFullScreenToggle.onValueChanged.AddListener(OnToggleValueChanged);

    }

    public void SetResolution()
    {
        // selectedResolution is updated only here. The fullscreen handlers therefore apply the
        // last size picked in the dropdown, or entry 0 if none has been picked yet.
        selectedResolution = resolutionDropdown.value;
        Resolution resolution = SelectedResolutionList[selectedResolution];
        if (gameWidth != resolution.width || gameHeight != resolution.height)
            Screen.SetResolution(resolution.width, resolution.height, isFullScreen);
    }

    public void SetFullScreen()
    {

        isFullScreen = isFullScreenToggle.isOn;
        Resolution resolution = SelectedResolutionList[selectedResolution];
        Screen.SetResolution(resolution.width, resolution.height, isFullScreen);

    }
    private void OnToggleValueChanged(bool isOn)
    {
        isFullScreen = isOn;
        Resolution resolution = SelectedResolutionList[selectedResolution];
        Screen.SetResolution(resolution.width, resolution.height, isFullScreen);
    }

    private void OnDisable()
    {
        // Clean up the listener when this object is disabled or destroyed
        if (isFullScreenToggle != null)
        {
            isFullScreenToggle.onValueChanged.RemoveListener(OnToggleValueChanged);
        }
    }

    public void OpenHelpPanel()
    {
        AudioManager.Instance.PlayUISound("clickIcon");

        if (helpPanel.activeSelf)
        {
            helpPanel.SetActive(false);
        }
        else
        {
            helpPanel.SetActive(true);
        }
    }

    public void OpenCreditPanel()
    {
        AudioManager.Instance.PlayUISound("clickIcon");

        if (creditPanel.activeSelf)
        {
            creditPanel.SetActive(false);
        }
        else
        {
            creditPanel.SetActive(true);
        }
    }

    public void OpenAdvancedOptionPanel()
    {
        AudioManager.Instance.PlayUISound("clickIcon");

        if (advancedOptionPanel.activeSelf)
        {
            advancedOptionPanel.SetActive(false);
        }
        else
        {
            advancedOptionPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Adds a fixed 10 coins; AddXP below adds 800 XP.
    /// </summary>
    public void AddCoins()
    {
        PlayerManager.Instance.ReceiveCoins(10);
    }
    public void AddXP()
    {
        PlayerManager.Instance.ReceiveXP(800);
    }


}
