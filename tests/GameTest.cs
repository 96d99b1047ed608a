// Test helpers: every test starts from a fresh stand-in engine (Host.Reset) and an empty save folder,
// builds its scene part the way the scene holds it, and leaves no save file behind.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using I2.Loc;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit creates a new instance for every test, so the constructor and Dispose wrap each test.
/// Tests share static singletons and one data folder, which is why parallel runs are turned off for
/// the assembly.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Runs before any other code of the test assembly, so the variable is set before
    /// persistentDataPath is first read. The process id keeps two runs on one machine out of each
    /// other's folder.
    /// </summary>
    [ModuleInitializer]
    internal static void UseTestDataFolder()
    {
        // one persistentDataPath serves the whole run (SaveBackupManager reads it once)
        Environment.SetEnvironmentVariable("ITHYA_DATA_PATH", Path.Combine(Path.GetTempPath(), "ithya-tests-" + Environment.ProcessId));
    }

    protected static string DataPath { get { return Application.persistentDataPath; } }
    protected static PlayerManager Player { get { return PlayerManager.Instance; } }

    protected GameTest()
    {
        UnityEngine.Debug.Echo = false;
        // Cleaning before SetUp means even the first test starts from an empty folder and a reset
        // host.
        CleanUp();
        Game.SetUp();
    }

    public void Dispose()
    {
        // what Unity would have logged as an exception fails the test
        var errors = new System.Collections.Generic.List<Exception>(Host.Errors);
        CleanUp();
        Assert.Empty(errors);
    }

    private static void CleanUp()
    {
        Host.Reset();
        LocalizationManager.ResetState();
        SteamClient.ResetAchievements();
        // A fixed seed makes random picks, such as tracks and playlists, repeat from run to run.
        UnityEngine.Random.InitState(7);
        // Only the contents go; the DataPath folder itself stays.
        foreach (string dir in Directory.GetDirectories(DataPath)) Directory.Delete(dir, true);
        foreach (string file in Directory.GetFiles(DataPath)) File.Delete(file);
    }

    /// <summary>The managers of the loading scene, awake and started.</summary>
    protected static void Managers()
    {
        Host.Build(() => Game.Managers());
        Host.Step();
    }

    /// <summary>The game as a player starts it: loading scene, then the home room.</summary>
    protected static void Boot()
    {
        SceneManager.LoadScene(0);
        Host.Run(2f);
    }

    /// <summary>Closes the game: a fresh engine with the build's scenes, the save kept.</summary>
    protected static void CloseGame()
    {
        // Unlike CleanUp, this leaves the data folder alone, so the next start finds what the game
        // saved.
        Host.Reset();
        Game.SetUp();
    }

    /// <summary>Closes the game and opens it again from its save (the singletons start over).</summary>
    protected static void Relaunch(Action scene = null)
    {
        CloseGame();
        // The managers start first and read the save before the rebuilt scene starts in the final
        // Step.
        Managers();
        if (scene != null) Host.Build(scene);
        Host.Step();
    }

    /// <summary>Fills each scene reference a component leaves empty with a child object holding it.</summary>
    protected static T Wire<T>(T component, params string[] leaveEmpty) where T : Component
    {
        // Walks from the concrete type up its base classes and stops at UnityEngine's own
        // assembly, so engine fields are never filled. DeclaredOnly visits each field once, at the
        // level that declares it.
        for (Type t = component.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only fields Unity would serialize are filled: public ones, or ones marked
                // SerializeField. Casting to UnityEngine.Object makes the check use Unity's null
                // comparison.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(component) as UnityEngine.Object != null || Array.IndexOf(leaveEmpty, f.Name) >= 0) continue;
                Type ft = f.FieldType;
                // Each reference gets its own child named after the field. Abstract component
                // types are skipped because AddComponent cannot create them. Other assets come
                // from Resources under "Art/" plus the field name.
                if (ft == typeof(GameObject)) f.SetValue(component, Game.New(f.Name, component.transform));
                else if (typeof(Transform).IsAssignableFrom(ft)) f.SetValue(component, Game.New(f.Name, component.transform).transform);
                else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract) f.SetValue(component, Fill(Game.New(f.Name, component.transform).AddComponent(ft)));
                else if (typeof(UnityEngine.Object).IsAssignableFrom(ft) && !ft.IsAbstract) f.SetValue(component, typeof(Resources).GetMethod("Load").MakeGenericMethod(ft).Invoke(null, new object[] { "Art/" + f.Name }));
            }
        }
        return component;
    }

    private static Component Fill(Component c)
    {
        // The typed text and the dropdown caption are read through these text components.
        if (c is TMP_InputField input) input.textComponent = Game.New("Text", c.transform).AddComponent<TextMeshProUGUI>();
        if (c is TMP_Dropdown dropdown) dropdown.captionText = Game.New("Caption", c.transform).AddComponent<TextMeshProUGUI>();
        return c;
    }

    protected static Button Button<T>(string name) where T : Component
    {
        var button = UI<Button>(name);
        Wire(button.gameObject.AddComponent<T>());
        return button;
    }

    protected static GameObject ButtonPrefab<T>(string name) where T : Component
    {
        GameObject prefab = Host.NewPrefab(name);
        prefab.AddComponent<Button>();
        Wire(prefab.AddComponent<T>());
        return prefab;
    }

    protected static CameraDrag RoomCamera()
    {
        GameObject manager = Game.New("CameraManager");
        manager.tag = "CameraManager";
        var drag = manager.AddComponent<CameraDrag>();
        GameObject camera = Game.New("Main Camera");
        camera.tag = "MainCamera";
        drag.mainCamera = camera.AddComponent<Camera>();
        return drag;
    }

    /// <summary>A UI object with a component, wired.</summary>
    protected static T UI<T>(string name, Transform parent = null) where T : Component
    {
        T component = null;
        Host.Build(() => component = Wire(Game.New(name, parent).AddComponent<T>()));
        return component;
    }

    /// <summary>The user types a text and ends the edit.</summary>
    protected static void EndEdit(TMP_InputField field, string text)
    {
        field.text = text;
        // Setting text does not raise onEndEdit, so the event is invoked by hand with the same
        // text.
        field.onEndEdit.Invoke(text);
    }

    protected static T Field<T>(object target, string name) { return Game.Get<T>(target, name); }
    protected static AudioSource Source(string name) { return Field<AudioSource>(AudioManager.Instance, name); }
    /// <summary>
    /// Null when the source is silent, so a test can assert that nothing plays.
    /// </summary>
    protected static string Playing(string source) { AudioSource s = Source(source); return s.isPlaying ? s.clip.name : null; }
}
