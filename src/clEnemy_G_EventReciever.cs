/*
 * Holds flags that animation events raise and clEnemy_G polls in its Process; StopMachineGun is
 * the only method that lowers one.
 */
using UnityEngine;

public class clEnemy_G_EventReciever : MonoBehaviour {

	public bool fireMissilesRequest;
	public bool endAnimationRequest;
	public bool activeMachineGun;

	public void FireMissiles () {
		fireMissilesRequest = true;
	}
	private void AnimationEnded() {
		endAnimationRequest = true;
	}
	public void StartMachineGun() {
		activeMachineGun = true;
	}
	public void StopMachineGun() {
		activeMachineGun = false;
	}

}
