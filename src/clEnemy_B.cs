/*
 * Runs a pushable, destructible obstacle that stays still until struck. Init and StartEnemy reset
 * it and place it on the road block being spawned; NotifyTakeDamage decides what a hit does and
 * Process carries out the push. Jumper contact sends it sliding along x away from the jumper, a
 * fatal weapon hit blows it up with radial damage, and a hit from a cENEMY_F source destroys it. A
 * kill parks it at the factory in the dead state, where Process does nothing.
 */
using System;
using UnityEngine;

public class clEnemy_B : clEnemyBase
{
    //states
    public const int STATE_IDLE = 0;
    public const int STATE_BOUNCE = 1;
    public const int STATE_DEAD = 100;

    /// <summary>
    /// Unit vector along x only, pointing from the jumper toward this obstacle.
    /// </summary>
    public Vector3 bounceVector;

    /// <summary>
    /// Push speed: set to 4 on contact, multiplied by 0.98 every frame while bouncing.
    /// </summary>
    public float bounceForce;

    public static int soundOwnerID = -1;

    //ref
    private Transform pTransform;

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
                // The push only decays and never stops; after 60 frames the force is about 4 ×
                // 0.98^60 ≈ 1.19.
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
        pTransform.parent = factoryParent;
        pTransform.localPosition = defaultFactoryPosition;
        // Releases the shared sound slot only if this instance holds it.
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

        // Where the enemy stood when hit, so the explosion is placed there even once a kill has
        // moved it back to the factory.
        Vector3 lastPositionZero = aimZone.position;

        currentLife -= damageVal;

        // A fatal hit from any source parks the obstacle at the factory in the dead state.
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
                // Only an idle, unbroken obstacle reacts to the jumper, so it is pushed once;
                // contact while bouncing is ignored.
                if (!willDie && currentState == STATE_IDLE)
                {
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_BARREL_IMPACT);
                    // Only the x gap is kept; if it is zero, Normalize leaves a zero vector and
                    // nothing slides.
                    bounceVector = new Vector3(pTransform.position.x - jumper.pTransform.position.x,0, 0);
                    bounceVector.Normalize();
                    bounceForce = 4f;

                    jumper.NotifyStaticCollision(pTransform.position);

                    currentState = STATE_BOUNCE;

                    clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_SLAM_BARRELS, 1);


                }

                break;
            case 1: //weapon

                if (willDie)
                {
                    // Explosion effects and a radial blast at the saved spot, with this id as an
                    // enemy damage source; the camera shakes only within z 5.
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_EXPLOSION_1 + UnityEngine.Random.Range(0, 3));
                    mFireParticle("Explosion_Big", lastPositionZero, false);
                    clWeapon.GenerateRadialDamageBlast(lastPositionZero, 4f, 10f, clEnemyFactory.cDAMAGE_SOURCE_ENEMY, id);

                    if (lastPositionZero.z < 5f)
                    {
                        clGameRefs.pMainCamera.pScript.Shake(0.2f);
                    }
                }
                else
                {
                    // Range(0, 20) on ints gives 0 to 19, so about one non-fatal hit in 20
                    // ricochets.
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
                // Damage from other enemy types has already lowered life above; only a cENEMY_F
                // source destroys it outright here.
                if (enemyFactory.enemyArray[damageSourceId].factoryType == clEnemyFactory.cENEMY_F)
                {
                    // The position was saved before the spool's damage could move it away.
                    mFireParticle("Explosion_Medium", lastPositionZero, false);

                    // Skipped when this same hit already took life to zero, because that block has
                    // already parked it.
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
        // Adds one point and refreshes the HUD unless the jumper is marked to die.
        if(!jumper.willDie)
        {
            clGameData.pProperties.pScore++;
            clGameRefs.pHUD.pScript.mUpdateValues();
        }
    }

    public void NTF_ENEMY_HIT(clNotification n)
    {
    }
}
