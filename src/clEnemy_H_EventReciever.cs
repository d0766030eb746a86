/*
 * Stores one flag per animation event; clEnemy_H reads and clears each flag in Process, so each
 * event triggers at most one load or fire action.
 */
using UnityEngine;

public class clEnemy_H_EventReciever : MonoBehaviour {

	public bool loadWeaponPropRequest;
	public bool fireWeaponRequest;
	public bool fireDoubleWeaponRequest;
	public bool loadDoubleWeaponPropRequest;

	public void LoadWeaponProp () {
		loadWeaponPropRequest = true;
	}
	public void LoadDoubleWeaponProp () {
		loadDoubleWeaponPropRequest = true;
	}
	public void FireWeapon () {
		fireWeaponRequest = true;
	}
	public void FireDoubleWeapon () {
		fireDoubleWeaponRequest = true;
	}
}
