/*
 * Keeps MiniMap's point list in step with the enabled markers: enabling adds a point once and
 * disabling removes it. MiniMap's Awake picks up points enabled earlier.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A marker on the minimap: its icon shows, in uiColor, only while this component is enabled.
/// </summary>
public class MiniMapPoint : MonoBehaviour
{
    public enum MiniPointType
    {
        Player,
        Target,
        Entrance,
        Exit
    }

    public MiniPointType type;
    public Graphic inMiniMapUI;
    public Color uiColor = Color.white;

    void OnEnable()
    {
        MiniMap map = FindObjectOfType<MiniMap>();
        // The guard keeps a point listed once if MiniMap.Awake already added it.
        if (map != null && !map.points.Contains(this))
            map.points.Add(this);
        if (inMiniMapUI != null)
        {
            inMiniMapUI.color = uiColor;
            inMiniMapUI.enabled = true;
        }
    }

    void Update()
    {
        // Reapplied every frame so that a runtime uiColor change shows at once.
        if (inMiniMapUI != null)
            inMiniMapUI.color = uiColor;
    }

    void OnDisable()
    {
        MiniMap map = FindObjectOfType<MiniMap>();
        if (map != null)
            map.points.Remove(this);
        if (inMiniMapUI != null)
            inMiniMapUI.enabled = false;
    }
}
