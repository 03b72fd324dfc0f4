/*
 * Counts Escape key presses; at targetCount, default 100, it sets the user's money to 999999999
 * and unlocks levels 1 to 40, once, since counting then stops.
 */
using UnityEngine;

public class UnlockAll : MonoBehaviour {

	public int currentBackPressCount = 0;
	public int targetCount = 100;

	// Use this for initialization
	void Start () {
		
	}

	static void UNlockAllData() {
		Main.Singleton( ).GetUserData().money = 999999999;

		for( int i = 1 ; i <= 40 ; i++ ) {
			Main.Singleton( ).GetNowLevelData( i ).isunlcok = true;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if( currentBackPressCount < targetCount ) {

			if( Input.GetKeyDown( KeyCode.Escape ) ) {
				currentBackPressCount++;
			}

			if( currentBackPressCount >= targetCount ) {
				UNlockAllData( );
			}

		}

	}


}
