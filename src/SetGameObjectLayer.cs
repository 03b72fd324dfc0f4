/*
 * Moves this object onto the named layer in Awake or in Start, as initInAwake chooses, through the
 * SetGameObjectLayer extension method.
 */
using UnityEngine;
using ExtensityMethodLibrary;

public class SetGameObjectLayer : MonoBehaviour
{
		public string targetlayerName = "Ground";
		public bool initInAwake = true;
	
		public void Awake ()
		{
				if (initInAwake) {
						SetToTargetLayer ();
				}
		}
	
		public void Start ()
		{
				if (!initInAwake) {
						SetToTargetLayer ();
				}	
		}
	
		[ContextMenu ("SetToTargetLayer")]
		public void SetToTargetLayer ()
		{
				// NameToLayer returns -1 when no layer has that name.
				gameObject.SetGameObjectLayer (LayerMask.NameToLayer (targetlayerName), true);
		}
}
