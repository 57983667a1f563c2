// Stand-in for the Unity engine's runtime services (not the engine): time, logging, saved
// settings, input, camera, audio and sprites. Nothing is drawn or heard; what would be shown or
// played is state the host can read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        /// <summary>
        /// The value is only stored here; Unity uses it to pace the frame rate.
        /// </summary>
        public static int targetFrameRate { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => LogError(exception.GetType().Name + ": " + exception.Message);

        /// <summary>
        /// Does nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    /// <summary>Kept for the run, as the engine keeps them between runs.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>A fixed portrait screen, in pixels.</summary>
    public static class Screen
    {
        /// <summary>
        /// These are constants here, whereas Unity's Screen.width and Screen.height report the
        /// current window or display size.
        /// </summary>
        public const int width = 1080, height = 1920;
    }

    /// <summary>The host sets the mouse and presses on an object; a press on an object with a collider
    /// sends it OnMouseDown, then OnMouseDrag each frame while held, then OnMouseUp on release.</summary>
    public static class Input
    {
        static GameObject pressed;
        static bool down, up, held;

        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// Only the left button (0) is ever reported as pressed; Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;

        public static void Press(GameObject on = null)
        {
            down = held = true;
            pressed = on != null && on.GetComponent<Collider2D>() != null ? on : null;
        }

        public static void Release()
        {
            up = true;
            held = false;
        }

        internal static void SendMouseEvents()
        {
            if (pressed == null || !pressed.activeInHierarchy)
                return;
            if (down)
                Engine.Send(pressed, "OnMouseDown");
            else if (held)
                Engine.Send(pressed, "OnMouseDrag");
            if (up)
                Engine.Send(pressed, "OnMouseUp");
        }

        internal static void EndFrame()
        {
            if (up)
                pressed = null;
            down = up = false;
        }

        internal static void Reset()
        {
            EndFrame();
            pressed = null;
            held = false;
        }
    }

    /// <summary>Orthographic, looking along +z: screen pixels map to world points by its position and size.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * UnitsPerPixel, c.y + (position.y - Screen.height / 2f) * UnitsPerPixel, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - c.x) / UnitsPerPixel, Screen.height / 2f + (position.y - c.y) / UnitsPerPixel, position.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets isPlaying, which stays true until Stop is called; in Unity it turns false
        /// once a non-looping clip has finished.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        /// <summary>A temporary playing source that removes itself after the clip.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var gameObject = new GameObject("One shot audio");
            gameObject.transform.position = position;
            var source = gameObject.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Destroy(gameObject, clip.length);
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class ParticleSystem : Component
    {
        public float startLifetime = 5f;
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Behaviour
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition;
    }

    public static class RectTransformUtility
    {
        /// <summary>On a screen-overlay canvas the object's position is in screen pixels at its pivot.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The camera argument is ignored and the result is always true; Unity uses the camera
            // for camera-space and world-space canvases.
            localPoint = screenPoint - (Vector2)rect.transform.position;
            return true;
        }
    }
}
