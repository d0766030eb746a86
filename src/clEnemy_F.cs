/*
 * Runs a spinning obstacle that travels along z by itself, parented to the engine rather than a
 * road block. StartEnemy places it at a maestro node; Process spins rotatingObj, moves it, plays a
 * one-time sound as it nears and kills it once it has passed. While alive, its trigger passes its
 * damage to any other clEnemyBase it touches, naming itself by id as an enemy source. Jumper
 * contact destroys it and sends the jumper an explosion, and weapon hits wear its life down.
 */
using UnityEngine;

public class clEnemy_F : clEnemyBase
{
    //states
    public const int STATE_IDLE = 0;
    public const int STATE_DEAD = 100;

    public static int soundOwnerID = -1;

    public Transform rotatingObj;

    //ref
    private Transform pTransform;

    /// <summary>
    /// Spin rate in degrees per second on each axis, added to initialRotation.
    /// </summary>
    public Vector3 rotationVector;

    /// <summary>
    /// World Euler angles of rotatingObj captured once in Start, the base the spin adds to.
    /// </summary>
    private Vector3 initialRotation;

    /// <summary>
    /// Keeps the approach sound to one play per spawn; StartEnemy clears it.
    /// </summary>
    public bool hasPlayedSound;

    public override void Start()
    {
        base.Start();

        pTransform = transform;

        initialRotation = rotatingObj.eulerAngles;
    }

    public override void Finish()
    {
        transform.parent = factoryParent;
        base.Finish();
    }

    public override void PauseAnimations()
    {
    }

    public override void UnPauseAnimations()
    {
    }

    //instance initialization
    public override void Init()
    {
        base.Init();

        isAvailable = false;

        currentState = STATE_IDLE;

        currentLife = defaultLife;

        willDie = false;
    }

    public override void StartEnemy(int maestroNode, int param)
    {
        // Parented to the engine, so only Process moves it.
        pTransform.parent = clGameRefs.pEngine.pTransform;

        //set the node spawning position
        pTransform.position = maestro.nodesArray[maestroNode].transform.position;

        //parameters
        willDie = false;
        hasPlayedSound = false;
        currentState = STATE_IDLE;
    }

    public override void StartEnemy(Vector3 startPos, int param)
    {
        
    }

    /// <summary>
    /// Nothing to do: StartEnemy never attaches it to a road block.
    /// </summary>
    public override void ParentRoadIsGone()
    {
        
    }

    //process function
    public override void Process()
    {
        switch (currentState)
        {
            //idle
            case STATE_IDLE:
                // Uses total game time, so the angle depends on the clock, not the spawn moment;
                // rotationVector (0, 90, 0) gives a quarter turn per second.
                rotatingObj.rotation = Quaternion.Euler(initialRotation + rotationVector * Time.time);
                // Moves 35 units per second along its own -z, scaled by scroll factor; z 45 to -5
                // takes about 1.4 s at scrollFactor 1.
                pTransform.Translate(new Vector3(0f,0f,-35f*Time.deltaTime*clEngine.scrollFactor));

                if (!hasPlayedSound)
                {
                    if (pTransform.position.z < 45f)
                    {
                        hasPlayedSound = true;
                        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_BURN);
                    }
                }

                // Killed once it has passed below z -5.
                if (pTransform.position.z < -5)
                {
                    Kill();
                }
                break;

            //dead
            case STATE_DEAD:
                break;
        }
    }

    public override void KillFX()
    {
        pTransform.parent = factoryParent;
        pTransform.localPosition = defaultFactoryPosition;

        if (soundOwnerID == GUID)
        {
            soundOwnerID = -1;
        }
    }

    //all events that may cause a generic enemy to take hit or die. child enemies may override this function.
    //damageSource: 0-player 1-weapon 2-other enemy
    public override void NotifyTakeDamage(float damageVal, int damageSource, int damageSourceId)
    {
        if (willDie)
        {
            return;
        }

        Vector3 lastPositionZero = Vector3.zero;

        currentLife -= damageVal;

        // A fatal hit kills it at once; the switch still runs for its effects.
        if (currentLife <= 0f)
        {
            willDie = true;
            lastPositionZero = aimZone.position; 
            Kill();
        }

        switch (damageSource)
        {
            case 0:  //player

                // Idle contact destroys it whatever its life and hurts the jumper through an
                // explosion.
                if (currentState == STATE_IDLE)
                {
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_WOOD_DESTROYED);
                    mFireParticle("Explosion_Medium", aimZone.position, false);
                    jumper.NotifyExplosion(enemyRoot.position, damage, factoryType);
                    Kill();
                }

                break;
            case 1: //weapon

                // The wood-break effects play only for the fatal hit, at the position saved before
                // Kill.
                if (willDie)
                {
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_WOOD_DESTROYED);
                    UnityEngine.Debug.Log("ID " + id + " GUID " + GUID + " death by Explosion");
                    mFireParticle("Explosion_Medium", lastPositionZero, false);
                }
                else
                {
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_BULLET_ON_WOOD);
                    mFireParticle("BulletImpact", aimZone.position, false);
                }
                break;
            case 2: //other enemy
                break;
        }
    }

    public void NTF_ENEMY_HIT(clNotification n)
    {
    }

    void OnTriggerEnter(Collider other)
    {
        clEnemyBase enemyBase = other.GetComponent<clEnemyBase>();

        // GetComponent yields null for colliders without clEnemyBase, and Unity's bool test skips
        // those.
        if (enemyBase)
        {
            // Stops damaging others once it is marked to die; the receiver gets this id to look up
            // the source.
            if (!willDie)
            {
                enemyBase.NotifyTakeDamage(damage, clEnemyFactory.cDAMAGE_SOURCE_ENEMY, id);
            }
        }
    }
}
