// Stand-in for Unity: the UI widgets the scripts use, and the SceneManagement namespace they import.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        private readonly List<System.Action<T0>> listeners = new List<System.Action<T0>>();

        public void AddListener(System.Action<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg) { listeners.ForEach(l => l(arg)); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
    }

    public class Button : Behaviour
    {
    }

    public class Slider : Behaviour
    {
        private float current;

        // Set by the scene (a listener such as MainMenu.musicVolumeChanged); setting value calls it, as in Unity.
        public Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();

        public float value
        {
            get { return current; }
            set
            {
                if (current != value)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Car, FlyingElephant and Ufo import this namespace and call none of it.
    public static class SceneManager
    {
    }
}
