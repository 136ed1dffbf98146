// Stand-in for the Unity engine: behaviours, coroutines, the frame, time, input and scene loading,
// written from what the game's scripts and its host call. Not the engine's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class MonoBehaviour : Behaviour {
        class Routine {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public int resumeFrame;
            public double resumeTime;
        }

        const BindingFlags anyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Runs the coroutine at once up to its first yield.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            Run(new Routine { owner = this, body = routine });
        }

        public void StartCoroutine(string methodName) {
            Run(new Routine { owner = this, name = methodName, body = (IEnumerator)Method(GetType(), methodName).Invoke(this, null) });
        }

        public void StopCoroutine(string methodName) {
            routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }

        public void StopCoroutine(IEnumerator routine) {
            routines.RemoveAll(r => r.body == routine);
        }

        static void Run(Routine routine) {
            routines.Add(routine);
            Advance(routine);
        }

        static void Advance(Routine routine) {
            if (!routine.body.MoveNext()) {
                routines.Remove(routine);
            }
            else if (routine.body.Current is WaitForSeconds wait) {
                routine.resumeTime = Time.now + wait.seconds;
            }
            else {
                routine.resumeFrame = Time.frameCount + 1;
            }
        }

        /// <summary>
        /// A coroutine ends when its object is deactivated or destroyed.
        /// </summary>
        internal static void StopInactive() {
            routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        internal static void StepCoroutines() {
            foreach (Routine routine in routines.ToList()) {
                if (routines.Contains(routine) && Time.frameCount >= routine.resumeFrame && Time.now + 1e-6 >= routine.resumeTime)
                    Advance(routine);
            }
        }

        internal void Call(string message) {
            Method(GetType(), message)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static MethodInfo Method(Type type, string name) {
            if (!methods.TryGetValue((type, name), out MethodInfo method)) {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
                    method = t.GetMethod(name, anyInstance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = method;
            }
            return method;
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The host's side of the engine: it runs the frames.
    /// </summary>
    public static class Engine {
        /// <summary>
        /// One frame: advance time; load a pending scene; Awake what has not woken; Start what is
        /// enabled and not started; Update what is enabled; step the coroutines; drop destroyed objects.
        /// </summary>
        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            Time.frameCount++;
            SceneManagement.SceneManager.LoadPending();

            foreach (MonoBehaviour behaviour in Behaviours()) {
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy) {
                    behaviour.awoken = true;
                    behaviour.Call("Awake");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours()) {
                if (!behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy) {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours()) {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    behaviour.Call("Update");
            }
            MonoBehaviour.StepCoroutines();
            GameObject.all.RemoveAll(g => g.destroyed);
            Input.keysLastFrame = new HashSet<string>(Input.heldKeys);
        }

        static List<MonoBehaviour> Behaviours() {
            return GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }
    }

    public static class Time {
        internal static double now;
        internal static int frameCount;

        public static float deltaTime { get; internal set; }
        public static float time => (float)now;
    }

    /// <summary>
    /// The host sets the keys held: left, right, up, down, space.
    /// </summary>
    public static class Input {
        public static readonly HashSet<string> heldKeys = new HashSet<string>();
        internal static HashSet<string> keysLastFrame = new HashSet<string>();

        public static bool anyKey => heldKeys.Count > 0;

        /// <summary>
        /// True in the frame a key is pressed.
        /// </summary>
        public static bool anyKeyDown => !heldKeys.IsSubsetOf(keysLastFrame);

        /// <summary>
        /// Raw: -1, 0 or 1 from the arrow keys held.
        /// </summary>
        public static float GetAxis(string axisName) {
            return axisName == "Horizontal" ? Axis("left", "right") : Axis("down", "up");
        }

        static float Axis(string negative, string positive) {
            return (heldKeys.Contains(positive) ? 1 : 0) - (heldKeys.Contains(negative) ? 1 : 0);
        }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>
        /// The host's list of scenes: each entry builds one.
        /// </summary>
        public static readonly List<Action> scenes = new List<Action>();
        static int? pending;

        /// <summary>
        /// Loads at the start of the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) {
            pending = sceneBuildIndex;
        }

        internal static void LoadPending() {
            if (pending == null)
                return;

            foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList()) {
                Object.Destroy(root);
            }
            int index = pending.Value;
            pending = null;
            scenes[index]();
        }
    }
}
