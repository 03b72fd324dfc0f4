using UnityEngine;
using DG.Tweening;

/// <summary>
/// Reward effect: a copy of this object shrinks away over animTime seconds of unscaled time. The
/// copy lives on its own, so the effect keeps playing after this object is hidden.
/// </summary>
public class GetRewardAnim : MonoBehaviour
{
    public float animTime = 1f;

    public void PlayAnim()
    {
        GameObject effect = (GameObject)Instantiate(gameObject, transform.position, transform.rotation);
        effect.name = name + "Effect";
        effect.transform.SetParent(transform.parent, true);
        effect.transform.localScale = transform.localScale;
        effect.SetActive(true);
        effect.transform.DOScale(Vector3.zero, animTime).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() =>
        {
            if (effect != null)
                Destroy(effect);
        });
    }
}
