/*
 * Runs a pushable, destructible obstacle that stays still until struck. NotifyTakeDamage sets the
 * reaction and Process moves it while bouncing. Jumper contact slides it along x away from the
 * jumper with a decaying speed; a fatal weapon hit explodes it with radial damage and sends a
 * kill-hazard mission event; a hit from a cENEMY_F source destroys it. Each kill moves the
 * transform back to the factory and leaves it in the dead state.
 */
using System;
using UnityEngine;

public class clEnemy_C : clEnemyBase
{
    //states
    public const int STATE_IDLE = 0;
    public const int STATE_BOUNCE = 1;
    public const int STATE_DEAD = 100;

    /// <summary>
    /// Direction of the push, along x only, away from the jumper.
    /// </summary>
    public Vector3 bounceVector;

    /// <summary>
    /// Push speed: 4 on contact, then multiplied by 0.98 each frame, e.g. about 2.4 after 25
    /// frames.
    /// </summary>
    public float bounceForce;


    //ref
    private Transform pTransform;

    public static int soundOwnerID = -1;

    public override void Start()
    {
        base.Start();

        pTransform = transform;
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
        clRoadBlock rb = clRoadManager.GetInstance().roadBlocks[clRoadManager.spawningRoadBlockIndex];
        rb.AttachEnemy(this);
        pTransform.parent = rb.enemyPivot;

        //set the node spawning position
        pTransform.position = maestro.nodesArray[maestroNode].transform.position;

        //parameters
        willDie = false;
        currentState = STATE_IDLE;
    }

    public override void StartEnemy(Vector3 startPos, int param)
    {
    }

    public override void ParentRoadIsGone()
    {
        pTransform.parent = factoryParent;
        pTransform.localPosition = defaultFactoryPosition;
        Kill();
    }

    //process function
    public override void Process()
    {
        switch (currentState)
        {
            //idle
            case STATE_IDLE:
                break;
            case STATE_BOUNCE:
                pTransform.Translate(bounceVector * Time.deltaTime * clEngine.scrollFactor * bounceForce, Space.World);
                bounceForce *= 0.98f;

                break;

            //dead
            case STATE_DEAD:
                break;
        }
    }

    public override void KillFX()
    {
        // Parks the obstacle at the factory and frees the sound slot only if this instance holds
        // it.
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
        // Any hit on an obstacle already marked to die is ignored.
        if (willDie)
        {
            return;
        }

        // Where the obstacle stood when hit, kept for a kill that moves it back to the factory.
        Vector3 lastPositionZero = aimZone.position;

        currentLife -= damageVal;

        // A fatal hit from any source parks the obstacle at once; the switch below still plays its
        // effects.
        if (currentLife <= 0f)
        {

            willDie = true;
            lastPositionZero = aimZone.position;
            pTransform.parent = factoryParent;
            pTransform.localPosition = defaultFactoryPosition;
            currentState = STATE_DEAD;
        }

        switch (damageSource)
        {
            case 0:  //player
                // Pushed only once: contact while bouncing or after a fatal hit does nothing.
                if (!willDie && currentState == STATE_IDLE)
                {
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_BARREL_IMPACT);
                    // Keeps just the x gap; a zero gap normalizes to a zero vector, so nothing
                    // slides.
                    bounceVector = new Vector3(pTransform.position.x - jumper.pTransform.position.x,0, 0);
                    bounceVector.Normalize();
                    bounceForce = 4f;

                    jumper.NotifyStaticCollision(pTransform.position);

                    currentState = STATE_BOUNCE;

                    clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_SLAM_BARRELS, 1);
                }

                break;
            case 1: //weapon
                // Unlike a non-fatal hit, the kill places its explosion and radial blast at the
                // saved position, and shakes the camera only when that spot was within z 5.
                if (willDie)
                {
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_EXPLOSION_1 + UnityEngine.Random.Range(0, 3));
                    mFireParticle("Explosion_Big", lastPositionZero, false);
                    clWeapon.GenerateRadialDamageBlast(lastPositionZero, 4f, 10f, clEnemyFactory.cDAMAGE_SOURCE_ENEMY, id);
                    clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_KILL_HAZARD, factoryType);

                    if (lastPositionZero.z < 5f)
                    {
                        clGameRefs.pMainCamera.pScript.Shake(0.2f);
                    }
                }
                else
                {
                    // The int overload gives 0 to 19, so a ricochet plays on about one hit in 20.
                    if (UnityEngine.Random.Range(0, 20) == 5)
                    {
                        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_RICOCHET);
                    }
                    else
                    {
                        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_BULLET_ON_METAL_1 + UnityEngine.Random.Range(0, 2));
                    }
                    mFireParticle("BulletImpact", aimZone.position, false);
                }
                break;
            case 2: //other enemy
                // Only a cENEMY_F source destroys it here; other enemy sources only lower life
                // above.
                if (enemyFactory.enemyArray[damageSourceId].factoryType == clEnemyFactory.cENEMY_F)
                {
                    Debug.Log("ID " + id + " GUID " + GUID + " death by Spool Hit");
                    mFireParticle("Explosion_Medium", lastPositionZero, false);

                    // Skipped when the spool's own damage was already fatal, since the block above
                    // has parked it.
                    if (!willDie)
                    {
                        willDie = true;
                        pTransform.parent = factoryParent;
                        pTransform.localPosition = defaultFactoryPosition;
                        currentState = STATE_DEAD;


                    }
                    

                }
                break;
        }
    }

    public void GiveCollectorReward()
    {
        // Adds a point and refreshes the HUD while the jumper is not marked to die.
        if (!jumper.willDie)
        {
            clGameData.pProperties.pScore++;
            clGameRefs.pHUD.pScript.mUpdateValues();
        }
    }

    public void NTF_ENEMY_HIT(clNotification n)
    {
    }
}
