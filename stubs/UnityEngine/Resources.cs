// Stand-in for the Unity engine: Resources (text assets from the Resources folder, host-registered prefabs, blank art) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal string m_text;
        internal byte[] m_bytes;
        public string text => m_text ??= m_bytes is null ? "" : Decode(m_bytes);
        public override string ToString() => text;
        static string Decode(byte[] b) => b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? Encoding.UTF8.GetString(b, 3, b.Length - 3) : Encoding.UTF8.GetString(b);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>();
        static readonly Dictionary<(string, Type), Object> s_loaded = new Dictionary<(string, Type), Object>();
        static readonly string[] s_textExts = { ".json", ".txt", ".bytes" };

        // The Resources folder copied next to the game's assembly.
        internal static readonly string Folder = Path.Combine(AssemblyFolder(), "Resources");
        static string AssemblyFolder() { var dir = Path.GetDirectoryName(typeof(Resources).Assembly.Location); return string.IsNullOrEmpty(dir) ? AppContext.BaseDirectory : dir; }

        /// An object the host made, returned by Load(path); a GameObject becomes a prefab asset (stand-in API).
        public static void Register(string path, Object obj)
        {
            if (obj is GameObject go && !go.m_asset) Engine.MakePrefab(go);
            s_registered[path] = obj;
        }

        // Registered prefabs are scene objects too, so Engine.Reset has already destroyed them.
        internal static void Clear() { s_registered.Clear(); s_loaded.Clear(); }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (path is null) return null;
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                var ta = LoadText(path);
                if (ta is not null) return ta;
            }
            if (s_registered.TryGetValue(path, out var reg) && reg)
            {
                if (type.IsInstanceOfType(reg)) return reg;
                if (reg is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            }
            // A missing text file named with its extension (e.g. "unibillInventory.json") is null, not a placeholder.
            if (type == typeof(Object) && Array.Exists(s_textExts, e => path.EndsWith(e, StringComparison.OrdinalIgnoreCase))) return null;
            // A missing path asked for as Object or GameObject still yields a new empty prefab
            // named after its last segment and cached per path, while Unity returns null for a
            // missing resource.
            if (type == typeof(Object) || type == typeof(GameObject))
                return Cached(path, typeof(GameObject), () => Engine.MakePrefab(new GameObject(LastPart(path))));
            if (typeof(Component).IsAssignableFrom(type) || type == typeof(TextAsset) || type.IsAbstract || type.Namespace != "UnityEngine") return null;
            // Other concrete UnityEngine types also get a blank instance here rather than null.
            return Cached(path, type, () => { var o = Blank(type); if (o is not null) o.name = LastPart(path); return o; });
        }

        static TextAsset LoadText(string path)
        {
            if (s_loaded.TryGetValue((path, typeof(TextAsset)), out var o)) return (TextAsset)o;
            // Only .json, .txt and .bytes files are found, though Unity also imports other text
            // files such as .xml and .csv as TextAsset.
            foreach (var ext in s_textExts)
            {
                var file = Path.Combine(Folder, path + ext);
                if (!File.Exists(file)) continue;
                var ta = new TextAsset { m_bytes = File.ReadAllBytes(file), name = LastPart(path) };
                s_loaded[(path, typeof(TextAsset))] = ta;
                return ta;
            }
            return null;
        }

        static Object Cached(string path, Type type, Func<Object> make)
        {
            if (s_loaded.TryGetValue((path, type), out var o) && o) return o;
            o = make();
            if (o is not null) s_loaded[(path, type)] = o;
            return o;
        }

        // A blank instance of an art type (parameterless constructor, else small sizes for int parameters).
        static Object Blank(Type type)
        {
            try
            {
                if (type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) is not null)
                    return (Object)Activator.CreateInstance(type, true);
                foreach (var c in type.GetConstructors())
                {
                    var ps = c.GetParameters();
                    if (Array.TrueForAll(ps, p => p.ParameterType == typeof(int))) return (Object)c.Invoke(Array.ConvertAll(ps, p => (object)2));
                }
            }
            catch (Exception) { }
            return null;
        }

        static string LastPart(string path) { int i = path.LastIndexOf('/'); return i < 0 ? path : path.Substring(i + 1); }
    }
}
