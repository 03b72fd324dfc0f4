/*
 * Draws an eight-direction outline: ModifyVertices runs ApplyShadow for the four diagonals and
 * then the four axis directions. Distances are scaled for best-fit text by the same ratio
 * BestFitOutline uses. Each property setter marks the graphic's vertices dirty so the mesh is
 * rebuilt. OnValidate sends inspector edits through the effectDistance setter.
 */
namespace UnityEngine.UI
{
	[UnityEngine.AddComponentMenu("UI/Effects/NicerOutline", 15)]
	public class NicerOutline : BaseVertexEffect
	{
		[UnityEngine.SerializeField]
		private UnityEngine.Color m_EffectColor = new UnityEngine.Color(0f, 0f, 0f, 0.5f);

		[UnityEngine.SerializeField]
		private UnityEngine.Vector2 m_EffectDistance = new UnityEngine.Vector2(1f, -1f);

		[UnityEngine.SerializeField]
		private bool m_UseGraphicAlpha = true;

		public UnityEngine.Color effectColor
		{
			get
			{
				return this.m_EffectColor;
			}
			set
			{
				this.m_EffectColor = value;
				if (base.graphic != null)
				{
					base.graphic.SetVerticesDirty();
				}
			}
		}

		public UnityEngine.Vector2 effectDistance
		{
			get
			{
				return this.m_EffectDistance;
			}
			set
			{
				// Each axis is clamped to ±600, e.g. (700, -800) becomes (600, -600).
				if (value.x > 600f)
				{
					value.x = 600f;
				}
				if (value.x < -600f)
				{
					value.x = -600f;
				}
				if (value.y > 600f)
				{
					value.y = 600f;
				}
				if (value.y < -600f)
				{
					value.y = -600f;
				}
				// Compared after clamping, so a value that clamps to the current one does not
				// dirty the mesh.
				if (this.m_EffectDistance == value)
				{
					return;
				}
				this.m_EffectDistance = value;
				if (base.graphic != null)
				{
					base.graphic.SetVerticesDirty();
				}
			}
		}

		public bool useGraphicAlpha
		{
			get
			{
				return this.m_UseGraphicAlpha;
			}
			set
			{
				this.m_UseGraphicAlpha = value;
				if (base.graphic != null)
				{
					base.graphic.SetVerticesDirty();
				}
			}
		}

		protected void ApplyShadow(System.Collections.Generic.List<UnityEngine.UIVertex> verts, UnityEngine.Color32 color, int start, int end, float x, float y)
		{
			// A pass appends end - start vertices, at most Count, so doubling up front avoids
			// growing the list inside the loop.
			int neededCapacity = verts.Count * 2;
			if (verts.Capacity < neededCapacity)
			{
				verts.Capacity = neededCapacity;
			}
			for (int i = start; i < end; i++)
			{
				UnityEngine.UIVertex item = verts[i];
				// The unshifted copy is appended and verts[i] becomes the shifted shadow, so
				// shadows come earlier in the list than the final glyph copy.
				verts.Add(item);
				UnityEngine.Vector3 position = item.position;
				position.x += x;
				position.y += y;
				item.position = position;
				UnityEngine.Color32 shadowColor = color;
				if (this.m_UseGraphicAlpha)
				{
					// Integer arithmetic: shadow alpha 128 on a vertex with alpha 51 gives 128 *
					// 51 / 255 = 25.
					shadowColor.a = (byte)(shadowColor.a * verts[i].color.a / 255);
				}
				item.color = shadowColor;
				verts[i] = item;
			}
		}

		public override void ModifyVertices(System.Collections.Generic.List<UnityEngine.UIVertex> verts)
		{
			if (!base.IsActive())
			{
				return;
			}
			Text text = base.GetComponent<Text>();
			float bestFitScale = 1f;
			if (text && text.resizeTextForBestFit)
			{
				bestFitScale = (float)text.cachedTextGenerator.fontSizeUsedForBestFit / (float)(text.resizeTextMaxSize - 1);
			}
			// Scaled once, so all eight passes use the same offsets.
			float x = this.effectDistance.x * bestFitScale;
			float y = this.effectDistance.y * bestFitScale;
			// Each pass takes the block the previous one appended; eight passes leave nine times
			// the original vertex count, with the plain glyph last.
			int start = 0;
			int nextStart = verts.Count;
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, x, y);
			start = nextStart;
			nextStart = verts.Count;
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, x, -y);
			start = nextStart;
			nextStart = verts.Count;
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, -x, y);
			start = nextStart;
			nextStart = verts.Count;
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, -x, -y);
			start = nextStart;
			nextStart = verts.Count;
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, x, 0f);
			start = nextStart;
			nextStart = verts.Count;
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, -x, 0f);
			start = nextStart;
			nextStart = verts.Count;
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, 0f, y);
			start = nextStart;
			nextStart = verts.Count;
			this.ApplyShadow(verts, this.effectColor, start, verts.Count, 0f, -y);
		}

		protected override void OnValidate()
		{
			// Reassigning through the setter applies the ±600 clamp to values typed in the
			// inspector.
			this.effectDistance = this.m_EffectDistance;
			base.OnValidate();
		}
	}
}
