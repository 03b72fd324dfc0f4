using UnityEngine;
using DG.Tweening;

/// <summary>
/// The tip shown once after the first purchase: PlayAnim pops it in (unscaled time).
/// </summary>
public class FirstPurchaseTipW : milaTor.Widget.Widget
{
    public float animTime = 0.5f;

    public void PlayAnim()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, animTime).SetEase(Ease.OutElastic).SetUpdate(true);
    }

    void OnDestroy()
    {
        DestroyWidget();
    }
}
