using UnityEngine;
using DG.Tweening;

/// <summary>
/// Reward effect: a copy of effectPrefab (or of this object) flies from here to target and
/// shrinks away over animTime seconds of unscaled time. The copy lives on its own, so the effect
/// keeps playing after this object is hidden.
/// </summary>
public class GetRewardAnim : MonoBehaviour
{
    public GameObject effectPrefab;
    public Transform target;
    public float animTime = 1f;

    public void PlayAnim()
    {
        GameObject source = effectPrefab != null ? effectPrefab : gameObject;
        GameObject effect = (GameObject)Instantiate(source, transform.position, transform.rotation);
        effect.name = name + "Effect";
        effect.transform.SetParent(transform.parent, true);
        effect.transform.localScale = transform.localScale;
        effect.SetActive(true);
        if (target != null)
            effect.transform.DOMove(target.position, animTime).SetEase(Ease.InOutSine).SetUpdate(true);
        effect.transform.DOScale(Vector3.zero, animTime).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() =>
        {
            if (effect != null)
                Destroy(effect);
        });
    }
}
