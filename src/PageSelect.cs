using UnityEngine;

/// <summary>
/// Base of the paged selectors: the page shown (0..maxPage-1) and the page count.
/// </summary>
public class PageSelect : MonoBehaviour
{
    public int nowPage;
    public int maxPage = 1;
}
