// Stand-in for the Unity engine: rendering, animation, audio, terrain and gizmo holders that keep what scripts set or play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // ---------- Animation (Mecanim) ----------

    public struct AnimatorStateInfo
    {
        internal string stateName;

        // True for the state's short name or its "Layer.State" path.
        public bool IsName(string name)
        {
            if (stateName == null || name == null) return false;
            if (name == stateName) return true;
            int dot = name.LastIndexOf('.');
            return dot >= 0 && name.Substring(dot + 1) == stateName;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<int, string> states = new Dictionary<int, string>();

        public float speed = 1f;

        /// stand-in API: the state last played or crossfaded on layer 0 (null before any).
        public string currentState => GetState(0);
        /// stand-in API: the state last played or crossfaded on a layer.
        public string GetState(int layer) => states.TryGetValue(layer, out var s) ? s : null;

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        /// <summary>
        /// normalizedTime is ignored, and layer -1 writes layer 0, while Unity plays the first
        /// state of that name on any layer.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { states[layer < 0 ? 0 : layer] = stateName; }
        public void CrossFade(string stateName, float transitionDuration) => CrossFade(stateName, transitionDuration, -1, float.NegativeInfinity);
        /// <summary>
        /// Switches the state at once and ignores transitionDuration, where Unity blends over that
        /// time.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) => Play(stateName, layer, normalizedTime);

        /// <summary>
        /// Stores the value at once and ignores dampTime and deltaTime, where Unity eases the
        /// parameter toward it.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { floats[name] = value; }
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { stateName = GetState(layerIndex) };
    }

    // ---------- Animation (legacy) ----------

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> clipStates = new Dictionary<string, AnimationState>();

        /// stand-in API: the name of the clip now playing (null when stopped).
        public string playingClip { get; private set; }

        public AnimationState this[string name]
        {
            get
            {
                if (name == null) return null;
                // Any name gets a state, made on first use, while Unity gives null for a name with
                // no clip on this component.
                if (!clipStates.TryGetValue(name, out var s)) clipStates[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        public bool Play(string animation)
        {
            // Any non-null name counts as played, while Unity returns false when no clip of that
            // name exists.
            if (animation == null) return false;
            playingClip = animation;
            return true;
        }
        /// <summary>
        /// fadeLength is ignored, so the clip switches at once.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) => Play(animation);
    }

    // ---------- Audio ----------

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public bool mute;
        public float maxDistance = 500f;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Plays with no clip and stays playing until Stop, while Unity needs a clip and clears
        /// isPlaying when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    // ---------- Rendering ----------

    public class Texture : Object
    {
        public virtual int width => 0;
        public virtual int height => 0;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        int w, h;

        public Texture2D(int width, int height) { w = Math.Max(0, width); h = Math.Max(0, height); pixels = new Color[w * h]; }

        public override int width => w;
        public override int height => h;
        /// stand-in API: how many times Apply was called.
        public int applyCount { get; private set; }

        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void Apply() { applyCount++; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public float pixelsPerUnit = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material() { colors["_Color"] = Color.white; }
        public Material(Material source)
        {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetFloat(string name, float value) { floats[name] = value; }
        public Color GetColor(string name) => colors.TryGetValue(name, out var v) ? v : Color.black;
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Texture GetTexture(string name) => textures.TryGetValue(name, out var v) ? v : null;
        public void SetTexture(string name, Texture value) { textures[name] = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] Material[] mats = new Material[0];
        bool[] instanced = new bool[0];

        public bool enabled = true;

        public Material sharedMaterial
        {
            get => mats.Length > 0 ? mats[0] : null;
            set { if (mats.Length == 0) { mats = new Material[1]; instanced = new bool[1]; } mats[0] = value; instanced[0] = false; }
        }
        public Material[] sharedMaterials
        {
            get => (Material[])mats.Clone();
            set { mats = value != null ? (Material[])value.Clone() : new Material[0]; instanced = new bool[mats.Length]; }
        }
        // Reading material gives this renderer its own copy (once), as Unity does.
        public Material material
        {
            get
            {
                if (mats.Length == 0) sharedMaterial = new Material();
                return Instance(0);
            }
            set => sharedMaterial = value;
        }

        Material Instance(int i)
        {
            if (instanced.Length != mats.Length) Array.Resize(ref instanced, mats.Length);
            if (!instanced[i] && mats[i] != null)
            {
                var m = new Material(mats[i]);
                m.name = mats[i].name + " (Instance)";
                mats[i] = m;
                instanced[i] = true;
            }
            return mats[i];
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public enum LightType { Directional = 1, Point = 2 }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class Projector : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying never turns false here, unlike Unity, where a non-looping system stops once
        /// its duration ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    // ---------- Terrain ----------

    public struct TreeInstance
    {
        public Vector3 position;
        public Color32 color;
        public Color32 lightmapColor;
        public int prototypeIndex;
    }

    public class TerrainData : Object
    {
        TreeInstance[] trees = new TreeInstance[0];
        float[,] heights = new float[33, 33];   // [y, x], 0..1 of size.y

        public Vector3 size = new Vector3(1000f, 600f, 1000f);

        public int heightmapResolution
        {
            get => heights.GetLength(0);
            // Any size of at least 1 is kept as given, while Unity rounds it to a power of two
            // plus one within its limits.
            set { int r = Math.Max(1, value); heights = new float[r, r]; }
        }

        public TreeInstance[] treeInstances
        {
            get => (TreeInstance[])trees.Clone();
            set => trees = value != null ? (TreeInstance[])value.Clone() : new TreeInstance[0];
        }

        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            var r = new float[height, width];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++) r[y, x] = heights[yBase + y, xBase + x];
            return r;
        }
        public void SetHeights(int xBase, int yBase, float[,] values)
        {
            int hh = values.GetLength(0), ww = values.GetLength(1), res = heightmapResolution;
            for (int y = 0; y < hh; y++)
                for (int x = 0; x < ww; x++)
                    if (yBase + y < res && xBase + x < res) heights[yBase + y, xBase + x] = Mathf.Clamp01(values[y, x]);
        }
        // Bilinear height at normalized (0..1) coordinates, in world units.
        public float GetInterpolatedHeight(float x, float y)
        {
            int res = heightmapResolution;
            float fx = Mathf.Clamp01(x) * (res - 1), fy = Mathf.Clamp01(y) * (res - 1);
            int x0 = (int)Math.Floor(fx), y0 = (int)Math.Floor(fy);
            int x1 = Math.Min(x0 + 1, res - 1), y1 = Math.Min(y0 + 1, res - 1);
            float tx = fx - x0, ty = fy - y0;
            float a = heights[y0, x0] + (heights[y0, x1] - heights[y0, x0]) * tx;
            float b = heights[y1, x0] + (heights[y1, x1] - heights[y1, x0]) * tx;
            return (a + (b - a) * ty) * size.y;
        }
    }

    public class Terrain : Behaviour
    {
        static readonly List<Terrain> all = new List<Terrain>();

        public TerrainData terrainData;

        public Terrain() { all.Add(this); }

        // The most recently made terrain that is still alive, enabled and active.
        public static Terrain activeTerrain
        {
            get
            {
                all.RemoveAll(t => t == null);
                for (int i = all.Count - 1; i >= 0; i--)
                    if (all[i].enabled && all[i].gameObject != null && all[i].gameObject.activeInHierarchy) return all[i];
                return null;
            }
        }

        // Height of the terrain under a world position, relative to the terrain's own position.
        public float SampleHeight(Vector3 worldPosition)
        {
            if (terrainData == null) return 0f;
            Vector3 local = worldPosition - transform.position;
            Vector3 s = terrainData.size;
            return terrainData.GetInterpolatedHeight(s.x != 0f ? local.x / s.x : 0f, s.z != 0f ? local.z / s.z : 0f);
        }
    }

    // ---------- Misc ----------

    public static class StaticBatchingUtility
    {
        /// stand-in API: the roots passed to Combine, in order.
        public static readonly List<GameObject> combined = new List<GameObject>();
        /// <summary>
        /// Only records the root, and unlike Unity, no meshes are combined.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot) { combined.Add(staticBatchRoot); }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        /// <summary>
        /// These draw nothing, while Unity draws them in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;

        public static UIVertex simpleVert = new UIVertex { position = Vector3.zero, color = new Color32(255, 255, 255, 255) };
    }

    public class TextGenerator
    {
        /// The size the text was drawn at: from its Text unless the host sets it (stand-in API).
        public int fontSizeUsedForBestFit { get => pinned ?? computedSize; set => pinned = value; }
        int? pinned;
        internal int computedSize;
    }
}
