/*
 * A boss that slides in from a hidden spot, waits, plays one of two attack animations, and slides
 * back out after dying. Process runs a state machine on currentState. While the boss is alive and
 * in idle or attack, Process also consumes the event receiver's flags: load flags show a barrel
 * prop, and fire flags hide it, spawn an enemy of the clEnemy_I factory type, shake the camera and
 * return to idle. Each attack shortens the next wait. NotifyTakeDamage lowers life, refreshes the
 * gauge and starts the dying sequence at zero.
 */
using UnityEngine;

public class clEnemy_H : clEnemyBase {
	
//  HOUSEKEEP
	//----MACHINE's STUFF
	//do what you're meant to do, mate!
	public const int STATE_IDLE 		= 0;
	public const int STATE_ENTER_SCENE = 1;
	public const int STATE_ATTACK 		= 2;
	public const int STATE_DYING 		= 3;
	public const int STATE_DEAD			= 100;
	public static int soundOwnerID = -1;
	
	//ANIMATOR STUFF
	public Animator animator;

	//TRANSFORM
	Transform pTransform;
	
	//EVENTS
	public clEnemy_H_EventReciever eventReciever;
	
	//OBJECTS
	public GameObject gaugePivot;
	/// <summary>
	/// Filled to currentLife / originalLife by UpdateGauge.
	/// </summary>
	public clMenuGauge gauge;

	/// <summary>
	/// Index of the barrel prop in both props_L and props_R.
	/// </summary>
	public const int cPROP_BARREL	= 0;
	public GameObject[] props_L;
	public GameObject[] props_R;
	
	//VARIABLES

	public float originalLife;
	public float elapsedTime;
	public float interpolationValue;
	public float attackTargetTime;
	public int attackMode;

	/// <summary>
	/// Hidden spot is 15 units further in z than the showing spot; entry and exit lerp between the
	/// two.
	/// </summary>
	private Vector3 hiddenPos = new Vector3(5,0,15);
	private Vector3 showingPos = new Vector3(5,0,0);

    //ANIMATION STATES
    private const string cANIM_PARAM = "pState";
    public const int cANIM_STATE_IDLE = 0;
    public const int cANIM_STATE_ATTACK_1 = 1;
    public const int cANIM_STATE_ATTACK_2 = 2;
    public const int cANIM_STATE_DIE = 3;
    public const int cANIM_STATE_DEAD = 4;

    // Use this for initialization
    public override void Start () {
		
		base.Start();
		
		pTransform = transform;

		animator.SetInteger(cANIM_PARAM, 0);

		HideProps();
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
		
		willDie = false;
		currentState = STATE_ENTER_SCENE;
		
		//set position
		pTransform.parent = clGameRefs.pEngine.pTransform;
		pTransform.position = hiddenPos;
		
		elapsedTime 		= 0;
		interpolationValue 	= 0;	
		// First attack comes after 4 seconds in idle.
		attackTargetTime 	= 4;

		UpdateGauge();
		
		gaugePivot.SetActive(true);
		// Reference value for the gauge ratio.
		originalLife						= defaultLife;

        animator.SetInteger(cANIM_PARAM, cANIM_STATE_IDLE);

        HideProps();

		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_BOSS_ENTER);
	}
	public override void StartEnemy	(Vector3 startPos, int param){}
	public override void ParentRoadIsGone() {}
	
	public override void Process (){

        switch (currentState)
        {

            case STATE_IDLE:

                if (!willDie) {
                    elapsedTime += Time.deltaTime;

                    if (elapsedTime > attackTargetTime) {
                        // The wait shrinks by 5% per attack until it is 2 or less: 4 → 3.8 → 3.61
                        // …, and after 14 attacks it stops at about 1.95 s.
                        if (attackTargetTime > 2) {
                            attackTargetTime *= 0.95f;
                        }

                        elapsedTime = 0;
                        // Integer Random.Range excludes its maximum, so this gives 0 or 1.
                        attackMode = Random.Range(0, 2);

                        if (attackMode == 0) {
                            animator.SetInteger(cANIM_PARAM, cANIM_STATE_ATTACK_1);
                        } else {
                            animator.SetInteger(cANIM_PARAM, cANIM_STATE_ATTACK_2);
                        }

                        currentState = STATE_ATTACK;
                    }
                }

                break;

            case STATE_ENTER_SCENE:

                // Rises by 1 per second, so the entry slide takes about one second.
                interpolationValue += 1 * Time.deltaTime;	                

                // Clamped and snapped to the showing spot so the boss ends exactly there.
                if (interpolationValue >= 1) {
                    interpolationValue = 1;
                    currentState = STATE_IDLE;
                    elapsedTime = 0;
                    pTransform.position = showingPos;
                } else {
                    pTransform.position = Vector3.Lerp(hiddenPos, showingPos, interpolationValue);
                }

                break;


            case STATE_ATTACK:

                if (!willDie) {
                    elapsedTime += Time.deltaTime;
                    // Leaves the attack state after 10 seconds if no fire event arrives.
                    if (elapsedTime>10) {
                        elapsedTime = 0;
                        currentState = STATE_IDLE;
                        Debug.Log("ENEMY_H -> Safeguard from attack loop");
                    }
                }			
                break;

            case STATE_DYING:

                // The dead animation is set from 0.1 s on; after 2 s the boss slides back to the
                // hidden spot over about one second, then Kill runs.
                elapsedTime += Time.deltaTime;

                if (elapsedTime>0.1f) {
                    animator.SetInteger(cANIM_PARAM,cANIM_STATE_DEAD);
                }

                if (elapsedTime>(2f)) {

                    interpolationValue += 1 * Time.deltaTime;	

                    if (interpolationValue >= 1) {
                        Kill();
                    } else {
                        pTransform.position = Vector3.Lerp(showingPos, hiddenPos, interpolationValue);
                    }
                }
			
                break;
        }

        // Props and shots are handled only while alive, so nothing fires once the dying sequence
        // starts.
        if (!willDie)
        {
            if (currentState == STATE_IDLE || currentState == STATE_ATTACK)
            {
                if (eventReciever.loadWeaponPropRequest)
                {
                    eventReciever.loadWeaponPropRequest = false;
                    props_L[cPROP_BARREL].SetActive(true);

                    // The animator parameter goes back to idle here, while currentState stays as
                    // it was until a fire event arrives.
                    animator.SetInteger(cANIM_PARAM, cANIM_STATE_IDLE);

                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_BOSS_THROW_1);
                }

                if (eventReciever.loadDoubleWeaponPropRequest)
                {
                    eventReciever.loadDoubleWeaponPropRequest = false;
                    props_R[cPROP_BARREL].SetActive(true);

                    animator.SetInteger(cANIM_PARAM, cANIM_STATE_IDLE);

                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_BOSS_THROW_1);
                }

                if (eventReciever.fireWeaponRequest)
                {
                    eventReciever.fireWeaponRequest = false;

                    props_L[cPROP_BARREL].SetActive(false);

                    int factoryPos = enemyDispenser.SpawnEnemy(clEnemyFactory.cENEMY_I);
                    if (factoryPos != -1)
                    {
                        // Spawn x is 3.5 or 6.5 at random, height 2, and z taken from the left
                        // barrel prop.
                        enemyFactory.enemyArray[factoryPos].StartEnemy(new Vector3((Random.Range(0, 2) == 0 ? 3.5f : 6.5f), 2, props_L[cPROP_BARREL].transform.position.z), 0);
                    }

                    clGameRefs.pMainCamera.pScript.Shake(0.5f);

                    currentState = STATE_IDLE;
                }

                if (eventReciever.fireDoubleWeaponRequest)
                {
                    eventReciever.fireDoubleWeaponRequest = false;

                    props_R[cPROP_BARREL].SetActive(false);

                    int factoryPos = enemyDispenser.SpawnEnemy(clEnemyFactory.cENEMY_I);
                    if (factoryPos != -1)
                    {
                        enemyFactory.enemyArray[factoryPos].StartEnemy(new Vector3((Random.Range(0, 2) == 0 ? 3.5f : 6.5f), 2, props_L[cPROP_BARREL].transform.position.z), 0);
                    }

                    clGameRefs.pMainCamera.pScript.Shake(0.5f);

                    currentState = STATE_IDLE;
                }
            }
        }
    }
	
	
	public override void KillFX	()
	{		
		pTransform.parent			= factoryParent;
		pTransform.localPosition	= defaultFactoryPosition;
		
		if (soundOwnerID == GUID)
			soundOwnerID = -1;
	}
	
	public override void NotifyTakeDamage(float damageVal, int damageSource, int damageSourceId) {
		
		if (willDie) 
			return;
		
		// The boss cannot be hurt while it is still sliding in.
		if (currentState == STATE_ENTER_SCENE) return;

		currentLife-=damageVal;
		
		if (currentLife <=0) {
			// Clamped at zero so the gauge shows empty, not negative.
			currentLife = 0;
			
			gaugePivot.SetActive(false);
			willDie = true;	
			clJumper.VoiceEvent(clJumper.cVOICE_EVENT_LARGE_EXPLOSION);
            
			interpolationValue = 0;
			elapsedTime 	   = 0;

            animator.SetInteger(cANIM_PARAM, cANIM_STATE_DIE);
			
			currentState = STATE_DYING;
			clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_BOSS_KILL, 1,null);
			
			clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_BOSS_DIE);
		}
		// Runs for every hit that gets past the early returns, lethal or not.
		UpdateGauge();
	}
	
	#region custom methods
	
	/// <summary>
	/// Turns off every prop on both sides.
	/// </summary>
	public void HideProps() {
		for(int i = 0; i < props_L.Length; i++) 
		{
			props_L[i].SetActive(false);
		}
		for(int i = 0; i < props_R.Length; i++) 
		{
			props_R[i].SetActive(false);
		}
	}
	
	public void UpdateGauge() {
		// Skips the update while originalLife is zero, which also avoids dividing by zero.
		if (originalLife!=0)
			gauge.SetValue(currentLife/originalLife);
	}
	
	#endregion
}
