// Stand-in for Unity's built-in components and assets (Camera, Sprite, Texture2D, renderers,
// TextMesh, GUI, BoxCollider2D, Physics2D, AudioSource, AudioClip, Animator, TextAsset,
// Resources, PlayerPrefs): the members the game's scripts call. Nothing is drawn and no sound is
// made; a sound that starts to play is printed. The art and sounds are missing, so Resources.Load
// hands out blank placeholders for them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>An orthographic camera over Screen.width by Screen.height pixels.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.Find("Main Camera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        private float pixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width * 0.5f) / pixelsPerUnit, c.y + (p.y - Screen.height * 0.5f) / pixelsPerUnit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * pixelsPerUnit + Screen.width * 0.5f, (p.y - c.y) * pixelsPerUnit + Screen.height * 0.5f, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    /// <summary>100 pixels a world unit.</summary>
    public class Sprite : Object
    {
        public Rect rect;
        public Texture2D texture;
        public Vector2 pivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { }
    }

    /// <summary>Takes its object's sprite size when added; its box follows the object's position and lossyScale.</summary>
    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        internal void Fit()
        {
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            if (sr != null && sr.sprite != null) size = new Vector2(sr.sprite.rect.width / 100f, sr.sprite.rect.height / 100f);
        }

        internal bool Holds(float x, float y)
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            return Math.Abs(x - p.x) <= size.x * Math.Abs(s.x) * 0.5f && Math.Abs(y - p.y) <= size.y * Math.Abs(s.y) * 0.5f;
        }
    }

    public struct RaycastHit2D
    {
        public BoxCollider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>The collider whose box holds the origin: the nearest the camera (lowest z), then the newest.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D();
            foreach (GameObject go in Engine.SceneObjects)
                foreach (Component c in go.components)
                    if (c is BoxCollider2D box && box.Holds(origin.x, origin.y)
                        && (hit.collider == null || go.transform.position.z <= hit.collider.transform.position.z))
                        hit.collider = box;
            return hit;
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>No sound is made: the Player is told, by a printed "sound NAME", what starts to play.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Print("sound " + name);
        }

        public void Stop() { isPlaying = false; }
    }

    public class Animator : Component
    {
        private Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name) { int v; return integers.TryGetValue(name, out v) ? v : 0; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>
        /// The prefab registered under path; else a file under Resources/ beside the program, as a
        /// TextAsset; else a blank placeholder: an AudioClip under sounds/, a 100 by 100 pixel
        /// Texture2D where a texture is asked for, otherwise a Sprite of that size.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            GameObject prefab = Engine.Prefab(path);
            if (prefab != null) return prefab;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length > 0) return new TextAsset { name = path, text = File.ReadAllText(files[0]) };
            if (path.StartsWith("sounds/")) return new AudioClip { name = path };
            Texture2D texture = new Texture2D(100, 100) { name = path };
            if (typeof(Texture).IsAssignableFrom(type)) return texture;
            return Sprite.Create(texture, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }
    }

    /// <summary>Save writes every key to playerprefs.txt in the working folder, or to the file named by PLAYERPREFS; it is read back at the next launch.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> prefs;

        private static string file
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; }
        }

        private static Dictionary<string, object> all
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length == 3)
                            prefs[p[0]] = p[1] == "int" ? (object)int.Parse(p[2], CultureInfo.InvariantCulture) : float.Parse(p[2], CultureInfo.InvariantCulture);
                    }
                return prefs;
            }
        }

        internal static void Reload() { prefs = null; }

        public static bool HasKey(string key) { return all.ContainsKey(key); }
        public static int GetInt(string key) { object v; return all.TryGetValue(key, out v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { object v; return all.TryGetValue(key, out v) && v is float f ? f : 0; }
        public static void SetInt(string key, int value) { all[key] = value; }
        public static void SetFloat(string key, float value) { all[key] = value; }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in all)
                lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : "float") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(file, lines);
        }
    }
}
