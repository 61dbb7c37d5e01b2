// Stand-in for Unity's engine core services: Time, Screen, Input (with Touch), Event (IMGUI),
// Debug, Application and the inspector attributes. Values the host sets in place of a device are
// settable here. Written from the game's calls; not Unity's code.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame step × timeScale (Engine.Step).</summary>
        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1;

        /// <summary>Scaled seconds since Engine.Reset, at the start of this frame.</summary>
        public static float time => (float)Engine.time;

        /// <summary>Frames begun since Engine.Reset; 1 during the first.</summary>
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;

        internal static void Reset()
        {
            width = 1920;
            height = 1080;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Set by the host: Engine.Gui sets mousePosition; touches are set directly.</summary>
    public static class Input
    {
        /// <summary>Screen pixels, origin bottom left.</summary>
        public static Vector3 mousePosition { get; set; }

        public static Touch[] touches { get; set; } = new Touch[0];

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            touches = new Touch[0];
        }
    }

    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseDrag = 3,
        KeyDown = 4,
        Repaint = 7,
        Layout = 8,
        DragUpdated = 9,
        Ignore = 11
    }

    /// <summary>The IMGUI event being handled in OnGUI (Engine.Gui); null outside it.</summary>
    public sealed class Event
    {
        internal Event(EventType type, Vector2 mousePosition)
        {
            this.type = type;
            this.mousePosition = mousePosition;
        }

        public static Event current { get; internal set; }

        public EventType type { get; }

        /// <summary>Screen pixels, origin top left.</summary>
        public Vector2 mousePosition { get; }
    }

    /// <summary>Writes to standard output; the Draw methods draw nothing.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color = default) { }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsEditor = 7,
        Android = 11
    }

    /// <summary>Android, the player this game ships for; the data folders are under the system's temp folder.</summary>
    public static class Application
    {
        static readonly string root = Path.Combine(Path.GetTempPath(), "UnityStandIn");
        static string persistent, streaming;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        /// <summary>Made when read, as Unity's exists.</summary>
        public static string persistentDataPath
        {
            get { return Folder(persistent ?? Path.Combine(root, "persistentDataPath")); }
            set { persistent = value; }
        }

        public static string streamingAssetsPath
        {
            get { return Folder(streaming ?? Path.Combine(root, "StreamingAssets")); }
            set { streaming = value; }
        }

        static string Folder(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }

        internal static void Reset()
        {
            platform = RuntimePlatform.Android;
            persistent = null;
            streaming = null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}
