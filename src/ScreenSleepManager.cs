/*
 * Keeps the screen awake while the app has focus or is resumed. It hands sleep back to the system
 * setting on pause, focus loss or quit. Each side is gated by its own serialized flag. Only the
 * first instance survives: later ones destroy their GameObject in Start, and the kept one persists
 * across scene loads.
 */
using UnityEngine;

// To set the Screen Sleep Setting (On begin focus or noFocus)
public class ScreenSleepManager : MonoBehaviour
{

		[SerializeField]
		private bool disableScreenSleepWhenFocuson = true;
		[SerializeField]
		private bool enableScreenSlepWhenQuit = true;
	
		private static ScreenSleepManager _instance = null;
	
		void Reset ()
		{
				// Names the object after the class when the component is added or reset.
				gameObject.name = typeof(ScreenSleepManager).ToString ();
		}
		
		private void Start ()
		{
				if (_instance != null) {
						Object.Destroy (gameObject);
						return;
				} else {
						_instance = this;
			Object.DontDestroyOnLoad (gameObject);
				}
		}
	
		private void OnApplicationPause (bool pauseStatus)
		{
				// Resuming from pause is treated the same as gaining focus.
				if (pauseStatus == false) {
						SetScreenNeverSleep ();
				} else {
						SetScreenSleepWithSystemSetting ();
				}
				Debug.Log ("OnApplicationPause : " + pauseStatus + " Sleep Time Out " + Screen.sleepTimeout);
		}
	
	
		private void OnApplicationFocus (bool focusStatus)
		{
				if (focusStatus) {
						SetScreenNeverSleep ();
				} else {
						SetScreenSleepWithSystemSetting ();
				}
				Debug.Log ("OnApplicationFocus : " + focusStatus + " Sleep Time Out " + Screen.sleepTimeout);
		}
		
		private void OnApplicationQuit ()
		{
				SetScreenSleepWithSystemSetting ();
				Debug.Log ("OnApplicationQuit :  Sleep Time Out " + Screen.sleepTimeout);
		}
		
		
		public void SetScreenNeverSleep ()
		{
				// When the flag is off, the timeout is left untouched.
				if (disableScreenSleepWhenFocuson) {
						Screen.sleepTimeout = SleepTimeout.NeverSleep;
				}
		}
	
		public void SetScreenSleepWithSystemSetting ()
		{
				if (enableScreenSlepWhenQuit) {
						Screen.sleepTimeout = SleepTimeout.SystemSetting;
				}
		}
}
