/*
 * Drives one pooled enemy that sways in place until the jumper comes within a random z distance,
 * then turns and walks toward it, and falls over backwards when its life runs out. Init and
 * StartEnemy reset it and place it on the road block being spawned. Process advances the idle,
 * chase and dying states each frame, and NotifyTakeDamage moves it into the dying or eating state.
 * All instances share the static soundOwnerID: only the instance holding it, or one finding it
 * free, plays chase, death and eat sounds, and KillFX hands the slot back.
 */
using System;
using UnityEngine;

public class clEnemy_A : clEnemyBase
{
    //states
    public const int STATE_IDLE = 0;
    public const int STATE_EATING = 1;
    public const int STATE_DYING = 10;
    public const int STATE_DEAD = 100;

    /// <summary>
    /// Progress of the backward fall, from 0 to 1; PlayDyingAnimation resets it and Process clamps
    /// it at 1.
    /// </summary>
    public float currentInterpolationValue;

    public int currentNode;

    public Animator animController;

    /// <summary>
    /// Shadow shows while alive; the fatal hit swaps it for the blood pool, and Init and StartEnemy
    /// restore both.
    /// </summary>
    public SpriteRenderer theShadow;
    public SpriteRenderer theBloodPool;

    /// <summary>
    /// Values written to the animator integer parameter named by cANIM_PARAM_NAME.
    /// </summary>
    const int cANIM_WALK = 0;
    const int cANIM_IDLE = 1;
    const int cANIM_EATING = 2;

    const string cANIM_PARAM_NAME = "zombieState_int";

    /// <summary>
    /// Animator speed used only when hardcodedBehavior is set; otherwise Init uses 1.
    /// </summary>
    public float animationSpeedOverride = 1f;

    //ref
    private Transform pTransform;

    /// <summary>
    /// When true, Init keeps the sense range, turn factor and walk speed set on the component
    /// instead of rolling random ones.
    /// </summary>
    public bool hardcodedBehavior;

    /// <summary>
    /// Set once the jumper comes within playerSenseRange on z; from then on the idle state chases
    /// instead of swaying.
    /// </summary>
    bool hasSensedThePlayer;
    public float playerSenseRange;
    public float playerSenseRotationInterpolationFactor;
    public float playerSenseTranslationSpeed;

    /// <summary>
    /// Heading in whole degrees, rolled by StartEnemy and reused by the sway so the lean keeps that
    /// heading.
    /// </summary>
    float randomRotationY;

    /// <summary>
    /// Sway phase in 0..1 and its direction of travel, +1 or -1.
    /// </summary>
    float bounceInterpolation;
    float bounceInterpolationDir;

    /// <summary>
    /// Shared by every clEnemy_A: -1 means free, otherwise it holds the GUID of the instance
    /// allowed to play its sounds.
    /// </summary>
    public static int soundOwnerID = -1;

    public override void Start()
    {
        base.Start();

        // Cached here; StartEnemy and Process both use it.
        pTransform = transform;
    }

    public override void Finish()
    {
        // Moves the instance back under its factory before the base cleanup, so it no longer
        // follows a road block.
        transform.parent = factoryParent;
        base.Finish();
    }

    public override void PauseAnimations()
    {
        animController.enabled = false;
    }

    public override void UnPauseAnimations()
    {
        animController.enabled = true;
    }

    //instance initialization
    public override void Init()
    {
        base.Init();

        currentInterpolationValue = 0f;

        isAvailable = false;

        currentState = STATE_IDLE;

        currentLife = defaultLife;

        //set the animation
        animController.SetInteger(cANIM_PARAM_NAME, cANIM_IDLE);

        hasSensedThePlayer = false;

        // Each spawn rolls a sense range of 10 to 15 z units, a turn factor of 0.05 to 0.1 per
        // frame and a speed of 2 to 3 units per second.
        if (!hardcodedBehavior)
        {
            animController.speed = 1f;
            playerSenseRange = UnityEngine.Random.Range(10f, 15f);
            playerSenseRotationInterpolationFactor = UnityEngine.Random.Range(0.05f, 0.1f);
            playerSenseTranslationSpeed = UnityEngine.Random.Range(2f, 3f);
        }
        else
        {
            animController.speed = animationSpeedOverride;
        }

        // Random start phase and direction; Range(0, 2) on ints yields 0 or 1, mapped to +1 or -1,
        // so neighbours sway out of step.
        bounceInterpolation = UnityEngine.Random.Range(0f,1f);
        bounceInterpolationDir = UnityEngine.Random.Range(0, 2) == 0?1:-1;

        theShadow.enabled = true;
        theBloodPool.enabled = false;

        willDie = false;
    }

    public override void StartEnemy(int maestroNode, int param)
    {
        currentNode = maestroNode;

        // Attaches to the road block being spawned and parents under its enemyPivot, so the enemy
        // moves with that block.
        clRoadBlock rb = clRoadManager.GetInstance().roadBlocks[clRoadManager.spawningRoadBlockIndex];

        rb.AttachEnemy(this);

        pTransform.parent = rb.enemyPivot;

        pTransform.position = maestro.nodesArray[maestroNode].transform.position;

        // The int overload of Random.Range gives a heading from 0 to 359; only enemyRoot turns,
        // not pTransform.
        randomRotationY = UnityEngine.Random.Range(0, 360);
        enemyRoot.localRotation = Quaternion.Euler(0, randomRotationY, 0);
        //parameters
        willDie = false;
        theShadow.enabled = true;
        theBloodPool.enabled = false;
        currentState = STATE_IDLE;

    }

    /// <summary>
    /// Does nothing, so this enemy can only be placed through a maestro node.
    /// </summary>
    public override void StartEnemy(Vector3 startPos, int param)
    {
    }

    public override void ParentRoadIsGone()
    {
        // Returns to the factory before Kill, because the road block it was parented to is going
        // away.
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
                // Only the z gap counts. Example: jumper at z 20, enemy at z 32 and range 12.5
                // gives 12 < 12.5, so the chase begins.
                if (!hasSensedThePlayer)
                {
                    if (Mathf.Abs(jumper.pTransform.position.z - pTransform.position.z) < playerSenseRange)
                    {
                        // The sway's lean on x is cleared; the heading and z lean are kept.
                        enemyRoot.localRotation = Quaternion.Euler(0, enemyRoot.localRotation.eulerAngles.y, enemyRoot.localRotation.eulerAngles.z);
                        hasSensedThePlayer = true;
                        animController.SetInteger(cANIM_PARAM_NAME, cANIM_WALK);

                        // The chase sound plays only if no clEnemy_A holds the slot; this instance
                        // then keeps the slot until KillFX.
                        if (soundOwnerID == -1)
                        {

                            soundOwnerID = GUID;
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_ZOMBIE_CHASE_1 + UnityEngine.Random.Range(0, 4), false, 1f + UnityEngine.Random.Range(-0.1f, 0.1f));

                        }

                    }
                    else
                    {
                        // Ping-pongs the phase between 0 and 1 at one unit per second, clamping
                        // and reversing at each end.
                        bounceInterpolation += Time.deltaTime * bounceInterpolationDir;

                        if (bounceInterpolationDir > 0 && bounceInterpolation > 1f)
                        {
                            bounceInterpolation = 1f;
                            bounceInterpolationDir = -bounceInterpolationDir;
                        }

                        if (bounceInterpolationDir < 0 && bounceInterpolation < 0f)
                        {
                            bounceInterpolation = 0f;
                            bounceInterpolationDir = -bounceInterpolationDir;
                        }

                        // Phase 0 leans +5 degrees on x and z, phase 0.5 stands upright and phase
                        // 1 leans -5.
                        enemyRoot.localRotation = Quaternion.Euler(Mathf.Lerp(5f, -5f, bounceInterpolation), randomRotationY, Mathf.Lerp(5f, -5f, bounceInterpolation));
                    }
                }
                else
                {
                    Vector3 tMoveDir = jumper.pTransform.position - pTransform.position;
                    Quaternion rotationDir = Quaternion.LookRotation(tMoveDir);

                    // Eases toward the jumper by a fixed fraction each frame, so turn speed
                    // follows frame rate; a factor of 0.1 turns a 90-degree gap into roughly 81.
                    enemyRoot.localRotation = Quaternion.Lerp(enemyRoot.localRotation, rotationDir, playerSenseRotationInterpolationFactor);

                    // Moves pTransform at playerSenseTranslationSpeed units per second; Space.Self
                    // reads the direction in pTransform's own axes.
                    pTransform.Translate(tMoveDir.normalized * Time.deltaTime * playerSenseTranslationSpeed, Space.Self);
                }
                break;

                //dying
            case STATE_DYING:
                // Advances at twice the scroll factor per second, so at scrollFactor 1 the fall
                // takes half a second.
                if (currentInterpolationValue < 1f)
                {
                    currentInterpolationValue += Time.deltaTime * clEngine.scrollFactor * 2f;
                }

                // Past 1 the value is clamped, the state becomes dead and the animator is frozen,
                // so the body stays down.
                if (currentInterpolationValue > 1f)
                {
                    currentInterpolationValue = 1f;
                    currentState = STATE_DEAD;
                    animController.speed = 0f;
                }

                // Tilts from 0 to -90 degrees on x, keeping the current heading and z lean.
                enemyRoot.localRotation = Quaternion.Euler(Mathf.Lerp(0f ,-90f, currentInterpolationValue), enemyRoot.localRotation.eulerAngles.y, enemyRoot.localRotation.eulerAngles.z);

                break;

                //dead
            case STATE_DEAD:
                break;

            //eating
            case STATE_EATING:
                break;
        }
    }

    public override void KillFX()
    {

        if (soundOwnerID == GUID)
        {
            soundOwnerID = -1;


        }

    }



    //all events that may cause a generic enemy to take hit or die. child enemies may override this function.
    //damageSource: 0-player 1-weapon 2-other enemy
    public override void NotifyTakeDamage(float damageVal, int damageSource, int damageSourceId)
    {

        // An enemy already dying ignores every later hit.
        if (willDie)
        {
            return;
        }

        currentLife -= damageVal;

        if (currentLife <= 0f)
        {
            // Reached only by the hit that takes life to zero or below; life 10 hit for 12 leaves
            // -2.
            willDie = true;

            theShadow.enabled = false;
            theBloodPool.enabled = true;

            // A kill below z 10 uses the near voice event and may play a death sound; a farther
            // kill only sends the far voice event.
            if (pTransform.position.z < 10)
            {
                clJumper.VoiceEvent(clJumper.cVOICE_EVENT_KILLED_ZOMBIE_NEAR);

                // Claims a free slot or uses the one this instance owns; if another clEnemy_A
                // holds it, no death sound plays.
                if (soundOwnerID == -1)
                {
                    soundOwnerID = GUID;
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_ZOMBIE_DEATH_1 + UnityEngine.Random.Range(0, 3), false, 1f + UnityEngine.Random.Range(-0.1f, 0.1f));
                }
                else if (soundOwnerID == GUID)
                {
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_ZOMBIE_DEATH_1 + UnityEngine.Random.Range(0, 3), false, 1f + UnityEngine.Random.Range(-0.1f, 0.1f));

                }
            }
            else
            {
                clJumper.VoiceEvent(clJumper.cVOICE_EVENT_KILLED_ZOMBIE_FAR);
            }
            PlayDyingAnimation();
        }
        // The block above runs first, so willDie is true here only when this very hit was fatal.
        switch (damageSource)
        {
            case 0:  //player
                // After the switch to eating, later player contact does nothing.
                if (currentState != STATE_EATING)
                {
                    if (!willDie)
                    {
                        jumper.NotifyEnemyOfContact(damage, factoryType);

                        PlayEatingAnimation();
                        

                        if (soundOwnerID == -1)
                        {

                            soundOwnerID = GUID;
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_ZOMBIE_EAT, false, 1f + UnityEngine.Random.Range(-0.1f, 0.1f));

                        }
                        else if(soundOwnerID == GUID)
                        {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_ZOMBIE_EAT, false, 1f + UnityEngine.Random.Range(-0.1f, 0.1f));

                        }
                    }
                    else
                    {
                        // Reached when the player's contact itself was fatal: a push sound, a
                        // voice line and two mission events replace the attack.
                        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PUSH);
                        clJumper.VoiceEvent(clJumper.cVOICE_EVENT_PUSHED_ZOMBIE);
                        clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_KILL_HAZARD, factoryType);

                        clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_ZOMBIE_DASH, 1);
                    }
                }
                break;
            case 1: //weapon
                // The gore sound plays only for hits closer than z 8; the blood particle fires on
                // every weapon hit.
                if (pTransform.position.z < 8)
                {
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_GORE_SLUSH);
                }

                mFireParticle("BloodShot", aimZone.position, false);

                // The kill counts toward missions only when this weapon hit was the fatal one.
                if (willDie)
                {
                       clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_KILL_HAZARD, factoryType);
                }
                break;
            case 2: //other enemy
                break;
        }
    }

    /// <summary>
    /// Reuses the idle clip while Process tilts the body; resetting the progress first makes the
    /// fall start upright.
    /// </summary>
    public void PlayDyingAnimation()
    {
        currentInterpolationValue = 0f;
        animController.SetInteger(cANIM_PARAM_NAME, cANIM_IDLE);
        currentState = STATE_DYING;
    }

    /// <summary>
    /// Process has no work in the eating state, so the enemy stays in place playing this clip.
    /// </summary>
    public void PlayEatingAnimation()
    {
        animController.SetInteger(cANIM_PARAM_NAME, cANIM_EATING);
        currentState = STATE_EATING;
    }


    public void NTF_ENEMY_HIT(clNotification n)
    {
    }
}
