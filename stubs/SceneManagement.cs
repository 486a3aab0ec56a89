// Stand-in for the Unity engine: scenes by build index. No scene files exist: on sceneLoaded the
// host builds the scene's objects.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static Scene active;
        static int? pending;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        // Destroys every object not kept by DontDestroyOnLoad, then makes the scene active.
        internal static void LoadPending()
        {
            if (pending == null) return;
            active = new Scene { name = Engine.BuildList[pending.Value], buildIndex = pending.Value };
            pending = null;
            foreach (var go in Engine.objects.ToArray())
                if (go.transform.parent == null && !go.kept) Object.Destroy(go);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
