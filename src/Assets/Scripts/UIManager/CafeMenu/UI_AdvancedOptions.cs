/*
 * Binds the advanced-options controls to the settings held by PlayerManager.Instance. Start reads
 * each stored value into its toggle or dropdown, then wires the control's change event to a
 * setter, so user edits are written straight back. The playlist-end dropdown is rebuilt whenever
 * I2 Localization reports a language change. OnLanguageChanged picks a font for currentLang and
 * then repopulates the options, which depend on that field. ConfirmResetGame resets the game and
 * rereads every control, and OpenResetGamePanel shows or hides the confirmation panel.
 */
using I2.Loc;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every serialized control and font field is expected to be assigned in the inspector, since the
/// handlers use them without null checks.
/// </summary>
public class UI_AdvancedOptions : MonoBehaviour
{
    public TMP_Dropdown intervalTravelDropdown;
    public Toggle isRandomWeatherToggle;
    public Toggle isRandomPlaylistToggle;
    public TMP_Dropdown PlaylistCompleteDropdown;
    public GameObject resetGamePanel;
    public Toggle isPassiveXP;
    public Toggle isFocusMode;
    public Toggle isShowSafeForStream;
    public Toggle showClock;

    /// <summary>
    /// Fonts applied to the playlist-end dropdown's visible text by OnLanguageChanged; defaultFont
    /// covers every language name not matched there.
    /// </summary>
    [Header("Font per Language")]
    public TMP_FontAsset defaultFont;
    public TMP_FontAsset japaneseFont;
    public TMP_FontAsset koreanFont;
    public TMP_FontAsset russianFont;
    public TMP_FontAsset chineseFont;

    /// <summary>
    /// Last language name read from LocalizationManager. PopulatePlaylistCompleteDropdown switches
    /// on it, so it must be set before the options are built. While it is null, that switch falls
    /// to the default, untagged labels.
    /// </summary>
    private string currentLang;

    void Start()
    {
        // The listener is attached before the dropdown is filled, so a change of index made by
        // PopulateTravelDropdown is passed on to SetTravelInterval.
        intervalTravelDropdown.onValueChanged.AddListener(ChangeActionInterval);
        PopulateTravelDropdown();

        // Each toggle gets its stored value before its listener is attached, so loading the value
        // does not call the setter back.
        isRandomWeatherToggle.isOn = PlayerManager.Instance.GetIsRandomWeather();
        isRandomWeatherToggle.onValueChanged.AddListener(OnToggleWeatherValueChanged);

        isRandomPlaylistToggle.isOn = PlayerManager.Instance.IsRandomPlaylist();
        isRandomPlaylistToggle.onValueChanged.AddListener(OnToggleRandomPlaylistValueChanged);

        isPassiveXP.isOn = PlayerManager.Instance.IsPassiveXP();
        isPassiveXP.onValueChanged.AddListener(OnTogglePassiveXPValueChanged);

        isFocusMode.isOn = PlayerManager.Instance.IsFocusMode();
        isFocusMode.onValueChanged.AddListener(OnToggleFocusModeValueChanged);

        isShowSafeForStream.isOn = PlayerManager.Instance.IsShowSafeForStream();
        isShowSafeForStream.onValueChanged.AddListener(OnTogglehowSafeForStreamValueChanged);

        showClock.isOn = PlayerManager.Instance.IsShwoClock();
        showClock.onValueChanged.AddListener(OnToggleShowClockValueChanged);


        PlaylistCompleteDropdown.onValueChanged.AddListener(ChangeNextPlaylistAction);
        PopulatePlaylistCompleteDropdown();
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the handler attached only while
        // the panel is active. A language change made while it is hidden is picked up by the call
        // below on the next enable. OnEnable runs before Start, so this call also sets currentLang
        // before Start fills the dropdown again.
        LocalizationManager.OnLocalizeEvent += OnLanguageChanged;
        OnLanguageChanged(); // Appeler une fois au démarrage
    }

    void OnDisable()
    {
        LocalizationManager.OnLocalizeEvent -= OnLanguageChanged;
    }

    /// <summary>
    /// Language names are matched exactly and case-sensitively. For example, "Chinese
    /// (Traditional)" selects chineseFont, while a name with no case, such as "Thai", gets
    /// defaultFont.
    /// </summary>
    void OnLanguageChanged()
    {
        currentLang = LocalizationManager.CurrentLanguage;
        TMP_FontAsset selectedFont = defaultFont;

        switch (currentLang)
        {
            case "Japanese":
                selectedFont = japaneseFont;
                break;
            case "Korean":
                selectedFont = koreanFont;
                break;
            case "Russian":
                selectedFont = russianFont;
                break;
            case "Chinese":
            case "chinese s":
            case "Chinese (Simplified)":
            case "Chinese (Traditional)":
                selectedFont = chineseFont;
                break;
            default:
                selectedFont = defaultFont;
                break;
        }

        PlaylistCompleteDropdown.captionText.font = selectedFont;

        // GetComponentsInChildren without includeInactive skips inactive children, so this reaches
        // only the active labels. The option list items take their font from the <font> tags added
        // in PopulatePlaylistCompleteDropdown.
        TMP_Text[] texts = PlaylistCompleteDropdown.GetComponentsInChildren<TMP_Text>();
        foreach (var txt in texts)
        {
            txt.font = selectedFont;
        }

        // 🛠 Fonctionne mais change la police des valeurs sélectionnées
        PlaylistCompleteDropdown.captionText.font = selectedFont;
        // RefreshShownValue redraws the caption from the current option so the new font shows at
        // once.
        PlaylistCompleteDropdown.RefreshShownValue();

        // Rebuilds the options with labels translated for the new language, which also reselects
        // the stored action.
        PopulatePlaylistCompleteDropdown();
    }

    /// <summary>
    /// Maps the stored travel interval in seconds to an option index: 120 gives index 2, shown as
    /// "2 min". A value matching no case, such as 45, leaves index 0 and shows "30s" without
    /// changing what is stored.
    /// </summary>
    private void PopulateTravelDropdown()
    {
        intervalTravelDropdown.ClearOptions();
        intervalTravelDropdown.AddOptions(new List<string> { "30s", "1 min", "2 min", "5 min", "10 min" });  // Options du dropdown

        // Sélectionnez l'option correspondant à la durée de trajet actuelle
        float currentInterval = PlayerManager.Instance.GetTravelInterval();
        int selectedIndex = 0; // Par défaut, 30 secondes
        switch (currentInterval)
        {
            case 30f: selectedIndex = 0; break; // 30s
            case 60f: selectedIndex = 1; break; // 1 min
            case 120f: selectedIndex = 2; break; // 2 min
            case 300f: selectedIndex = 3; break; // 5 min
            case 600f: selectedIndex = 4; break; // 10 min
        }
        intervalTravelDropdown.value = selectedIndex;
    }

    /// <summary>
    /// The array order must match the option labels in PopulateTravelDropdown: index 3 sets 300
    /// seconds, shown as "5 min". Indexes outside 0 to 4 are ignored.
    /// </summary>
    private void ChangeActionInterval(int index)
    {
        float[] intervals = { 30f, 60f, 120f, 300f, 600f }; // Valeurs en secondes = in seconds

        if (index >= 0 && index < intervals.Length)
        {
            PlayerManager.Instance.SetTravelInterval(intervals[index]);
        }
    }

    /// <summary>
    /// Each toggle handler passes the new state straight to the matching PlayerManager setter.
    /// </summary>
    private void OnToggleWeatherValueChanged(bool isOn)
    {
        PlayerManager.Instance.SetIsRandomWeather(isOn);
    }

    private void OnToggleRandomPlaylistValueChanged(bool isOn)
    {
        PlayerManager.Instance.SetIsRandomPlaylist(isOn);
    }

    private void OnTogglePassiveXPValueChanged(bool isOn)
    {
        PlayerManager.Instance.SetPassiveXP(isOn);
    }

    private void OnToggleFocusModeValueChanged(bool isOn)
    {
        PlayerManager.Instance.SetFocusMode(isOn);
    }

    private void OnTogglehowSafeForStreamValueChanged(bool isOn)
    {
        PlayerManager.Instance.SetShowSafeForStreamTag(isOn);
    }

    private void OnToggleShowClockValueChanged(bool isOn)
    {
        PlayerManager.Instance.SetShowClock(isOn);
    }

    /// <summary>
    /// Option order is fixed as repeat, next, random, so the stored next-playlist action is simply
    /// the option index. For Japanese, Korean, Russian and the Chinese names listed, each label is
    /// wrapped in a TextMeshPro &lt;font&gt; rich-text tag naming a font asset, so the list items
    /// render in that font. Other languages get the bare translated strings.
    /// </summary>
    private void PopulatePlaylistCompleteDropdown()
    {
        PlaylistCompleteDropdown.ClearOptions();

        List<string> options;
        // Translations are read on every call, so repopulating after a language change picks up
        // the new strings.
        string repeatPlaylist = LocalizationManager.GetTranslation("UI.OPTIONS.REPEATPLAYLIST");
        string nextPlaylist = LocalizationManager.GetTranslation("UI.OPTIONS.NEXTPLAYLIST");
        string randomPlaylist = LocalizationManager.GetTranslation("UI.OPTIONS.RANDOMPLAYLIST");

        switch (currentLang)
        {
            case "Japanese":
                options = new List<string>
                {
                    "<font=\"Japanese-font3-HonokaMaru\">" + repeatPlaylist + "</font>",
                    "<font=\"Japanese-font3-HonokaMaru\">" + nextPlaylist + "</font>",
                    "<font=\"Japanese-font3-HonokaMaru\">" + randomPlaylist + "</font>"
                };
                break;
            case "Korean":
                options = new List<string>
                {
                    "<font=\"Korean-Font-Nanum\">" + repeatPlaylist + "</font>",
                    "<font=\"Korean-Font-Nanum\">" + nextPlaylist + "</font>",
                    "<font=\"Korean-Font-Nanum\">" + randomPlaylist + "</font>"
                };
                break;
            case "Russian":
                options = new List<string>
                {
                    "<font=\"Japanese-font3-HonokaMaru\">" + repeatPlaylist + "</font>",
                    "<font=\"Japanese-font3-HonokaMaru\">" + nextPlaylist + "</font>",
                    "<font=\"Japanese-font3-HonokaMaru\">" + randomPlaylist + "</font>"
                };
                break;
            case "Chinese":
            case "chinese s":
            case "Chinese (Simplified)":
            case "Chinese s":
                options = new List<string>
                {
                    "<font=\"Chinese-Font\">" + repeatPlaylist + "</font>",
                    "<font=\"Chinese-Font\">" + nextPlaylist + "</font>",
                    "<font=\"Chinese-Font\">" + randomPlaylist + "</font>"
                };
                break;
            default:
                options = new List<string>
                {
                    repeatPlaylist,
                    nextPlaylist,
                    randomPlaylist
                };
                break;
        }

        PlaylistCompleteDropdown.AddOptions(options);
        // Setting value after AddOptions restores the stored selection. Once Start has attached
        // the listener, a change of index here is also sent to SetNextPlaylistAction.
        PlaylistCompleteDropdown.value = PlayerManager.Instance.GetNextPlaylistAction();
    }

    private void ChangeNextPlaylistAction(int index)
    {
        PlayerManager.Instance.SetNextPlaylistAction(index);
    }

    /// <summary>
    /// Toggles the confirmation panel, so a click while it is open closes it, with the click sound
    /// played either way.
    /// </summary>
    public void OpenResetGamePanel()
    {
        AudioManager.Instance.PlayUISound("clickIcon");
        if (resetGamePanel.activeSelf)
        {
            resetGamePanel.SetActive(false);
        }
        else
        {
            resetGamePanel.SetActive(true);
        }
    }

    // Confirm button of the reset game panel
    public void ConfirmResetGame()
    {
        // ResetGame runs first so the controls refreshed below read the reset values.
        PlayerManager.Instance.ResetGame();
        resetGamePanel.SetActive(false);

        // the controls show the new game's settings, as Start reads them
        PopulateTravelDropdown();
        // Assigning isOn fires each toggle's listener when the value differs, so the matching
        // setter receives the value just read.
        isRandomWeatherToggle.isOn = PlayerManager.Instance.GetIsRandomWeather();
        isRandomPlaylistToggle.isOn = PlayerManager.Instance.IsRandomPlaylist();
        isPassiveXP.isOn = PlayerManager.Instance.IsPassiveXP();
        isFocusMode.isOn = PlayerManager.Instance.IsFocusMode();
        isShowSafeForStream.isOn = PlayerManager.Instance.IsShowSafeForStream();
        showClock.isOn = PlayerManager.Instance.IsShwoClock();
        PopulatePlaylistCompleteDropdown();
    }
}
