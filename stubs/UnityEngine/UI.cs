// Stand-in for the Unity engine's UI, EventSystems, SceneManagement and Events namespaces:
// the components keep their state for the example's screen, nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
        public RectTransform rectTransform => (RectTransform)transform;
        public void SetNativeSize() { }
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>A load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(Host.SceneName(sceneBuildIndex));
        public static Scene GetActiveScene() => Host.ActiveScene;
    }
}

namespace UnityEngine.Events
{
    /// <summary>Placeholder: src/ only imports this namespace.</summary>
    public class UnityEvent { }
}
