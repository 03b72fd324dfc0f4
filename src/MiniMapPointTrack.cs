/*
 * Keeps a RectTransform over a mini-map point's UI element. At Start it finds the scene's MiniMap
 * and picks a point by type and an optional name keyword. It then copies that point's UI world
 * position while keeping its own z. When alwayTrack is set, this repeats every frame.
 */
using UnityEngine;

public class MiniMapPointTrack : MonoBehaviour
{
		public string keyWord;
		public MiniMapPoint.MiniPointType targetMapType;
		public bool alwayTrack;
		public MiniMap sceneMiniMap;		
		public MiniMapPoint targetMiniMapPoint;
		public RectTransform currentTransform;
		public Vector3 targetPosition;
	
		// Use this for initialization
		void Start ()
		{
				sceneMiniMap = Object.FindObjectOfType<MiniMap> ();
				TrackMapPoint ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (alwayTrack) {
						TrackMapPoint ();
				}
		}
	
		public void TrackMapPoint ()
		{
				if (sceneMiniMap == null) {
						return;
				}
				if (targetMiniMapPoint == null) {
						// The loop does not stop at a hit, so when several points match the last
						// one wins. While none is found, the search reruns on every call.
						for (int i = 0; i < sceneMiniMap.points.Count; i++) {
								if (sceneMiniMap.points [i].type == targetMapType) {
										if (string.IsNullOrEmpty (keyWord) || sceneMiniMap.points [i].gameObject.name.Contains (keyWord)) {
												targetMiniMapPoint = sceneMiniMap.points [i];
										}
								}
						}
				}
				if (targetMiniMapPoint != null) {
						targetPosition = targetMiniMapPoint.inMiniMapUI.rectTransform.position;
						// Only x and y follow the point; depth stays this object's own.
						targetPosition.z = currentTransform.position.z;
						currentTransform.position = targetPosition;
				}
		}
}
