/*
 * Tests the screen, frame rate, advanced and language options. Each option is set through its own
 * UI control, and its effect is read on Screen, Application, QualitySettings, the localization
 * manager or the running managers. Most tests then relaunch from the save to check that the choice
 * was stored and applied at start. One test also resets the game and checks that every setting
 * returns to its default.
 */
using I2.Loc;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionTests : GameTest
{
    // Job 20: resolution, full screen and FPS/vSync applied and saved; a saved vSync is applied at start
    [Fact]
    public void ScreenAndFrameRateOptions()
    {
        Managers();
        UI_OptionPanel options = UI<UI_OptionPanel>("OptionPanel");
        FrameRateSetting fps = UI<FrameRateSetting>("FrameRate");
        // Three resolutions are offered, with the last one chosen at start; the FPS dropdown
        // starts at index 2.
        Assert.Equal(3, options.resolutionDropdown.options.Count);
        Assert.Equal(2, options.resolutionDropdown.value);
        Assert.Equal(2, fps.fpsDropdown.value);

        // Resolution index 0 gives a width of 1280.
        options.resolutionDropdown.value = 0;
        options.SetResolution();
        Assert.Equal(1280, Screen.width);
        options.isFullScreenToggle.isOn = false;
        Assert.False(Screen.fullScreen);
        options.OpenHelpPanel();
        Assert.False(options.helpPanel.activeSelf);

        // Index 1 sets 30 FPS. Turning vSync on sets the vSync count to 1, removes the frame limit
        // (−1) and locks the FPS dropdown.
        fps.fpsDropdown.value = 1;
        Assert.Equal(30, Application.targetFrameRate);
        fps.vSyncToggle.isOn = true;
        Assert.Equal(1, QualitySettings.vSyncCount);
        Assert.Equal(-1, Application.targetFrameRate);
        Assert.False(fps.fpsDropdown.interactable);

        // After the relaunch the saved vSync is applied again and the 30 FPS choice is still
        // stored.
        Relaunch();
        Assert.Equal(1, QualitySettings.vSyncCount);
        Assert.Equal(30, Player.GetTargetFPS());
    }

    private static UI_AdvancedOptions Advanced()
    {
        UI_AdvancedOptions advanced = UI<UI_AdvancedOptions>("AdvancedOptions");
        // The reset panel starts hidden, so OpenResetGamePanel can be seen showing it.
        advanced.resetGamePanel.SetActive(false);
        Host.Step();
        return advanced;
    }

    // Every advanced option is saved and read back by its users; fonts follow the language; the game can be reset
    [Fact]
    public void AdvancedOptionsSavedAndReset()
    {
        Managers();
        UI_AdvancedOptions advanced = Advanced();
        UI_Clock clock = UI<UI_Clock>("Clock");
        Host.Step();
        Assert.False(clock.Clock.activeSelf);

        // Index 0 gives a 30-second travel interval. After the reset, index 2 comes back with 120.
        advanced.intervalTravelDropdown.value = 0;
        Assert.Equal(30f, TravelMode.Instance.interval);
        advanced.isRandomWeatherToggle.isOn = false;
        advanced.isRandomPlaylistToggle.isOn = true;
        advanced.isPassiveXP.isOn = false;
        advanced.isFocusMode.isOn = false;
        advanced.isShowSafeForStream.isOn = false;
        advanced.showClock.isOn = true;
        advanced.PlaylistCompleteDropdown.value = 2;
        // The frame settings are changed here, so the reset can be seen bringing back 60 FPS with
        // vSync off.
        Player.SetTargetFPS(30, true);
        Assert.True(clock.Clock.activeSelf);
        Host.Step();
        Assert.Equal(System.DateTime.Now.ToString("HH:mm"), clock.clockText.text);

        LocalizationManager.CurrentLanguage = "Japanese";
        // Switching to Japanese swaps the dropdown's caption font and translates its options.
        Assert.Equal(advanced.japaneseFont, advanced.PlaylistCompleteDropdown.captionText.font);
        Assert.Contains("ランダムなプレイリスト", advanced.PlaylistCompleteDropdown.options[2].text);

        Relaunch();
        advanced = Advanced();
        clock = UI<UI_Clock>("Clock");
        Host.Step();
        Assert.Equal(0, advanced.intervalTravelDropdown.value);
        Assert.False(advanced.isRandomWeatherToggle.isOn);
        Assert.True(advanced.isRandomPlaylistToggle.isOn);
        Assert.False(advanced.isPassiveXP.isOn);
        Assert.False(advanced.isFocusMode.isOn);
        Assert.False(advanced.isShowSafeForStream.isOn);
        Assert.True(advanced.showClock.isOn);
        Assert.Equal(2, advanced.PlaylistCompleteDropdown.value);

        // Coins are added, so the reset can be seen bringing them back to the starting 3.
        Player.ReceiveCoins(40);
        advanced.OpenResetGamePanel();
        Assert.True(advanced.resetGamePanel.activeSelf);
        advanced.ConfirmResetGame();
        Assert.False(advanced.resetGamePanel.activeSelf);
        Assert.Equal(3, Player.GetPlayerCoins());
        Assert.Equal(120f, Player.GetTravelInterval());
        // the running game follows the defaults at once
        Assert.Equal(120f, TravelMode.Instance.interval);
        Assert.False(clock.Clock.activeSelf);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(new[] { 2, 0 }, new[] { advanced.intervalTravelDropdown.value, advanced.PlaylistCompleteDropdown.value });
        Assert.Equal(new[] { true, false, true, true, true, false }, new[] { advanced.isRandomWeatherToggle.isOn,
            advanced.isRandomPlaylistToggle.isOn, advanced.isPassiveXP.isOn, advanced.isFocusMode.isOn, advanced.isShowSafeForStream.isOn, advanced.showClock.isOn });
        // The reset must leave no file in the Backups folder.
        Assert.Empty(Directory.GetFiles(Path.Combine(DataPath, "Backups")));
    }

    // Job 21: the language dropdown switches translations, the choice is saved and restored at start
    [Fact]
    public void LanguageSavedAndRestored()
    {
        Managers();
        UI_LanguageDropdown language = UI<UI_LanguageDropdown>("Language");
        Host.Step();
        Assert.Equal(11, language.languageDropdown.options.Count);
        Assert.Equal("English", language.languageDropdown.captionText.text);
        Assert.Equal("Break", LocalizationManager.GetTranslation("UI.TIMER.BREAK"));

        language.languageDropdown.value = 1;
        Assert.Equal("French", LocalizationManager.CurrentLanguage);
        Assert.Equal("Pause", LocalizationManager.GetTranslation("UI.TIMER.BREAK"));
        // An unknown term comes back as the term itself.
        Assert.Equal("UNKNOWN.TERM", LocalizationManager.GetTranslation("UNKNOWN.TERM"));

        // The language is set back to English before the relaunch, so seeing French again proves
        // the saved choice is read at start.
        LocalizationManager.CurrentLanguage = "English";
        Relaunch();
        Assert.Equal("French", LocalizationManager.CurrentLanguage);
        language = UI<UI_LanguageDropdown>("Language");
        Host.Step();
        Assert.Equal(1, language.languageDropdown.value);
    }
}
