// Stand-in for the Unity engine's player loop (not rebuilt). The host (a test or the example) registers
// each scene by name, in build order, with the code that builds the objects the scene holds, loads one
// and steps frames. It also says what physics and the device would: it sends trigger and collision
// messages with GameObject.SendMessage, names the keys down in a frame and whether the network is
// reachable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The unscaled length of one frame, in seconds.</summary>
        public const float FrameTime = 0.02f;

        /// <summary>Whether the device reaches the network (Application.internetReachability).</summary>
        public static bool Reachable = true;

        /// <summary>What Application.OpenURL and Application.Quit were asked for.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        public static bool QuitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> destroys = new List<Pending>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static double now;
        internal static KeyCode[] keysDown = new KeyCode[0];
        internal static int sceneIndex = -1;
        static int frameCount;
        static int suspended;
        static float fixedTime;
        static string pendingScene;

        public static string SceneName => sceneIndex < 0 ? null : scenes[sceneIndex].Key;

        internal class Pending
        {
            public readonly Object target;
            public readonly string method;
            public readonly double due;

            public Pending(Object target, string method, double due)
            {
                this.target = target;
                this.method = method;
                this.due = due;
            }
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public Coroutine handle = new Coroutine();
            public object wait;
            public int frame;
            public double until;
        }

        /// <summary>Drops every object, scene, timer and setting, as a new start of the program would.</summary>
        public static void Reset()
        {
            objects.ForEach(go => go.destroyed = true);
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            routines.Clear();
            scenes.Clear();
            now = 0;
            frameCount = 0;
            fixedTime = 0;
            sceneIndex = -1;
            pendingScene = null;
            keysDown = new KeyCode[0];
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Reachable = true;
            OpenedURLs.Clear();
            QuitRequested = false;
            AudioListener.volume = 1;
            RenderSettings.skybox = null;
        }

        public static void RegisterScene(string name, Action build) => scenes.Add(new KeyValuePair<string, Action>(name, build));

        /// <summary>An object kept out of every scene: it runs nothing until Instantiate copies it.
        /// Give a child its parent before its components.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            prefab.prefab = true;
            return prefab;
        }

        /// <summary>Unloads every object not kept with DontDestroyOnLoad and builds the scene. Awake and
        /// OnEnable run once the whole scene is built and wired.</summary>
        public static void Load(string name)
        {
            int index = scenes.FindIndex(scene => scene.Key == name);
            if (index < 0)
            {
                Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded: it is not registered.");
                return;
            }
            DestroyNow(objects.Where(go => go.InScene && go.transform.parent is null && !go.keepOnLoad).ToList());
            sceneIndex = index;
            suspended++;
            try
            {
                scenes[index].Value();
            }
            finally
            {
                suspended--;
            }
            objects.Where(go => go.InScene && go.transform.parent is null).ToList().ForEach(Refresh);
        }

        internal static void RequestLoad(string name) => pendingScene = name;

        internal static string SceneAt(int index) => scenes[index].Key;

        /// <summary>Steps frames for the given unscaled time.</summary>
        public static void Step(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i > 0; i--)
            {
                Frame();
            }
        }

        /// <summary>One frame: Start, FixedUpdate, Update, Invoke, coroutines, then destroys and a scene
        /// load asked for in it.</summary>
        public static void Frame(params KeyCode[] keys)
        {
            keysDown = keys;
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Live())
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                Each("FixedUpdate");
            }
            // LateUpdate is never called here, unlike Unity, which calls it on every live script
            // after Update each frame.
            Each("Update");
            foreach (Pending invoke in invokes.Where(p => p.due <= now).OrderBy(p => p.due).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.target && !Call((MonoBehaviour)invoke.target, invoke.method))
                {
                    Console.Error.WriteLine("Trying to Invoke method: " + invoke.target.GetType().Name + "." + invoke.method + " couldn't be called.");
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner)
                {
                    routines.Remove(routine);
                }
                else if (routines.Contains(routine) && Ready(routine))
                {
                    Advance(routine);
                }
            }
            foreach (Pending destroy in destroys.Where(p => p.due <= now).ToList())
            {
                destroys.Remove(destroy);
                DestroyNow(destroy.target);
            }
            keysDown = new KeyCode[0];
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(go => go.InScene).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.live).ToList();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour behaviour in Live())
            {
                if (behaviour.live && behaviour.started)
                {
                    Call(behaviour, message);
                }
            }
        }

        /// <summary>Calls a message by name, private ones too; a returned IEnumerator runs as a coroutine.</summary>
        internal static bool Call(MonoBehaviour behaviour, string name, object value = null)
        {
            MethodInfo method = null;
            for (Type type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            }
            if (method == null)
            {
                return false;
            }
            object result = null;
            try
            {
                result = method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            if (result is IEnumerator routine)
            {
                StartCoroutine(behaviour, routine);
            }
            return true;
        }

        /// <summary>Brings a script's Awake, OnEnable and OnDisable in line with its object's state.</summary>
        internal static void Refresh(MonoBehaviour behaviour)
        {
            GameObject go = behaviour.gameObject;
            if (suspended > 0 || !go.InScene)
            {
                return;
            }
            if (go.activeInHierarchy && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            bool live = go.activeInHierarchy && behaviour.enabled && behaviour.Alive;
            if (live != behaviour.live)
            {
                behaviour.live = live;
                Call(behaviour, live ? "OnEnable" : "OnDisable");
            }
            if (!go.activeInHierarchy)
            {
                routines.RemoveAll(routine => routine.owner == behaviour);
            }
        }

        internal static void Refresh(GameObject go)
        {
            if (suspended > 0 || !go.InScene)
            {
                return;
            }
            go.components.OfType<MonoBehaviour>().ToList().ForEach(Refresh);
            go.transform.children.ToList().ForEach(child => Refresh(child.gameObject));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
            return routine.handle;
        }

        static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routine.handle.done = true;
                routines.Remove(routine);
                return;
            }
            routine.wait = routine.body.Current;
            routine.frame = frameCount;
            routine.until = now + (routine.wait is WaitForSeconds wait ? wait.seconds : 0);
        }

        static bool Ready(Routine routine)
        {
            if (frameCount <= routine.frame || now < routine.until)
            {
                return false;
            }
            switch (routine.wait)
            {
                case WWW www:
                    return www.Wait();
                case Coroutine coroutine:
                    return coroutine.done;
                default:
                    return true;
            }
        }

        internal static void Destroy(Object target, float delay) => destroys.Add(new Pending(target, null, now + delay));

        static void DestroyNow(Object target)
        {
            if (target is GameObject go)
            {
                DestroyNow(new List<GameObject> { go });
            }
            else if (target is Component component && component.Alive)
            {
                if (component is MonoBehaviour behaviour && behaviour.live)
                {
                    behaviour.live = false;
                    Call(behaviour, "OnDisable");
                }
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        /// <summary>
        /// Only OnDisable runs on destroy or scene unload here, unlike Unity, which also calls
        /// OnDestroy on scripts that had woken.
        /// </summary>
        static void DestroyNow(List<GameObject> roots)
        {
            List<GameObject> all = roots.Where(root => root.Alive).SelectMany(Tree).ToList();
            foreach (MonoBehaviour behaviour in all.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList())
            {
                if (behaviour.live)
                {
                    behaviour.live = false;
                    Call(behaviour, "OnDisable");
                }
            }
            foreach (GameObject go in all)
            {
                go.destroyed = true;
                objects.Remove(go);
            }
            roots.ForEach(root => root.transform.parent?.children.Remove(root.transform));
        }

        static IEnumerable<GameObject> Tree(GameObject go) => new[] { go }.Concat(go.transform.children.SelectMany(child => Tree(child.gameObject)));

        /// <summary>Instantiate: copies the object's hierarchy, its components and their fields;
        /// references inside the copied hierarchy point at the copies.</summary>
        internal static Object Clone(Object original, Tuple<Vector3, Quaternion> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            suspended++;
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    CopyFields(component, (Component)pair.Value, map);
                }
            }
            if (place != null)
            {
                copy.transform.position = place.Item1;
                copy.transform.rotation = place.Item2;
            }
            suspended--;
            Refresh(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            // The copy keeps the source's name, unlike Unity's Instantiate, which appends
            // "(Clone)".
            var copy = new GameObject(source.name) { tag = source.tag };
            if (source.transform is RectTransform)
            {
                copy.components[0] = copy.transform.CopyAs(new RectTransform());
            }
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.parent = parent;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Skip(1))
            {
                Component made = copy.AddComponent(component.GetType());
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)made).enabled = behaviour.enabled;
                }
                map[component] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                // Every instance field declared below MonoBehaviour is copied, private
                // non-serialized ones included, unlike Unity, which carries over only serialized
                // fields.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(to, MapValue(field.GetValue(from), map));
                }
            }
        }

        static object MapValue(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out object mapped))
            {
                return mapped;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(MapValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            return value;
        }
    }
}
