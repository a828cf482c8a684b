// Stand-in for the Unity engine: logging, quitting, inspector attributes, events and scenes; and
// for TextMeshPro: its text component.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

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

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray())
            {
                listener();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// There are no scene files, so a loaded scene starts empty.
    /// </summary>
    public static class SceneManager
    {
        static Scene activeScene;

        public static Scene GetActiveScene() => activeScene;

        public static void LoadScene(string sceneName)
        {
            foreach (GameObject gameObject in GameObject.scene.Where(go => go.transform.parent == null).ToArray())
            {
                Object.Destroy(gameObject);
            }
            activeScene = new Scene { name = sceneName };
        }
    }
}

namespace TMPro
{
    // Stand-in for TextMeshPro: a text component that keeps the string it is given.
    public class TMP_Text : UnityEngine.Component
    {
        public string text = "";
    }
}
