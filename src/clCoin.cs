/*
 * Pooled coin pickup built on clEnemyBase. StartEnemy attaches the coin to the road block being
 * spawned and places it on a maestro node. While idle, Process lets the magnet mod pull it toward
 * the jumper. Player contact through NotifyTakeDamage pays the reward and parks the coin at its
 * factory slot in the dead state. Removal runs through the base Kill, whose KillFX here re-parents
 * the coin to the factory and frees the shared sound owner slot.
 */
using UnityEngine;

public class clCoin : clEnemyBase
{

    public const int STATE_IDLE = 0;
    public const int STATE_DEAD = 100;

    /// <summary>
    /// Shared by every coin; -1 means no coin holds it, and KillFX releases it only when the held
    /// value matches this coin's GUID.
    /// </summary>
    public static int soundOwnerID = -1;


    Transform pTransform;

    public clCoin()
    {
    }

    public override void Start()
    {
        base.Start();
        // Cached once here because Process reads the transform on every frame.
        pTransform = transform;
    }



    public override void Finish()
    {
        // Re-parents to the factory before the base unsubscribes from the pause notifications.
        transform.parent = factoryParent;
        base.Finish();
    }

    public override void PauseAnimations()
    {
    }

    public override void UnPauseAnimations()
    {
    }

    public override void Init()
    {
        base.Init();
        // Marks the pool slot as taken, so GetEnemyOfTypeIndex skips it until Kill sets it free
        // again.
        isAvailable = false;
        currentState = STATE_IDLE;
        currentLife = defaultLife;
        willDie = false;
    }

    public override void StartEnemy(int maestroNode, int param)
    {
        clRoadBlock roadBlock = clRoadManager.GetInstance().roadBlocks[clRoadManager.spawningRoadBlockIndex];
        roadBlock.AttachEnemy(this);

        // Parents under the block's enemy pivot so the coin moves with that road block; the world
        // position is set after parenting so the node position holds whatever the pivot's offset
        // is.
        pTransform.parent = roadBlock.enemyPivot;
        pTransform.position = maestro.nodesArray[maestroNode].transform.position;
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

    public override void Process()
    {
        switch (currentState)
        {
            case STATE_IDLE:
                {
                    if (clEngine.MOD_Magnet)
                    {
                        // The magnet reaches 15 units, and the step is proportional to the gap: at
                        // 10 units, deltaTime 0.016 and scrollFactor 1, the coin moves 10 × 0.016
                        // × 6 ≈ 0.96 units this frame.
                        if (Vector3.Distance(jumper.pTransform.position, pTransform.position) < 15f)
                        {
                            Vector3 dif = jumper.pTransform.position - pTransform.position;
                            transform.Translate(dif * Time.deltaTime * clEngine.scrollFactor * 6f);
                        }
                        // A pulled coin that ends up behind the jumper on z is snapped onto it
                        // rather than left behind.
                        if (pTransform.position.z < jumper.pTransform.position.z)
                        {
                            pTransform.position = jumper.pTransform.position;
                        }
                    }
                }
                break;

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


    void SetupKillWaitState()
    {
        // willDie blocks any further damage. The coin is parked and marked dead, but Kill is not
        // called, so isAvailable stays false and the counts are not decremented here.
        willDie = true;
        pTransform.parent = factoryParent;
        pTransform.localPosition = defaultFactoryPosition;
        currentState = STATE_DEAD;
    }



    public override void NotifyTakeDamage(float damageVal, int damageSource, int damageSourceId)
    {
        // Guards against a second hit in the same life paying the reward twice.
        if (willDie)
            return;

        switch (damageSource)
        {
            // Only direct player contact collects; bullet and enemy hits are ignored.
            case clEnemyFactory.cDAMAGE_SOURCE_PLAYER:
                {
                    GiveCollectorReward();
                    SetupKillWaitState();
                }
                break;

            case clEnemyFactory.cDAMAGE_SOURCE_PLAYER_BULLET:
                break;

            case clEnemyFactory.cDAMAGE_SOURCE_ENEMY:
                break;
        }

    }

    public void GiveCollectorReward()
    {
        // No reward while tank riding or after the jumper is flagged to die. With CoinX2 on, one
        // pickup adds 2 tokens and reports 2 to the mission system instead of 1.
        if (jumper.isTankRiding)
            return;

        if (jumper.willDie == false)
        {
            clGameData.pProperties.pTokens++;
            if (clEngine.MOD_CoinX2)
            {
                clGameData.pProperties.pTokens++;
                clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_GOT_CURRENCY, 2, null);
            }
            else
            {
                clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_GOT_CURRENCY, 1, null);
            }
            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_COIN);
            mFireParticle("CollectCoin", pTransform.position, false,false);
        }
    }

    public void NTF_ENEMY_HIT(clNotification n)
    {
    }

}
