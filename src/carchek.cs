/*
 * When a Player-tagged collider enters, CheckCar runs 0.1 s later. It sets the robber's cash
 * animation and walk flag, and on the first check only, boosts the robber for boostTime.
 */
using UnityEngine;
using DG.Tweening;

public class carchek : MonoBehaviour {

	public normalRobberMove move;

	void OnTriggerEnter(Collider other) {
		
		if (other.gameObject.tag == "Player") {
			 Invoke ("CheckCar",0.1f);
		}
	}
	public void CheckCar(){
		move.anim.SetInteger ("cash", 1);
		move.isReadyToWalk = true;
		if (!move.hasChecked) {
			move.isBoosting = true;
			DOVirtual.DelayedCall (move.boostTime, () =>
				{
					move.isBoosting = false;
				});
		}
		move.hasChecked = true;
	}
}
