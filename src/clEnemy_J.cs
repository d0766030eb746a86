/*
 * A tank ride. StartEnemy places it at x 4.5 and plays its entry; after 0.2 s, the collider turns
 * on and an engine loop starts. In powerup ride mode, the ride lasts 4 seconds and fires a missile
 * whenever the request flag is set. When time runs out, it explodes, tells the jumper the ride is
 * over, stops the loop and exits, pushing its collider forward until Kill. Static instance,
 * rideMode and isReadyToGo let other code reach the tank and check whether a ride may start;
 * StartEnemy clears that flag, and KillFX and EnableTank set it.
 */
using UnityEngine;

public class clEnemy_J : clEnemyBase {

    public const int cRIDE_MODE_POWERUP = 0;

    //----MACHINE's STUFF
    //do what you're meant to do, mate!
    public const int STATE_IDLE = 0;
	public const int STATE_ENTER 		= 1;
	public const int STATE_IN 			= 2;
	public const int STATE_EXIT 		= 3;
	public const int STATE_OUT			= 4;
	public const int STATE_DEAD			= 100;
	public static int soundOwnerID = -1;
	
	//ANIMATOR STUFF
	public Animator animator;
	
	//TRANSFORM
	Transform pTransform;
	
    //ANIMATION STATES
    private const string cANIM_PARAM = "pState";
    public const int cANIM_STATE_OUT = 0;
    public const int cANIM_STATE_ENTER = 1;
    public const int cANIM_STATE_IN = 2;
    public const int cANIM_STATE_EXIT = 3;
    public const int cANIM_STATE_DEAD = 4;

    public Transform turretPivot;
	public Transform playerPivot;
	public Transform missilePivot;


	
	//VARIABLES
	public float elapsedTime;

	/// <summary>
	/// Only cRIDE_MODE_POWERUP is handled; any other value logs each frame and never sets
	/// shouldLeave.
	/// </summary>
	public static int rideMode;
	private static bool isReadyToGo;
	
	/// <summary>
	/// Set in Start, so it refers to the last instance that ran Start.
	/// </summary>
	public static clEnemy_J instance;
	
	private BoxCollider theCollider;
	private Vector3 originalColliderOffset;
	
	public GameObject parSpeed, parFire;

	public float lastExplosionTime;
	private int tankSoundLoopID;
	public bool requestTankMissile;

	// Use this for initialization
	public override void Start () {
		instance = this;

		base.Start();
		
		pTransform = transform;
		
		animator.SetInteger(cANIM_PARAM, cANIM_STATE_OUT);
		
		theCollider = gameObject.GetComponent<BoxCollider>();
		// The collider stays off until the entry phase ends.
		theCollider.enabled = false;

		// The authored centre is kept, so the centre pushed forward on the way out is put back.
		originalColliderOffset = theCollider.center;
		// The authored centre is kept so that the centre pushed forward on the way out can be put
		// back.
		theCollider.center = originalColliderOffset;

		requestTankMissile = false;

		parSpeed.SetActive(false);
		parFire.SetActive(false);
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
	
		isReadyToGo = false;
		
		willDie = false;
		currentState = STATE_ENTER;
		
		//set position
		pTransform.parent = clGameRefs.pEngine.pTransform;
		pTransform.position = new Vector3(4.5f, 0,0);

        animator.SetInteger(cANIM_PARAM, cANIM_STATE_ENTER);

        elapsedTime 		= 0;
		lastExplosionTime 	= 0;

		parSpeed.SetActive(true);
		parFire.SetActive(false);

		requestTankMissile = false;

		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_TANK_BURST);
	}
	public override void StartEnemy	(Vector3 startPos, int param){}
	public override void ParentRoadIsGone() {}
	
	public override void Process (){
		
		switch(currentState) {
			
		case STATE_IDLE:
			
			break;
			
		case STATE_ENTER:
			
			elapsedTime += Time.deltaTime;
			
			// Entry phase lasts 0.2 s.
			if (elapsedTime >=0.2f) {
                animator.SetInteger(cANIM_PARAM, cANIM_STATE_IN);
                currentState 	= STATE_IN;
				elapsedTime 	= 0;		
				theCollider.enabled = true;
				// tankSoundLoopID receives the id that mStopSound needs later.
				clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_TANK_LOOP, true, ref tankSoundLoopID);
			}
			
			break;
			
		case STATE_IN:
			
			bool shouldLeave = false;

			switch(rideMode)
			{
			case cRIDE_MODE_POWERUP:
				
				elapsedTime += Time.deltaTime;
				
				// The time check comes first, so on the frame the ride ends, a pending missile
				// request is not fired; StartEnemy clears it.
				if (elapsedTime >=4) {
					shouldLeave = true;
				}
				else
				if (requestTankMissile)
				{
					requestTankMissile = false;
					FireMissile();
				}

				break;

			default:
				Debug.Log("ERROR: No ride mode defined for tank");
				break;
			}

			if (shouldLeave) {

				mFireParticle("Explosion_Big", transform.position, false, false);
				clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_BARREL_IMPACT);

				parFire.SetActive(true);
				parSpeed.SetActive(false);

				jumper.TankRideIsOver();

                animator.SetInteger(cANIM_PARAM, cANIM_STATE_EXIT);

                currentState 	= STATE_EXIT;
				elapsedTime 	= 0;

				clGameRefs.pSoundManager.mStopSound(clGameDefs.cSOUND_TANK_LOOP, tankSoundLoopID);
				clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_TANK_BURST);
			}
			
			break;
			
		case STATE_EXIT:
			// During exit, the collider centre moves 30 units per second forward in z until it
			// reaches 80.
			if (theCollider.center.z<80) {
				theCollider.center = new Vector3(theCollider.center.x, theCollider.center.y, theCollider.center.z+30*Time.deltaTime);		
			}
			elapsedTime += Time.deltaTime;
			if (elapsedTime >=2f) {
                animator.SetInteger(cANIM_PARAM, cANIM_STATE_OUT);
                currentState = STATE_OUT;
				elapsedTime = 0;
				theCollider.enabled = false;
			}
			
			break;
		case STATE_OUT:
			
			//collider after Exit animation
			if (theCollider.center.z<80) {
				// In the out phase, the centre moves twice as fast; after 0.1 s, it is restored
				// before Kill.
				theCollider.center = new Vector3(theCollider.center.x, theCollider.center.y, theCollider.center.z+60*Time.deltaTime);		
			}

			elapsedTime += Time.deltaTime;

			if (elapsedTime>=0.1f) {				
				parFire.SetActive(false);
				theCollider.center	= originalColliderOffset;
				elapsedTime 		= 0;

				Kill();
			}
			
			break;
			
			
		case STATE_DEAD:
			break;
		}

		// Counts down each frame until just below zero, then stops.
		if (lastExplosionTime >= 0)
			lastExplosionTime -= Time.deltaTime;
	}
	
	
	
	public override void KillFX	()
	{		
		pTransform.parent			= factoryParent;
		pTransform.localPosition	= defaultFactoryPosition;
		
		if (soundOwnerID == GUID)
			soundOwnerID = -1;

		// A new ride may start once this tank is gone.
		isReadyToGo = true;
	}
	
	
	public override void NotifyTakeDamage(float damageVal, int damageSource, int damageSourceId) {
		
		if (willDie) 
			return;
	}
	
	public static void EnableTank() {
		isReadyToGo = true;
	}
	
	public static bool IsTankEnabled() {
		return isReadyToGo;
	}

	#region CUSTOM_METHODS

    public void RequestFireTankMissile()
    {
        requestTankMissile = true;
    }

    private void FireMissile()
    {
		//TANK's missile	
		int factoryPos = enemyDispenser.SpawnEnemy(clEnemyFactory.cBULLET);

		if (factoryPos !=-1) {
			//calculate Direction					
			clBullet tempBullet		 = enemyFactory.enemyArray[factoryPos] as clBullet;
			
			if (tempBullet) {
				Vector3 dir;

				// An x spread of ±0.1 on a forward z of 1 turns the shot at most about 5.7
				// degrees.
				dir = (new Vector3(Random.Range(-0.1f,0.1f),0,1));

				tempBullet.StartBullet(missilePivot.position, 5 , dir.normalized, false);

				mFireParticle("TankMissile", missilePivot.position, false, false);
			}
			else
			{
				Debug.Log("ERROR: Unable to retrieve bullet script?!");
			}
		} 
    }

    #endregion


    private void OnTriggerEnter(Collider other)
    {		
		clEnemyBase eBase = other.GetComponent<clEnemyBase>();
		
		if (eBase) {			
			if (!willDie)
			{
				// The explosion sound plays at most once per 0.15 s, but shake, particle and
				// damage happen on every touch.
				if (lastExplosionTime <= 0)
				{
					lastExplosionTime = 0.15f;
					// Random.Range(0,3) adds 0, 1 or 2 to pick one of three consecutive sound ids.
					clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_EXPLOSION_1 + Random.Range(0,3));	
				}

				clGameRefs.pMainCamera.pScript.Shake(0.1f);

				mFireParticle("Explosion_Big", eBase.transform.position, false, false);
			eBase.NotifyTakeDamage(damage, clEnemyFactory.cDAMAGE_SOURCE_ENEMY, id);

			}
		}
	}
}
