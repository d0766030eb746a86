/*
 * Fires the player's current weapon. LoadWeapon copies one entry of the static definition table
 * into currentWeapon and shows its mesh, and StartFiring and StopFiring set isFiring. While
 * isFiring is true, Update takes a bullet from the enemy dispenser each time the fire interval
 * passes. The bullet either follows a random spread or is aimed at the nearest zombie ahead as
 * found by enemyFactory, and each shot also drives the firing sound, the jumper's shooting
 * animation flag and mission events. Two further helpers read the road manager's enemy lists: one
 * picks a target ahead of the player, the other applies area damage.
 */
using UnityEngine;

public class clWeapon : MonoBehaviour {
	private	clEnemyDispenser 	enemyDispenser;
	private	clEnemyFactory 		enemyFactory;
	private	clJumper			jumper;
	
	/// <summary>
	/// When true, Update aims standing shots at the nearest zombie ahead; crouching shots always
	/// use the random spread.
	/// </summary>
	public 	bool				autoAim = true;
	
	[System.Serializable]
	public struct stWeaponDef {
		/// <summary>
		/// Seconds between shots, compared with fireElapsedTime in Update. A value of 0.25 gives
		/// four shots per second.
		/// </summary>
		public	float 	rateOfFire;
		public	int		modelIndex;					// Check weaponModels array
		public	int		weaponAnimationParameter;	// Check the Jumper's weaponAnimParam
		public	float	damage;	
		public	bool	fullAuto;	
		public Vector3	muzzleOffset;		
		public	int		bulletType;					// Check clDamageType emum
		public	float	blastRadius;				// some weapons need a radius blast around the impact zone
		public	float	rangeModZ;					// Post extra range? zero is  normal peg distance
		
		public	stWeaponDef(float rateOfFire, int modelIndex, int weaponAnimationParameter, float damage, bool fullAuto, Vector3 muzzleOffset, int bulletType, float blastRadius, float rangeModZ) {
			this.rateOfFire						= rateOfFire;
			this.modelIndex						= modelIndex;
			this.weaponAnimationParameter		= weaponAnimationParameter;
			this.damage							= damage;
			this.fullAuto						= fullAuto;
			this.muzzleOffset					= muzzleOffset;
			this.bulletType						= bulletType;
			this.blastRadius					= blastRadius;
			this.rangeModZ						= rangeModZ;			
		}
	}
	
	public const int cWEAPON_ID_ASSAULT_RIFLE_1	= 0;
	public const int cWEAPON_ID_ASSAULT_RIFLE_2	= 1;
	public const int cWEAPON_ID_MINIGUN			= 2;
	public const int cWEAPON_ID_PISTOL			= 3;
	public const int cWEAPON_ID_RIFLE			= 4;
	public const int cWEAPON_ID_RPG				= 5;
	public const int cWEAPON_ID_SHOTGUN			= 6;
	public const int cWEAPON_ID_SNIPER			= 7;
	public const int cWEAPON_ID_SMG				= 8;
	
															// Range Mod is subtracted from sniper crosshair raycast size
	public static clWeapon.stWeaponDef cWD_ASSAULT_RIFLE_1	= new clWeapon.stWeaponDef(0.1666666666666666666666666666667f,  0, 3,   3f, true,  new Vector3(0.0f, 0.3f, 1.5f),  0,      0f,    0f);
	/// <summary>
	/// The first argument is seconds per shot, so assault rifle 1 at 1/6 and this entry at 0.1 fire
	/// about 6 and 10 shots per second. modelIndex values go up to 11, so weaponModels needs at
	/// least 12 entries.
	/// </summary>
	public static clWeapon.stWeaponDef cWD_ASSAULT_RIFLE_2	= new clWeapon.stWeaponDef(0.1f,  1, 3, 2.25f, true,  new Vector3(0.0f, 0.1f, 1.5f),  0,      0f,    0f);
	public static clWeapon.stWeaponDef cWD_MINIGUN	  		= new clWeapon.stWeaponDef(0.0666666666666666666666666666667f,  4, 3,   2f, true,  new Vector3(0.0f, 0.0f, 1.8f),  0,      0f,    0f);
	public static clWeapon.stWeaponDef cWD_PISTOL 	  		= new clWeapon.stWeaponDef(0.25f	,  						   5, 1,   4f, false, new Vector3(0.0f, 0.3f, 0.66f),  0,      0f,  -10f);
	public static clWeapon.stWeaponDef cWD_RIFLE 	  		= new clWeapon.stWeaponDef(0.3333333333333333333333333333333f,  6, 2,  25f, false, new Vector3(0.0f, 0.3f, 1.94f),  4,      0f,    0f);	
	public static clWeapon.stWeaponDef cWD_RPG 	  			= new clWeapon.stWeaponDef(1f				,  						   7, 8, 135f, false, new Vector3(0.0f, 0.3f, 2.2f) ,  2,     8f,   20f);	
	public static clWeapon.stWeaponDef cWD_SHOTGUN 	  		= new clWeapon.stWeaponDef(0.2222222222222222222222222222f ,  8, 4,  15f, false, new Vector3(0.0f, 0.3f, 1.2f), 3, 			   0f,  -25f);	
	public static clWeapon.stWeaponDef cWD_SNIPER 	  		= new clWeapon.stWeaponDef(0.25f						 ,  10, 3,  20f, false, new Vector3(0.0f, 0.3f, 1.8f), 4,			   0f, 0f);	
	public static clWeapon.stWeaponDef cWD_SMG 	  			= new clWeapon.stWeaponDef(0.125f						 ,  11, 7,   1f, true,  new Vector3(0.0f, 0.3f, 0.66f), 0,			   0f,  -10f);	
	
	/// <summary>
	/// The table order must match the cWEAPON_ID constants, because LoadWeapon indexes cWeaponDefs
	/// by weapon id. For example, cWEAPON_ID_SNIPER is 7 and the eighth entry is cWD_SNIPER.
	/// </summary>
	public static	clWeapon.stWeaponDef[] cWeaponDefs = {cWD_ASSAULT_RIFLE_1, cWD_ASSAULT_RIFLE_2, cWD_MINIGUN, cWD_PISTOL, cWD_RIFLE, cWD_RPG, cWD_SHOTGUN, cWD_SNIPER, cWD_SMG};
	
	public	GameObject[] 	weaponModels;			// Our weapon meshes 
	public	Transform		muzzlePosition;
	
	/// <summary>
	/// Also picks the firing sound in PlayWeaponsSound and is passed on to each bullet and to
	/// mission events.
	/// </summary>
	public	int						currentWeaponIndex;	// Used to select weapon trail 
	public	clWeapon.stWeaponDef	currentWeapon;
	public	float					fireElapsedTime;
	public 	bool					isFiring;
		
	/// <summary>
	/// Set when a semi-auto shot raises the shooting flag, so the next Update lowers the flag
	/// again.
	/// </summary>
	private	bool					flipShootingAnimationFlagNextFrame;
	/// <summary>
	/// Counted in shots, not seconds: PlayWeaponsSound lowers it by one per shot for the minigun,
	/// shotgun and SMG.
	/// </summary>
	private	float					weaponSoundDelay; // Does the weapon have a sound delay?

	void Start () {
		enemyDispenser 					= clGameRefs.pEngine.pScript.enemyDispenser;
		enemyFactory					= clGameRefs.pEngine.pScript.enemyFactory;
		jumper							= clGameRefs.pEngine.pScript.jumper;
		fireElapsedTime 				= 0.0f;
		isFiring						= false;
		flipShootingAnimationFlagNextFrame = false;
	}
	
	public void StartFiring() {
		isFiring = true;
		// Full-auto weapons hold the shooting flag for as long as firing lasts; semi-auto weapons
		// pulse it once per shot in Update.
		if(currentWeapon.fullAuto == true)
			jumper.SetShootingAnimFlag(true);
	}
	
	public void StopFiring() {
		isFiring = false;
		// Clears the flag for every weapon type, which ends both the held and the pulsed
		// animation.
		jumper.SetShootingAnimFlag(false);
	}
	
	private void PlayWeaponsSound(){
		switch(currentWeaponIndex){
		         
			case cWEAPON_ID_ASSAULT_RIFLE_1:
					// Most weapons play a sound on every shot with a random pitch factor around 1,
					// here between 0.9 and 1.1.
					clGameRefs.pSoundManager.mPlaySound((int)clSoundManager.eSoundIndex.ASSAULT_RIFLE_SHOOT, false, 1f + Random.Range(-0.1f, 0.1f));
				break;
				
			case cWEAPON_ID_ASSAULT_RIFLE_2:
					clGameRefs.pSoundManager.mPlaySound((int)clSoundManager.eSoundIndex.ASSAULT_RIFLE_SHOOT, false, 1f + Random.Range(-0.1f, 0.1f));
				break;
				
			case cWEAPON_ID_MINIGUN:
					// The counter starts at 0 after LoadWeapon, so the sound plays on the first
					// shot. After that it plays once every 5 shots, as the counter runs down from
					// 5 to 0.
					weaponSoundDelay --;
					if(weaponSoundDelay <= 0.0f){
						weaponSoundDelay = 5.0f;
						clGameRefs.pSoundManager.mPlaySound((int)clSoundManager.eSoundIndex.MINIGUN_SHOOT);
					}
				break;
				
			case cWEAPON_ID_PISTOL:
					clGameRefs.pSoundManager.mPlaySound((int)clSoundManager.eSoundIndex.ASSAULT_RIFLE_SHOOT, false, 1f + Random.Range(0.0f, 0.1f));
				break;
				
			case cWEAPON_ID_RIFLE:
					clGameRefs.pSoundManager.mPlaySound((int)clSoundManager.eSoundIndex.RIFLE_SHOOT, false, 1f + Random.Range(-0.1f, 0.1f));
				break;
				
			case cWEAPON_ID_RPG:
					clGameRefs.pSoundManager.mPlaySound((int)clSoundManager.eSoundIndex.RPG_SHOOT, false, 1f + Random.Range(-0.1f, 0.1f));
				break;
				
			case cWEAPON_ID_SHOTGUN:
					// The same shot counter with a reset value of 2, so the sound plays on every
					// second shot; the SMG below resets to 4.
					weaponSoundDelay --;
					if(weaponSoundDelay <= 0.0f){
						
						weaponSoundDelay = 2.0f;
						clGameRefs.pSoundManager.mPlaySound((int)clSoundManager.eSoundIndex.SG_SHOOT, false, 1f + Random.Range(-0.1f, 0.1f));
					}
				break;
				
			case cWEAPON_ID_SNIPER:
					clGameRefs.pSoundManager.mPlaySound((int)clSoundManager.eSoundIndex.SNIPER_SHOOT, false, 1f + Random.Range(-0.1f, 0.1f));
				break;
				
			case cWEAPON_ID_SMG:
				weaponSoundDelay --;
				if(weaponSoundDelay <= 0.0f){
					weaponSoundDelay = 4.0f;					
					clGameRefs.pSoundManager.mPlaySound((int)clSoundManager.eSoundIndex.SMG_SHOOT, false, 1f + Random.Range(0.0f, 0.05f));
				}
				break;
				
			default:
				break;
			} 
	}	
	
	void Update () {
		// Runs before the isFiring check, so a pulsed flag is lowered even if firing stopped on
		// the frame of the shot.
		if(flipShootingAnimationFlagNextFrame == true){
			flipShootingAnimationFlagNextFrame = false;
			jumper.SetShootingAnimFlag(false);
		}
		if(isFiring == false)
			return;
		fireElapsedTime				+= Time.deltaTime;
		float 	additionalCDTime 	= 0.0f;
		// Crouching shortens the interval by a quarter. The assault rifle's 0.1667 s becomes 0.125
		// s, about 8 shots per second instead of 6.
		if(jumper.isCrouching == true)
			additionalCDTime 		= currentWeapon.rateOfFire * 0.25f;
		if(fireElapsedTime >= currentWeapon.rateOfFire - additionalCDTime) {
			
			// Semi-auto weapons pulse the shooting flag on for a single frame; the flag is cleared
			// at the top of the next Update. Full-auto weapons keep it set from LoadWeapon and
			// StartFiring.
			if(currentWeapon.fullAuto == false){
				jumper.SetShootingAnimFlag(true);
				flipShootingAnimationFlagNextFrame = true;
			}
			// Any time past the interval is discarded, so at most one shot fires per Update.
			fireElapsedTime 			= 0.0f;
			
			PlayWeaponsSound();
			
			// A result of -1 means the dispenser had no bullet to give; the timer reset and the
			// sound above have already happened.
			int spawnedBulletIndex 		= enemyDispenser.SpawnEnemy(clEnemyFactory.cBULLET);
			
			if(spawnedBulletIndex != -1) {
				
				Vector3 bulletPath;
				
				if(jumper.isCrouching == true) {
					// Random spread offsets, narrower when crouching: up to 0.85 sideways and 0.15
					// vertically, against 1.25 and 0.35 when standing.
					bulletPath				= new Vector3(Random.Range(-0.85f, 0.85f), Random.Range(-0.15f, 0.15f), 0f);
				} else {
					bulletPath				= new Vector3(Random.Range(-1.25f, 1.25f), Random.Range(-0.35f, 0.35f), 0f);	
				}
				
				clBullet 	bulletScript = enemyFactory.enemyArray[spawnedBulletIndex] as clBullet;
				if(bulletScript) {
					
					// Missions events buffer 
					missionsBulletFireCounterBuffer ++;
					// Sends a fire event on every fifth bullet that has a script: the counter runs
					// from 1 to 5, then resets to 0. It is static, so all weapons share it, and
					// LoadWeapon resets it.
					if(missionsBulletFireCounterBuffer > 4) {
					
						missionsBulletFireCounterBuffer = 0;
						clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_FIRE_WEAPON, currentWeaponIndex, null);
					}
					
					if(autoAim == false || jumper.isCrouching == true){
						bulletScript.StartBullet(weaponModels[currentWeapon.modelIndex].transform.position + currentWeapon.muzzleOffset, currentWeaponIndex, bulletPath, false);
						// A zero pointing direction is written every time the shot is not aimed.
						jumper.requestedWeaponPointingDirection		= Vector3.zero;
					} else {
						// Aims at the zombie's aimZone when it has one, otherwise at its root, and
						// passes the normalized direction with true. With no zombie ahead it falls
						// back to the spread and false.
						int nearestZombieIndex = enemyFactory.GetNearestZombieAhead_Z(jumper.pTransform.position.z, jumper.playerTrack);
						if(nearestZombieIndex != -1) {
							Vector3 	targetPos		= (jumper.enemyFactory.enemyArray[nearestZombieIndex].aimZone != null) ? jumper.enemyFactory.enemyArray[nearestZombieIndex].aimZone.transform.position : jumper.enemyFactory.enemyArray[nearestZombieIndex].enemyRoot.transform.position;
							Vector3		muzzlePos		= weaponModels[currentWeapon.modelIndex].transform.position + currentWeapon.muzzleOffset;
							bulletPath	= targetPos - muzzlePos;
							bulletScript.StartBullet(weaponModels[currentWeapon.modelIndex].transform.position + currentWeapon.muzzleOffset, currentWeaponIndex, bulletPath.normalized, true);
							jumper.requestedWeaponPointingDirection		= bulletPath.normalized;
						} else {
							bulletScript.StartBullet(weaponModels[currentWeapon.modelIndex].transform.position + currentWeapon.muzzleOffset, currentWeaponIndex, bulletPath, false);
							jumper.requestedWeaponPointingDirection		= Vector3.zero;
						}
					}
					
				} else {
					Debug.Log("ERROR: Unable to retrieve bullet script?!");
				}
			} else {
				Debug.Log("WARINING: No bullets on cache? Maybe we need to increase the factory value");
			}
		}	
	}
	
	public	void LoadWeapon(int weaponIdx) {
		currentWeaponIndex			= weaponIdx;
		// weaponIdx must be a cWEAPON_ID value from 0 to 8, matching the length of cWeaponDefs.
		currentWeapon				= cWeaponDefs[weaponIdx];
		fireElapsedTime				= 0.0f;
		weaponSoundDelay			= 0.0f;		// resset the time buffer just in case we were waiting to play the weapon firing sound
		ActivateWeaponMesh(currentWeapon.modelIndex);
		jumper.SetWeaponAnimFlag(cWeaponDefs[weaponIdx].weaponAnimationParameter); 
		// Sets the shooting flag to suit the new weapon: held on for full-auto, off for semi-auto
		// until a shot pulses it.
		if(currentWeapon.fullAuto == true){
			jumper.SetShootingAnimFlag(true);
		} else {
			jumper.SetShootingAnimFlag(false);	
		}
		// reset the mission notification value
		missionsBulletFireCounterBuffer			= 0;
	}

	public	void HideWeapon() {		// Use when we enter a crowd swarm
		ActivateWeaponMesh(-1);		// -1 Hides all REV 1.3
		// Animation parameter 0 stays set while the weapon is hidden; ShowWeapon restores the
		// parameter of currentWeapon.
		jumper.SetWeaponAnimFlag(0);
	}

	public	void ShowWeapon() {		// Use when dasher has exited
		ActivateWeaponMesh(currentWeapon.modelIndex);
		jumper.SetWeaponAnimFlag(currentWeapon.weaponAnimationParameter);
	}

	private void ActivateWeaponMesh(int meshIdx) {
		// Every mesh is switched off first, so at most one is active afterwards, and an index of
		// -1 leaves them all hidden.
		for(int i=0; i < weaponModels.Length; i++){
			weaponModels[i].SetActive(false);
		}
		if(meshIdx != -1){
			weaponModels[meshIdx].SetActive(true);
		}
	}
	
	// Looks for the nearest enemy ahead but takes some lateral distance factors for nearest kill targeting

	private static	int 	missionsBulletFireCounterBuffer		= 0;
	public static	int 	paintedTargetID						= -1;			// used to hueristically paint a target during crossfire
	
	/// <summary>
	/// Scans only the given road block's enemy list. It returns the chosen enemy's id rather than
	/// its list position, or -1 when none qualifies, and also stores that id in paintedTargetID. It
	/// skips enemies that are not shootable (unless ignoreShootableFlag is set), that are about to
	/// die, or that are less than 1 unit ahead.
	/// </summary>
	public  int GetNearestEnemyAhead(bool ignoreShootableFlag, int targetRoadIndex) {
		clRoadBlock rBlock = clRoadManager.GetInstance().roadBlocks[targetRoadIndex];
		if(rBlock.enemyList.Count == 0)
			return -1;
		float 	zValueScale 	= 6.0f;
		float 	nearestDistance = 999999.0f;
		int 	nearestIndexFound = -1;
		for (int i = 0; i < rBlock.enemyList.Count; i ++) {
			if(ignoreShootableFlag == false && rBlock.enemyList[i].isShootable == false)  // Rev 1.5: We need to know if an enemy will react to player bullets?
				continue;
			if(rBlock.enemyList[i].WillDie() == true)		// Not interested in enemies with no life
				continue;
			Vector3	nextTargetPos		= rBlock.enemyList[i].gameObject.transform.position;
			Vector3	playerPos			= jumper.pTransform.position;
			if(nextTargetPos.z < playerPos.z + 1.0f) {		// Ignore if too close (will cause 'shoot behind you' sights)
				continue;	
			}
			float	zDistance	 		= nextTargetPos.z - playerPos.z;
			float	xDistance			= Mathf.Abs(nextTargetPos.x - playerPos.x);
			
			// Angle compensation for the turret guys
			if(false) {	// No turret type among clEnemyFactory's enemies: never true
				zDistance += 5.0f;	// May need to tweek this extra value
			}
			
			// Notice we favour targets in the middle
			if(jumper.playerTrack == clJumper.cTRACK_LEFT) {
				if(nextTargetPos.x < clJumper.cTRACK_MIDDLE_POS_X) {
					if(zDistance < nearestDistance) {
						nearestDistance = zDistance;
						nearestIndexFound = i;
					}
				} else {
					if(xDistance + zDistance * zValueScale < nearestDistance) {
						nearestDistance = xDistance + zDistance * zValueScale;
						nearestIndexFound = i;
					}
				}
			} else {
				if(nextTargetPos.x > clJumper.cTRACK_MIDDLE_POS_X){
					if(zDistance < nearestDistance) {
						nearestDistance = zDistance;
						nearestIndexFound = i;
					}
				} else {
					if(xDistance + zDistance * zValueScale < nearestDistance) {
						nearestDistance = xDistance + zDistance * zValueScale;
						nearestIndexFound = i;
					}
				}
			}
		}
		if(nearestIndexFound != -1) {
			paintedTargetID	= rBlock.enemyList[nearestIndexFound].id;						// Very busy way of getting foive zombie's id
			return rBlock.enemyList[nearestIndexFound].id;	// Used to set 'kill distance'
		} else {
			return -1;
		}
	}
	
	/// <summary>
	/// Damages every shootable enemy that is not about to die, on every road block, whose distance
	/// from source is at most range, edge included. Each one receives the full damageValue with no
	/// falloff. Example: with a range of 8, an enemy exactly 8 units away is hit and one at 8.1 is
	/// not.
	/// </summary>
	public static void GenerateRadialDamageBlast(Vector3 source, float range, float damageValue, int sourceType, int sourceID) {
		clRoadBlock[] roadBlocks		= clRoadManager.GetInstance().roadBlocks;
		
		for(int j = 0; j < roadBlocks.Length; j ++) {
			if(roadBlocks[j].enemyList.Count == 0) 
				continue;
			clRoadBlock rBlock = roadBlocks[j];
			for (int i = 0; i < rBlock.enemyList.Count; i ++) {
				if(rBlock.enemyList[i].isShootable == false)  // Rev 1.5: We need to know if an enemy will react to player bullets?
					continue;
				if(rBlock.enemyList[i].WillDie() == true)		// Not interested in enemies with no life
					continue;
				if(Vector3.Distance(source, rBlock.enemyList[i].transform.position) <= range){
					rBlock.enemyList[i].NotifyTakeDamage(damageValue, sourceType, sourceID);
				}
			}
		} 
	}
}
