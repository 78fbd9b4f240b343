// Stand-in for Unity: Input (set by the host), PlayerPrefs in memory, Application, Camera, Screen, Time and Debug.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        RightControl = 305,
        LeftControl = 306
    }

    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly bool[] mouseButtons = new bool[3];

        public static Vector3 mousePosition { get; set; }

        public static float GetAxis(string axisName)
        {
            // An axis that was never set gives 0 in this stub, where Unity throws an
            // ArgumentException for an axis that is not set up.
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetMouseButton(int button)
        {
            return mouseButtons[button];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool anyKeyDown
        {
            // Only keys pressed through PressKey count here, while Unity's anyKeyDown is also true
            // in the first frame of a mouse button press.
            get { return keysDown.Count > 0; }
        }

        public static void ResetInputAxes()
        {
            axes.Clear();
            keysDown.Clear();
            Array.Clear(mouseButtons);
        }

        // The host's side: what the player does.
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void SetMouseButton(int button, bool down)
        {
            mouseButtons[button] = down;
        }

        // The key is down during the next step.
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        internal static void EndStep()
        {
            keysDown.Clear();
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static float GetFloat(string key) { return prefs.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;

        // The scene last asked for; the scene is cleared at the end of the step.
        public static string loadedLevelName;

        public static void LoadLevel(string name)
        {
            Debug.Log("LoadLevel " + name);
            loadedLevelName = name;
            Host.clearPending = true;
        }

        public static void Quit()
        {
            // This stub only logs the call, while Unity closes the running player.
            Debug.Log("Quit");
        }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    // An orthographic camera with a plain linear mapping between screen and world.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                return Host.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        private float UnitsPerPixel
        {
            get { return 2f * orthographicSize / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 camera = transform.position;
            return new Vector3(camera.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
                camera.y + (position.y - Screen.height / 2f) * UnitsPerPixel, camera.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 camera = transform.position;
            return new Vector3((position.x - camera.x) / UnitsPerPixel + Screen.width / 2f,
                (position.y - camera.y) / UnitsPerPixel + Screen.height / 2f, position.z - camera.z);
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return Host.deltaTime; }
        }

        // Game time: the stand-in has no other clock.
        public static float realtimeSinceStartup
        {
            get { return (float)Host.time; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }
}
