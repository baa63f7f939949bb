// A plain stand-in for the Unity engine: the UI, scene and event-system parts that the scripts import.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Scenes are engine assets: asking for one only records its name, for the host to read.
        public static string requested;

        public static void LoadSceneAsync(string sceneName)
        {
            requested = sceneName;
        }
    }
}

namespace UnityEngine.EventSystems
{
    // LeftButton.cs imports this namespace without using it.
    public class EventSystem
    {
    }
}
