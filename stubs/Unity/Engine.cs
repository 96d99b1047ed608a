// Stand-in for Unity's engine services the project reads: Input (set by the host), Camera, 2D
// colliders and raycasts, the EventSystem, Application, Screen, QualitySettings, Cursor, Resources
// (blank placeholders: the art is missing) and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public enum KeyCode { None, Backspace, Return, KeypadEnter }
    public enum CursorMode { Auto }
    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, Windowed }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly bool[] buttons = new bool[3];
        private static readonly bool[] buttonsDown = new bool[3];
        private static Vector3 mouse, lastMouse;

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttonsDown[button]; }
        /// <summary>
        /// Unknown axis names give 0 here, whereas Unity throws for an axis that is not set up; the
        /// two mouse axes are the pixel move since the last frame end times 0.1.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse X") return (mouse.x - lastMouse.x) * 0.1f;
            if (axisName == "Mouse Y") return (mouse.y - lastMouse.y) * 0.1f;
            return 0f;
        }

        /// <summary>HOST-SIDE: moves the mouse (the axes read the move until the frame ends).</summary>
        public static void SetMousePosition(Vector3 position) { mouse = position; }
        /// <summary>HOST-SIDE: presses a key; GetKeyDown sees it until the next frame ends.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        /// <summary>HOST-SIDE: presses or releases a mouse button.</summary>
        public static void SetMouseButton(int button, bool held)
        {
            if (held && !buttons[button]) buttonsDown[button] = true;
            buttons[button] = held;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            Array.Clear(buttonsDown, 0, 3);
            lastMouse = mouse;
        }
        internal static void ResetState() { EndFrame(); Array.Clear(buttons, 0, 3); mouse = lastMouse = Vector3.zero; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Behaviour b in Host.behaviours)
                    if (b is Camera c && c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        // Screen pixels to world units through the camera's position (orthographic, as in a 2D game).
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 p = transform.position;
            // Every camera is treated as orthographic and z always comes out as 0, whereas Unity's
            // orthographic result takes the camera's z plus the input z.
            return new Vector3(p.x + (screen.x - Screen.width / 2f) * unitsPerPixel, p.y + (screen.y - Screen.height / 2f) * unitsPerPixel, 0f);
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1f, 1f);

        /// <summary>
        /// Every collider is tested as an axis-aligned box of size centred on the transform, with
        /// no offset, scale or rotation, whatever its subclass.
        /// </summary>
        internal bool Holds(Vector2 point)
        {
            Vector2 c = transform.position;
            return Math.Abs(point.x - c.x) <= size.x / 2f && Math.Abs(point.y - c.y) <= size.y / 2f;
        }
    }

    public class BoxCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        public const int AllLayers = -1;

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = AllLayers)
        {
            // Direction and distance are ignored: this hits only a collider that holds the origin
            // point, and the first one found rather than the nearest, unlike Unity, which casts
            // along the direction.
            return new RaycastHit2D { collider = Find(origin, layerMask) };
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = AllLayers) { return Find(point, layerMask); }

        private static Collider2D Find(Vector2 point, int layerMask)
        {
            foreach (Behaviour b in Host.behaviours)
                if (b is Collider2D c && c.isActiveAndEnabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Holds(point)) return c;
            return null;
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    public static class Cursor
    {
        public static bool visible = true;
        /// <summary>HOST-SIDE: the cursor last set.</summary>
        public static Texture2D current { get; private set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { current = texture; }
    }

    public static class Application
    {
        private static string dataPath;
        public static int targetFrameRate = -1;
        /// <summary>HOST-SIDE: the addresses OpenURL was asked to open (nothing is opened).</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        /// <summary>HOST-SIDE: set by Quit.</summary>
        public static bool QuitRequested;

        // One folder for the process: $ITHYA_DATA_PATH when set, else ~/.local/share/IthyaStudy.
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("ITHYA_DATA_PATH");
                    dataPath = string.IsNullOrEmpty(env)
                        ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "IthyaStudy")
                        : Path.GetFullPath(env);
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
        }

        public static void OpenURL(string url) { OpenedURLs.Add(url); Console.WriteLine("[OpenURL] " + url); }
        /// <summary>
        /// Only the flag is set and OnApplicationQuit broadcast; the process keeps running, unlike
        /// Unity, which closes the player.
        /// </summary>
        public static void Quit() { QuitRequested = true; Host.Broadcast("OnApplicationQuit"); }
        internal static void ResetState() { OpenedURLs.Clear(); QuitRequested = false; targetFrameRate = -1; QualitySettings.vSyncCount = 0; Screen.ResetState(); }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get { return fullScreenMode != FullScreenMode.Windowed; } set { fullScreenMode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed; } }
        public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;
        public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
        public static Resolution[] resolutions
        {
            get
            {
                return new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1600, height = 900 }, new Resolution { width = 1920, height = 1080 } };
            }
        }
        /// <summary>
        /// Takes effect at once here; Unity applies a resolution change when the current frame
        /// finishes.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        internal static void ResetState() { SetResolution(1920, 1080, true); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        // The art is missing: a blank placeholder of T named after the path, the same one each time.
        public static T Load<T>(string path) where T : Object
        {
            // Never gives null: a path with no asset still yields a placeholder, whereas Unity
            // returns null.
            string key = typeof(T).Name + ":" + path;
            if (!cache.TryGetValue(key, out Object asset))
            {
                if (typeof(T) == typeof(GameObject))
                {
                    GameObject prefab = Host.NewPrefab(path);
                    prefab.AddComponent<SpriteRenderer>();
                    asset = prefab;
                }
                else
                {
                    asset = (Object)Activator.CreateInstance(typeof(T), true);
                }
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
                cache[key] = asset;
            }
            return (T)asset;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }

    public static class JsonUtility
    {
        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))) yield return f;
        }

        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            var node = new JsonObject();
            foreach (FieldInfo f in Fields(obj.GetType())) node[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType, options);
            return node.ToJsonString();
        }

        public static T FromJson<T>(string json)
        {
            JsonObject node;
            try { node = JsonNode.Parse(json) as JsonObject; }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            if (node == null) throw new ArgumentException("JSON must represent an object type.");
            object result = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(T));
            foreach (FieldInfo f in Fields(typeof(T)))
                if (node.TryGetPropertyValue(f.Name, out JsonNode value))
                    f.SetValue(result, value == null ? null : value.Deserialize(f.FieldType, options));
            return (T)result;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        /// <summary>
        /// Always present here, whereas Unity's current is null when the scene has no event system.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();
        /// <summary>HOST-SIDE: whether the pointer is over a UI element.</summary>
        public bool pointerOverUI;
        public bool IsPointerOverGameObject() { return pointerOverUI; }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
