using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// A named show/hide animation of a UI element. Every UITween with the same tweenName forms one
/// group that the static calls show or hide together. The element scales between zero (hidden)
/// and one (shown) on unscaled time, so it also plays while the game is paused. Hidden elements
/// stay active (only scaled to nothing), so FindObjectOfType and the group calls keep finding
/// them; a group only knows the tweens whose object has been active once (Awake), so panels that
/// start hidden use startHidden.
/// </summary>
public class UITween : MonoBehaviour
{
    const float Duration = 0.3f;

    public string tweenName;

    // Jumps to the hidden pose in Awake, for panels that appear on demand.
    public bool startHidden;

    public bool isShow = true;
    public bool isTweening;

    private static readonly List<UITween> tweens = new List<UITween>();
    // Only the latest show or hide may clear isTweening when it ends.
    private int playId;

    void Awake()
    {
        tweens.Add(this);
        if (startHidden)
            SetHide();
    }

    static List<UITween> Group(string name)
    {
        tweens.RemoveAll(t => t == null);
        return tweens.FindAll(t => t.tweenName == name);
    }

    public static void ShowTween(string name)
    {
        foreach (UITween t in Group(name))
            t.Show();
    }

    public static void HideTween(string name)
    {
        foreach (UITween t in Group(name))
            t.Hide();
    }

    public static bool GetIsTweening(string name)
    {
        return Group(name).Exists(t => t.isTweening);
    }

    /// <summary>Puts the group in the shown pose at once, without animation.</summary>
    public static void SetTweenTarget(string name)
    {
        foreach (UITween t in Group(name))
            t.JumpTo(true);
    }

    /// <summary>Puts the group in the hidden pose at once, without animation.</summary>
    public static void SetTweenHide(string name)
    {
        foreach (UITween t in Group(name))
            t.JumpTo(false);
    }

    public void ShowAllThisName()
    {
        ShowTween(tweenName);
    }

    public void HideAllThisName()
    {
        HideTween(tweenName);
    }

    public void Show()
    {
        Play(true);
    }

    public void Hide()
    {
        Play(false);
    }

    public void SetHide()
    {
        JumpTo(false);
    }

    void Play(bool show)
    {
        Begin(show);
        isTweening = true;
        int id = playId;
        transform.DOScale(show ? Vector3.one : Vector3.zero, Duration).SetEase(Ease.OutExpo).SetUpdate(true).OnComplete(() =>
        {
            if (id == playId)
                isTweening = false;
        });
    }

    void JumpTo(bool show)
    {
        Begin(show);
        transform.localScale = show ? Vector3.one : Vector3.zero;
    }

    // A new show or hide: a shown element is active, and an earlier tween's end no longer counts.
    void Begin(bool show)
    {
        if (show && !gameObject.activeSelf)
            gameObject.SetActive(true);
        ++playId;
        isShow = show;
        isTweening = false;
    }
}
