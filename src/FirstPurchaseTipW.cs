using UnityEngine;
using DG.Tweening;

/// <summary>
/// The tip shown once after the first purchase: PlayAnim pops the body in (unscaled time).
/// </summary>
public class FirstPurchaseTipW : milaTor.Widget.Widget
{
    public Transform body;
    public float animTime = 0.5f;

    public void PlayAnim()
    {
        Transform t = body != null ? body : transform;
        t.localScale = Vector3.zero;
        t.DOScale(Vector3.one, animTime).SetEase(Ease.OutElastic).SetUpdate(true);
    }

    public void OnClose()
    {
        milaTor.Widget.WidgetManager.Instance.Pop(true);
    }

    void OnDestroy()
    {
        DestroyWidget();
    }
}
