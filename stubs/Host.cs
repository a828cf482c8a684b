// Stand-in for the Unity engine: the host's side, which starts a fresh scene, gives input and runs
// frames, with the time, input and coroutines that the scripts read.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void NewScene()
        {
            SceneManager.LoadScene("");
            Time.time = Time.deltaTime = 0f;
            Input.axes.Clear();
            Input.mousePosition = default;
        }

        // A press lasts for the next frame step; an axis keeps its value until it is set again.
        public static void PressMouseButton(int button) => Input.mouseButtonsDown.Add(button);

        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        public static void SetMousePosition(Vector3 position) => Input.mousePosition = position;

        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // Unity calls Awake as soon as an active object gets the script, even a disabled one.
            // This stub calls it at the next Step, and only for enabled scripts.
            foreach (MonoBehaviour script in Active<MonoBehaviour>().Where(s => !s.awoken))
            {
                script.awoken = true;
                script.Call("Awake");
            }
            foreach (MonoBehaviour script in Active<MonoBehaviour>().Where(s => s.awoken && !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (MonoBehaviour script in Active<MonoBehaviour>().Where(s => s.started).ToArray())
            {
                if (IsActive(script))
                {
                    script.Call("Update");
                }
            }
            // Unity moves bodies in fixed physics steps. This stub moves each body once per Step,
            // after Update, by that frame's delta.
            foreach (Rigidbody2D body in Active<Rigidbody2D>())
            {
                body.velocity.y -= 9.81f * body.gravityScale * deltaTime;
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0f) * deltaTime;
            }
            SendTriggerEnters();
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutine.Stop();
                }
                else if (coroutine.IsDue)
                {
                    coroutine.Run();
                }
            }
            Input.mouseButtonsDown.Clear();
            Input.keysDown.Clear();
        }

        static bool IsActive(Component component) =>
            !component.destroyed && component.gameObject.activeInHierarchy && (!(component is Behaviour behaviour) || behaviour.enabled);

        // Taken before any of them is called, so what they create waits for the next frame.
        static T[] Active<T>() where T : Component => GameObject.scene.ToArray().SelectMany(go => go.GetComponents<T>()).Where(IsActive).ToArray();

        static void SendTriggerEnters()
        {
            BoxCollider2D[] colliders = Active<BoxCollider2D>();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    // Unity needs a Rigidbody2D on one of the pair and also sends exit and stay
                    // messages. This stub needs no body and sends enter messages only.
                    if (!(a.isTrigger || b.isTrigger) || !IsActive(a) || !IsActive(b) || !a.Overlaps(b))
                    {
                        continue;
                    }
                    if (now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        a.gameObject.SendMessage("OnTriggerEnter2D", b);
                        b.gameObject.SendMessage("OnTriggerEnter2D", a);
                    }
                }
            }
            touching = now;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        bool stopped;
        int yieldFrame;
        float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            routines.Push(routine);
        }

        internal bool IsDue => yieldFrame < Host.frame && Time.time >= resumeTime;

        // Runs to the next yield; a yielded IEnumerator runs nested to its end before this one goes on.
        internal void Run()
        {
            while (!stopped && routines.Count > 0)
            {
                IEnumerator routine = routines.Peek();
                if (!routine.MoveNext())
                {
                    routines.Pop();
                }
                else if (routine.Current is IEnumerator nested)
                {
                    routines.Push(nested);
                }
                else
                {
                    yieldFrame = Host.frame;
                    resumeTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
                    return;
                }
            }
            Stop();
        }

        internal void Stop()
        {
            stopped = true;
            Host.coroutines.Remove(this);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Return = 13
    }

    public static class Input
    {
        internal static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>
        /// An axis name that was never set gives 0 here, whereas Unity throws for an axis that is
        /// not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
    }
}
