/*
 * Lays the children of targetRoot out on a 3D grid from startPosition, also in edit mode. Update
 * reruns the layout only when executeInEditModeFlag is set and the offset, column count, row count
 * or child count differs from the values saved by the last SortPosition.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GridSetPosition : MonoBehaviour {
  public Transform targetRoot;
  public Vector3 oldOffset = new Vector3(0, 0, 0);
  public Vector3 startPosition = Vector3.zero;
  public Vector3 offset = new Vector3(10,0,10);
  public int columnCount = 5;
  public int rowCount = 5;


  public int oldcolumnCount = 0;
  public int oldRowCount = 5;
  public bool executeInEditModeFlag = false;
  public int oldChildCount = 0;
  void Start () {
  
	}
	
	void Update () {
    if (executeInEditModeFlag)
    {
      if (CheckNeedSortPosition())
      {
        SortPosition();
      }
    }
	}


  public bool CheckNeedSortPosition()
  {
    if (targetRoot == null)
      return false;

    if (offset.x != oldOffset.x ||
      offset.y != oldOffset.y ||
      offset.z != oldOffset.z ||
      columnCount != oldcolumnCount ||
      rowCount != oldRowCount ||
      oldChildCount != targetRoot.childCount)
      return true;

    return false;
  }

  [ContextMenu("SortPosition")]
  public void SortPosition()
  {
    oldOffset = offset;

    Vector3 targetPosition = Vector3.zero;
    oldChildCount = targetRoot.childCount;
    oldcolumnCount = columnCount;
    oldRowCount = rowCount;
    for (int i = 0; i < targetRoot.childCount; i++)
    {
      // Index i fills columns along x, then rows along z, then layers of rowCount*columnCount
      // along y; with 5 by 5, i=27 gives x 2, y 1, z 0 times offset.
      targetPosition = new Vector3(offset.x * (i % columnCount),
        offset.y * (i / (rowCount * columnCount)),
        offset.z * ((i % (rowCount * columnCount))/ columnCount)) + startPosition;
      targetRoot.GetChild(i).localPosition = targetPosition;
    }

  }
}
