/*
 * Scales the attached transform to scaleTarget when a pointer presses it, and back to oldScale
 * when the pointer is released or leaves. Each change is a DOTween scale tween using tweenTime and
 * ease. SetUpdate(true) runs the tweens on unscaled time, so buttons still animate while
 * Time.timeScale is zero.
 */
using DG.Tweening;

public class ButtonScaleTween : UnityEngine.MonoBehaviour, UnityEngine.EventSystems.IPointerUpHandler, UnityEngine.EventSystems.IEventSystemHandler, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerExitHandler
{
	public UnityEngine.Vector3 scaleTarget = new UnityEngine.Vector3(1.1f, 1.1f, 1.1f);

	public float tweenTime = 0.3f;

	public DG.Tweening.Ease ease = DG.Tweening.Ease.OutExpo;

	/// <summary>
	/// Not read from the transform, so this must be set to the button's real resting scale or
	/// release will snap it to (1,1,1).
	/// </summary>
	public UnityEngine.Vector3 oldScale = UnityEngine.Vector3.one;

	private void Start()
	{
	}

	public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
	{
		DG.Tweening.ShortcutExtensions.DOScale(base.transform, this.scaleTarget, this.tweenTime).SetEase(this.ease).SetUpdate(true);
	}

	public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
	{
		DG.Tweening.ShortcutExtensions.DOScale(base.transform, this.oldScale, this.tweenTime).SetEase(this.ease).SetUpdate(true);
	}

	/// <summary>
	/// Leaving also restores the rest scale, so dragging off a pressed button does not leave it
	/// enlarged.
	/// </summary>
	public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
	{
		DG.Tweening.ShortcutExtensions.DOScale(base.transform, this.oldScale, this.tweenTime).SetEase(this.ease).SetUpdate(true);
	}
}
