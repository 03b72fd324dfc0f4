// Stand-in for the Unity engine: UI vertex effects (Unity 5.0's BaseVertexEffect and Shadow).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseVertexEffect : UIBehaviour
    {
        Graphic m_Graphic;

        protected BaseVertexEffect() { }

        protected Graphic graphic
        {
            get { if (m_Graphic == null) m_Graphic = GetComponent<Graphic>(); return m_Graphic; }
        }

        protected virtual void OnEnable() { if (graphic != null) graphic.SetVerticesDirty(); }
        protected virtual void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); }
        protected virtual void OnValidate() { if (graphic != null) graphic.SetVerticesDirty(); }

        public abstract void ModifyVertices(List<UIVertex> verts);
    }

    public class Shadow : BaseVertexEffect
    {
        [SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);
        [SerializeField] bool m_UseGraphicAlpha = true;

        protected Shadow() { }

        public Color effectColor
        {
            get => m_EffectColor;
            set { m_EffectColor = value; if (graphic != null) graphic.SetVerticesDirty(); }
        }
        public Vector2 effectDistance
        {
            get => m_EffectDistance;
            set
            {
                value.x = Mathf.Clamp(value.x, -600f, 600f);
                value.y = Mathf.Clamp(value.y, -600f, 600f);
                if (m_EffectDistance == value) return;
                m_EffectDistance = value;
                if (graphic != null) graphic.SetVerticesDirty();
            }
        }

        // For each vertex in [start, end): an unchanged copy is appended at the end, and the vertex
        // in place becomes the shadow, moved by (x, y) and given the effect colour (its alpha scaled
        // by the vertex's own alpha when useGraphicAlpha), so every shadow draws beneath the originals.
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            if (verts.Capacity < verts.Count + (end - start)) verts.Capacity = verts.Count + (end - start);
            for (int i = start; i < end; i++)
            {
                UIVertex v = verts[i];
                verts.Add(v);
                v.position = new Vector3(v.position.x + x, v.position.y + y, v.position.z);
                Color32 c = color;
                if (m_UseGraphicAlpha) c.a = (byte)(c.a * verts[i].color.a / 255);
                v.color = c;
                verts[i] = v;
            }
        }

        public override void ModifyVertices(List<UIVertex> verts)
        {
            if (!IsActive()) return;
            ApplyShadow(verts, effectColor, 0, verts.Count, effectDistance.x, effectDistance.y);
        }
    }
}
