// Small working replacement of Curvy: a spline's control points, ordered by sibling index under the spline object.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>A control point of an open spline; the spline is the parent object.</summary>
    public class CurvySplineSegment : MonoBehaviour
    {
        public CurvySplineSegment NextControlPoint { get { return At(Index + 1); } }

        public CurvySplineSegment PreviousControlPoint { get { return At(Index - 1); } }

        public bool IsFirstControlPoint { get { return Index == 0; } }

        public bool IsLastControlPoint { get { return Index == Points().Count - 1; } }

        /// <summary>The first point starts the first segment (a spline needs two points for one).</summary>
        public bool IsFirstSegment { get { return Index == 0 && Points().Count > 1; } }

        int Index { get { return Points().IndexOf(this); } }

        CurvySplineSegment At(int i)
        {
            List<CurvySplineSegment> points = Points();
            return i >= 0 && i < points.Count ? points[i] : null;
        }

        List<CurvySplineSegment> Points()
        {
            List<CurvySplineSegment> points = new List<CurvySplineSegment>();
            Transform spline = transform.parent;
            if (spline == null)
            {
                points.Add(this);
                return points;
            }
            for (int i = 0; i < spline.childCount; i++)
            {
                CurvySplineSegment p = spline.GetChild(i).GetComponent<CurvySplineSegment>();
                if (p != null) points.Add(p);
            }
            return points;
        }
    }
}
