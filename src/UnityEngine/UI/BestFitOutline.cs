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
			Text component = base.GetComponent<Text>();
			float num = 1f;
			if (component && component.resizeTextForBestFit)
			{
				// Shrinks the outline with best-fit text. Max size 41 and a used size of 20 give
				// 0.5 of effectDistance.
				num = (float)component.cachedTextGenerator.fontSizeUsedForBestFit / (float)(component.resizeTextMaxSize - 1);
			}
			int start = 0;
			int num2 = verts.Count;
			// Each pass shadows the range the previous pass appended, so the four offset copies
			// come first and the glyphs themselves end up last.
			base.ApplyShadow(verts, this.effectColor, start, verts.Count, this.effectDistance.x * num, this.effectDistance.y * num);
			start = num2;
			num2 = verts.Count;
			base.ApplyShadow(verts, this.effectColor, start, verts.Count, this.effectDistance.x * num, -this.effectDistance.y * num);
			start = num2;
			num2 = verts.Count;
			base.ApplyShadow(verts, this.effectColor, start, verts.Count, -this.effectDistance.x * num, this.effectDistance.y * num);
			start = num2;
			num2 = verts.Count;
			base.ApplyShadow(verts, this.effectColor, start, verts.Count, -this.effectDistance.x * num, -this.effectDistance.y * num);
		}
	}
}
