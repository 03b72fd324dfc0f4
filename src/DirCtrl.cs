/*
 * Switches a cross-platform axis button between two values. OnUp sets the axis to 1 and greys
 * rButton, OnDown sets it to -1 and greys dButton, and Start begins in the OnUp state.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class DirCtrl : MonoBehaviour
{
    public AxisTouchButton button;

    public Image dButton;
    public Image rButton;

    void Start()
    {
        OnUp();
    }

    public void OnUp()
    {
        dButton.color = Color.white;
        rButton.color = new Color(0.5f, 0.5f, 0.5f, 1);
        button.axisValue = 1;
    }

    public void OnDown()
    {
        button.axisValue = -1;
        rButton.color = Color.white;
        dButton.color = new Color(0.5f, 0.5f, 0.5f, 1);
    }
}
