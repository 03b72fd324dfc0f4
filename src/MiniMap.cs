using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's minimap; points holds every MiniMapPoint that is enabled.
/// </summary>
public class MiniMap : MonoBehaviour
{
    public List<MiniMapPoint> points = new List<MiniMapPoint>();

    void Awake()
    {
        // Points enabled before the map existed register here.
        MiniMapPoint[] all = FindObjectsOfType<MiniMapPoint>();
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i].enabled && !points.Contains(all[i]))
                points.Add(all[i]);
        }
    }
}
