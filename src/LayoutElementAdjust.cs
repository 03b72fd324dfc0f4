/*
 * Copies an Image's rect size, offset by rectAdjustValue, into the LayoutElement on the same
 * object as both its minimum and its preferred size. Reset runs when the component is added or
 * reset in the editor; it finds both components and applies the size straight away.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayoutElementAdjust : MonoBehaviour
{
		public LayoutElement targetLayoutElement;
		public Image targetImage;
		public Vector2 rectAdjustValue = Vector2.zero;

		public void Reset ()
		{
				GetElement ();
				SetPerfectLayoutElement ();
		}
	
		[ContextMenu ("GetElement")]
		public void GetElement ()
		{
				targetLayoutElement = gameObject.GetComponent<LayoutElement> ();
				targetImage = gameObject.GetComponent<Image> ();
		}
	
		[ContextMenu ("SetPerfectLayoutElement")]
		public void SetPerfectLayoutElement ()
		{
				if (targetLayoutElement == null || targetImage == null) {
						return;
				}
				// The casts truncate, so a height of 100.7 plus 0 becomes 100.
				targetLayoutElement.minHeight = (int)(targetImage.rectTransform.sizeDelta.y + rectAdjustValue.y);
				targetLayoutElement.minWidth = (int)(targetImage.rectTransform.sizeDelta.x + rectAdjustValue.x);
				// Preferred sizes are copied from the already-truncated minimums, so min and
				// preferred always match.
				targetLayoutElement.preferredHeight = targetLayoutElement.minHeight;
				targetLayoutElement.preferredWidth = targetLayoutElement.minWidth;
		}
	
		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
