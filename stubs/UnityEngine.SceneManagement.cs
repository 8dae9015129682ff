// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): not Unity. The host registers a builder
// for each scene in build order; LoadScene takes effect at the frame's end: every object but the
// DontDestroyOnLoad ones goes, then the scene's builder runs.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active;
        static int pending = -1;

        internal static void Reset() { pending = -1; active = new Scene(); }

        // the host's builder for a scene; the build index is the order of registration
        public static void Register(string name, Action build)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add((name, build));
        }

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }

        public static void LoadScene(string sceneName)
        {
            string name = sceneName.Substring(sceneName.LastIndexOf('/') + 1);
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' is not in the build");
            else pending = index;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation { isDone = true };
        }

        internal static void LoadPending()
        {
            if (pending < 0) return;
            int index = pending;
            pending = -1;
            Engine.Unload();
            active = new Scene { name = scenes[index].name, buildIndex = index };
            Engine.Build(scenes[index].build);
        }
    }
}
