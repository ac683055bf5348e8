// Stand-in for Resources and the asset types: text files from src/Assets/Resources, blank placeholders for the rest
// (a prefab is an inert GameObject named after the path's last segment, carrying the game's MonoBehaviour of that name).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() : this(string.Empty) { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public string text { get { return Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); } }
        public override string ToString() { return text; }
    }

    public class AudioClip : Object
    {
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    // No renderer: a texture keeps its size and pixels are blank.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        public byte[] EncodeToPNG() { return new byte[0]; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            mainTexture = source.mainTexture;
            foreach (KeyValuePair<string, Color> p in source.m_Colors) m_Colors[p.Key] = p.Value;
            foreach (KeyValuePair<string, Vector2> p in source.m_Offsets) m_Offsets[p.Key] = p.Value;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        public Color GetColor(string name) { Color c; return m_Colors.TryGetValue(name, out c) ? c : Color.white; }
        public void SetColor(string name, Color value) { m_Colors[name] = value; }
        public Vector2 GetTextureOffset(string name) { Vector2 v; return m_Offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
        public void SetTextureOffset(string name, Vector2 value) { m_Offsets[name] = value; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
        static readonly Dictionary<GameObject, string> s_Placeholders = new Dictionary<GameObject, string>();
        static string s_Folder;

        // src/Assets/Resources of the checkout the program runs from.
        public static string Folder
        {
            get
            {
                if (s_Folder != null) return s_Folder;
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                {
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        string candidate = Path.Combine(d.FullName, "src", "Assets", "Resources");
                        if (Directory.Exists(candidate)) return s_Folder = candidate;
                    }
                }
                return s_Folder = Path.Combine(Directory.GetCurrentDirectory(), "src", "Assets", "Resources");
            }
            set { s_Folder = value; }
        }

        internal static bool IsPlaceholder(GameObject go) { return s_Placeholders.ContainsKey(go); }

        // The host completes what the prefab held, again when a component was added because it was asked for.
        internal static void Deserialized(GameObject p_Prefab)
        {
            if (EngineHost.Deserialized != null) EngineHost.Deserialized(s_Placeholders[p_Prefab], p_Prefab);
        }

        internal static void Clear()
        {
            s_Loaded.Clear();
            s_Placeholders.Clear();
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = FindFile(path);
            if (file != null && (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset)))
            {
                Object loaded;
                if (!s_Loaded.TryGetValue("text:" + path, out loaded))
                {
                    loaded = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
                    s_Loaded["text:" + path] = loaded;
                }
                return loaded;
            }
            if (systemTypeInstance == typeof(TextAsset)) return null;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(Texture).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(AudioClip) || systemTypeInstance == typeof(Material))
                return Asset(path, systemTypeInstance, name);
            GameObject prefab = Prefab(path, name);
            if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject)) return prefab;
            if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return prefab.GetComponent(systemTypeInstance);
            return null;
        }

        static Object Asset(string path, Type type, string name)
        {
            Object asset;
            string key = type.Name + ":" + path;
            if (!s_Loaded.TryGetValue(key, out asset))
            {
                if (type == typeof(Material)) asset = new Material(Shader.Find("Standard"));
                else if (typeof(Texture).IsAssignableFrom(type)) asset = new Texture2D(2, 2);
                else asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                s_Loaded[key] = asset;
            }
            return asset;
        }

        static GameObject Prefab(string path, string name)
        {
            Object loaded;
            if (s_Loaded.TryGetValue("prefab:" + path, out loaded) && loaded) return (GameObject)loaded;
            GameObject prefab = new GameObject(name);
            prefab.m_IsAsset = true;
            s_Placeholders.Add(prefab, path);
            Type script = GameScript(name);
            if (script != null) prefab.AddComponent(script);
            Serialization.WireReferences(prefab);
            s_Loaded["prefab:" + path] = prefab;
            Deserialized(prefab);
            return prefab;
        }

        // The game's MonoBehaviour named like the prefab, if there is one.
        static Type GameScript(string name)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic) continue;
                Type t = a.GetType(name, false);
                if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition) return t;
            }
            return null;
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(Folder, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(full);
            return Directory.GetFiles(dir, stem + ".*").Where(f => !f.EndsWith(".cs") && !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Finish();
            return op;
        }
    }
}
