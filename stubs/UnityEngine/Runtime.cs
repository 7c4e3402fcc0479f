// Stand-in for the Unity engine, written from the calls in src/: input, time, log, sound, camera,
// waits and the inspector's attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space
    }

    /// <summary>
    /// The host sets what is held and the axis values; a press or release counts on the first frame
    /// that sees it.
    /// </summary>
    public static class Input
    {
        private static HashSet<string> held = new HashSet<string>();
        private static HashSet<string> thisFrame = new HashSet<string>();
        private static HashSet<string> lastFrame = new HashSet<string>();
        private static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// For the host: the names of the buttons and keys held, and the axis values, from the next
        /// frame on. An axis left out is 0.
        /// </summary>
        public static void Set(IEnumerable<string> names, IDictionary<string, float> axisValues)
        {
            held = new HashSet<string>(names);
            axes = axisValues == null ? new Dictionary<string, float>() : new Dictionary<string, float>(axisValues);
        }

        /// <summary>
        /// Nothing held now or in the frame before.
        /// </summary>
        internal static void Clear()
        {
            Set(new string[0], null);
            thisFrame.Clear();
            lastFrame.Clear();
        }

        internal static void NextFrame()
        {
            lastFrame = thisFrame;
            thisFrame = new HashSet<string>(held);
        }

        public static float GetAxis(string axisName)
        {
            return GetAxisRaw(axisName);
        }

        public static float GetAxisRaw(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return thisFrame.Contains(buttonName) && !lastFrame.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return lastFrame.Contains(buttonName) && !thisFrame.Contains(buttonName);
        }

        public static bool GetKey(KeyCode key)
        {
            return thisFrame.Contains(key.ToString());
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return GetButtonUp(key.ToString());
        }
    }

    /// <summary>
    /// deltaTime is a frame's 0.02 s times timeScale.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Trace(message.ToString());
        }
    }

    public static class Application
    {
        /// <summary>
        /// For the host: set once a script has asked the program to end.
        /// </summary>
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            Engine.Trace("quit");
            quitRequested = true;
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// The camera of the live object tagged MainCamera, or null.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
                return tagged == null ? null : tagged.GetComponent<Camera>();
            }
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Playing a clip writes its name to the trace.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Engine.Trace("play " + clip.name);
        }
    }

    /// <summary>
    /// A wait in scaled time.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A wait in real time, which runs on while timeScale is 0.
    /// </summary>
    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
    }
}
