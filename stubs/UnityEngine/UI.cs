// Stand-in for the Unity engine: UI images and texts that keep what is set on them, and scene loading
// through Host.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string name) => Host.Load(name);
        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };
    }
}
