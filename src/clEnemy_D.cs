/*
 * Runs a stationary explosive obstacle that does nothing per frame in either state. Init and
 * StartEnemy reset it and place it on the road block being spawned. Jumper contact detonates it
 * whatever its life, passing its damage to the jumper as an explosion; weapon hits wear its life
 * down and detonate it at zero, and hits from other enemies are ignored. Every detonation goes
 * through SetupKillWaitState, which parks it at the factory in the dead state.
 */
using System;
using UnityEngine;

public class clEnemy_D : clEnemyBase
{
    //states
    public const int STATE_IDLE = 0;
    public const int STATE_DEAD = 100;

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

    /// <summary>
    /// After this, NotifyTakeDamage returns at once for any later hit because willDie is set.
    /// </summary>
    private void SetupKillWaitState()
    {
        willDie = true;
        pTransform.parent = factoryParent;
        pTransform.localPosition = defaultFactoryPosition;
        currentState = STATE_DEAD;
    }

    //all events that may cause a generic enemy to take hit or die. child enemies may override this function.
    //damageSource: 0-player 1-weapon 2-other enemy
    public override void NotifyTakeDamage(float damageVal, int damageSource, int damageSourceId)
    {
        if (willDie)
        {
            return;
        }

        // Assigned only on the detonating paths, before the transform moves to the factory.
        Vector3 lastPositionZero = Vector3.zero;

        switch (damageSource)
        {
            case 0:  //player

                // Contact detonates without touching currentLife: explosion sound and particle, an
                // explosion notice to the jumper with this enemy's damage, then the kill state.
                clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_EXPLOSION_1 + UnityEngine.Random.Range(0, 3));
                lastPositionZero = aimZone.position;
                mFireParticle("Explosion_Medium", aimZone.position, false);
                jumper.NotifyExplosion(enemyRoot.position, damage, factoryType);
                SetupKillWaitState();

                break;
            case 1: //weapon

                // Only weapon damage lowers life; life 3 hit for 1 detonates on the third hit.
                currentLife -= damageVal;

                if (currentLife <= 0f)
                {
                    // Saved before SetupKillWaitState moves the transform away.
                    lastPositionZero = aimZone.position;

                    SetupKillWaitState();
                }

                // willDie can only have been set just above, so this splits a fatal hit from a
                // non-fatal one.
                if (willDie)
                {
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_EXPLOSION_1 + UnityEngine.Random.Range(0, 3));
                    UnityEngine.Debug.Log("ID " + id + " GUID " + GUID + " death by Explosion");
                    mFireParticle("Explosion_Medium", lastPositionZero, false);
                }
                else
                {
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_BULLET_ON_METAL_1 + UnityEngine.Random.Range(0, 2));
                    mFireParticle("BulletImpact", aimZone.position, false);
                }
                break;
            case 2: //other enemy
                break;
        }
    }

    public void GiveCollectorReward()
    {
        // One point and a HUD refresh, unless the jumper is marked to die.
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
