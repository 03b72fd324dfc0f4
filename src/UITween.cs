using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// A named show/hide animation of a UI element. Every UITween with the same tweenName forms one
/// group that the static calls show or hide together. The element moves between a hidden pose
/// (scale hideScale, local position hidePosition) and a shown pose, on unscaled time, so it also
/// plays while the game is paused. Hidden elements stay active (only scaled or moved away), so
/// FindObjectOfType and the group calls keep finding them; a group only knows the tweens whose
/// object has been active once (Awake), so panels that start hidden use startHidden.
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName;
    public float duration = 0.3f;
    public Ease showEase = Ease.OutExpo;
    public Ease hideEase = Ease.OutExpo;

    public bool useScale = true;
    public Vector3 showScale = Vector3.one;
    public Vector3 hideScale = Vector3.zero;

    public bool useMove;
    public Vector3 showPosition;
    public Vector3 hidePosition;

    // Jumps to the hidden pose in Awake, for panels that appear on demand.
    public bool startHidden;

    public bool isShow = true;
    public bool isTweening;

    private static readonly List<UITween> tweens = new List<UITween>();
    // Only the latest show or hide may clear isTweening when it ends.
    private int playId;

    void Awake()
    {
        if (!tweens.Contains(this))
            tweens.Add(this);
        if (startHidden)
            SetHide();
    }

    void OnDestroy()
    {
        tweens.Remove(this);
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
        foreach (UITween t in Group(name))
            if (t.isTweening)
                return true;
        return false;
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
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);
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
        isShow = show;
        isTweening = true;
        int id = ++playId;
        Ease ease = show ? showEase : hideEase;
        Tween last = null;
        if (useScale)
            last = transform.DOScale(show ? showScale : hideScale, duration).SetEase(ease).SetUpdate(true);
        if (useMove)
            last = transform.DOMove(WorldPosition(show ? showPosition : hidePosition), duration).SetEase(ease).SetUpdate(true);
        if (last == null)
        {
            isTweening = false;
            return;
        }
        last.OnComplete(() =>
        {
            if (id == playId)
                isTweening = false;
        });
    }

    void JumpTo(bool show)
    {
        ++playId;
        isShow = show;
        isTweening = false;
        if (show && !gameObject.activeSelf)
            gameObject.SetActive(true);
        if (useScale)
            transform.localScale = show ? showScale : hideScale;
        if (useMove)
            transform.localPosition = show ? showPosition : hidePosition;
    }

    Vector3 WorldPosition(Vector3 localPosition)
    {
        return transform.parent != null ? transform.parent.TransformPoint(localPosition) : localPosition;
    }
}
