// Stand-in for the Unity engine's player loop: the one static world of scene objects, the
// messages (Awake, Start, Update, ...) found by name on the scripts, Invoke, Instantiate and
// Destroy, the frame, scene loads and the prefabs. Not part of Unity's API: the Player
// (stubs/Player) calls these members to build scenes and step frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Where Debug.Log, "scene NAME", "sound NAME" and "quit" are printed.</summary>
        public static TextWriter Output = Console.Out;
        public static bool quit;
        public static string sceneName;

        internal static List<GameObject> objects = new List<GameObject>();
        private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static bool building;
        private static List<Component> asleep = new List<Component>();
        private static HashSet<Component> started = new HashSet<Component>();
        private static List<Object> destroying = new List<Object>();
        private static List<Pending> invokes = new List<Pending>();
        private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static string loading;
        private static GameObject pressed;

        /// <summary>The active scene objects, in the order they were made.</summary>
        public static IEnumerable<GameObject> SceneObjects
        {
            get { return objects.FindAll(o => o.activeInHierarchy); }
        }

        /// <summary>A new launch: no scene, no scenes or prefabs registered, PlayerPrefs read again.</summary>
        public static void Reset(TextWriter output)
        {
            DestroyScene();
            Output = output;
            quit = false;
            sceneName = loading = null;
            scenes.Clear();
            prefabs.Clear();
            invokes.Clear();
            started.Clear();
            pressed = null;
            Time.frame = 0;
            Screen.width = 1280;
            Screen.height = 720;
            Input.pointerHeld = Input.wasHeld = false;
            Input.key = KeyCode.None;
            PlayerPrefs.Reload();
        }

        public static void Print(string line)
        {
            Output.WriteLine(line);
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Makes an object out of the scene with make, kept under path for Resources.Load; it never wakes.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> make)
        {
            building = true;
            GameObject go = make();
            building = false;
            foreach (Transform t in go.GetComponentsInChildren<Transform>())
            {
                objects.Remove(t.gameObject);
                asleep.RemoveAll(c => c.gameObject == t.gameObject);
            }
            prefabs[path] = go;
        }

        internal static GameObject Prefab(string path)
        {
            GameObject go;
            return prefabs.TryGetValue(path, out go) ? go : null;
        }

        internal static void LoadLevel(string name)
        {
            loading = name;
        }

        /// <summary>Every scene object is destroyed, then the scene's builder makes the new one and its objects wake.</summary>
        public static void LoadScene(string name)
        {
            DestroyScene();
            invokes.Clear();
            pressed = null;
            sceneName = name;
            Print("scene " + name);
            building = true;
            scenes[name]();
            building = false;
            List<Component> waking = asleep;
            asleep = new List<Component>();
            foreach (Component c in waking) Send(c, "Awake");
        }

        /// <summary>Every scene object is destroyed at once, its OnDestroy run.</summary>
        private static void DestroyScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Destroy(go);
            FlushDestroys();
        }

        internal static void Wake(Component c)
        {
            if (building) asleep.Add(c);
            else Send(c, "Awake");
        }

        /// <summary>
        /// Calls the method of that name with no parameters, public or private, found first on the
        /// component's own class and then up its base classes.
        /// </summary>
        internal static void Send(Component c, string name)
        {
            string key = c.GetType().FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = c.GetType(); method == null && t != typeof(Component); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                // As Unity's console does, the error is printed and the frame goes on.
                Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + c.GetType().Name + "." + name + ")");
            }
        }

        internal static GameObject Clone(GameObject original, Vector3? position)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> made = new List<Component>();
            GameObject copy = CloneTree(original, null, map, made);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            copy.name = original.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            foreach (Component c in made) Wake(c);
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
                made.Add(n);
            }
            foreach (Transform child in original.transform.children)
                CloneTree(child.gameObject, copy.transform, map, made);
            return copy;
        }

        /// <summary>Field values are copied; a reference into the copied tree points at its copy.</summary>
        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    Object mapped;
                    if (value is Object o && map.TryGetValue(o, out mapped)) value = mapped;
                    f.SetValue(to, value);
                }
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !destroying.Contains(obj)) destroying.Add(obj);
        }

        private static void FlushDestroys()
        {
            while (destroying.Count > 0)
            {
                Object obj = destroying[0];
                destroying.RemoveAt(0);
                if (obj is GameObject go) Remove(go);
                else if (obj is Component c && c.gameObject.components.Remove(c)) Send(c, "OnDestroy");
            }
        }

        private static void Remove(GameObject go)
        {
            if (!objects.Remove(go)) return;
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            foreach (Component c in go.components.ToArray()) Send(c, "OnDestroy");
            if (go.transform.parent != null) go.transform.SetParent(null);
        }

        internal static void Invoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add(new Pending { due = Time.time + time, target = target, method = method });
        }

        private static void RunInvokes()
        {
            foreach (Pending call in invokes.FindAll(i => i.due <= Time.time + 0.0001f))
            {
                invokes.Remove(call);
                if (Attached(call.target)) Send(call.target, call.method);
            }
        }

        private class Pending
        {
            public float due;
            public MonoBehaviour target;
            public string method;
        }

        /// <summary>The live components of the active scene objects, at this moment.</summary>
        private static List<Component> Live()
        {
            List<Component> live = new List<Component>();
            foreach (GameObject go in SceneObjects) live.AddRange(go.components);
            return live;
        }

        private static void Each(string message)
        {
            foreach (Component c in Live())
                if (Attached(c)) Send(c, message);
        }

        /// <summary>Still on its object, and the object still in the scene.</summary>
        private static bool Attached(Component c)
        {
            return objects.Contains(c.gameObject) && c.gameObject.components.Contains(c);
        }

        private static void StartAll()
        {
            foreach (Component c in Live())
                if (started.Add(c)) Send(c, "Start");
        }

        /// <summary>
        /// One frame: Start for new components, this frame's pointer messages, FixedUpdate, Update,
        /// due Invokes, OnGUI, then the frame's destroys and a queued scene load.
        /// </summary>
        public static void Step()
        {
            Time.frame++;
            StartAll();
            PointerMessages();
            Each("FixedUpdate");
            StartAll();
            Each("Update");
            RunInvokes();
            Each("OnGUI");
            Input.wasHeld = Input.pointerHeld;
            Input.key = KeyCode.None;
            FlushDestroys();
            if (loading != null)
            {
                string name = loading;
                loading = null;
                LoadScene(name);
            }
        }

        private static void PointerMessages()
        {
            if (Input.GetMouseButtonDown(0))
            {
                pressed = UnderPointer();
                if (pressed != null) pressed.SendMessage("OnMouseDown");
            }
            else if (Input.pointerHeld && pressed != null)
            {
                pressed.SendMessage("OnMouseDrag");
            }
            if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                GameObject target = pressed;
                pressed = null;
                target.SendMessage("OnMouseUp");
                if (UnderPointer() == target) target.SendMessage("OnMouseUpAsButton");
            }
        }

        private static GameObject UnderPointer()
        {
            Camera camera = Camera.main;
            if (camera == null) return null;
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
            return hit.collider == null ? null : hit.collider.gameObject;
        }
    }
}
