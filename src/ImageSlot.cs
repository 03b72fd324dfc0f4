/*
 * Drives a gauge display. FreshInfo turns a value into a target fraction of maxSlot. Update then
 * eases currentPercent toward that fraction at maxDelataSpeed per second and redraws the text,
 * fill, pole, tint and pointer from the eased value. Init must run first, because it sets maxSlot
 * and places the fixed target marker. A warning image shows while currentPercent is inside
 * warningFillValue. After warningTimeLeft seconds spent in that band, the warning tween is shown
 * at most once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSlot : MonoBehaviour
{
		public string head;
		public string middle = "/";
		public string trail = "t";
		public string strFormat = "f0";
		public bool onlyShowTotal; 
		public Text text;
		public float maxSlot;
		public float targetSlot;
		public float currentSlot;
		public Image currentImage;
		public Image targetImage;
	
		public Image colorChangeImage;
		public Color normalColor;
		public Color warningColor;
	
		public float targetPercent;
		public float currentPercent;
	
		/// <summary>
		/// The speed is in fraction units per second, and the fraction only spans 0 to 1. At 60
		/// fps, 100 gives a step of about 1.67 per frame, so the gauge jumps to its target in a
		/// single frame.
		/// </summary>
		public float maxDelataSpeed = 100;
	
		public Image targetPoleImage;
		public Image currentPoleImage;
		public Vector3 targetPoleStartLocalPosition;
		public Vector3 targetPoleEndLocalPosition;
	
		public Transform rotationPointer;
		public Vector3 targetRotationPointerStartRotation;
		public Vector3 targetRotationPointerEndRotation;

		public Image warningImage;
		public float warningTimeLeft = 2.0f;
		public UITween warningTween;
		public Vector2 warningFillValue;
	
		private void Start ()
		{
				// Every level other than nowlevel 2 cuts the warning delay to 0.2 seconds; level 2
				// keeps the serialized value.
				if (Main.Singleton ().GetUserData ().nowlevel != 2) {
						warningTimeLeft = 0.2f;
				}
		}
	
		private void Update ()
		{
				// Both band ends are inclusive, so x 0.8 and y 1 warn from 80% up to full.
				if (currentPercent >= warningFillValue.x && currentPercent <= warningFillValue.y) {
						ToggleWarning (true);
				} else {
						ToggleWarning (false);
				}
		
				// Nothing is redrawn once the percent has settled. For example, after the gauge is
				// clamped at 1, calling FreshInfo with a bigger value changes currentSlot but the
				// text is not rewritten.
				if (currentPercent != targetPercent) {
						currentPercent = Mathf.MoveTowards (currentPercent, targetPercent, maxDelataSpeed * Time.deltaTime);
						FreshPercentInfo ();
				}
		}
	
		private void ToggleWarning (bool warnFlag)
		{
				if (warningImage == null) {
						return;
				}
				if (warnFlag) {
						// The warning is shown and hidden by its scale, not by enabling it; the
						// comparison avoids a write every frame.
						if (warningImage.rectTransform.localScale != Vector3.one) {
								warningImage.rectTransform.localScale = Vector3.one;
						}
						// The countdown is not reset when the percent leaves the band, so time
						// spent in the band adds up across separate visits.
						if (warningTimeLeft > 0) {
								warningTimeLeft -= Time.deltaTime;
								if (warningTimeLeft <= 0 && warningTween != null && warningTween.isTweening == false) {
										warningTween.Show ();
								}
						}
				} else {
						if (warningImage.rectTransform.localScale != Vector3.zero) {
								warningImage.rectTransform.localScale = Vector3.zero;
						}
				}
		}
	
		public void Init (float max, float target)
		{
				currentSlot = 0;
				maxSlot = max;
				targetSlot = target;
				if (targetImage != null) {
						// Target over max gives the marker's fill; for example 30 of 120 gives
						// 0.25.
						targetImage.fillAmount = targetSlot / maxSlot;
				}
				if (targetPoleImage != null) {
						targetPoleImage.rectTransform.localPosition = Vector3.Lerp (targetPoleStartLocalPosition, targetPoleEndLocalPosition, targetSlot / maxSlot);
				}
				FreshInfo (0);
		}
	
		public void FreshInfo (float currentValue)
		{
				currentSlot = currentValue;
				// The fraction is clamped, so 150 of 100 gives 1 and a negative value gives 0.
				targetPercent = Mathf.Clamp01 (currentSlot / maxSlot);
		}
	
		[ContextMenu ("FreshPercentInfo")]
		private void FreshPercentInfo ()
		{
				if (text != null) {
						if (onlyShowTotal) {
								text.text = targetSlot.ToString (strFormat) + trail;
						} else {
								// With head "", middle "/", trail "t" and "f0", a current of 45.6
								// and a target of 100 print as "46/100t".
								text.text = head + currentSlot.ToString (strFormat) + middle + targetSlot.ToString (strFormat) + trail;
						}
				}
				if (currentImage != null) {
						currentImage.fillAmount = currentPercent;
				}	
				if (currentPoleImage != null) {
						// The moving pole reuses the target pole's start and end positions as its
						// track.
						currentPoleImage.rectTransform.localPosition = Vector3.Lerp (targetPoleStartLocalPosition, targetPoleEndLocalPosition, currentPercent);
				}
				if (colorChangeImage != null) {
						// The tint blends from normalColor at 0 to warningColor at a full gauge.
						colorChangeImage.color = Color.Lerp (normalColor, warningColor, currentPercent);
				}
				if (rotationPointer != null) {
						rotationPointer.localRotation = Quaternion.Euler (Vector3.Lerp (targetRotationPointerStartRotation, targetRotationPointerEndRotation, currentPercent));
				}
		}
}
