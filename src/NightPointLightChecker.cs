/*
 * Turns its Light off by day and on at night, based on the user data's isDayTime flag. It checks
 * once in Awake and also registers with NotificationCenter under the name CheckPointLight.
 */
using UnityEngine;

public class NightPointLightChecker : MonoBehaviour
{
		public Light targetLight;

		public void Reset ()
		{
				// Filled from a Light on the same object when the component is added or reset.
				targetLight = gameObject.GetComponent<Light> ();
		}

		public void Awake ()
		{
				NotificationCenter.DefaultCenter.AddObserver (this, "CheckPointLight");
				CheckPointLight ();
		}
	
		[ContextMenu ("CheckPointLight")]
		private void CheckPointLight ()
		{
				if (targetLight != null) {
						if (Main.Singleton ().GetUserData ().isDayTime) {
								targetLight.enabled = false;
						} else {
								targetLight.enabled = true;
						}
				}
		}
	
		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
		}
}
