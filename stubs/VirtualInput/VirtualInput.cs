// Small working replacement of the touch-input libraries (CrossPlatformInput, CnControls): virtual axes and buttons that touch controls or the host set.
using System.Collections.Generic;
using UnityEngine;

/// <summary>One set of virtual axes and buttons. The values belong to the running world: a fresh world starts with none.</summary>
public class VirtualInput
{
    readonly string name;
    readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    readonly Dictionary<string, int> held = new Dictionary<string, int>();
    GameObject world;

    public VirtualInput(string name)
    {
        this.name = name;
    }

    public float GetAxis(string axis)
    {
        float v;
        return Live() && axes.TryGetValue(axis, out v) ? v : 0f;
    }

    public bool GetButton(string button)
    {
        return Live() && held.ContainsKey(button);
    }

    /// <summary>True in the frame after the button went down.</summary>
    public bool GetButtonDown(string button)
    {
        int frame;
        return Live() && held.TryGetValue(button, out frame) && Time.frameCount == frame + 1;
    }

    /// <summary>The axis value until set again.</summary>
    public void SetAxis(string axis, float value)
    {
        Hold();
        axes[axis] = value;
    }

    /// <summary>Press (true) or release (false) a button.</summary>
    public void SetButton(string button, bool pressed)
    {
        Hold();
        if (!pressed) held.Remove(button);
        else if (!held.ContainsKey(button)) held[button] = Time.frameCount;
    }

    bool Live()
    {
        if (world != null) return true;
        axes.Clear();
        held.Clear();
        return false;
    }

    void Hold()
    {
        if (Live()) return;
        world = new GameObject(name);
        Object.DontDestroyOnLoad(world);
    }
}
