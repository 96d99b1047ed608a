// Stand-in for UnityEngine.SceneManagement. Scenes are not written: the host sets the build list and
// may hand a builder for a scene's objects (SceneBuilders); loading replaces the roots not kept by
// DontDestroyOnLoad, raises sceneUnloaded/sceneLoaded and sets the active scene.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>HOST-SIDE: the scene names of the build, in build order.</summary>
        public static readonly List<string> BuildScenes = new List<string>();
        /// <summary>HOST-SIDE: builders that create a scene's objects when it loads, by scene name.</summary>
        public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        private static int nextHandle = 2;
        private static Scene active = new Scene { handle = 1, buildIndex = -1, name = "" };
        private static readonly List<Scene> loaded = new List<Scene> { active };
        private static readonly List<(int index, LoadSceneMode mode, AsyncOperation op)> pending = new List<(int, LoadSceneMode, AsyncOperation)>();

        public static int sceneCountInBuildSettings { get { return BuildScenes.Count; } }
        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName) { LoadScene(IndexOf(sceneName), LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { pending.Add((Check(sceneBuildIndex), mode, null)); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { return LoadSceneAsync(IndexOf(sceneName), mode); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            pending.Add((Check(sceneBuildIndex), mode, op));
            return op;
        }

        private static int IndexOf(string name)
        {
            int i = BuildScenes.IndexOf(name);
            // Unity logs this error and loads nothing; here an ArgumentException is thrown to the
            // caller.
            if (i < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return i;
        }

        private static int Check(int index)
        {
            // As with an unknown name, Unity only logs this error, while the stub throws.
            if (index < 0 || index >= BuildScenes.Count) throw new ArgumentException("Scene with build index " + index + " is not in the build settings");
            return index;
        }

        // Loads run in the frame after they were asked for; an async load waits at 0.9 until
        // allowSceneActivation.
        internal static void ProcessPending()
        {
            foreach (var p in pending.ToArray())
            {
                if (p.op != null)
                {
                    if (p.op.progress < 0.9f) { p.op.progress = 0.9f; continue; }
                    if (!p.op.allowSceneActivation) continue;
                }
                pending.Remove(p);
                Load(p.index, p.mode);
                if (p.op != null) { p.op.progress = 1f; p.op.isDone = true; }
            }
        }

        private static void Load(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in Host.roots.ToArray())
                    if (!root.transform.root.gameObject.keepOnLoad) Host.DestroyNow(root);
                foreach (Scene old in loaded.ToArray()) { loaded.Remove(old); sceneUnloaded?.Invoke(old); }
            }
            var scene = new Scene { handle = nextHandle++, buildIndex = index, name = BuildScenes[index] };
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single) active = scene;
            if (SceneBuilders.TryGetValue(scene.name, out Action build)) Host.Build(build);
            else Host.Build(() => { });
            sceneLoaded?.Invoke(scene, mode);
        }

        internal static void ResetState()
        {
            pending.Clear();
            loaded.Clear();
            active = new Scene { handle = 1, buildIndex = -1, name = "" };
            loaded.Add(active);
            sceneLoaded = null;
            sceneUnloaded = null;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
