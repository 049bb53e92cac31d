// Plain stand-in for Unity's UI (UnityEngine.UI) and scene loading (UnityEngine.SceneManagement):
// only what the scripts call. Unity itself is not here.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        /// <summary>Raised once the new scene is active, so that the host can build its objects.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        /// <summary>At the end of the frame the old scene's objects go and the named scene becomes active.</summary>
        public static void LoadScene(string sceneName) { Host.sceneToLoad = sceneName; }

        internal static void Loaded(string sceneName)
        {
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Forget() { sceneLoaded = null; }
    }
}
