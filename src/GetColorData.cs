/*
 * Editor helper that appends nowColor to colordata as one "r,g,b,255" text line, with each channel
 * scaled to 0–255.
 */
using UnityEngine;

public class GetColorData : MonoBehaviour {
    public Color nowColor;

    public Color oldColor;
    [Multiline(20)]
    public string colordata;


    [ContextMenu("获取颜色")]
    public void GetColor()
    {
        Color color = nowColor;
        // Compares only against the last appended color, so running the command twice on the same
        // color adds one line.
        if(color!=oldColor)
        {
            // The int cast truncates, so a channel of 0.5 gives 127 rather than 128.
            colordata += (int)(color.r * 255) + ",";
            colordata += (int)(color.g * 255) + ",";
            colordata += (int)(color.b * 255) + ",";
            colordata += "255";
            colordata += "\n";
            oldColor = nowColor;
        }


    }
}
