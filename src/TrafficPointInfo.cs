/*
 * Lists the segments a car can continue onto after reaching this spline end. Start fills it with
 * the nearest segment from another spline, and NPCCarGuider asks GetNextTarget for a random choice
 * from it.
 */
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;

public class TrafficPointInfo : MonoBehaviour {

    public List<CurvySplineSegment> nextSegments = new List<CurvySplineSegment>();
    // Use this for initialization
    public void Start () 
    {
        AutoGetNextTarget();
    }

    public CurvySplineSegment GetNextTarget()
    {
        // Throws if the list is empty.
        return nextSegments[Random.Range(0, nextSegments.Count)];
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(0, 1, 0, 0.5f);
        for(int i = 0;i< nextSegments.Count; i++)
        {
            if(nextSegments[i]!=null)
            {
                Gizmos.DrawLine(transform.position, nextSegments[i].transform.position);
            }
        }
    }

    [ContextMenu("AutoGetNextTarget")]
    public void AutoGetNextTarget()
    {
        List<CurvySplineSegment> allTargets = new List<CurvySplineSegment>();
        allTargets.AddRange(FindObjectsOfType<CurvySplineSegment>());
        List<CurvySplineSegment> needDelTargets = new List<CurvySplineSegment>();
        for(int i = 0;i < allTargets.Count; i++)
        {
            // Drops every segment that shares this object's parent, so the chosen link always lies
            // on a different spline.
            if(allTargets[i].transform.parent == transform.parent || allTargets[i] == this)
            {
                needDelTargets.Add(allTargets[i]);
            }
        }
        for(int i = 0;i < needDelTargets.Count; i++)
        {
            allTargets.Remove(needDelTargets[i]);
        }
        allTargets.Sort((x, y) => Vector3.Distance(x.transform.position, transform.position).CompareTo(Vector3.Distance(y.transform.position, transform.position)));
        nextSegments.Clear();
        // Keeps only the single nearest remaining segment. Throws if no other spline exists.
        nextSegments.Add(allTargets[0]);
    }

}
