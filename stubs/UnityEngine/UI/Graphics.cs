// Stand-in for the Unity engine: UI graphics (Graphic, Image, Text) holding what scripts set, with a plain vertex rebuild.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        bool verticesDirty = true;
        List<UIVertex> builtVertices = new List<UIVertex>();

        public virtual Color color
        {
            get => m_Color;
            set { if (m_Color.Equals(value)) return; m_Color = value; SetVerticesDirty(); }
        }
        public RectTransform rectTransform => GetComponent<RectTransform>() ?? transform as RectTransform;

        /// stand-in API: how many times the vertices were marked dirty.
        public int verticesDirtyCount { get; private set; }

        public virtual void SetVerticesDirty() { verticesDirty = true; verticesDirtyCount++; }

        /// stand-in API: the vertices this graphic draws, rebuilt when dirty: its own quads
        /// (OnFillVBO), then ModifyVertices of each BaseVertexEffect on the same object, in order.
        public List<UIVertex> vertices
        {
            get
            {
                if (verticesDirty)
                {
                    verticesDirty = false;
                    builtVertices = new List<UIVertex>();
                    OnFillVBO(builtVertices);
                    foreach (var effect in GetComponents<BaseVertexEffect>()) effect.ModifyVertices(builtVertices);
                }
                return builtVertices;
            }
        }

        // The rect the graphic draws in (empty without a RectTransform).
        private protected Rect drawRect { get { var rt = rectTransform; return rt != null ? rt.rect : new Rect(); } }

        protected virtual void OnFillVBO(List<UIVertex> vbo)
        {
            Rect r = drawRect;
            AddQuad(vbo, new Vector2(r.xMin, r.yMin), new Vector2(r.xMax, r.yMax), color);
        }

        protected static void AddQuad(List<UIVertex> vbo, Vector2 min, Vector2 max, Color32 c)
        {
            var v = UIVertex.simpleVert;
            v.color = c;
            v.position = new Vector3(min.x, min.y); vbo.Add(v);
            v.position = new Vector3(min.x, max.y); vbo.Add(v);
            v.position = new Vector3(max.x, max.y); vbo.Add(v);
            v.position = new Vector3(max.x, min.y); vbo.Add(v);
        }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        Sprite m_OverrideSprite;

        public Sprite sprite
        {
            get => m_Sprite;
            set { if (ReferenceEquals(m_Sprite, value)) return; m_Sprite = value; SetVerticesDirty(); }
        }
        public Sprite overrideSprite
        {
            get => m_OverrideSprite == null ? sprite : m_OverrideSprite;
            set { if (ReferenceEquals(m_OverrideSprite, value)) return; m_OverrideSprite = value; SetVerticesDirty(); }
        }
        public float fillAmount
        {
            get => m_FillAmount;
            set { float v = Mathf.Clamp01(value); if (m_FillAmount == v) return; m_FillAmount = v; SetVerticesDirty(); }
        }
        // Size of the sprite in canvas units (reference 100 pixels per unit).
        public virtual void SetNativeSize()
        {
            var s = overrideSprite;
            if (s == null) return;
            float ppu = s.pixelsPerUnit > 0f ? s.pixelsPerUnit / 100f : 1f;
            var rt = rectTransform;
            if (rt == null) return;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(s.rect.width / ppu, s.rect.height / ppu);
            SetVerticesDirty();
        }
    }

    public class Text : Graphic
    {
        [SerializeField] protected string m_Text = "";
        [SerializeField] int m_FontSize = 14;
        [SerializeField] bool m_BestFit;
        [SerializeField] int m_MaxSize = 40;
        TextGenerator generator;

        public virtual string text
        {
            get => m_Text;
            set { value = value ?? ""; if (m_Text == value) return; m_Text = value; SetVerticesDirty(); }
        }
        public int fontSize { get => m_FontSize; set { if (m_FontSize == value) return; m_FontSize = value; SetVerticesDirty(); } }
        public bool resizeTextForBestFit { get => m_BestFit; set { if (m_BestFit == value) return; m_BestFit = value; SetVerticesDirty(); } }
        public int resizeTextMaxSize { get => m_MaxSize; set { if (m_MaxSize == value) return; m_MaxSize = value; SetVerticesDirty(); } }

        // The size text was drawn at: the max size under best fit (the host may pin another), else fontSize.
        public TextGenerator cachedTextGenerator
        {
            get
            {
                if (generator == null) generator = new TextGenerator();
                generator.computedSize = resizeTextForBestFit ? resizeTextMaxSize : fontSize;
                return generator;
            }
        }

        // One quad per visible character, laid left to right across the rect.
        protected override void OnFillVBO(List<UIVertex> vbo)
        {
            Rect r = drawRect;
            float size = cachedTextGenerator.fontSizeUsedForBestFit, x = r.xMin;
            foreach (char ch in m_Text)
            {
                if (!char.IsWhiteSpace(ch)) AddQuad(vbo, new Vector2(x, r.yMin), new Vector2(x + size * 0.5f, r.yMin + size), color);
                x += size * 0.5f;
            }
        }
    }
}
