// The start of the game: plays Unity's part. It sets the build's scene list, builds the objects of
// the loading scene (the managers) and of the home room with their fields set as the scenes hold
// them, then runs the frame loop for a few seconds (the first argument) with the game's log on the
// console. The tests build their scenes with the same code.
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Order matters: index 0 is the scene Main loads first, and Managers builds scene data only
    /// for the entries between the first and the last. With five names that is indices 1 to 3 (home
    /// desk, river, forest), so World_Map gets no SceneData. SetUp registers no builder for
    /// World_Map.
    /// </summary>
    public static readonly string[] BuildScenes = { "Scene_Loading", "Scene_Oltak_Home_Desk", "Scene_River_01", "Scene_Forest_01", "World_Map" };
    /// <summary>
    /// Sounds turns each name into a Sound whose name is also its clip name, and the game looks
    /// sounds up by these strings, for example PlayUISound("pageTurn").
    /// </summary>
    public static readonly string[] UISounds = { "clickIcon", "tick", "startTimer", "levelUp", "purchase", "noMoney", "wood", "book", "pageTurn", "hover", "hover2", "fire", "changeClothes", "elementalFound", "elementalChange", "elementalClick" };
    /// <summary>
    /// Room reads this array by position: 0 sun, 1 sunset, 2 rain, 3 night, 4 snow. That is the
    /// same order as the weather sprites and profiles in Managers.
    /// </summary>
    public static readonly string[] WeatherSounds = { "sunSounds", "sunsetSounds", "rainSounds", "nightSounds", "snowSounds" };
    /// <summary>
    /// PlayerManager.PlayAlarmSound indexes AudioManager.AlarmSounds with the saved alarmSoundID,
    /// so the valid ids here are 0 to 2.
    /// </summary>
    public static readonly string[] AlarmSounds = { "alarmBell", "alarmBirds", "alarmChime" };

    public static void Main(string[] args)
    {
        // The invariant culture makes "2.5" parse the same on every locale. With no argument the
        // loop runs 5 seconds, and text that is not a number throws a FormatException before
        // anything is built.
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5f;
        // The builders must be registered before LoadScene(0), or the scene would open with no
        // objects.
        SetUp();
        SceneManager.LoadScene(0);
        Host.Run(seconds);

        // These values are read only after the frame loop has finished, so they show the state
        // after the daily bonus and any scene change.
        PlayerManager player = PlayerManager.Instance;
        // Get reads private fields by reflection. The ?. keeps the line from throwing when a
        // source has no clip yet.
        Console.WriteLine("[Example] scene " + SceneManager.GetActiveScene().name + ", level " + player.GetPlayerLevel() + ", XP " + player.GetPlayerXP()
            + ", coins " + player.GetPlayerCoins() + ", weather " + WeatherManager.Instance.GetCurrentWeather()
            + ", FPS " + Application.targetFrameRate + ", ambient " + Get<AudioSource>(AudioManager.Instance, "AmbientSource").clip?.name
            + ", music " + Get<AudioSource>(MusicPlayerBT.Instance, "m_AudioSource").clip?.name);
    }

    public static void SetUp()
    {
        // Clearing first lets the tests call SetUp more than once without the scene list growing
        // duplicates.
        SceneManager.BuildScenes.Clear();
        SceneManager.BuildScenes.AddRange(BuildScenes);
        SceneManager.SceneBuilders["Scene_Loading"] = LoadingScene;
        SceneManager.SceneBuilders["Scene_Oltak_Home_Desk"] = () => Room("ambientHome");
        SceneManager.SceneBuilders["Scene_River_01"] = () => Room("ambientRiver");
        SceneManager.SceneBuilders["Scene_Forest_01"] = () => Room("ambientForest");
    }

    // Scene 0: the managers kept across scenes, and the loading screen that opens the home room
    public static void LoadingScene()
    {
        // The managers are created inside scene 0, so everything that keeps itself across scenes
        // exists before the loading screen moves on.
        Managers();
        New("LoadingScreen").AddComponent<LoadingScreen>().imageLoading = New("ImageLoading").AddComponent<Image>();
        var canvas = New("PersistantCanvas").AddComponent<UI_Persistant_Canvas>();
        // The fade image is parented under the canvas so it travels with it.
        canvas.fadeImage = New("Fade", canvas.transform).AddComponent<Image>();
        canvas.fadeImageAnimator = canvas.fadeImage.gameObject.AddComponent<Animator>();
    }

    /// <summary>
    /// Builds every manager on its own object and returns the PlayerManager. That object also
    /// carries the scene list, lore and Steam objects.
    /// </summary>
    public static PlayerManager Managers()
    {
        GameObject player = New("PlayerManager");
        var scenes = player.AddComponent<SceneDataList>();
        // The loop runs for i from 1 to Length-2. For the five scenes that gives sceneID 1, 2 and
        // 3 with unlockLevel 0, 1 and 2, and names "SCENE.NAME.01" to "SCENE.NAME.03".
        for (int i = 1; i < BuildScenes.Length - 1; i++)
        {
            scenes.Scenes.Add(new SceneData { sceneID = i, sceneNameID = BuildScenes[i], sceneName = "SCENE.NAME.0" + i, sceneCategory = SceneCategory.relax, sceneSprite = Art<Sprite>(BuildScenes[i]), unlockLevel = i - 1 });
        }
        var lore = player.AddComponent<LoreData>();
        // sceneUnlock_id 2 and 3 are the sceneIDs of the river and forest. PlayerManager unlocks
        // each lore once sceneIsVisited at that index is true.
        lore.Lores.Add(new Lore { title = "The river spirits", contentText = "Long ago...", sceneUnlock_id = 2 });
        lore.Lores.Add(new Lore { title = "The old forest", contentText = "Deep in the woods...", sceneUnlock_id = 3 });
        var manager = player.AddComponent<PlayerManager>();
        // The data lists are assigned after AddComponent. This works because the shown
        // PlayerManager.Awake reads neither sceneDataList nor loreData.
        manager.sceneDataList = scenes;
        manager.loreData = lore;

        GameObject audio = New("AudioManager");
        var audioManager = audio.AddComponent<AudioManager>();
        // These names must equal the AudioManager field names, because Host.SetField assigns each
        // new source to the field of the same name.
        foreach (string source in new[] { "MusicSource", "AmbientSource", "WeatherSource", "UISource", "ExtraSource", "AlarmSource" })
        {
            var audioSource = New(source, audio.transform).AddComponent<AudioSource>();
            // Only the ambient, weather and extra sources loop. Music, UI and alarm sounds play
            // through once.
            audioSource.loop = source == "AmbientSource" || source == "WeatherSource" || source == "ExtraSource";
            Host.SetField(audioManager, source, audioSource);
        }
        audioManager.UISounds = Sounds(UISounds);
        audioManager.WeatherSounds = Sounds(WeatherSounds);
        // These names match the ambient keys that SetUp passes to Room for each scene.
        audioManager.AmbientSounds = Sounds("ambientHome", "ambientRiver", "ambientForest");
        audioManager.ExtraSounds = Sounds("fireplace01");
        audioManager.AlarmSounds = Sounds(AlarmSounds);

        GameObject weather = New("WeatherManager");
        weather.AddComponent<Volume>();
        var weatherManager = weather.AddComponent<WeatherManager>();
        // The sprites follow the same weather order as the profiles below and as WeatherSounds.
        weatherManager.SpriteWeather = new[] { Art<Sprite>("sun"), Art<Sprite>("sunset"), Art<Sprite>("rain"), Art<Sprite>("night"), Art<Sprite>("snow") };
        weatherManager.selectedWeatherIcon = New("SelectedWeatherIcon", weather.transform).AddComponent<Image>();
        weatherManager.profileSun = Art<VolumeProfile>("profileSun");
        weatherManager.profileSunset = Art<VolumeProfile>("profileSunset");
        weatherManager.profileRain = Art<VolumeProfile>("profileRain");
        weatherManager.profileNight = Art<VolumeProfile>("profileNight");
        weatherManager.profileSnow = Art<VolumeProfile>("profileSnow");

        MusicPlayer();

        GameObject transition = New("SceneTransitionManager");
        // The transition manager gets its own fade CanvasGroup, separate from the persistent
        // canvas's fade image.
        transition.AddComponent<SceneTransitionManager>().fadeCanvasGroup = New("Fade", transition.transform).AddComponent<CanvasGroup>();
        New("TravelMode").AddComponent<TravelMode>();
        GameObject tooltip = New("TooltipManager");
        var tooltipManager = tooltip.AddComponent<TooltipManager>();
        tooltipManager.tooltipBox = New("TooltipBox", tooltip.transform);
        tooltipManager.textComponent = New("TooltipText", tooltipManager.tooltipBox.transform).AddComponent<TextMeshProUGUI>();
        New("Steam", player.transform).AddComponent<SteamIntegration>(); // kept across scenes with the player
        return manager;
    }

    /// <summary>
    /// Builds a library of four artists, each with one album of three generated songs. It then
    /// wires the player's private fields by name.
    /// </summary>
    public static MusicPlayerBT MusicPlayer()
    {
        GameObject music = New("MusicPlayer");
        var library = music.AddComponent<MusicLibrary>();
        foreach (string playlist in new[] { "Study Beats", "Rainy Days", "Oltak OST", "Channel" })
        {
            // Only "Oltak OST" ends with "OST", so it alone is flagged as OST. "Rainy Days" alone
            // is not stream safe.
            var album = new Album { AlbumSprite = Art<Sprite>(playlist), isOST = playlist.EndsWith("OST"), isStreamSafe = playlist != "Rainy Days", AlbumDescriptionShort = playlist + " songs", AlbumLongDescription = "Songs of " + playlist, StreamSafeDescription = "Safe for streams", Songs = new List<AudioClip>() };
            // Each clip has 44100·2·i samples at 44100 Hz, so the songs last 2, 4 and 6 seconds.
            // They are stereo and streamed.
            for (int i = 1; i <= 3; i++) album.Songs.Add(AudioClip.Create(playlist + " " + i, 44100 * 2 * i, 2, 44100, true));
            library.Artists.Add(new Artist { ArtistName = playlist, Albums = new List<Album> { album } });
        }
        var player = music.AddComponent<MusicPlayerBT>();
        // The MusicPlayerBT fields are private, so each is set by its exact field name. A misspelt
        // name would leave that field unset.
        Host.SetField(player, "m_MusicLibrary", library);
        Host.SetField(player, "m_AudioSource", music.AddComponent<AudioSource>());
        foreach (string slider in new[] { "m_CurrentTimeSlider", "m_InteractiveSlider" }) Host.SetField(player, slider, New(slider, music.transform).AddComponent<Slider>());
        foreach (string text in new[] { "m_CurrentTimeText", "m_TotalTimeText" }) Host.SetField(player, text, New(text, music.transform).AddComponent<Text>());
        foreach (string image in new[] { "m_AlbumImage", "m_PlayImage", "m_PauseImage", "m_ShuffleImage", "m_ReplayImage" }) Host.SetField(player, image, New(image, music.transform).AddComponent<Image>());
        foreach (string label in new[] { "m_ReplayText", "m_ArtistText", "m_SongText" }) Host.SetField(player, label, New(label, music.transform).AddComponent<TextMeshProUGUI>());
        return player;
    }

    // A room scene: SceneSetUp with its camera, light and weather objects
    public static SceneSetUp Room(string ambient)
    {
        GameObject root = New("SceneSetUp");
        var setUp = root.AddComponent<SceneSetUp>();
        GameObject camera = New("Main Camera", root.transform);
        // The MainCamera tag is what lets Camera.main find this camera.
        camera.tag = "MainCamera";
        setUp.mainCamera = camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        setUp.SceneLight = New("GlobalLight", root.transform).AddComponent<Light2D>();
        setUp.DayObjects = New("DayObjects", root.transform);
        setUp.SunsetObjects = New("SunsetObjects", root.transform);
        // The field name RainOjects is kept exactly as SceneSetUp declares it.
        setUp.RainOjects = New("RainObjects", root.transform);
        setUp.NightObjects = New("NightObjects", root.transform);
        setUp.SnowObjects = New("SnowObjects", root.transform);
        setUp.sunSounds = WeatherSounds[0];
        setUp.sunsetSounds = WeatherSounds[1];
        setUp.rainSounds = WeatherSounds[2];
        setUp.NightSounds = WeatherSounds[3];
        setUp.SnowSounds = WeatherSounds[4];
        setUp.ambientSounds = ambient;
        return setUp;
    }

    public static GameObject New(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        // Passing false keeps the child's local position, rotation and scale at their defaults
        // relative to the parent, instead of preserving its world placement.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    // The art and sounds are missing: blank placeholders, clips of one second
    public static T Art<T>(string name) where T : UnityEngine.Object { return Resources.Load<T>("Art/" + name); }

    public static Sound[] Sounds(params string[] names)
    {
        // Each Sound gets a mono clip of 44100 samples at 44100 Hz at full volume, named like the
        // sound itself.
        return Array.ConvertAll(names, n => new Sound { name = n, clip = AudioClip.Create(n, 44100, 1, 44100, false), volume = 1f });
    }

    public static T Get<T>(object target, string field)
    {
        // Searches public and non-public instance fields of the object's own type. An unknown name
        // makes GetField return null, so GetValue throws, and a wrong T makes the cast throw.
        return (T)target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
    }
}
