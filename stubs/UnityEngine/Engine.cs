// Stand-in for the Unity engine: the player loop. The whole class is the stand-in's own: the host
// registers scene builders, resets the engine and runs frames; the rest of the stand-in keeps its
// objects, coroutines, pending destroys and scene loads here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const double Epsilon = 1e-5;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal static double time;
        internal static int frame;
        internal static string activeScene = "";
        internal static string pendingScene;
        static bool loading;
        static bool atEndOfFrame;

        /// <summary>The stand-in's own: every live object, active or not, for the host.</summary>
        public static IEnumerable<GameObject> AllObjects
        {
            get { return objects.ToList(); }
        }

        /// <summary>The stand-in's own: the builder that makes a scene's objects, as its scene file would.</summary>
        public static void RegisterScene(string name, Action build)
        {
            sceneBuilders[name] = build;
        }

        /// <summary>The stand-in's own: drops every object and starts from a fresh engine on a data folder.</summary>
        public static void Reset(string dataPath)
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            coroutines.Clear();
            pendingDestroys.Clear();
            Physics.touching.Clear();
            time = 0;
            frame = 0;
            activeScene = "";
            pendingScene = null;
            Time.timeScale = 1f;
            Input.Clear();
            Application.Reset(dataPath);
            PlayerPrefs.Reload();
            SystemInfo.deviceUniqueIdentifier = "device-" + Environment.MachineName.ToLowerInvariant();
            Social.Reset();
        }

        /// <summary>The stand-in's own: runs frames of the given length for the given game time.</summary>
        public static void Run(float seconds, float frameLength = 1f / 30f)
        {
            int count = Math.Max(1, (int)Math.Round(seconds / frameLength));
            for (int i = 0; i < count && !Application.quitRequested; i++) Frame(frameLength);
        }

        /// <summary>The stand-in's own: one frame of the player loop.</summary>
        public static void Frame(float frameLength)
        {
            frame++;
            Time.unscaledDeltaTime = frameLength;
            Time.deltaTime = frameLength * Time.timeScale;
            time += Time.deltaTime;
            Input.NextFrame();
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (behaviour.awoken && !behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Physics.Step();
            foreach (Component component in Live<Component>())
            {
                if (component != null && component.gameObject.activeInHierarchy) component.Tick();
            }
            RunCoroutines(false);
            atEndOfFrame = true;
            RunCoroutines(true);
            atEndOfFrame = false;
            // Destroys fall due only after the end-of-frame coroutines have run, so those still
            // see an object destroyed this frame; Unity removes it before rendering, which comes
            // ahead of WaitForEndOfFrame.
            foreach (var pending in pendingDestroys.Where(p => time >= p.Value - Epsilon).ToList())
            {
                pendingDestroys.Remove(pending);
                DestroyNow(pending.Key);
            }
            if (pendingScene != null) LoadScene();
        }

        internal static List<T> Live<T>()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();
        }

        static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.persistent).ToList()) DestroyNow(go);
            activeScene = name;
            Console.WriteLine("[scene] " + name);
            int first = objects.Count;
            loading = true;
            try
            {
                // A name that was never registered throws KeyNotFoundException out of Frame, after
                // the old scene's objects are gone and activeScene already holds the new name;
                // Unity logs an error and leaves the current scene as it was.
                sceneBuilders[name]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.Skip(first).Where(go => go.transform.parent == null).ToList())
            {
                if (go.activeSelf) Activate(go);
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList()) Wake(behaviour);
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf) Activate(child.gameObject);
            }
        }

        /// <summary>Awake once, then OnEnable; held back while a scene is being built.</summary>
        internal static void Wake(MonoBehaviour behaviour)
        {
            if (loading) return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Send(behaviour, "OnEnable");
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParentRaw(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                copy.components.Add(component.CloneFor(copy));
            }
            foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
            return copy;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj != null) pendingDestroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        /// <summary>
        /// No OnDisable is sent before OnDestroy, as Unity does, and a component destroyed on its
        /// own is removed without any OnDestroy.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) Send(behaviour, "OnDestroy");
                foreach (Component component in go.components) component.destroyed = true;
                go.transform.SetParentRaw(null);
                objects.Remove(go);
            }
            else
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
            obj.destroyed = true;
        }

        /// <summary>Sends a message to the most derived declaration of that name, as Unity does.</summary>
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            Dictionary<string, MethodInfo> methods;
            if (!messages.TryGetValue(behaviour.GetType(), out methods)) messages[behaviour.GetType()] = methods = new Dictionary<string, MethodInfo>();
            MethodInfo method;
            if (!methods.TryGetValue(message, out method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, flags);
                }
                methods[message] = method;
            }
            if (method == null) return;
            try
            {
                // A message declared as IEnumerator, such as an IEnumerator Start, only creates
                // its enumerator here, so none of its body runs; Unity runs such a Start as a
                // coroutine.
                method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, message, arg);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in coroutines.Where(c => c.owner == owner)) coroutine.done = true;
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.Where(c => c.owner == null || !c.owner.gameObject.activeInHierarchy)) coroutine.done = true;
        }

        static void Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                coroutine.done = true;
                Debug.LogException(e);
                return;
            }
            object instruction = coroutine.routine.Current;
            var wait = instruction as WaitForSeconds;
            coroutine.atEndOfFrame = instruction is WaitForEndOfFrame;
            coroutine.resumeFrame = coroutine.atEndOfFrame && !atEndOfFrame ? frame : frame + 1;
            coroutine.resumeTime = wait != null ? time + wait.seconds : 0;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            StopInactiveCoroutines();
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.done || coroutine.atEndOfFrame != endOfFrame || frame < coroutine.resumeFrame || time < coroutine.resumeTime - Epsilon) continue;
                if (coroutine.owner == null || !coroutine.owner.gameObject.activeInHierarchy) coroutine.done = true;
                else Step(coroutine);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }
}
