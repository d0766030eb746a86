/*
 * An enemy that plays a scripted attack animation and acts on flags set by the animation event
 * receiver. In the idle state, Process polls that receiver each frame: it fires one bullet from
 * each missile pivot when asked, fires machine-gun bullets while the gun is active, and calls Kill
 * when the animation reports its end. FireMissiles also starts a short rocket-sound sequence that
 * Process plays over the next frames. Machine-gun bullets aim at the enemy picked by
 * GetNearestEnemyAhead, or at a fixed point if none qualifies. Bullets come from the shared
 * factory through the dispenser, and an empty pool only logs a message.
 */
using UnityEngine;

public class clEnemy_G : clEnemyBase {

	//----MACHINE's STUFF
	//do what you're meant to do, mate!
	public const int STATE_IDLE 		= 0;
	public const int STATE_DEAD		= 100;
	/// <summary>
	/// Shared by every instance of this class; KillFX resets it to -1 only when this instance's
	/// GUID holds it.
	/// </summary>
	public static int soundOwnerID = -1;

	//ANIMATOR STUFF
	public Animator animator;

	//TRANSFORM
	Transform pTransform;

	//EVENTS
	public clEnemy_G_EventReciever animatorEventReciever;

	//OBJECTS

	public Transform machineGunPivot;

	//VARIABLES

	public float machineGunElapsedTime;

	public Transform[] missilePivots;

	/// <summary>
	/// Static, so the left/right alternation carries across volleys and across all instances; each
	/// missile flips its sign.
	/// </summary>
	public static int missileXAlternator = 1;

	//SOUND 
	private int weaponSoundDelay;
	/// <summary>
	/// -1 means no rocket sound is pending; FireMissiles sets it to 0, and Process counts it up to
	/// 3 before returning it to -1.
	/// </summary>
	private int fireRocketSoundState;
	public float fireRocketSoundDelay;
    // Use this for initialization
    #region ENEMY_BASICS
    public override void Start () {

		base.Start();

		pTransform = transform;

		// The receiver's flags live on a separate component and persist between uses, so stale
		// requests are cleared before anything polls them.
		animatorEventReciever.endAnimationRequest = false;
		animatorEventReciever.fireMissilesRequest = false;

		animator.Play("Enemy_G_AirStrike_Idle");

		weaponSoundDelay = 0;
		fireRocketSoundDelay = 0;
		fireRocketSoundState = -1;
	}
	public override void Finish () {

		// The object is put back under its factory parent before the base teardown runs.
		transform.parent = factoryParent;

		base.Finish();
	}
	public override void	PauseAnimations	(){
	

	}
	public override void	UnPauseAnimations	(){
	}

	public override void		Init				(){
		base.Init();

		isAvailable = false;

		//machine's stuff
		currentState = STATE_IDLE;

		//attributes
		currentLife = defaultLife;
		willDie		= false;
	}

	public override void		StartEnemy		(int maestroNode, int param) {

		willDie = false;
		currentState = STATE_IDLE;

		//set position
		pTransform.parent = clGameRefs.pEngine.pTransform;
		pTransform.position = Vector3.zero;

		animatorEventReciever.endAnimationRequest = false;
		animatorEventReciever.fireMissilesRequest = false;

		// Layer 0 and normalized time 0 restart the attack clip from its first frame, even if it
		// was already playing.
		animator.Play("Enemy_G_AirStrike_Attack",0,0);

		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_HELI);
		weaponSoundDelay = 0;
		fireRocketSoundDelay = 0;
		fireRocketSoundState = -1;
	}
	public override void		StartEnemy		(Vector3 startPos, int param){}
	public override void		ParentRoadIsGone() {}

	public override void Process (){

		switch(currentState) {

		case STATE_IDLE:

			// Rocket sound sequence: from state 0, each 0.12 s step raises the state and plays at
			// pitch 1 + state*0.2, so three sounds play at 1.2, 1.4 and 1.6, and state 3 ends the
			// sequence.
			if (fireRocketSoundState != -1) {
				fireRocketSoundDelay -= Time.deltaTime;
				if (fireRocketSoundDelay < 0) {

					fireRocketSoundDelay = 0.12f;
					fireRocketSoundState++;

					clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_ROCKET_FIRE, false, 1 + fireRocketSoundState*0.2f);
				}

				if (fireRocketSoundState > 2)
				{
					fireRocketSoundState = -1;
				}
			}

			// The flag is cleared before firing so that one animation event yields exactly one
			// volley.
			if (animatorEventReciever.fireMissilesRequest) {
				animatorEventReciever.fireMissilesRequest = false;
				FireMissiles();
			}

			if (animatorEventReciever.activeMachineGun) {
				machineGunElapsedTime += Time.deltaTime;

				// The timer resets to zero instead of carrying the remainder, so at most one
				// bullet fires per frame; at about 0.0167 s per frame, that is a bullet every
				// second frame.
				if (machineGunElapsedTime>0.03f) {
					machineGunElapsedTime 	= 0f;
					FireMachineGun();
				}
			}
			// Only Kill is called here; currentState stays idle.
			if (animatorEventReciever.endAnimationRequest) {
				animatorEventReciever.endAnimationRequest = false;
				Kill();
			}

			break;

		case STATE_DEAD:
			break;
		}
	}
	public override void KillFX()
	{
		pTransform.parent			= factoryParent;
		pTransform.localPosition	= defaultFactoryPosition;

		if (soundOwnerID == GUID)
			soundOwnerID = -1;
	}

	/// <summary>
	/// Damage has no effect on this enemy beyond the willDie check.
	/// </summary>
	public override void NotifyTakeDamage(float damageVal, int damageSource, int damageSourceId) {
		if (willDie) 
			return;
	}

	#endregion

	#region CUSTOM_METHODS

	public void FireMissiles () {
		fireRocketSoundState = 0;

		for(int i =0; i < missilePivots.Length; i++) 
		{
			int factoryPos = enemyDispenser.SpawnEnemy(clEnemyFactory.cBULLET);

			if (factoryPos !=-1) {
				//calculate Direction					
				clBullet tempBullet		 = enemyFactory.enemyArray[factoryPos] as clBullet;

				if (tempBullet) {
					// Example: missile 0 with the alternator at 1 aims at (6,0,10); missile 1 then
					// gets -1 and aims at (2,0,18), each taken relative to its own pivot and
					// normalized below.
					Vector3 dir = (new Vector3(4 + 2*missileXAlternator,0,10+8*i)) - missilePivots[i].position;
					missileXAlternator = -missileXAlternator;

					tempBullet.StartBullet(missilePivots[i].position, 5 , dir.normalized, true);
				}
				else
				{
					Debug.Log("ERROR: Unable to retrieve bullet script?!");
				}
			} else {
				Debug.Log("WARINING: No bullets on cache? Maybe we need to increase the factory value");
			} 
		}
	}

	public int GetNearestEnemyAhead(bool ignoreShootableFlag)
	{
		// Only enemies on the road block ahead of the player are considered.
		int roadIndex = clRoadManager.roadIndexAheadOfPlayer;
		clRoadBlock roadBlock = clRoadManager.GetInstance().roadBlocks[roadIndex];

		if (roadBlock.enemyList.Count == 0)
			return -1;

		// A z gap counts four times as much as an x gap when scoring enemies on the other side.
		float distRelToScreen = 4;
		
		float lowestDistance = 999999f;
		int chosenEnemyId = -1;
		
		for(int i = 0; i < roadBlock.enemyList.Count; i++) 
		{
			if(!ignoreShootableFlag && !roadBlock.enemyList[i].isShootable)
				continue;

			if(roadBlock.enemyList[i].WillDie())
				continue;

			Vector3 enemyPos = roadBlock.enemyList[i].gameObject.transform.position;
			Vector3 playerPos = jumper.pTransform.position;

			// Enemies less than one unit ahead of the player in z, or behind, are skipped.
			if (enemyPos.z < playerPos.z + 1)
				continue;
			
			float distanceZ = enemyPos.z-playerPos.z;
			float distanceX = Mathf.Abs(enemyPos.x - playerPos.x);
			
			// On track 0, enemies with x < 5 score their z gap alone, and others score x gap + 4*z
			// gap. Example: player at (3,0,0), A at (4,0,10) scores 10, B at (7,0,3) scores
			// 4+12=16, so A is chosen.
			if(jumper.playerTrack == 0) {
				if (enemyPos.x < 5) {
					if (distanceZ < lowestDistance) {
						lowestDistance = distanceZ;
						chosenEnemyId = i;
					}
				} else if (distanceX + distanceZ*distRelToScreen < lowestDistance) {
					lowestDistance = distanceX + distanceZ*distRelToScreen;
					chosenEnemyId = i;
				}
			}
			else {
				if (enemyPos.x > 5) {
					if (distanceZ < lowestDistance) {
						lowestDistance = distanceZ;
						chosenEnemyId = i;
					}
				} else if (distanceX + distanceZ*distRelToScreen < lowestDistance) {
					lowestDistance = distanceX + distanceZ*distRelToScreen;
					chosenEnemyId = i;
				}
			}
		}
		
		// Returns the enemy's own id, not its list index; FireMachineGun uses it to index
		// enemyFactory.enemyArray.
		if(chosenEnemyId != -1)
			return roadBlock.enemyList[chosenEnemyId].id;

		return -1;
	}

	public void FireMachineGun () {

		//SOUND
		weaponSoundDelay--;
		if (weaponSoundDelay <= 0) {
			weaponSoundDelay = 5;
			clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_HELI);
		}

		//FIRE

		int factoryPos = enemyDispenser.SpawnEnemy(clEnemyFactory.cBULLET);
		
		if (factoryPos !=-1) {
			//calculate Direction					

			clBullet tempBullet		 = enemyFactory.enemyArray[factoryPos] as clBullet;
			
			if (tempBullet) {
				int targetId = GetNearestEnemyAhead(false);

				if (targetId != -1) {
					// Aims at the aim zone when the target has one, otherwise at its root
					// transform.
					Vector3 targetPos = (enemyFactory.enemyArray[targetId].aimZone != null )?	enemyFactory.enemyArray[targetId].aimZone.transform.position:
					enemyFactory.enemyArray[targetId].enemyRoot.transform.position;

					Vector3 originPos = machineGunPivot.position;
					Vector3 newDir = (targetPos - originPos).normalized;

					tempBullet.StartBullet(machineGunPivot.position, 4 , newDir, true);
				} else {
					// With no target, bullets head toward the fixed point (5,0,35).
					Vector3 dir = (new Vector3(5,0,35)) - machineGunPivot.position;
					tempBullet.StartBullet(machineGunPivot.position, 4 , dir.normalized, true);
				}
				
			}
			else
			{
				Debug.Log("ERROR: Unable to retrieve bullet script?!");
			}
		} else {
			Debug.Log("WARINING: No bullets on cache? Maybe we need to increase the factory value");
		} 
	}


	#endregion
}
