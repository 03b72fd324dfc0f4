/*
 * Flip-book animation over Transforms: every frameInterval seconds, scaled or unscaled, it
 * advances to the next frame, showing that frame at scale one and collapsing all others to scale
 * zero. With no frames it disables itself in Start.
 */
using UnityEngine;
using System.Collections.Generic;
public class FrameImageAnimation : MonoBehaviour
{
  public List<Transform> frames = new List<Transform>();
  public bool ignoreTimeScale = false;
  public float frameInterval = 0f;
  public float nextLeftTime = 0f;
  public int currentStateIndex = 0;
  public Transform framesParent;

  void Start()
  {
    if (frames.Count < 1)
      enabled = false;
    else
    {
      // Starting from -1 makes the first NextFrameState show frame 0.
      currentStateIndex = -1;
      NextFrameState();
    }
  }

  void Update()
  {
    if (ignoreTimeScale)
      nextLeftTime -= Time.unscaledDeltaTime;
    else
      nextLeftTime -= Time.deltaTime;

    if (nextLeftTime <= 0f)
      NextFrameState();
  }

  [ContextMenu("NextFrameState")]
  public void NextFrameState()
  {
    // Wraps around; with 4 frames, index 3 goes back to 0.
    SetFrameIndex((currentStateIndex+1)% frames.Count);

    nextLeftTime = frameInterval;
  }

  public void SetFrameIndex(int targetIndex)
  {
    currentStateIndex = targetIndex;
    for (int i = 0; i < frames.Count; i++)
    {
      frames[i].localScale = Vector3.zero;
    }
    // An out-of-range index leaves every frame hidden.
    if (targetIndex >= 0 && targetIndex < frames.Count)
    {
      frames[targetIndex].localScale = Vector3.one;
    }
  }

  [ContextMenu("GetFrames")]
  public void GetFrames()
  {
    frames.Clear();
    for (int i = 0; i < framesParent.childCount; i++)
    {
      frames.Add(framesParent.GetChild(i));
    }
    frames.Sort((a, b) => { return a.GetSiblingIndex() - b.GetSiblingIndex(); });
  }
}
