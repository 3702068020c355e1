// Stand-in for the Unity engine's UI, event system and scene modules.

namespace UnityEngine.Audio { }

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
    public class Button : Component { public bool interactable = true; public Action onClick; }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;
        void OnEnable() => current = this;
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name, int buildIndex);

    public static class SceneManager
    {
        public static List<(string name, Action build)> BuildOrder = [];
        static Scene active;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string name) => LoadScene(BuildOrder.FindIndex(s => s.name == name));

        /// <summary>
        /// Loads at once, destroying every object and running the builder, while Unity finishes a
        /// LoadScene in the next frame.
        /// </summary>
        public static void LoadScene(int buildIndex)
        {
            var (name, build) = BuildOrder[buildIndex];
            Engine.Objects.ToList().ForEach(Object.Destroy);
            Time.timeSinceLevelLoad = 0;
            active = new(name, buildIndex);
            build();
        }
    }
}
