/*
 * Keeps the player's progress and settings in one instance that survives scene loads. On Awake it
 * takes backups, checks and loads the ES3 save file, then applies the saved frame rate and
 * language and compares the saved bonus date with today. Every setter writes its own key to the
 * file at once, and most announce the change through a UnityEvent. XP turns into levels and coins
 * on a rising curve. The daily bonus is paid from Start on a new date, or from Update when the
 * date changes while the game runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using I2.Loc;
using Steamworks.Data;

public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake. Any later copy destroys its own object, so every caller reaches the
    /// same data.
    /// </summary>
    public static PlayerManager Instance { get; private set; }

    [Header("----Game Data------")]
    public SceneDataList sceneDataList;
    public LoreData loreData;
    public GameObject dailyXPPanel;

    [Header("----Events------")]
    public UnityEvent onReceiveXP;
    public UnityEvent onLevelUp;
    public UnityEvent onReceiveCoins;
    public UnityEvent onNewDay;
    public UnityEvent onRoomObjectChange;
    public UnityEvent onRoomObjectPreview;
    public UnityEvent onOutfitChange;
    public UnityEvent onElementalFound;
    public UnityEvent onElementalSelection;
    public UnityEvent onUnlockedLore;
    public UnityEvent onTravelIntervalChange;
    public UnityEvent onChageStreamTag;
    public UnityEvent onShowClock;

    // Level curve and rewards
    private const int MaxLevel = 1000;
    /// <summary>
    /// The cost of the next level is 100 + (level-1)·50. Level 1 needs 100 XP, level 2 needs 150
    /// and level 5 needs 300.
    /// </summary>
    private const int XPFirstLevel = 100;   // XP to go from level 1 to 2
    private const int XPPerLevel = 50;      // each level asks that much more
    private const int CoinsPerLevelUp = 10;
    private const int DailyXPBonus = 50;

    private const string SaveFileName = "SaveFile.es3";
    /// <summary>
    /// Created in Awake before LoadGame, and every read and write to the save file goes through it.
    /// </summary>
    private ES3Settings saveSettings;

    // Player
    private int level;
    private int coins;
    private int XP;
    /// <summary>
    /// The amount from the latest ReceiveXP call, kept so the UI can show what was just earned.
    /// </summary>
    private int xpReceived;
    private bool passiveXP;
    /// <summary>
    /// The yyyy-MM-dd key of the last day the bonus was paid. It loads as "" on a new game, so the
    /// first launch counts as a new day.
    /// </summary>
    private string lastXPBonusdate;
    /// <summary>
    /// The date Update compares against each frame to notice midnight.
    /// </summary>
    private DateTime today;
    public bool isNewDay;
    public bool isLoading;
    /// <summary>
    /// True for the whole run until GameLaunchedAlready is called. It is not saved.
    /// </summary>
    private bool gameJustLaunched = true;
    private bool firstTimeLaunched;

    // Room, outfits, elementals, scenes
    public int[] selectedObject;
    /// <summary>
    /// IDs of bought collectibles. UI_Object adds to it and SetRoomObject writes it to disk.
    /// </summary>
    public List<string> ownedObjectID;
    /// <summary>
    /// Indexed like OutfitData.Outfits and the buttons built by UI_OutfitPanel. The default holds
    /// 50 entries.
    /// </summary>
    public bool[] outfitList;
    private int currentIthyaOutfit;
    private bool[] elementalList;
    public int selectedElemental;
    /// <summary>
    /// Indexed by sceneID, with 200 entries by default. LoreIsUnlocked reads it too.
    /// </summary>
    private bool[] sceneIsVisited;
    private int previewObjectCategory;
    private int previewObjectID;
    private CameraDrag roomCamera;

    // Tasks
    private int currentDailyTask;
    /// <summary>
    /// One entry per date key, created on first use by GetDailyTaskData.
    /// </summary>
    private List<DailyTaskData> dailyTasks;

    // Settings
    private bool isRandomPlaylist;
    private int nextPlaylistAction;
    private bool isRandomWeather;
    private float travelInterval;
    private bool focusMode;
    private bool showStreamSafeTag;
    private bool showClock;
    private string selectedLanguage;
    private int alarmSoundID;
    private float volumeAlarm;
    private int timerDuration;
    private int timerDurationHours;
    private int timerDurationSeconds;
    private int pomodoroCount;
    private int pomodoroDuration;
    private int pomodoroBreak;
    private bool isTimerCountingUp;
    private int targetFPS;
    private bool vSyncOn;

    void Awake()
    {
        // A second copy, for example from scene 0 being loaded again, removes itself. It returns
        // before touching the save file, so the live instance's data is never reloaded.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);

        // Order: the pre-update backup is taken before the file is checked and read, and the
        // regular backup only after LoadGame has read it.
        saveSettings = new ES3Settings(SaveFileName);
        SaveBackupManager.CreatePreUpdateBackup();
        SaveRecoveryManager.CheckSaveIntegrity(saveSettings);
        LoadGame();
        SaveBackupManager.CreateBackup();
        FrameRateConfig.ApplySavedFrameRate();
        // The language is switched only when one was saved. The default "" leaves the
        // localization's current language in place.
        if (!string.IsNullOrEmpty(selectedLanguage))
        {
            LocalizationManager.CurrentLanguage = selectedLanguage;
        }

        today = DateTime.Today;
        // isNewDay is true whenever the saved key differs from today's, which includes the empty
        // key of a new game.
        isNewDay = lastXPBonusdate != DateKey(today);
    }

    void Start()
    {
        // The bonus writes today's key before paying, so at most one bonus is paid per date.
        if (isNewDay) GiveDailyBonus();
    }

    void Update()
    {
        // the date changed while the game runs
        if (DateTime.Today != today)
        {
            today = DateTime.Today;
            isNewDay = true;
            GiveDailyBonus();
            onNewDay.Invoke();
        }
    }

    private void LoadGame()
    {
        // Each key is read with the value given as SafeLoad's default. A reset game therefore
        // starts from level 1, 3 coins, a 25-minute timer, 2 pomodoros of 25 minutes with 5-minute
        // breaks, and 60 FPS.
        level = SaveUtils.SafeLoad("level", 1, saveSettings);
        coins = SaveUtils.SafeLoad("coins", 3, saveSettings);
        XP = SaveUtils.SafeLoad("XP", 0, saveSettings);
        passiveXP = SaveUtils.SafeLoad("passiveXP", true, saveSettings);
        lastXPBonusdate = SaveUtils.SafeLoad("lastXPBonusdate", "", saveSettings);
        ownedObjectID = SaveUtils.SafeLoad("ownedObjects", new List<string>(), saveSettings);
        // The default array sizes fix how many room slots (20), elementals (50), scenes (200) and
        // outfits (50) can be stored.
        selectedObject = SaveUtils.SafeLoad("selectedObject", new int[20], saveSettings);
        elementalList = SaveUtils.SafeLoad("elementalList", new bool[50], saveSettings);
        selectedElemental = SaveUtils.SafeLoad("selectedElemental", 0, saveSettings);
        sceneIsVisited = SaveUtils.SafeLoad("sceneIsVisited", new bool[200], saveSettings);
        outfitList = SaveUtils.SafeLoad("outfitList", new bool[50], saveSettings);
        currentIthyaOutfit = SaveUtils.SafeLoad("currentIthyaOutfit", 0, saveSettings);
        firstTimeLaunched = SaveUtils.SafeLoad("firstTimeLaunched", true, saveSettings);
        isRandomPlaylist = SaveUtils.SafeLoad("isRandomPlaylist", false, saveSettings);
        nextPlaylistAction = SaveUtils.SafeLoad("nextPlaylistAction", 0, saveSettings);
        isRandomWeather = SaveUtils.SafeLoad("isRandomWeather", true, saveSettings);
        travelInterval = SaveUtils.SafeLoad("travelInterval", 120f, saveSettings);
        focusMode = SaveUtils.SafeLoad("focusMode", true, saveSettings);
        showStreamSafeTag = SaveUtils.SafeLoad("showStreamSafeTag", true, saveSettings);
        currentDailyTask = SaveUtils.SafeLoad("currentDailyTask", 0, saveSettings);
        selectedLanguage = SaveUtils.SafeLoad("selectedLanguage", "", saveSettings);
        alarmSoundID = SaveUtils.SafeLoad("alarmSoundID", 0, saveSettings);
        volumeAlarm = SaveUtils.SafeLoad("volumeAlarm", 1f, saveSettings);
        timerDuration = SaveUtils.SafeLoad("timerDuration", 25, saveSettings);
        timerDurationHours = SaveUtils.SafeLoad("timerDurationHours", 0, saveSettings);
        timerDurationSeconds = SaveUtils.SafeLoad("timerDurationSeconds", 0, saveSettings);
        pomodoroCount = SaveUtils.SafeLoad("pomodoroCount", 2, saveSettings);
        pomodoroDuration = SaveUtils.SafeLoad("pomodoroDuration", 25, saveSettings);
        pomodoroBreak = SaveUtils.SafeLoad("pomodoroBreak", 5, saveSettings);
        isTimerCountingUp = SaveUtils.SafeLoad("isTimerCountingUp", false, saveSettings);
        showClock = SaveUtils.SafeLoad("showClock", false, saveSettings);
        targetFPS = SaveUtils.SafeLoad("targetFPS", 60, saveSettings);
        vSyncOn = SaveUtils.SafeLoad("vSyncOn", false, saveSettings);
        dailyTasks = SaveUtils.SafeLoad("dailyTasks", new List<DailyTaskData>(), saveSettings);
    }

    private void Save<T>(string key, T value)
    {
        // Each change is written as its own key at once, so the file holds every value set so far
        // even if the game stops.
        ES3.Save(key, value, saveSettings);
    }

    // Reset game panel: back to a new game
    public void ResetGame()
    {
        // Deletes the file and every backup, then reloads so all fields return to their SafeLoad
        // defaults. The events let open panels redraw, and the default frame rate is applied
        // again.
        ES3.DeleteFile(SaveFileName);
        SaveBackupManager.DeleteAllBackups();
        SaveRecoveryManager.CheckSaveIntegrity(saveSettings);
        LoadGame();
        onReceiveXP.Invoke();
        onReceiveCoins.Invoke();
        onRoomObjectChange.Invoke();
        onOutfitChange.Invoke();
        onElementalSelection.Invoke();
        onTravelIntervalChange.Invoke();
        onChageStreamTag.Invoke();
        onShowClock.Invoke();
        FrameRateConfig.ApplySavedFrameRate();
    }

    // ---------- XP, level, coins ----------

    public void ReceiveXP(int _xp)
    {
        // The loop can pass several levels in one call. For example, at level 1 with 80 XP,
        // receiving 150 gives 230; paying 100 leaves 130 at level 2 and adds 10 coins, and 130 is
        // below 150, so it stops. At MaxLevel XP keeps growing without levelling.
        xpReceived = _xp;
        XP += _xp;
        bool leveledUp = false;
        while (level < MaxLevel && XP >= GetXPtoNextLevel())
        {
            XP -= GetXPtoNextLevel();
            level++;
            coins += CoinsPerLevelUp;
            leveledUp = true;
        }
        // All three values are saved even without a level-up, since XP changed anyway.
        Save("XP", XP);
        Save("level", level);
        Save("coins", coins);

        // The level-up and coin events fire before onReceiveXP, so XP listeners see the final
        // level and coins.
        if (leveledUp)
        {
            onLevelUp.Invoke();
            onReceiveCoins.Invoke();
        }
        onReceiveXP.Invoke();
    }

    public int GetXPtoNextLevel() { return XPFirstLevel + (level - 1) * XPPerLevel; }
    /// <summary>
    /// For example, 130 XP at level 2 gives 130/150 ≈ 0.87. At MaxLevel XP can exceed the cost, so
    /// the value can go above 1.
    /// </summary>
    public float GetXPFillValue() { return (float)XP / GetXPtoNextLevel(); }
    public int GetXPReceived() { return xpReceived; }
    public int GetPlayerXP() { return XP; }
    public int GetPlayerLevel() { return level; }
    public int GetCoinsRewardDisplay() { return CoinsPerLevelUp; }
    public int GetPlayerCoins() { return coins; }

    public void ReceiveCoins(int _coins)
    {
        coins += _coins;
        Save("coins", coins);
        onReceiveCoins.Invoke();
    }

    /// <summary>
    /// With too few coins nothing changes and false is returned. Spending exactly all coins is
    /// allowed and leaves 0.
    /// </summary>
    public bool SpendCoins(int price)
    {
        if (coins < price) return false;
        coins -= price;
        Save("coins", coins);
        onReceiveCoins.Invoke();
        return true;
    }

    public bool IsPassiveXP() { return passiveXP; }
    public void SetPassiveXP(bool _passiveXP) { passiveXP = _passiveXP; Save("passiveXP", passiveXP); }

    // ---------- Daily ----------

    private static string DateKey(DateTime date) { return date.ToString("yyyy-MM-dd"); }

    private void GiveDailyBonus()
    {
        // The date is stored before the XP is paid.
        lastXPBonusdate = DateKey(today);
        Save("lastXPBonusdate", lastXPBonusdate);
        ReceiveXP(DailyXPBonus);
        // The panel is optional; without one the bonus is paid silently.
        if (dailyXPPanel != null) dailyXPPanel.SetActive(true);
    }

    private DailyTaskData GetDailyTaskData(DateTime date)
    {
        string key = DateKey(date);
        // Returns the entry for that date, creating and appending an empty one the first time a
        // date is used.
        DailyTaskData day = dailyTasks.Find(d => d.date == key);
        if (day == null)
        {
            day = new DailyTaskData { date = key };
            dailyTasks.Add(day);
        }
        return day;
    }

    public void SaveCompletedTask(string task, DateTime date)
    {
        GetDailyTaskData(date).completedTaskIds.Add(task);
        Save("dailyTasks", dailyTasks);
    }

    public void SaveFocusTime(float seconds)
    {
        // Seconds are added to the day's total as minutes, so 90 s adds 1.5. The day is taken from
        // the current time.
        GetDailyTaskData(DateTime.Now).focusTimeInMinutes += seconds / 60f;
        Save("dailyTasks", dailyTasks);
    }

    public void TaskComplete()
    {
        // A running count that only goes up and is saved on each call.
        currentDailyTask++;
        Save("currentDailyTask", currentDailyTask);
    }

    // ---------- Room ----------

    public void SetRoomObject(int id, RoomObject type)
    {
        // The owned list is saved here too, because UI_Object.UnlockObject adds bought IDs without
        // saving them.
        selectedObject[(int)type] = id;
        Save("selectedObject", selectedObject);
        Save("ownedObjects", ownedObjectID);
        onRoomObjectChange.Invoke();
    }

    public void PreviewRoomObject(int category, int id)
    {
        // A preview is held in memory only. PreviewObjectClose fires onRoomObjectChange so
        // listeners redraw the saved selection instead.
        previewObjectCategory = category;
        previewObjectID = id;
        onRoomObjectPreview.Invoke();
    }

    public void PreviewObjectClose() { onRoomObjectChange.Invoke(); }
    public int GetPreviewObjectCategory() { return previewObjectCategory; }
    public int GetPreviewObjectID() { return previewObjectID; }
    public void SetUpRoomCamera(CameraDrag cameraDrag) { roomCamera = cameraDrag; }
    public CameraDrag GetRoomCamera() { return roomCamera; }

    // ---------- Outfits ----------

    public void UnlockOutfit(int id)
    {
        // id is the outfit's index in OutfitData.Outfits, the same index UI_OutfitPanel reads from
        // outfitList.
        outfitList[id] = true;
        Save("outfitList", outfitList);
    }

    public int GetCurrentOutfit() { return currentIthyaOutfit; }

    public void SetCurrentOutfit(int id)
    {
        currentIthyaOutfit = id;
        Save("currentIthyaOutfit", currentIthyaOutfit);
        onOutfitChange.Invoke();
    }

    // ---------- Elementals ----------

    public bool ElementalIsOwned(int id) { return id >= 0 && id < elementalList.Length && elementalList[id]; }

    public void ElementalFound(int id)
    {
        elementalList[id] = true;
        Save("elementalList", elementalList);
        onElementalFound.Invoke();
    }

    // -1 = no elemental in the room
    public void ElementalSelection(int id)
    {
        selectedElemental = id;
        Save("selectedElemental", selectedElemental);
        onElementalSelection.Invoke();
    }

    // ---------- Scenes and lore ----------

    public SceneData GetSceneData(int i) { return sceneDataList.Scenes[i]; }
    public int GetNumberOfScenes() { return sceneDataList.Scenes.Count; }
    public bool CheckIfSceneIsVisited(int sceneID) { return sceneIsVisited[sceneID]; }

    public void MarkSceneAsVisited(int sceneID)
    {
        // Only the first visit saves and can announce a lore unlock. Later visits return at once.
        if (sceneIsVisited[sceneID]) return;
        sceneIsVisited[sceneID] = true;
        Save("sceneIsVisited", sceneIsVisited);
        // The event fires when any lore entry is unlocked by this scene. Without lore data the
        // visit is still saved.
        if (loreData != null && loreData.Lores.Exists(lore => lore.sceneUnlock_id == sceneID))
        {
            onUnlockedLore.Invoke();
        }
    }

    /// <summary>
    /// Lore i is unlocked once its scene was visited. With the example data, lore 0 unlocks after
    /// sceneID 2.
    /// </summary>
    public bool LoreIsUnlocked(int i) { return sceneIsVisited[loreData.Lores[i].sceneUnlock_id]; }

    // ---------- Launch, loading, achievements ----------

    public bool isGameJustLaunch() { return gameJustLaunched; }

    public void GameLaunchedAlready()
    {
        gameJustLaunched = false;
        // The flag is written to disk only on the first launch that reaches this call.
        if (firstTimeLaunched)
        {
            firstTimeLaunched = false;
            Save("firstTimeLaunched", firstTimeLaunched);
        }
    }

    /// <summary>
    /// Achievements are looked up by name through Steamworks; nothing about them is kept in the
    /// save file.
    /// </summary>
    public bool IsAchievementUnlocked(string achievementName) { return new Achievement(achievementName).State; }
    public void UnlockAchievement(string achievementName) { new Achievement(achievementName).Trigger(); }

    // ---------- Settings ----------

    public bool IsRandomPlaylist() { return isRandomPlaylist; }
    public void SetIsRandomPlaylist(bool value) { isRandomPlaylist = value; Save("isRandomPlaylist", value); }

    // 0 repeat the playlist, 1 next playlist, 2 random playlist
    public int GetNextPlaylistAction() { return nextPlaylistAction; }
    public void SetNextPlaylistAction(int value) { nextPlaylistAction = value; Save("nextPlaylistAction", value); }

    public bool GetIsRandomWeather() { return isRandomWeather; }
    public void SetIsRandomWeather(bool value) { isRandomWeather = value; Save("isRandomWeather", value); }

    public float GetTravelInterval() { return travelInterval; }
    public void SetTravelInterval(float value)
    {
        travelInterval = value;
        Save("travelInterval", value);
        onTravelIntervalChange.Invoke();
    }

    public bool IsFocusMode() { return focusMode; }
    public void SetFocusMode(bool value) { focusMode = value; Save("focusMode", value); }

    public bool IsShowSafeForStream() { return showStreamSafeTag; }
    public void SetShowSafeForStreamTag(bool value)
    {
        showStreamSafeTag = value;
        Save("showStreamSafeTag", value);
        onChageStreamTag.Invoke();
    }

    public bool IsShwoClock() { return showClock; }
    public void SetShowClock(bool value)
    {
        showClock = value;
        Save("showClock", value);
        onShowClock.Invoke();
    }

    public void SaveSelectedLanguage(string language) { selectedLanguage = language; Save("selectedLanguage", language); }

    public int GetAlarmSoundID() { return alarmSoundID; }
    public void SetAlarmSoundID(int id) { alarmSoundID = id; Save("alarmSoundID", id); }
    public float GetAlarmVolume() { return volumeAlarm; }
    public void SetAlarmVolume(float volume) { volumeAlarm = volume; Save("volumeAlarm", volume); }

    public void PlayAlarmSound()
    {
        // alarmSoundID picks an entry of AudioManager.AlarmSounds, which is then played by that
        // entry's name.
        AudioManager.Instance.AlarmSound(AudioManager.Instance.AlarmSounds[alarmSoundID].name);
    }

    public int GetTimerDuration() { return timerDuration; }
    public int GetTimerDurationHours() { return timerDurationHours; }
    public int GetTimerDurationSeconds() { return timerDurationSeconds; }
    /// <summary>
    /// Minutes are kept in timerDuration, next to separate hour and second fields.
    /// </summary>
    public void SetTimerDuration(int hours, int minutes, int seconds)
    {
        timerDurationHours = hours;
        timerDuration = minutes;
        timerDurationSeconds = seconds;
        Save("timerDurationHours", hours);
        Save("timerDuration", minutes);
        Save("timerDurationSeconds", seconds);
    }

    public bool GetIsTimerCountingUp() { return isTimerCountingUp; }
    public void SetIsTimerCountingUp(bool value) { isTimerCountingUp = value; Save("isTimerCountingUp", value); }

    public int GetPomodoroCount() { return pomodoroCount; }
    public void SetPomodoroCount(int value) { pomodoroCount = value; Save("pomodoroCount", value); }
    public int GetPomodoroDuration() { return pomodoroDuration; }
    public void SetPomodoroDuration(int value) { pomodoroDuration = value; Save("pomodoroDuration", value); }
    public int GetPomodoroBreak() { return pomodoroBreak; }
    public void SetPomodoroBreak(int value) { pomodoroBreak = value; Save("pomodoroBreak", value); }

    public int GetTargetFPS() { return targetFPS; }
    public bool GetvSyncOn() { return vSyncOn; }
    /// <summary>
    /// The values are only stored here. They take effect when FrameRateConfig.ApplySavedFrameRate
    /// runs, as it does in Awake and ResetGame.
    /// </summary>
    public void SetTargetFPS(int fps, bool isVSyncOn)
    {
        targetFPS = fps;
        vSyncOn = isVSyncOn;
        Save("targetFPS", fps);
        Save("vSyncOn", isVSyncOn);
    }
}
