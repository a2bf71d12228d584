// Stand-in for the Unity engine: Debug, Time, ScriptableObject, the inspector attributes and
// scene loading.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            // A null message prints an empty line here, where Unity logs the word Null.
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            // Prints only the type and message, with no stack trace, unlike Unity's console entry.
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        public static float fixedDeltaTime = 0.02f;

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float time { get { return (float)Engine.time; } }
    }

    public class ScriptableObject : Object
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }

        public string menuName { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene };
        }
    }
}

namespace UnityEngine.Apple.ReplayKit
{
    /// <summary>Placeholder: the screen recorder is not used by the scripts.</summary>
    public static class ReplayKit
    {
    }
}
