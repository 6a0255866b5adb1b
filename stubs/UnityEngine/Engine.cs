// Stand-in for the Unity player loop (not Unity API): the scene and persistent objects, frames, messages, scene
// builders and prefabs that the console host registers in place of scene and prefab files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static List<GameObject> sceneRoots = new List<GameObject>();
        static List<GameObject> persistentRoots = new List<GameObject>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<string, Func<GameObject>> prefabTable = new Dictionary<string, Func<GameObject>>();
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static bool loading, assetMode;
        static string pendingScene;
        internal static string activeScene = string.Empty;
        internal static int frameCount;
        internal static double clock;

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            prefabTable[path] = build;
        }

        /// <summary>
        /// Prefabs are assets: built once on first load, outside the scene, running nothing.
        /// </summary>
        internal static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject found)) return found;
            if (!prefabTable.TryGetValue(path, out Func<GameObject> build)) return null;
            assetMode = true;
            try
            {
                found = build();
            }
            finally
            {
                assetMode = false;
            }
            prefabs[path] = found;
            return found;
        }

        /// <summary>
        /// Makes objects as a scene file would: Awake and OnEnable wait until the whole build is done.
        /// </summary>
        public static void Build(Action build)
        {
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in Roots()) Refresh(go);
        }

        internal static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = name;
        }

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in sceneRoots.ToArray()) DestroyNow(go);
            sceneRoots.Clear();
            activeScene = name;
            Build(scenes[name]);
        }

        internal static void AddRoot(GameObject go)
        {
            if (assetMode)
            {
                go.isAsset = true;
                return;
            }
            if (go.isAsset || sceneRoots.Contains(go) || persistentRoots.Contains(go)) return;
            sceneRoots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            sceneRoots.Remove(go);
            persistentRoots.Remove(go);
        }

        internal static void MakePersistent(GameObject go)
        {
            // A child object is skipped silently here, while Unity also refuses it but logs a
            // warning.
            if (go.isAsset || !sceneRoots.Remove(go)) return;
            persistentRoots.Add(go);
        }

        public static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject go in sceneRoots.ToArray()) yield return go;
            foreach (GameObject go in persistentRoots.ToArray()) yield return go;
        }

        /// <summary>
        /// Every live object depth-first, the scene's first; inactive ones only when asked.
        /// </summary>
        public static IEnumerable<GameObject> All(bool includeInactive)
        {
            foreach (GameObject root in Roots())
                foreach (GameObject go in Tree(root, includeInactive))
                    yield return go;
        }

        public static IEnumerable<GameObject> Tree(GameObject go, bool includeInactive)
        {
            if (go.destroyed || (!includeInactive && !go.activeSelf)) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Tree(child.gameObject, includeInactive))
                    yield return g;
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) yield return b;
        }

        /// <summary>
        /// Sends Awake, OnEnable and OnDisable to the behaviours under go whose state changed.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (loading || go.isAsset || go.destroyed) return;
            foreach (GameObject g in Tree(go, true))
            {
                bool active = g.activeInHierarchy;
                foreach (MonoBehaviour b in Behaviours(g))
                {
                    if (active && !b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    bool run = active && !b.destroyed;
                    if (run && !b.running)
                    {
                        b.running = true;
                        Send(b, "OnEnable");
                    }
                    else if (!run && b.running)
                    {
                        b.running = false;
                        if (!active) b.coroutines.Clear();
                        Send(b, "OnDisable");
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, clock + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>(Tree(go, true));
                foreach (GameObject g in tree)
                    foreach (MonoBehaviour b in Behaviours(g))
                        if (b.running)
                        {
                            b.running = false;
                            Send(b, "OnDisable");
                        }
                foreach (GameObject g in tree)
                    foreach (MonoBehaviour b in Behaviours(g))
                        if (b.awoken) Send(b, "OnDestroy");
                if (go.transform.parent0 != null) go.transform.parent0.children.Remove(go.transform);
                RemoveRoot(go);
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                }
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && b.running)
                {
                    b.running = false;
                    Send(b, "OnDisable");
                }
                if (c is MonoBehaviour b2 && b2.awoken) Send(b2, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        /// <summary>
        /// One frame: a pending scene load, Start of new behaviours, Update, coroutines, tweens, due destroys.
        /// </summary>
        public static void Frame(float dt)
        {
            frameCount++;
            // The given dt is taken whole here, while Unity caps the frame time at
            // Time.maximumDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            clock += Time.deltaTime;
            if (pendingScene != null) LoadPending();

            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in All(false))
                live.AddRange(Behaviours(go));
            foreach (MonoBehaviour b in live)
            {
                if (b.running && !b.started && !b.destroyed)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // Only Update is sent each frame, while Unity also sends FixedUpdate and LateUpdate,
            // which no behaviour gets here.
            foreach (MonoBehaviour b in live)
                if (b.running && b.started && !b.destroyed) Send(b, "Update");
            foreach (MonoBehaviour b in live)
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
                foreach (Coroutine c in b.coroutines.ToArray())
                    if (!c.done && frameCount >= c.resumeFrame && clock >= c.waitUntil - 1e-6) Step(b, c);
                b.coroutines.RemoveAll(c => c.done);
            }
            LeanTween.Tick(Time.deltaTime);
            foreach (KeyValuePair<Object, double> d in destroys.ToArray())
            {
                if (d.Value > clock + 1e-6) continue;
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
            Input.EndFrame();
        }

        /// <summary>
        /// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its seconds of scaled time.
        /// </summary>
        internal static void Step(MonoBehaviour b, Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                return;
            }
            c.resumeFrame = frameCount + 1;
            // Any other yielded value, such as a nested coroutine, waits one frame here, while
            // Unity waits until that coroutine finishes.
            c.waitUntil = c.routine.Current is WaitForSeconds w ? clock + w.seconds : 0;
        }

        /// <summary>
        /// Calls a Unity message by name, whatever its access; an exception is logged, as Unity does.
        /// </summary>
        public static void Send(MonoBehaviour b, string message, params object[] args)
        {
            string key = b.GetType().FullName + "." + message;
            if (!messages.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = b.GetType(); t != null && m == null; t = t.BaseType)
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == message && candidate.GetParameters().Length <= args.Length) m = candidate;
                messages[key] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        public static void Send(GameObject go, string message, params object[] args)
        {
            foreach (MonoBehaviour b in Behaviours(go))
                if (b.running) Send(b, message, args);
        }

        public static void Broadcast(string message, params object[] args)
        {
            foreach (GameObject go in new List<GameObject>(All(false)))
                Send(go, message, args);
        }

        /// <summary>
        /// Forgets every object, prefab copy, tween and timer: a fresh start of the player.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in Roots())
                foreach (GameObject g in Tree(go, true))
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                }
            sceneRoots.Clear();
            persistentRoots.Clear();
            prefabs.Clear();
            destroys.Clear();
            pendingScene = null;
            activeScene = string.Empty;
            frameCount = 0;
            clock = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Input.Clear();
            LeanTween.Clear();
            AdmobMediationHandler.Clear();
            Purchasing.UnityPurchasing.Clear();
        }
    }
}
