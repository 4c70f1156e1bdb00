// Stand-in for UnityEngine.SceneManagement: the scene list (filled by the host with build indices and
// the methods that create each scene) and loads, done by Engine at the end of the frame.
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
        static readonly List<(Scene scene, Action build)> scenes = new List<(Scene, Action)>();
        internal static Scene active;

        public static void Add(int buildIndex, string name, Action build)
        {
            scenes.RemoveAll(s => s.scene.buildIndex == buildIndex);
            scenes.Add((new Scene { name = name, buildIndex = buildIndex }, build));
        }

        internal static (Scene, Action) Find(string name)
        {
            foreach ((Scene scene, Action build) s in scenes)
                if (s.scene.name == name) return s;
            // Unity logs an error for a scene missing from the build instead of throwing.
            throw new ArgumentException("Scene '" + name + "' is not in the build");
        }

        static string NameOf(int buildIndex)
        {
            foreach ((Scene scene, Action build) s in scenes)
                if (s.scene.buildIndex == buildIndex) return s.scene.name;
            throw new ArgumentException("Scene with build index " + buildIndex + " is not in the build");
        }

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => Engine.LoadLater(Find(sceneName).Item1.name);

        public static void LoadScene(int sceneBuildIndex) => Engine.LoadLater(NameOf(sceneBuildIndex));

        /// <summary>
        /// Returns nothing here, unlike Unity, which returns an AsyncOperation; the load goes as
        /// LoadScene does.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex) => LoadScene(sceneBuildIndex);
    }
}
