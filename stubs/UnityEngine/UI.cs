// Stand-in for the Unity engine's UI, event system and scene manager (not the engine): texts,
// images, buttons and fields hold what they would show; the host clicks buttons, sends pointer
// events and lays out each scene that is loaded.
using System;
using System.Linq;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>();
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    /// <summary>The layout wires onClick to the handler the scene would; the host clicks it.</summary>
    public class Button : MonoBehaviour
    {
        public Action onClick;

        public void Click() => EventSystems.EventSystem.Send<Button>(gameObject, button => button.onClick?.Invoke());
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public static class EventSystem
    {
        /// <summary>Hands an event to the handlers on an active object; an exception is logged and play goes on.</summary>
        public static void Send<T>(GameObject target, Action<T> handler)
        {
            if (!target.activeInHierarchy)
                return;
            foreach (var receiver in target.components.OfType<T>().ToArray())
            {
                try
                {
                    handler(receiver);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host's layout: it creates the named scene's objects when the scene loads.</summary>
        public static Action<string> sceneLayout;

        public static string activeSceneName { get; internal set; }

        /// <summary>The current scene ends at the end of the frame and the named one is laid out.</summary>
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
    }
}
