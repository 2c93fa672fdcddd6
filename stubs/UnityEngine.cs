// Stand-in for the Unity engine (UnityEngine): only the members that the game calls. Objects, components and the
// frame loop (Engine.Step, which the host calls) run for real; there is no renderer, sound device or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>Copies the object with its children and components; references inside the copy point into it.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Clone(source, null, map).name = source.name + "(Clone)";
            // Only fields that hold an object directly are remapped, so objects inside arrays or
            // lists still point at the original, where Unity would remap those too.
            foreach (Component copy in map.Values.OfType<Component>())
                for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(copy) is Object o && map.TryGetValue(o, out Object inside))
                            f.SetValue(copy, inside);
            return (T)map[original];
        }

        private static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.eulerAngles = source.transform.eulerAngles;
            go.transform.parent = parent;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field as it is, private and non-serialized ones
                // included, and a list field is shared with the original; Unity copies only
                // serialized fields, so the others start fresh.
                var copy = (Component)((Object)c).MemberwiseClone();
                copy.gameObject = go;
                if (copy is MonoBehaviour mb) mb.awoken = mb.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform) Clone(child.gameObject, go.transform, map);
            return go;
        }

        public static void Destroy(Object obj)
        {
            // Removal happens at once, while Unity's Destroy waits until the end of the frame; a
            // destroyed object here also stays non-null, where Unity makes it compare equal to
            // null.
            if (obj == null || obj.destroyed) return;
            obj.destroyed = true;
            if (obj is Component c) c.gameObject.components.Remove(c);
            if (!(obj is GameObject go)) return;
            GameObject.all.Remove(go);
            foreach (Transform child in go.transform.Cast<Transform>().ToList()) Destroy(child.gameObject);
            go.transform.parent = null;
            foreach (Component comp in go.components) comp.destroyed = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public bool CompareTag(string value) { return tag == value; }

        /// <summary>Calls the method of that name on every component of the object, as Unity does.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component c in components.ToList())
            {
                MethodInfo m = Engine.Method(c.GetType(), methodName);
                if (m == null) continue;
                received = true;
                m.Invoke(c, null);
            }
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public bool CompareTag(string value) { return gameObject.CompareTag(value); }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        /// <summary>Local position, scale and rotation stay as they are when the parent changes.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            // Unity's setter keeps the world position instead and changes the local values.
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            // Every yield resumes at the next Step whatever it yields, where Unity waits on
            // yielded instructions such as a delay.
            if (routine.MoveNext()) Engine.coroutines.Add(Tuple.Create(this, routine));
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time));
        }
    }

    /// <summary>
    /// The frame loop that the host calls: Awake once an object is active, Start before the first Update, then Update,
    /// coroutines, Invoke and OnGUI. Engine.Later runs a callback at the start of the next frame.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<Tuple<MonoBehaviour, IEnumerator>> coroutines = new List<Tuple<MonoBehaviour, IEnumerator>>();
        internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        private static readonly List<Action> later = new List<Action>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void Later(Action action) { later.Add(action); }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            return m;
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        private static void Call(MonoBehaviour mb, string name)
        {
            try { Method(mb.GetType(), name)?.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var running = coroutines.ToList();
            List<Action> answers = later.ToList();
            later.Clear();
            answers.ForEach(a => a());

            Func<MonoBehaviour[]> live = () => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            // Unity calls Awake as soon as an active object is created; here it waits for this
            // pass of the next Step, and the loop never calls OnEnable, LateUpdate or FixedUpdate.
            foreach (MonoBehaviour mb in live().Where(mb => !mb.awoken)) { mb.awoken = true; Call(mb, "Awake"); }
            foreach (MonoBehaviour mb in live().Where(mb => mb.enabled && !mb.started)) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in live().Where(mb => mb.enabled && mb.started && !mb.destroyed)) Call(mb, "Update");

            foreach (var co in running)
                if (co.Item1.destroyed || !co.Item2.MoveNext()) coroutines.Remove(co);
            foreach (var inv in invokes.Where(i => i.Item3 <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (!inv.Item1.destroyed) Call(inv.Item1, inv.Item2);
            }

            GUI.drawn.Clear();
            foreach (MonoBehaviour mb in live().Where(mb => mb.enabled)) Call(mb, "OnGUI");
            Input.NextFrame();
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x + 0f, y + 0f, z + 0f); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }

        /// <summary>Approximate, as in Unity.</summary>
        public static bool operator ==(Color x, Color y)
        {
            float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
            return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
        }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object other) { return other is Color c && this == c; }
        public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
    }

    public struct Color32
    {
        public byte r, g, b, a;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum TextAnchor { LowerCenter }
    public enum TextureFormat { ARGB32 }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum SystemLanguage { English, Spanish }
    public enum RuntimePlatform { Android, IPhonePlayer }
    public enum KeyCode { Escape, K }

    public class Texture : Object
    {
        public int width, height;
        public TextureWrapMode wrapMode;
    }

    /// <summary>Real pixels, with y growing upward as in Unity.</summary>
    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height)
                throw new ArgumentException("Texture rectangle is out of bounds");
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++) Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
            return block;
        }

        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }

        public Color GetPixel(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Repeat)
            {
                x = ((x % width) + width) % width;
                y = ((y % height) + height) % height;
            }
            return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }

        /// <summary>
        /// Unity's Apply uploads the pixels to the GPU; with no GPU here, SetPixel and SetPixels
        /// already change what GetPixel returns, so nothing is left to do.
        /// </summary>
        public void Apply() { }

        /// <summary>Decodes PNG or JPG bytes into this texture.</summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                var image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                width = image.Width;
                height = image.Height;
                pixels = new Color[width * height];
                for (int i = 0; i < pixels.Length; i++)
                {
                    int s = ((height - 1 - i / width) * width + i % width) * 4;
                    pixels[i] = new Color(image.Data[s] / 255f, image.Data[s + 1] / 255f, image.Data[s + 2] / 255f, image.Data[s + 3] / 255f);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Shader : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class AudioClip : Object { }

    /// <summary>There is no sound device: playing is recorded in the log, not heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Debug.Log("Play " + clip?.name); }
        public void Pause() { isPlaying = false; Debug.Log("Pause " + clip?.name); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    /// <summary>Reads the files under the output's Resources folder: text, PNG or JPG pictures, and WAV sounds.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string file = Directory.Exists(Path.GetDirectoryName(full)) ? Directory.GetFiles(Path.GetDirectoryName(full), Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            Object loaded;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png":
                case ".jpg":
                    var texture = new Texture2D(2, 2);
                    texture.LoadImage(File.ReadAllBytes(file));
                    loaded = texture;
                    break;
                case ".wav":
                    // The clip carries no sound data, unlike a clip that Unity loads.
                    loaded = new AudioClip();
                    break;
                default:
                    loaded = new TextAsset(File.ReadAllText(file));
                    break;
            }
            loaded.name = Path.GetFileName(full);
            return loaded;
        }
    }

    /// <summary>Kept as key=value lines in PlayerPrefs.txt in the working directory, so values last between starts.</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        private static Dictionary<string, string> Read()
        {
            return File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Read().TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString(CultureInfo.InvariantCulture);
            File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
        }

        /// <summary>
        /// Unity's Save writes pending values to disk; here SetInt already rewrites the file on
        /// each call, so Save has nothing to do.
        /// </summary>
        public static void Save() { }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;

        /// <summary>Set by Quit; the host's loop ends on it.</summary>
        public static bool quitRequested;

        public static SystemLanguage systemLanguage
        {
            // Unity reports the device's language; here every culture other than Spanish gives
            // English.
            get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "es" ? SystemLanguage.Spanish : SystemLanguage.English; }
        }

        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }

        public static void Quit() { Debug.Log("Application.Quit"); quitRequested = true; }

        /// <summary>
        /// Only logged: unlike Unity, no browser or app is opened.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        /// <summary>There is no renderer: writes a blank PNG of the screen's size times superSize.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            // The screen is taken as 1280 by 720 whatever the host has, where Unity captures the
            // real screen.
            int scale = Math.Max(1, superSize);
            using (FileStream stream = File.Create(filename))
                new StbImageWriteSharp.ImageWriter().WritePng(new byte[1280 * 720 * 4 * scale * scale], 1280 * scale, 720 * scale, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            Debug.Log("Screenshot " + filename);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    /// <summary>A key that the host presses is down for one frame and up in the next.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static void Press(KeyCode key) { down.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyDown(string name) { return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        internal static void NextFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
        }
    }

    public static class Debug
    {
        internal static readonly List<string> lines = new List<string>();

        public static void Log(object message)
        {
            lines.Add(message + "");
            Console.WriteLine(message);
        }

        /// <summary>
        /// Errors are written as plain lines, without the error level that Unity's LogError gives.
        /// </summary>
        public static void LogError(object message) { Log(message); }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return max > min ? random.Next(min, max) : min; }
        public static float Range(float min, float max) { return min + value * (max - min); }

        /// <summary>From 0 to 1, both included.</summary>
        public static float value { get { return (float)(random.Next() / (double)(int.MaxValue - 1)); } }
    }

    /// <summary>Downloads http and file addresses; the download finishes while the object is made.</summary>
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public byte[] bytes { get; private set; }
        public string error { get; private set; }

        public WWW(string url)
        {
            try
            {
                // The constructor blocks until the download ends or the ten-second timeout passes,
                // while Unity's WWW returns at once and downloads in the background.
                bytes = url.StartsWith("file:") ? File.ReadAllBytes(new Uri(url).LocalPath) : client.GetByteArrayAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
                Debug.Log("WWW " + url + ": " + error);
            }
        }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                return bytes != null && t.LoadImage(bytes) ? t : null;
            }
        }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle(), label = new GUIStyle();
    }

    /// <summary>Immediate-mode GUI: what OnGUI drew in the last frame is kept in drawn; Click makes one Button answer true.</summary>
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static readonly List<string> drawn = new List<string>();
        private static readonly HashSet<string> clicks = new HashSet<string>();

        public static void Click(string caption) { clicks.Add(caption); }

        public static bool Button(Rect position, string text)
        {
            drawn.Add("button " + text);
            return clicks.Remove(text);
        }

        public static void Label(Rect position, string text) { drawn.Add("label " + text); }
        /// <summary>
        /// Draws nothing and is not recorded in drawn, unlike Label and Button.
        /// </summary>
        public static void Box(Rect position, string text) { }
        public static void DrawTexture(Rect position, Texture image) { drawn.Add("texture " + image.width + "x" + image.height); }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Empty: unlike Unity's Button, there is no onClick event or interactable state.
    /// </summary>
    public class Button : Behaviour { }
}
