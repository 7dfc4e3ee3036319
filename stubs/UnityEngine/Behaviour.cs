// Stand-in for Unity's MonoBehaviour and its player loop: Awake and OnEnable when an object first becomes
// active, Start just before its first Update, Update each frame, coroutines resumed each frame.
// Engine is the host's side: it runs one frame with a fixed time step, loads scenes and resets all state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string method;
        internal bool done, atEndOfFrame;
        internal float wakeTime;
        internal int yieldFrame;
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        bool awoken;
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        internal bool Call(string method, object arg = null)
        {
            if (!methods.TryGetValue((GetType(), method), out MethodInfo m))
            {
                for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                methods[(GetType(), method)] = m;
            }
            if (m == null) return false;
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); }
            return true;
        }

        internal void Enable()
        {
            if (destroyed) return;
            if (!awoken) { awoken = true; Call("Awake"); }
            if (gameObject.activeInHierarchy) Call("OnEnable");
        }

        internal void Disable()
        {
            if (!awoken) return;
            Call("OnDisable");
            foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this)) c.done = true;
            Engine.coroutines.RemoveAll(c => c.done);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = this };
            // Unity logs an error for a coroutine started on an inactive object; this stub instead
            // returns a coroutine that never runs, with no message.
            if (!gameObject.activeInHierarchy) return co;
            Engine.Step(co);
            if (!co.done) Engine.coroutines.Add(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Coroutine co = StartCoroutine((IEnumerator)m.Invoke(this, null));
            co.method = methodName;
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.method == methodName)) c.done = true;
        }
    }

    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static bool inEndOfFrame;
        internal static string sceneToLoad, activeScene = "";
        public static float step = 0.02f;
        public static bool quit;

        /// <summary>All objects, each frame's clock, input, settings and the services' state back to a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) Destroy(go);
            objects.Clear(); behaviours.Clear(); coroutines.Clear();
            sceneToLoad = null; activeScene = ""; quit = false;
            Time.time = 0; Time.frameCount = 0;
            Input.Reset();
            Random.InitState(0);
            PlayerPrefs.DeleteAll();
            Application.platform = RuntimePlatform.Android;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            SceneManager.sceneLoaded = null;
            AdmobAdLib.AdmobManager.Reset();
            ObtavelPushService.news = false;
        }

        public static IEnumerable<GameObject> All => objects.Where(o => o.activeInHierarchy);

        public static GameObject Find(string name) => All.FirstOrDefault(o => o.name == name);

        internal static void Destroy(GameObject go)
        {
            go.SetActive(false);
            foreach (Transform child in go.transform) Destroy(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
            behaviours.RemoveAll(b => b.gameObject == go);
        }

        public static void Frame()
        {
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Destroy(go);
                activeScene = scene;
                Console.WriteLine("[scene] " + scene + " loaded");
                SceneManager.sceneLoaded?.Invoke(new Scene { name = scene }, LoadSceneMode.Single);
            }
            Time.frameCount++;
            // Time advances by the fixed step each frame whatever real time passed, unlike Unity,
            // whose Time.time follows the actual frame durations.
            Time.time += step;
            foreach (MonoBehaviour b in behaviours.ToList())
                if (b && !b.started && b.gameObject.activeInHierarchy) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in behaviours.ToList())
                if (b && b.started && b.gameObject.activeInHierarchy) b.Call("Update");
            Resume(false);
            Resume(true);
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / step); i++) Frame();
        }

        static void Resume(bool endOfFrame)
        {
            inEndOfFrame = endOfFrame;
            foreach (Coroutine co in coroutines.ToList())
            {
                bool due = co.atEndOfFrame ? endOfFrame && co.yieldFrame <= Time.frameCount
                    : !endOfFrame && co.yieldFrame < Time.frameCount && Time.time >= co.wakeTime;
                if (due && !co.done) Step(co);
                if (co.done) coroutines.Remove(co);
            }
            inEndOfFrame = false;
        }

        internal static void Step(Coroutine co)
        {
            if (!co.routine.MoveNext()) { co.done = true; return; }
            object current = co.routine.Current;
            co.yieldFrame = Time.frameCount;
            co.atEndOfFrame = current is WaitForEndOfFrame;
            co.wakeTime = current is WaitForSeconds w ? Time.time + w.seconds : 0;
            if (co.atEndOfFrame && inEndOfFrame) co.yieldFrame++;
        }
    }
}
