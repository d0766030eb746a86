using UnityEngine;

/// <summary>
/// Collectible crate that gives the player a temporary weapon or a tank ride when touched.
/// </summary>
public class clPowerUp : clEnemyBase {

		public const int STATE_IDLE = 0;
		public const int STATE_DEAD = 100;

private Transform pTransform;

	/// <summary>
	/// Static, shared by every power-up: the GUID of the instance that owns the sound, or -1 when
	/// no instance does.
	/// </summary>
	public static int soundOwnerID = -1;

	public  const int cPOWERUP_TYPE_WEAPON_0 = 0;
	public  const int cPOWERUP_TYPE_WEAPON_1 = 1;
	public  const int cPOWERUP_TYPE_WEAPON_2 = 2;
	public  const int cPOWERUP_TYPE_WEAPON_3 = 3;
	public  const int cPOWERUP_TYPE_WEAPON_4 = 4;
	public  const int cPOWERUP_TYPE_WEAPON_5 = 5;
	public  const int cPOWERUP_TYPE_WEAPON_6 = 6;
	public  const int cPOWERUP_TYPE_WEAPON_7 = 7;
	public  const int cPOWERUP_TYPE_WEAPON_8 = 8;

	/// <summary>
	/// Highest type; it also serves as the exclusive upper bound when a type is picked at random,
	/// so a random pick is always a weapon from 0 to 8.
	/// </summary>
	public  const int cPOWERUP_TYPE_TANK = 9;

	public int powerupType;
	public GameObject[] powerupMesh;

	//LIFECYCLE
	public override void Start(){

		base.Start();

		pTransform = transform;
	}

	/// <summary>
	/// Moves back under the factory parent in case the object is disabled before SetupKillWaitState
	/// has done so.
	/// </summary>
	public override void Finish(){

		//if we end up being disabled before willDie
		//ensure we are at he right location
		transform.parent = factoryParent;

		base.Finish();

	}

	public override void  PauseAnimations(){
	}

	public override void  UnPauseAnimations(){
	}

	//prepare poolable object, spawn is a second step initiation
	public override void  Init(){

		base.Init();

		isAvailable = false;

		currentState = STATE_IDLE;

		currentLife = defaultLife;

		willDie = false;


	}

	//spawn is a second step initiation
	//now person dispatching this will open a slot and request parenting
	public override void StartEnemy(int maestroNode, int param){

		// Attaches to the road block that is spawning at this moment, so this must be called
		// during that block's spawn.
		clRoadBlock lBlock = clRoadManager.GetInstance().roadBlocks[clRoadManager.spawningRoadBlockIndex];
		lBlock.AttachEnemy(this);

		pTransform.parent = lBlock.enemyPivot;
		pTransform.position	= (maestro.nodesArray[maestroNode]).transform.position;

		willDie = false;

		currentState = STATE_IDLE;

		// A param of -1 means pick a random weapon; any other value is used as the type.
		if(param==-1){
			powerupType = Random.Range(cPOWERUP_TYPE_WEAPON_0, cPOWERUP_TYPE_TANK);
		}
		else{
			powerupType = param;
		}


		switch(powerupType){

			case cPOWERUP_TYPE_WEAPON_0:
				break;
			case cPOWERUP_TYPE_WEAPON_1:
				break;
			case cPOWERUP_TYPE_WEAPON_2:
				break;
			case cPOWERUP_TYPE_WEAPON_3:
			
					// Weapon 3 is turned into weapon 0 when spawned.
					powerupType = cPOWERUP_TYPE_WEAPON_0;


						break;
			case cPOWERUP_TYPE_WEAPON_4:
				break;
			case cPOWERUP_TYPE_WEAPON_5:
				break;
			case cPOWERUP_TYPE_WEAPON_6:
				break;
			case cPOWERUP_TYPE_WEAPON_7:
				break;
			case cPOWERUP_TYPE_WEAPON_8:
				break;
			case cPOWERUP_TYPE_TANK:
				break;
		}

		ActivatePowerupMesh();

	}

		/// <summary>
		/// Only the mesh whose index matches powerupType is shown, so the mesh array must follow
		/// the type order; the tank needs index 9.
		/// </summary>
		private void ActivatePowerupMesh(){
				for(int i=0; i<powerupMesh.Length; i++)
						powerupMesh[i].SetActive(i==powerupType);
		}
	
	public override void  StartEnemy(Vector3 startPos, int param){}



	//called when the road is about ti leave play, and objects with non static references are about to be disabled
	public override void  ParentRoadIsGone(){
		
		transform.parent = factoryParent;
		transform.localPosition = defaultFactoryPosition;
		
		Kill();
		
	}


	public override void  Process(){
	
		switch (currentState) {

			case STATE_IDLE:
					break;
			case STATE_DEAD:
					break;
				default:
					break;

			}

	}



	//kill what has to be killed. 
	//it gets called by Cleanup the parent roadblock slot is about to be disabled
	public override void KillFX(){

		//ensure we are at the right location
		transform.parent = factoryParent;
		transform.localPosition = defaultFactoryPosition;

		// Clear the shared sound owner only if this instance holds it.
		if(soundOwnerID == GUID){
			soundOwnerID = -1;
		}
	}


	private void SetupKillWaitState(){

			willDie = true;

			//ensure we are at the right location
			transform.parent = factoryParent;
			transform.localPosition = defaultFactoryPosition;

			//wait for the KILL signal from the parent block to return itself and all children.
			//ie clean up
			currentState = STATE_DEAD;

	}


	public override void NotifyTakeDamage(float damageVal, int damageSource, int damageSourceId){

		// willDie stops a second touch from giving the reward twice.
		if(willDie){
			return;
		}

		switch(damageSource){

			// Only contact with the player ball collects the crate; weapon fire has no effect on
			// it.
			case clNotificationMessages.cPILOT_DAMAGE_SOURCE_BALL:
				GiveCollectorReward();
					SetupKillWaitState();
				break;

			case clNotificationMessages.cPILOT_DAMAGE_SOURCE_WEAPON:
				break;

			case clNotificationMessages.cPILOT_DAMAGE_SOURCE_TEMPORARY_WEAPON:
				break;

		}

	}

	public void GiveCollectorReward(){

					//just collect weapons and  return home
						//collect a tank and make the player ride a tank
							if(jumper.isTankRiding)
									return;

						// Reward, sound and mission event only happen while the player is still
						// alive.
						if(!jumper.willDie){

								clGameRefs.pSoundManager.mPlaySound(clSoundManager.cSFX_TYPE_POWER_UP);

										clJumper.VoiceEvent(clJumper.cVOICE_EVENT_POWERUP); 

						clMissionSystem.NotifyMissionEvent(clMission.cMISSION_ACTION_POWER_UP, 1, null);

									switch(powerupType){

							case cPOWERUP_TYPE_WEAPON_0:
								jumper.LoadWeapon(powerupType, true);
									break;
							case cPOWERUP_TYPE_WEAPON_1:
								jumper.LoadWeapon(powerupType, true);
									break;
							case cPOWERUP_TYPE_WEAPON_2:
								jumper.LoadWeapon(powerupType, true);
									break;
							case cPOWERUP_TYPE_WEAPON_3:
								jumper.LoadWeapon(powerupType, true);
									break;
							case cPOWERUP_TYPE_WEAPON_4:
								jumper.LoadWeapon(powerupType, true);
									break;
							case cPOWERUP_TYPE_WEAPON_5:
								jumper.LoadWeapon(powerupType, true);
									break;
							case cPOWERUP_TYPE_WEAPON_6:
								jumper.LoadWeapon(powerupType, true);
									break;
							case cPOWERUP_TYPE_WEAPON_7:
								jumper.LoadWeapon(powerupType, true);
									break;
							case cPOWERUP_TYPE_WEAPON_8:
								jumper.LoadWeapon(powerupType, true);
									break;
							case cPOWERUP_TYPE_TANK:
									jumper.RequestTankRide();	//tank type is the default of 0
										break;
						}
						
				}

	}


	// message handling


	public void NTF_ENEMY_HIT(clNotification n){
	}

}
