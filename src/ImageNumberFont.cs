/*
 * Shows a string either in a plain Text, when normalText is set, or as a row of image slots filled
 * with sprites from fontData. GetItems must run first to collect the child slots, their Images and
 * LayoutElements; SetText stores the string and calls FillInfo. Sprites are placed right- or
 * left-aligned, empty slots are hidden, leading zeros can be hidden, and a positive limitWidth
 * scales the object down so the active slots' summed minWidth fits. Enabling or disabling this
 * component shows or hides normalText.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ImageNumberFont : MonoBehaviour {

  public ImageNumberFontData fontData;
  [SerializeField]
  string _text;
  public Text normalText;
  public float limitWidth;
  public float CurrentWidth;
  public Vector3 targetScale;
  public GameObject[] elements;
  public LayoutElement[] layoutElements;
  public Image[] elementImages;

  public List<Sprite> elementImageTargetSprites = new List<Sprite>();
  public bool trimHead = true;
  public bool fillinfoFromRight = true;

  [ContextMenu("FillInfo")]
  public void FillInfo()
  {
    
    if (normalText != null)
    {
      normalText.text = _text;
      for (int i = 0; i < elementImages.Length; i++)
      {
        // In Text mode every image slot is hidden.
        elements[i].SetActive(false);
      }
    }
    else
    {
      elementImageTargetSprites = fontData.GetSourceSprite(_text);
      for (int i = 0; i < elementImages.Length; i++)
      {
        elementImages[i].sprite = null;
        elements[i].SetActive(true);
      }
      if(fillinfoFromRight == true)
      {
        for (int i = elementImageTargetSprites.Count - 1; i >= 0; i--)
        {
          // Right alignment offsets by slot count minus sprite count; 6 slots and 3 sprites fill
          // slots 3 to 5.
          elementImages[i + (elementImages.Length - elementImageTargetSprites.Count)].sprite = elementImageTargetSprites[i];
          elementImages[elementImages.Length - elementImageTargetSprites.Count + i].SetNativeSize();
        }
      }
      else
      {
        for (int i = 0; i < elementImageTargetSprites.Count; i++)
        {
          elementImages[i].sprite = elementImageTargetSprites[i];
          elementImages[i].SetNativeSize();
        }
      }
      for (int i = 0; i < elementImages.Length; i++)
      {
        // Slots left without a sprite are hidden, so only filled ones add width.
        if(elementImages[i].sprite==null)
          elements[i].SetActive(false);
      }
      //trim head
      if (trimHead == true)
      {
        // Hides the slots at the leading '0' positions of _text, but never the last character's
        // slot; a right-aligned text starts at a later slot.
        int firstSlot = fillinfoFromRight ? elementImages.Length - elementImageTargetSprites.Count : 0;
        for (int i = 0; i < _text.Length; i++)
        {
          // Stops at the first non-zero character; "0050" hides the first two slots and "000"
          // hides two, keeping the final zero.
          if (_text[i] == '0'&&i!= _text.Length-1)
          {
            elements[firstSlot + i].SetActive(false);
          }
          else
            break;
        }
      }
      // scale to limit width
      if (limitWidth > 0)
      {
        GetWidth();
        if (CurrentWidth > limitWidth)
        {
          // Uniform scale is limitWidth over the measured width; 300 wide with a limit of 200
          // gives about 0.667.
          targetScale = Vector3.one* limitWidth / GetWidth();
        }
        else
          targetScale = Vector3.one;
        transform.localScale = targetScale;
      }
    }
  }

  [ContextMenu("GetLayoutElement")]
  public void GetLayoutElement()
  {
    layoutElements = new LayoutElement[elements.Length];

    for (int i = 0; i < elements.Length; i++)
    {
      layoutElements[i] = elements[i].GetComponent<LayoutElement>();
    }
  }

  public float GetWidth()
  {
    CurrentWidth = 0f;
    for (int i = 0; i < elements.Length; i++)
    {
      if(elements[i].activeSelf)
        CurrentWidth += layoutElements[i].minWidth;
    }
    return CurrentWidth;
  }

  [ContextMenu("GetItems")]
  public void GetItems()
  {
    elements = new GameObject[transform.childCount] ;
    elementImages = new Image[transform.childCount];
    for (int i = 0; i < elements.Length; i++)
    {
      elements[i] = transform.GetChild(i).gameObject;
      // Slots are renamed Element1, Element2 and so on in child order; each slot's first child
      // must carry the Image.
      elements[i].name = "Element" + (i + 1).ToString();
      elementImages[i] = elements[i].transform.GetChild(0).gameObject.GetComponent<Image>();
    }
    GetLayoutElement();
  }

  public void SetText(string str)
  {
    _text = str;
    FillInfo();
  }
  void OnDisable()
  {
    if (normalText != null)
      normalText.gameObject.SetActive(false);
  }

  void OnEnable()
  {
    if (normalText != null)
      normalText.gameObject.SetActive(true);
  }
}


/// <summary>
/// Serializable record pairing a source sprite with integer minimum width and height.
/// </summary>
[System.Serializable]
public class ImageNumberFontChar
{
  public Sprite source;
  public int minWidth;
  public int minHeight;

}
