using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One step of a level's mission chain. A started node is active until it completes; completing
/// initialises and starts every node in nextNodes. NodeStart is the entry of the chain.
/// </summary>
public class MissionNode : MonoBehaviour
{
    public bool isActive;

    /// <summary>
    /// The node(s) that start when this one completes; empty ends the chain.
    /// </summary>
    public MissionNode[] nextNodes;

    private Dictionary<string, object> exData = new Dictionary<string, object>();

    public virtual void MissionInit()
    {
        isActive = false;
    }

    public virtual void MissionStart()
    {
        isActive = true;
    }

    public virtual void MissionComplete()
    {
        isActive = false;
        if (nextNodes == null)
            return;
        for (int i = 0; i < nextNodes.Length; i++)
        {
            if (nextNodes[i] != null)
            {
                nextNodes[i].MissionInit();
                nextNodes[i].MissionStart();
            }
        }
    }

    /// <summary>
    /// Collects the node's exported parameters; subclasses register theirs after calling base.
    /// </summary>
    public virtual void GetExData()
    {
        exData.Clear();
    }

    protected void RegisterValue<T>(T value, string name)
    {
        exData[name] = value;
    }
}
