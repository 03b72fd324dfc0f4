using UnityEngine;

/// <summary>
/// Button-driven pages: other scripts step nowPage, and the content slides on unscaled time so
/// page nowPage sits where page 0 started (content position = start + nowPage * pageOffset).
/// </summary>
public class SelectType1 : PageSelect
{
    public Transform content;
    public Vector3 pageOffset = new Vector3(-1280, 0, 0);
    public float moveSpeed = 10f;

    private Vector3 startPosition;

    void Start()
    {
        if (content == null)
            content = transform;
        startPosition = content.localPosition;
    }

    void Update()
    {
        nowPage = Mathf.Clamp(nowPage, 0, Mathf.Max(maxPage - 1, 0));
        Vector3 target = startPosition + pageOffset * nowPage;
        if (content.localPosition == target)
            return;
        content.localPosition = Vector3.Lerp(content.localPosition, target, Mathf.Clamp01(moveSpeed * Time.unscaledDeltaTime));
        if (Vector3.Distance(content.localPosition, target) < 1f)
            content.localPosition = target;
    }
}
