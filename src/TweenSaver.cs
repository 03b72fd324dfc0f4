/// <summary>
/// Carries one serialized UITween reference on a GameObject and has no behaviour of its own.
/// </summary>
public class TweenSaver : UnityEngine.MonoBehaviour
{
	public UITween tween;
}
