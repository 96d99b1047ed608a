using System.IO;
using I2.Loc;
using Steamworks;
using Steamworks.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    // Job 1: first launch makes the default save and a backup, applies FPS, sets weather, ambient and music
    [Fact]
    public void FirstLaunchThenSavedGame()
    {
        Boot();

        // The first launch lands in the home desk scene with level 1 and exactly one timed backup.
        Assert.Equal("Scene_Oltak_Home_Desk", SceneManager.GetActiveScene().name);
        Assert.Equal(1, ES3.Load<int>("level", "SaveFile.es3"));
        Assert.Single(Directory.GetFiles(Path.Combine(DataPath, "Backups"), "SaveFile_*.es3"));
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(Weather.sunset, WeatherManager.Instance.GetCurrentWeather());
        Assert.Equal("Study Beats 1", Field<AudioSource>(MusicPlayerBT.Instance, "m_AudioSource").clip.name);
        Host.Run(2f); // past the end of the 1 s clips: the weather and ambient sources loop
        Assert.Equal("sunsetSounds", Playing("WeatherSource"));
        Assert.Equal("ambientHome", Playing("AmbientSource"));
        Assert.Empty(Host.Errors);

        ES3.Save("coins", 42, "SaveFile.es3");
        ES3.Save("targetFPS", 30, "SaveFile.es3");
        ES3.Save("selectedLanguage", "French", "SaveFile.es3");
        // The second boot reads the saved coins, FPS and language. It also adds a pre-update
        // backup and a second timed backup.
        CloseGame();
        Boot();

        Assert.Equal(42, Player.GetPlayerCoins());
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal("French", LocalizationManager.CurrentLanguage);
        Assert.True(File.Exists(Path.Combine(DataPath, "preUpdateBackup.es3")));
        Assert.Equal(2, Directory.GetFiles(Path.Combine(DataPath, "Backups"), "SaveFile_*.es3").Length);
    }

    // Job 24: Steam stand-in started, callbacks run across scenes, the home room's achievement unlocked once
    [Fact]
    public void SteamStartsAndUnlocksAchievement()
    {
        Boot();

        Assert.True(SteamClient.IsValid);
        int callbacks = SteamClient.CallbacksRun;
        Host.Step();
        Assert.True(SteamClient.CallbacksRun > callbacks); // still run once the home room is loaded
        // Reaching the home room unlocks only its own achievement.
        Assert.True(new Achievement("ACH_OLTAK").State);
        Assert.True(Player.IsAchievementUnlocked("ACH_OLTAK"));
        Assert.False(Player.IsAchievementUnlocked("ACH_TIMER"));
    }

    // Job 25: player data written from PlayerManager's values and read back
    [Fact]
    public void PlayerDataRoundTripsAsJson()
    {
        Managers();
        // 120 XP from level 1 is enough for level 2.
        Player.ReceiveXP(120);
        Player.ownedObjectID.Add("shelf_1");

        SaveSystem.savePlayerData();
        PlayerData data = SaveSystem.LoadPlayerData();

        Assert.True(File.Exists(Path.Combine(DataPath, "player.data")));
        Assert.Equal(2, data.level);
        Assert.Equal(Player.GetPlayerXP(), data.experience);
        Assert.Equal(new[] { "shelf_1" }, data.ownedObjectID);
    }
}
