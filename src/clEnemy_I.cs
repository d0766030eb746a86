/*
 * A spinning pickup that moves toward the player along negative z at a speed scaled by the
 * engine's scroll factor, and is killed once it passes z = -5. It plays one sound when it starts
 * and another the first time it gets nearer than z 45. Player contact blows it up and notifies the
 * jumper. A lethal player bullet shows a big explosion, and a non-lethal one shows only an impact.
 * Its trigger passes its damage to any enemy it touches.
 */
using UnityEngine;

public class clEnemy_I : clEnemyBase {
	
	public const int STATE_IDLE 		= 0;
	public const int STATE_DEAD		= 100;
	
	public static int soundOwnerID = -1;
	
	public Transform rotatingObj;
	
	//Transform
	Transform pTransform;

	//Variables
	public Vector3 rotationVector;
	private Vector3 initialRotation;

	//SOUND
	public bool hasPlayedSound;

    // Use this for initialization
    #region ENEMY_BASICS
    public override void Start () {
		
		base.Start();

		pTransform = transform;

		// Captured once so that Process sets an absolute rotation from time instead of
		// accumulating rotations.
		initialRotation = rotatingObj.eulerAngles;
	}
	
	public override void Finish () {
		
		transform.parent = factoryParent;
		
		base.Finish();
	}
	public override void	PauseAnimations	(){
		
		
	}
	public override void	UnPauseAnimations	(){
	}
	public override void Init() {
		
		base.Init();
		
		isAvailable = false;
		
		//machine's stuff
		currentState = STATE_IDLE;
		
		//attributes
		currentLife = defaultLife;
		willDie		= false;		
	}
	
	public override void StartEnemy	(int maestroNode, int param) {
		
	}
	public override void StartEnemy	(Vector3 startPos, int param) {
		
		pTransform.parent = clGameRefs.pEngine.pTransform;
		pTransform.position = startPos;

		willDie = false;

		hasPlayedSound = false;
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_COIN);
		currentState = STATE_IDLE;
	}
	public override void ParentRoadIsGone() {}
	
	public override void Process (){
		
		switch(currentState) {
			
		case STATE_IDLE:

			// Angle is the start angle plus rotationVector times seconds since the game began; for
			// example, (0,90,0) spins 90 degrees per second.
			rotatingObj.rotation = Quaternion.Euler(initialRotation + rotationVector * Time.time);

			// 70 units per second times scrollFactor; at factor 1, it travels from z 45 to -5 in
			// about 0.71 s.
			pTransform.Translate(new Vector3(0,0,-70*Time.deltaTime*clEngine.scrollFactor));	

			if (!hasPlayedSound)
			{
				// hasPlayedSound limits this to once per spawn; StartEnemy resets it.
				if (pTransform.position.z < 45) {
					hasPlayedSound = true;
					clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_POWERUP);
				}
			}

			if (pTransform.position.z < -5) {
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
	
	public override void NotifyTakeDamage(float damageVal, int damageSource, int damageSourceId) {
		
		if (willDie) 
			return;

		// Stays at zero unless this hit is lethal.
		Vector3 explosionPos = Vector3.zero;
		
		currentLife-=damageVal;
		
		if (currentLife <=0) {
			willDie = true;
			
			// The hit position is saved before Kill, so the bullet case below can place its blast
			// there.
			explosionPos = aimZone.position;
			Kill();
		}
		
		switch(damageSource) {
			
		// Player contact while flying explodes the pickup, whatever its remaining life.
		case clEnemyFactory.cDAMAGE_SOURCE_PLAYER:
			if (currentState == STATE_IDLE) {
				
				clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_EXPLOSION_1);
				mFireParticle("Explosion_Big", aimZone.position, false, true);
				
				//jump out of street, if necessary
				jumper.NotifyExplosion(enemyRoot.position, damage, factoryType);
				
				Kill();
			}
			
			break;

		case clEnemyFactory.cDAMAGE_SOURCE_PLAYER_BULLET:
			// A weapon hit that killed it shows a big blast at the saved position; a non-lethal
			// one shows only an impact.
			if (willDie)
			{
				clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_EXPLOSION_1);

				Debug.Log("ID " + id + " GUID " + GUID + " death by Explosion");
				mFireParticle("Explosion_Big", explosionPos, false, true);
			}
			else
			{
				clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_BULLET_ON_METAL_1 + Random.Range(0,2));				
				mFireParticle("BulletImpact", aimZone.position, false, true);
			}
			break;

		case clEnemyFactory.cDAMAGE_SOURCE_ENEMY:
			break;
		}
	}
	
	#endregion
	
	#region CUSTOM_METHODS

	/// <summary>
	/// Adds one point and refreshes the HUD, but not while the jumper is dying.
	/// </summary>
	public void GiveCollectorReward() {
		if (!jumper.willDie)
		{
			clGameData.pProperties.pScore++;						

			clGameRefs.pHUD.pScript.mUpdateValues();
		}
	}

	public void NTF_ENEMY_HIT(clNotification n) 
	{
	}

	#endregion

    /// <summary>
    /// Anything with an enemy component that touches the pickup takes other-enemy damage from it.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        clEnemyBase eBase = other.GetComponent<clEnemyBase>();

        if (eBase) {
            if (!willDie)
            {
                eBase.NotifyTakeDamage(damage, clEnemyFactory.cDAMAGE_SOURCE_ENEMY, id);
            }
		}
	}
}
