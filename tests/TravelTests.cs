/*
 * xUnit tests for scene travel in a Unity game. Each test builds its objects through the GameTest
 * helpers, advances simulated time with Host.Run or Host.Step, and then checks the active scene
 * name, the fade, the weather, visit records and the UI state that travel leaves behind.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class TravelTests : GameTest
{
    /// <summary>
    /// The name is read fresh on each access, so it reflects whatever load finished during the last
    /// Host call.
    /// </summary>
    private static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

    // UI kept across scenes, as the persistent canvas is
    private static T PersistentUI<T>(string name) where T : Component
    {
        GameObject canvas = Game.New("Canvas");
        // Unity destroys objects not marked this way when a scene loads in single mode, so without
        // this the panel would vanish at the first travel.
        Object.DontDestroyOnLoad(canvas);
        return UI<T>(name, canvas.transform);
    }

    // Job 19: random location with fade, scene marked visited, random weather; travel mode; home and map
    [Fact]
    public void TravelBetweenScenes()
    {
        Boot();
        UI_TopLeftPanel topLeft = PersistentUI<UI_TopLeftPanel>("TopLeftPanel");
        Host.Step();
        CanvasGroup fade = SceneTransitionManager.Instance.fadeCanvasGroup;
        // The count covers only loads after this point, so the starting scene from Boot is not
        // included.
        int loads = 0;
        SceneManager.sceneLoaded += (scene, mode) => loads++;

        topLeft.OnClickRandomLocation();
        // Half a second in, the fade is about halfway and the scene has not switched yet, so the
        // alpha should sit near 0.5.
        Host.Run(0.5f);
        Assert.Equal("Scene_Oltak_Home_Desk", ActiveScene);
        Assert.InRange(fade.alpha, 0.4f, 0.6f);
        Host.Run(1f);

        Assert.Equal("Scene_River_01", ActiveScene);
        Assert.True(Player.CheckIfSceneIsVisited(2));
        Assert.Contains(WeatherManager.Instance.GetCurrentWeather(), new[] { Weather.sun, Weather.sunset, Weather.rain, Weather.night });
        Assert.Equal("ambientRiver", Playing("AmbientSource"));
        Host.Run(1.1f);
        // After the scene switch, the fade runs back out and its canvas is deactivated.
        Assert.False(fade.gameObject.activeSelf);

        topLeft.buttonRandom.onClick.Invoke();
        Assert.True(TravelMode.Instance.isRunning);
        Host.Run(2f);
        // Two loads means River plus one trip that travel mode makes within two seconds of
        // starting.
        Assert.Equal(2, loads);
        // Stepping through 120 seconds in quarter-second steps must yield exactly one more
        // automatic trip.
        Host.Run(120f, 0.25f);
        Assert.Equal(3, loads);
        topLeft.buttonRandom.onClick.Invoke();
        Assert.False(TravelMode.Instance.isRunning);

        topLeft.OnClickOnMap();
        Host.Run(1.5f);
        Assert.Equal("World_Map", ActiveScene);
        topLeft.OnClickHome();
        Host.Run(1.5f);
        Assert.Equal("Scene_Oltak_Home_Desk", ActiveScene);
        Game.New("Back").AddComponent<UI_GoBackToMap>().GoBackToMap();
        Host.Step();
        Assert.Equal("World_Map", ActiveScene);

        // with two scenes open, each travel leaves the scene it is in
        Player.ReceiveXP(100);
        for (int i = 0; i < 8; i++)
        {
            // Over eight rounds, each PerformAction must end in a scene different from the one it
            // started in.
            string before = ActiveScene;
            TravelMode.Instance.PerformAction();
            Host.Run(1.5f);
            Assert.NotEqual(before, ActiveScene);
        }
    }

    // A locked scene's button refuses to travel; an unlocked one not visited shows "new" and travels
    [Fact]
    public void LockedSceneRefused()
    {
        Managers();
        UI_SceneSelection selection = null;
        Host.Build(() =>
        {
            selection = PersistentUI<UI_SceneSelection>("SceneSelection");
            selection.Prefab_SceneSelectionButton = ButtonPrefab<UI_SceneSelectionButton>("SceneButton");
        });
        Host.Run(0.2f);
        // Buttons are found by child order: index 1 is River and index 2 is the locked scene.
        UI_SceneSelectionButton Scene(int i) { return selection.objectContainer.GetChild(i).GetComponent<UI_SceneSelectionButton>(); }
        Assert.Equal(3, selection.objectContainer.childCount);
        Assert.Equal("River", Scene(1).textSceneName.text);
        Assert.True(Scene(2).imageLock.activeSelf);
        Assert.False(Scene(2).IsUnlock());
        Assert.True(Scene(1).iconNew.activeSelf);

        Scene(2).GetComponent<Button>().onClick.Invoke();
        Host.Run(2f);
        // The refusal means no scene load happened and scene 3 was not recorded as visited.
        Assert.Equal("", ActiveScene);
        Assert.False(Player.CheckIfSceneIsVisited(3));

        // The reference is taken before the click because closing the panel removes its buttons.
        UI_SceneSelectionButton locked = Scene(2);
        Scene(1).GetComponent<Button>().onClick.Invoke();
        Host.Run(2f);
        Assert.Equal("Scene_River_01", ActiveScene);
        Assert.False(selection.gameObject.activeSelf);
        Player.ReceiveXP(100); // level 2: the closed panel's buttons are gone and no longer listen
        Assert.True(locked.imageLock.activeSelf);
    }

    // The intro pages, then the home scene; the video closes at its end and takes the skip button with it
    [Fact]
    public void IntroPagesLeadHome()
    {
        Managers();
        IntroScene intro = null;
        Host.Build(() =>
        {
            intro = Game.New("Intro").AddComponent<IntroScene>();
            var skip = intro.gameObject.AddComponent<SkipIntroButton>();
            Wire(skip);
            intro.buttonSkip = skip.skipButton.gameObject;
            Wire(intro);
            intro.Page = new List<IntroPage> { new IntroPage { contentText = "SCENE.NAME.00" }, new IntroPage { contentText = "SCENE.NAME.01" } };
            intro.videoPlayer = intro.introVideo.AddComponent<VideoPlayer>();
            // A one-second clip lets the 1.1-second run below pass its end.
            intro.videoPlayer.clip = new VideoClip { length = 1.0 };
            var close = intro.introVideo.AddComponent<VideoCloseOnEnd>();
            close.videoPlayer = intro.videoPlayer;
            close.videoObject = intro.introVideo;
        });
        Host.Step();
        Assert.Equal("World map", intro.content.text);
        // Moving the mouse is what makes the skip button appear.
        Input.SetMousePosition(new Vector3(10, 10, 0));
        Host.Step();
        Assert.True(intro.buttonSkip.activeSelf);

        Host.Run(1.1f);
        Assert.False(intro.introVideo.activeSelf);
        // Unity's overloaded equality reports destroyed objects as null, which a plain null check
        // would miss.
        Assert.True(intro.buttonSkip == null);

        intro.NextPage();
        Assert.Equal("Oltak home", intro.content.text);
        // Calling NextPage again after the last page loads the home scene.
        intro.NextPage();
        Host.Run(0.1f);
        Assert.Equal("Scene_Oltak_Home_Desk", ActiveScene);
    }
}
