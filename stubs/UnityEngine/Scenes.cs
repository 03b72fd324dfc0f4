// Stand-in for the Unity engine: Application and scene loading (scenes are built by host-registered builders).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static string s_level = "";

        public static string loadedLevelName => s_level;
        public static void LoadLevel(string name) => Engine.s_pendingScene = name ?? "";
        public static void LoadLevel(int index) => Engine.s_pendingScene = Engine.SceneName(index);
        public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadAsync(name ?? "");
        public static AsyncOperation LoadLevelAsync(int index) => Engine.LoadAsync(Engine.SceneName(index));

        /// Set by Quit() (stand-in API).
        public static bool quitRequested { get; set; }
        /// <summary>
        /// Only the flag is set, and nothing stops running, whereas Unity closes the player.
        /// </summary>
        public static void Quit() { quitRequested = true; }

        /// <summary>
        /// Always true here, unlike Unity, which gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        /// <summary>
        /// This is a fixed folder under the user profile, unlike Unity, whose path includes the
        /// company and product names.
        /// </summary>
        public static string persistentDataPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game");
    }

    public static partial class Engine
    {
        internal static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        internal static readonly List<string> s_build = new List<string>();
        internal static string s_pendingScene;
        static AsyncOperation s_pendingAsync;
        internal static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();

        /// Registers the code that builds a scene's objects (stand-in API).
        public static void RegisterScene(string name, Action build) { s_scenes[name] = build; }

        /// The build order of scenes, for loads by index (stand-in API).
        public static void SetBuildScenes(params string[] names) { s_build.Clear(); s_build.AddRange(names); }

        internal static string SceneName(int index)
        {
            if (index >= 0 && index < s_build.Count) return s_build[index];
            Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
            return null;
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            var op = new AsyncOperation { m_scene = name };
            if (name is not null) asyncOps.Add(op);
            return op;
        }

        static void TickAsync()
        {
            if (asyncOps.Count == 0) return;
            var op = asyncOps[0];
            if (op.m_progress < 0.9f) op.m_progress = Math.Min(0.9f, op.m_progress + 0.3f);
            else if (op.allowSceneActivation && s_pendingScene is null) s_pendingAsync = op;
        }

        static void LoadPendingScene()
        {
            var op = s_pendingAsync;
            s_pendingAsync = null;
            string name = s_pendingScene ?? op?.m_scene;
            s_pendingScene = null;
            if (name is null) return;
            if (op is not null) asyncOps.Remove(op);
            LoadNow(name);
            op?.Finish();
        }

        // Unity loads a scene at the end of the frame: the old roots go (unless kept), then the new scene is built.
        static void LoadNow(string name)
        {
            foreach (var go in objects.ToArray())
                if (!go.m_destroyed && go.transform.m_parent is null && !go.m_keep && !go.m_asset) DestroyNow(go);
            destroyQueue.RemoveAll(d => d.obj.m_destroyed);
            Application.s_level = name;
            if (s_scenes.TryGetValue(name, out var build)) build();
        }
    }
}
