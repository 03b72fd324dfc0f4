using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Draws one page dot per page and highlights the current page.
/// </summary>
public class PagePoint1 : MonoBehaviour
{
	public List<Image> points = new List<Image>();
	//the white sprite
	public Sprite choosePoint;
	//the black sprite
	public Sprite noChoosePoint;
	
	//change the distance in x
	public float xDistance = 10;
	//change the distance in y
	public float yDistance;
	//an position offset for all point on the list
	public Vector2 positionOffset;
	
	public PageSelect selector;
	
	//refresh the point list in runtime
	public bool freashPositionInRuntime;
	
	void Start ()
	{
		// Clearing here leaves editor-placed dots undestroyed by Creat.
		points.Clear();
		// The delay lets the selector set maxPage before the dots are built.
		Invoke("Creat",0.1f);
	}
	
	public void Creat()
	{
		//remove the old list
		
		for (int i = 0; i < points.Count; i++)
		{
			if (points[i] != null)
			{
				Destroy(points[i].gameObject);
			}
		}
		
		
		for (int i = 0; i < selector.maxPage; i++)
		{
			GameObject dot = new GameObject();
			// The zero size is replaced when SetNativeSize runs in FreashPoint.
			dot.AddComponent<Image>().rectTransform.sizeDelta = Vector2.zero;
			dot.name = "point" + i;
			dot.transform.SetParent(transform);
			dot.transform.localScale = Vector3.one;
			
			points.Add(dot.GetComponent<Image>());
		}
		
		FreashPosition();
	}
	
	
	private void FreashPosition()
	{
		for (int i = 0; i < points.Count; i++)
		{
			// Dot i sits at i times the spacing plus the offset, for example i=2 with xDistance 10
			// gives x=20.
			points[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * xDistance,i * yDistance) + positionOffset;
		} 
	}
	
	
	void FreashPoint()
	{
		if(points.Count != 0)
		{
			for (int i = 0; i < points.Count; i++)
			{
				points[i].sprite = noChoosePoint;
				points[i].SetNativeSize();
			}
			
			// nowPage must be below the dot count, or this throws.
			points[selector.nowPage].sprite = choosePoint;
			points[selector.nowPage].SetNativeSize();
		}

	}


	void Update ()
	{
		if (freashPositionInRuntime)
		{
			FreashPosition();
		}
		
		FreashPoint();
		
	}
}
