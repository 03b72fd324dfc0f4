/*
 * Draws a four-way diagonal outline under UI text by calling Shadow's ApplyShadow once per corner
 * direction. When the Text uses best fit, effectDistance is scaled by the font size best fit
 * chose, so the outline shrinks with the text.
 */
namespace UnityEngine.UI
{
	[UnityEngine.AddComponentMenu("UI/Effects/BestFit Outline", 15)]
	public class BestFitOutline : Shadow
	{
		protected BestFitOutline()
		{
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
				// E.g. a best-fit size of 20 with resizeTextMaxSize 41 gives 20 / 40 = 0.5.
				bestFitScale = (float)text.cachedTextGenerator.fontSizeUsedForBestFit / (float)(text.resizeTextMaxSize - 1);
			}
			// Each pass takes the block of vertices the previous pass appended, so the untouched
			// glyph copy moves to the end every time and four passes leave five times the vertex
			// count.
			int start = 0;
			int nextStart = verts.Count;
			base.ApplyShadow(verts, this.effectColor, start, verts.Count, this.effectDistance.x * bestFitScale, this.effectDistance.y * bestFitScale);
			start = nextStart;
			nextStart = verts.Count;
			base.ApplyShadow(verts, this.effectColor, start, verts.Count, this.effectDistance.x * bestFitScale, -this.effectDistance.y * bestFitScale);
			start = nextStart;
			nextStart = verts.Count;
			base.ApplyShadow(verts, this.effectColor, start, verts.Count, -this.effectDistance.x * bestFitScale, this.effectDistance.y * bestFitScale);
			start = nextStart;
			nextStart = verts.Count;
			base.ApplyShadow(verts, this.effectColor, start, verts.Count, -this.effectDistance.x * bestFitScale, -this.effectDistance.y * bestFitScale);
		}
	}
}
