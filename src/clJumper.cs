/*
 * Drives the player of a two-lane runner as a state machine over ePlayerState. Every transition
 * goes through RequestState: it first calls ClearPreviousState to undo the old state's animator,
 * road and weapon settings, then applies the new state's settings. Process uses Time.deltaTime, so
 * it expects one call per frame after Init. Each call reads swipes from clInputManager, advances
 * the score meter and runs per-state logic, then moves the independent track-change, jump, crouch,
 * trip and temporary-weapon timers. Collision callbacks only set flags such as willDie or
 * isTripping and request a state; Process then plays that state out, and death ends in DEAD.
 * Static fields hold the primary weapon id and the voice-line throttle.
 */
using UnityEngine;

public class clJumper : MonoBehaviour
    {
    #region public members
    public const string cPREFAB_PLAYERS_PATH = "Game/Players/";


    /// <summary>
    /// Define the different states the player can have
    /// </summary>
    public enum ePlayerState
        {
        IDLE = 0,
        INIT,
        RUN,
        JUMP,
        CROUCH,
        DYING,
        TRIP,
        EXPLOSION,
        TANK_RIDE,
        /// <summary>
        /// Within this class states are only compared by name, so the explicit number on DEAD has
        /// no effect here.
        /// </summary>
        DEAD = 333
        }

    /// <summary>
    /// Only Init and RequestState write this field. ClearPreviousState reads it to learn what to
    /// undo, so assigning it directly skips that cleanup.
    /// </summary>
    public ePlayerState currentState;
    //-------------------------------------------------------
    #endregion
    //-------------------------------------------------------
    #region debug items
    public bool DEBUG_DumpStateData;
    /// <summary>
    /// A one-shot trigger: Process clears it and passes DEBUG_requestedState to RequestState, so
    /// the full clear-then-enter path runs.
    /// </summary>
    public bool DEBUG_changeState;
    public ePlayerState DEBUG_requestedState;
    /// <summary>
    /// A one-shot trigger: Process clears it and loads DEBUG_requestedWeapon as a non-temporary
    /// weapon through LoadWeapon, so the willDie guard still applies.
    /// </summary>
    public bool DEBUG_changeWeapon;
    public int DEBUG_requestedWeapon;
    
    //-------------------------------------------------------
    #endregion
    //-------------------------------------------------------
    #region Animation stuff
    private const string cANIM_RUN = "Speed_f";
    /// <summary>
    /// Each name must match an Animator parameter of the same type. The _f names go to SetFloat,
    /// the _b names to SetBool and the _int name to SetInteger. Speed_f is set to 0, 1 or 3
    /// depending on the state.
    /// </summary>
    private const string cANIM_JUMP = "Jump_b";
    private const string cANIM_CROUCH = "Crouch_b";
    private const string cANIM_WEAPON = "WeaponType_int";
    private const string cANIM_HORIZ = "Body_Horizontal_f";
    private const string cANIM_VERT = "Body_Vertical_f";
    private const string cANIM_DIE = "Death_b";
    private const string cANIM_SHOOT = "Shoot_b";
    //-------------------------------------------------------
    #endregion
    //-------------------------------------------------------
    #region Buffs and bullshit
    //--- the following static var is to restore player's primary weapon to the pistol at the end of an expedition. Because the player might have bought a better weapon, this will nullify the effects of such upgrade...
    public static int primaryWeaponID = clWeapon.cWEAPON_ID_PISTOL;
    /// <summary>
    /// When this is set, entering DEAD clears it and resets primaryWeaponID to the pistol id. Both
    /// fields are static, so the reset carries over to the next Init, which loads primaryWeaponID.
    /// </summary>
    public static bool revertPrimaryWeaponToPistol;

    //-------------------------------------------------------
    #endregion
    //-------------------------------------------------------
    #region external references
    public clEnemyDispenser enemyDispenser;
    /// <summary>
    /// Init fills this field from the engine. During a tank ride the index that
    /// enemyDispenser.SpawnEnemy returns is used straight into enemyFactory.enemyArray, so the two
    /// must belong to the same engine.
    /// </summary>
    public clEnemyFactory enemyFactory;
    /// <summary>
    /// RequestAirStrike uses this reference. The INIT case in Process reads the maestro state
    /// through clGameRefs instead.
    /// </summary>
    clMaestro maestro;
    //-------------------------------------------------------
    #endregion
    //-------------------------------------------------------
    #region internal members
    public const int cTRACK_LEFT = 0;
    /// <summary>
    /// Track ids index cTRACK_POS_X and the second column of the body pose tables, so only 0 and 1
    /// are valid.
    /// </summary>
    public const int cTRACK_RIGHT = 1;
    public const float cTRACK_MIDDLE_POS_X = 5.0f;
    /// <summary>
    /// Set by NotifyEnemyOfContact or NotifyExplosion. Once true, Process returns right after its
    /// state switch, so the lateral, jump, crouch, trip, temporary-weapon, pointing and run-sound
    /// updates stop. LoadWeapon, StopCrouching, RequestTankRide and the trip handler also refuse to
    /// act.
    /// </summary>
    public bool willDie;
    /// <summary>
    /// Seconds spent in DYING or EXPLOSION. Once it passes 2.0, Process requests DEAD.
    /// </summary>
    public float dyingElapsedTime;
    /// <summary>
    /// The visual child. Jump height, trip tilt, explosion push and the tank ride move this object,
    /// while pTransform carries the lane x position.
    /// </summary>
    public GameObject thePlayer;
    public Transform pTransform;
    public Animator playerAnimator;
    public clRoadManager roadManager;
    public clInputManager inputManager;
    public clWeapon weapon;
    public SpriteRenderer theShadow;
    /// <summary>
    /// Holds the destination track. ChangeTrack writes it at the start of a lane change, so during
    /// the slide it already names the lane being moved to.
    /// </summary>
    public int playerTrack;
    /// <summary>
    /// These are the X positions of the left and right lanes. cTRACK_MIDDLE_POS_X lies between
    /// them, and NotifyStaticCollision uses it as that split.
    /// </summary>
    private float[] cTRACK_POS_X = new float[] { 3.5f, 6.5f };
    public bool isChangingTrack;
    /// <summary>
    /// Progress of a lane change, from 0 to 1. It grows by 5 × scrollFactor per second, so a change
    /// takes 0.2 s at a scroll factor of 1.
    /// </summary>
    public float trackInterpolationValue;
    /// <summary>
    /// This flag can stay true after JUMP is left: when a tank ride is requested mid-air,
    /// ClearPreviousState keeps the jump running so the player lands first.
    /// </summary>
    public bool isJumping;
    /// <summary>
    /// Progress of a jump, from 0 to 1. The height is a triangle that peaks at 0.5.
    /// </summary>
    public float jumpInterpolationValue;
    /// <summary>
    /// Allows at most one lane change per jump. Bouncing off a jumpable enemy also sets it, which
    /// blocks a lane change for the rest of that jump.
    /// </summary>
    public bool hasChangedTrackMidAir;
    /// <summary>
    /// Raises the jump peak from 1.0 to 1.75 and bends the body through cANIM_VERT for the rest of
    /// the jump.
    /// </summary>
    public bool jumpHeightBoost;
    /// <summary>
    /// Set after a successful jump. Further SWIPE_UP actions are consumed without jumping until
    /// Input.touchCount drops to 0.
    /// </summary>
    public bool jumpLockedUntilInputRelease;
    public bool isCrouching;
    /// <summary>
    /// Set by StopCrouching. Process counts stopCrouchingDelay down while the flag is set and
    /// returns to RUN when the delay goes below zero.
    /// </summary>
    private bool stopCrouchingRequestFlag;
    float stopCrouchingDelay;
    public float crouchingInterpolationValue;
    public bool isTripping;
    public float tripInterpolationValue;
    public Vector3 tripImpactPoint;
    /// <summary>
    /// Either -1 or +1: the side of the impact point the player was on. Together with
    /// tripImpactPoint.x it sets how far sideways the trip swerves.
    /// </summary>
    public float tripDogeDirection;
    /// <summary>
    /// Process adds its x to the table pose for cANIM_HORIZ when easing the body. Jumping,
    /// crouching and landing from the tank reset it to zero.
    /// </summary>
    public Vector3 requestedWeaponPointingDirection;
    /// <summary>
    /// Rows are indexed by weapon.currentWeapon.modelIndex and columns by track, so modelIndex must
    /// lie in 0 to 11 for the 12 rows. The same indexing holds for the two tables below.
    /// </summary>
    private float[,] cRUN_BODY_VERT = new float[,] {{ 0.4f, 0.4f }, // ready-Shotgun
                                                    { 0.4f, 0.4f }, // ready-pistol
                                                    { 0.4f, 0.4f }, // ready-riffle
                                                    { 0.4f, 0.4f }, // ready-mp5
                                                    { 0.4f, 0.8f }, // ready-rocket
                                                    { 0.4f, 0.4f }, // ready-flamethrower
                                                    { 0.4f, 0.4f }, // ready-mines
                                                    { 0.4f, 0.4f }, // ready-machinegun 
                                                    { 0.5f, 0.2f }, // ready-grenades
                                                    { 0.4f, 0.4f }, // ready- ????
                                                    { 0.4f, 0.4f }, // screwme
                                                    { 0.4f, 0.4f }};// screwme 2

    /// <summary>
    /// Horizontal body pose per weapon model and track. It is used for running, for lane-change
    /// blending and as the base target of the pointing influence.
    /// </summary>
    private float[,] cRUN_BODY_HORIZ = new float[,] {{ 0.7f, 0.4f }, // ready-Shotgun
                                                     { 0.7f, 0.4f }, // ready-pistol
                                                     { 0.7f, 0.4f }, // ready-riffle
                                                     { 0.7f, 0.4f }, // ready-mp5
                                                     { 0.7f, 0.8f }, // ready-rocket
                                                     { 0.2f,-0.1f }, // ready-flamethrower
                                                     { 0.7f, 0.5f }, // ready-mines
                                                     { 0.7f, 0.4f }, // ready-machinegun
                                                     { 0.9f, 0.4f }, // ready-grenades
                                                     { 0.7f, 0.4f }, // ready- ????
                                                     { 0.7f, 0.5f }, // ready- screwme
                                                     { 0.8f, 0.3f }}; // ready- screwme 2

    /// <summary>
    /// Vertical body pose used while crouched and while riding the tank, with the same row and
    /// column indexing.
    /// </summary>
    private float[,] cCROUCH_BODY_VERT = new float[,] {{ 0.4f, 0.4f }, // ready-Shotgun
                                                       { 0.4f, 0.4f }, // ready-pistol
                                                       { 0.4f, 0.4f }, // ready-riffle
                                                       { 0.4f, 0.4f }, // ready-mp5
                                                       { 0.4f, 0.8f }, // ready-rocket
                                                       { 0.4f, 0.4f }, // ready-flamethrower
                                                       { 0.2f, 0.4f }, // ready-mines
                                                       { 0.4f, 0.4f }, // ready-machinegun 
                                                       { 0.3f, 0.2f }, // ready-grenades
                                                       { 0.4f, 0.4f }, // ready- ????
                                                       { 0.2f, 0.4f }, // screwme
                                                       { 0.4f, 0.4f }};// screwme 2

    private const float cJUMP_MIN_Y = 0.0f;
    private const float cJUMP_MAX_Y = 1.0f;

    /// <summary>
    /// Only TANK_RIDE sets this and only clearing TANK_RIDE resets it. While it is true,
    /// NotifyEnemyOfContact and NotifyExplosion return without effect.
    /// </summary>
    public bool isInvincible;
    public bool isTankRiding;
    /// <summary>
    /// The stages run in order 0 to 3. Stage 0 advances in the pointing block of Process, stage 1
    /// when the player passes z = -5, stage 2 when tankRideOverFlag is set, and stage 3 ends by
    /// requesting RUN.
    /// </summary>
    public const int cTANK_RIDE_STAGE_WAIT_PLAYER_DOING_NOTHING = 0;
    public const int cTANK_RIDE_STAGE_EXIT_SCREEN = 1;
    public const int cTANK_RIDE_STAGE_RIDING_TANK = 2;
    public const int cTANK_RIDE_STAGE_RETURN_TO_TRACK = 3;
    public int tankRidingStage;
    /// <summary>
    /// TankRideIsOver sets this flag and stage 2 of the tank ride consumes it, so the ride ends on
    /// the next Process call rather than inside that caller.
    /// </summary>
    public bool tankRideOverFlag;
    /// <summary>
    /// Progress of the return hop after the tank ride, growing by 1 per second from 0 to 1.
    /// </summary>
    public float tankRideInterpolationValue;

    /// <summary>
    /// Set by NotifyExplosion: a unit push direction with y zeroed. The EXPLOSION case of Process
    /// moves the player along it with explosionForce, which decays each frame.
    /// </summary>
    Vector3 explosionVector;
    float explosionForce;
    float explosionInterpolationValue;

    /// <summary>
    /// Set when LoadWeapon is called with temp true. Process counts temporaryWeaponLoadElaspedTime
    /// up to temporaryWeaponMaxTime, then hides the HUD marker and reloads primaryWeaponID.
    /// </summary>
    public bool temporaryWeaponLoad;
    public float temporaryWeaponLoadElaspedTime;
    public float temporaryWeaponMaxTime;
    public clPlayerHud playerHud;
    /// <summary>
    /// Accumulates scroll-scaled seconds. Every 0.5 adds one score point, and the excess is dropped
    /// because the value is reset to zero rather than reduced.
    /// </summary>
    public float metersCounterElapsedTime;
    /// <summary>
    /// Countdown to the next footstep sound; it is reset to 0.3 s each time one plays.
    /// </summary>
    float soundRunElapsedTime;
    //-------------------------------------------------------
    #endregion
    //=========================================================
    #region monobehaviors stuff
    //=========================================================
    void Awake()
        {
        // Awake only gathers references on this object and the road singleton. Everything that
        // depends on the engine waits for Init.
        roadManager = clRoadManager.GetInstance();
        inputManager = GetComponent<clInputManager>();
        weapon = GetComponent<clWeapon>();
        pTransform = gameObject.transform;
        }
    //-------------------------------------------------------
    public void Init()
        {
        // Init must run before Process. The state is set straight to INIT without
        // ClearPreviousState.
        inputManager.Init();
        enemyDispenser = clGameRefs.pEngine.pScript.enemyDispenser;
        enemyFactory = clGameRefs.pEngine.pScript.enemyFactory;
        maestro = clGameRefs.pEngine.pScript.maestro;
        if (enemyDispenser == null)
            {
            Debug.Log("ERROR: Jumper was unable to retrieve enemy dispenser.");
            }
        if (enemyFactory == null)
            {
            Debug.Log("ERROR: Jumper was unable to retrieve enemy factory.");
            }
        currentState = ePlayerState.INIT;
        // SnapToTrack reads weapon.currentWeapon.modelIndex, so the clWeapon must already hold a
        // weapon at this point. LoadWeapon only runs further down.
        SnapToTrack(cTRACK_LEFT); // start running on the left
        isJumping = false;
        jumpInterpolationValue = 0.0f;
        jumpLockedUntilInputRelease = false;
        isTripping = false;
        tripInterpolationValue = 0.0f;
        stopCrouchingRequestFlag = false;
        isCrouching = false;
        stopCrouchingDelay = 0.0f;
        // primaryWeaponID is static, so a weapon upgrade made in an earlier run is loaded here
        // unless entering DEAD reset it.
        LoadWeapon(primaryWeaponID, false);
        temporaryWeaponMaxTime = 10.0f;
        metersCounterElapsedTime = 0.0f;
        isTankRiding = false;
        soundRunElapsedTime = 0.0f;
        // An id of -1 matches no voice event, so the next event passes the repeat check. The time
        // stamp set to now still holds off every voice line for the first 2 seconds.
        lastVoiceEvent = -1;
        lastVoiceTimeStamp = Time.time;
        }
    void Start()
        {
        // Both handlers are empty in this class, so registering them has no effect here beyond the
        // notification center's bookkeeping.
        clNotificationCenter.AddObserver(this, "NTF_GLB_PAUSE_ANIMATIONS");
        clNotificationCenter.AddObserver(this, "NTF_GLB_UNPAUSE_ANIMATIONS");
        }
    //-------------------------------------------------------
    public void Finish()
        {
        // This call undoes the two registrations made in Start, then shuts down the HUD.
        clNotificationCenter.RemoveObserver(this, "NTF_GLB_PAUSE_ANIMATIONS");
        clNotificationCenter.RemoveObserver(this, "NTF_GLB_UNPAUSE_ANIMATIONS");
        playerHud.Finish();
        }
    //-------------------------------------------------------
    public void RequestState(ePlayerState theState)
        {
        if (DEBUG_DumpStateData)
            {
            Debug.Log("Requesting STATE: " + theState);
            }

        // The clear uses the old currentState. Requesting the state the player is already in
        // clears it and enters it again. For example, RUN to RUN stops scrolling and restarts it,
        // unless a jump, trip or tank ride flag is set.
        ClearPreviousState();

        currentState = theState;
        switch (currentState)
            {
            case ePlayerState.IDLE:
                {
                break;
                }
            case ePlayerState.INIT:
                {
                break;
                }
            case ePlayerState.RUN:
                {
                if (DEBUG_DumpStateData)
                    {
                    Debug.Log("State TO Run");
                    }
                // Speed_f 1.0 is the normal run. The tank ride sets 0 while crouched on the tank
                // and 3 during the return hop.
                playerAnimator.SetFloat(cANIM_RUN, 1.0f);
                roadManager.StartScrolling();
                break;
                }
            case ePlayerState.JUMP:
                {
                if (DEBUG_DumpStateData)
                    {
                    Debug.Log("State TO Jump");
                    }
                playerAnimator.SetBool(cANIM_JUMP, true);
                roadManager.StartScrolling();
                // The road keeps scrolling in DASH mode for the jump. ClearPreviousState on JUMP
                // puts it back to NORMAL.
                roadManager.SetScrollMode(clRoadManager.eScrollMode.DASH);
                requestedWeaponPointingDirection = Vector3.zero;
                clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_JUMP);
                break;
                }
            case ePlayerState.CROUCH:
                {
                if (DEBUG_DumpStateData)
                    {
                    Debug.Log("State TO Crouch");
                    }
                // The pose comes from the crouch table for the current weapon model and lane.
                // Clearing CROUCH restores the run-table value.
                playerAnimator.SetFloat(cANIM_VERT, cCROUCH_BODY_VERT[weapon.currentWeapon.modelIndex, playerTrack]);
                playerAnimator.SetBool(cANIM_CROUCH, true);
                weapon.StopFiring();
                weapon.HideWeapon();
                // The weapon select appears only while crouched. Entering DYING calls
                // HintHideWeaponSelect.
                playerHud.ShowWeaponSelect();
                requestedWeaponPointingDirection = Vector3.zero;
                break;
                }
            case ePlayerState.TRIP:
                {
                if (DEBUG_DumpStateData)
                    {
                    Debug.Log("State TO Trip");
                    }
                weapon.StopFiring();
                weapon.HideWeapon();
                tripInterpolationValue = 0.0f; // restart interpolation
                break;
                }
            // EXPLOSION repeats the DYING setup, and also hides the shadow and resets
            // explosionInterpolationValue for the arc that Process plays. It does not call
            // HintHideWeaponSelect.
            case ePlayerState.EXPLOSION:
                if (temporaryWeaponLoad)
                    {
                    playerHud.HideTemporaryWeapon();
                    }
                //---
                if (clEngine.tutorialModeActive)
                    {
                    clTutorial.instance.DisableSkipButton();
                    }
                //---
                theShadow.enabled = false;
                weapon.StopFiring();
                playerAnimator.SetBool(cANIM_SHOOT, false);
                playerAnimator.SetInteger(cANIM_WEAPON, 0);
                playerAnimator.SetBool(cANIM_DIE, true);
                dyingElapsedTime = 0.0f;
                roadManager.StopScrolling();
                explosionInterpolationValue = 0.0f;
                // The integer overload of Random.Range excludes its upper bound, so this picks 0
                // or 1 and one of the two cries always plays.
                switch (UnityEngine.Random.Range(0, 2))
                    {
                    case 0:
                        {
                        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_ARGH_1);
                        break;
                        }
                    case 1:
                        {
                        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_ARGH_2);
                        break;
                        }
                    }
                break;
            case ePlayerState.DYING:
                {
                if(DEBUG_DumpStateData)
                    {
                    Debug.Log("State TO Die");
                    }
                if (temporaryWeaponLoad)
                    {
                    playerHud.HideTemporaryWeapon();
                    }
                //---
                if (clEngine.tutorialModeActive)
                    {
                    clTutorial.instance.DisableSkipButton();
                    }
                playerHud.HintHideWeaponSelect();
                weapon.StopFiring();
                playerAnimator.SetBool(cANIM_SHOOT, false);
                playerAnimator.SetInteger(cANIM_WEAPON, 0);
                playerAnimator.SetBool(cANIM_DIE, true);
                dyingElapsedTime = 0.0f;
                roadManager.StopScrolling();
                switch (UnityEngine.Random.Range(0, 2))
                    {
                    case 0:
                        {
                        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_ARGH_1);
                        break;
                        }
                    case 1:
                        {
                        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_ARGH_2);
                        break;
                        }
                    }
                break;
                }
            case ePlayerState.TANK_RIDE:
                {
                // Stage 0 does nothing by itself. Process moves it to stage 1 only in a frame
                // where no jump, lane change, crouch or trip ran, so a ride requested mid-jump
                // starts after landing.
                isInvincible = true;
                weapon.StopFiring();
                weapon.HideWeapon();
                theShadow.enabled = false;
                tankRidingStage = cTANK_RIDE_STAGE_WAIT_PLAYER_DOING_NOTHING;
                break;
                }
            case ePlayerState.DEAD:
                {
                // The pistol reset happens only on entering DEAD, so it takes effect when Init
                // next loads primaryWeaponID.
                if (revertPrimaryWeaponToPistol)
                    {
                    revertPrimaryWeaponToPistol = false;
                    primaryWeaponID = clWeapon.cWEAPON_ID_PISTOL;
                    }
                break;
                }
            default:
                {
                break;
                }
            }
        }
    //-------------------------------------------------------
    public void ClearPreviousState()
        {
        switch (currentState)
            {
            case ePlayerState.IDLE:
                {
                break;
                }
            case ePlayerState.INIT:
                {
                break;
                }
            case ePlayerState.RUN:
                {
                if (DEBUG_DumpStateData)
                    {
                    Debug.Log("Cleared Run");
                    }
                // Jump, NotifyStaticCollision and RequestTankRide set their flag before calling
                // RequestState. That lets these moves keep the road scrolling and the run
                // animation going. Crouching and dying are not listed, so they stop both.
                if (!isJumping && !isTripping && !isTankRiding)
                    {
                    playerAnimator.SetFloat(cANIM_RUN, 0.0f);
                    roadManager.StopScrolling();
                    }
                break;
                }
            case ePlayerState.JUMP:
                {
                if (DEBUG_DumpStateData)
                    {
                    Debug.Log("Cleared Jump");
                    }
                playerAnimator.SetFloat(cANIM_VERT, cRUN_BODY_VERT[weapon.currentWeapon.modelIndex, playerTrack]);
                playerAnimator.SetBool(cANIM_JUMP, false);
                roadManager.SetScrollMode(clRoadManager.eScrollMode.NORMAL);
                // A tank ride lets the jump land first (Process starts the ride once it has).
                isJumping = isJumping && isTankRiding;
                break;
                }
            case ePlayerState.CROUCH:
                {
                if (DEBUG_DumpStateData)
                    {
                    Debug.Log("Cleared Crouch");
                    }
                // Clearing CROUCH restores the run pose and brings the weapon back with firing on,
                // undoing what entering CROUCH hid.
                playerAnimator.SetFloat(cANIM_VERT, cRUN_BODY_VERT[weapon.currentWeapon.modelIndex, playerTrack]);
                playerAnimator.SetBool(cANIM_CROUCH, false);
                weapon.ShowWeapon();
                weapon.StartFiring();
                break;
                }
            case ePlayerState.TRIP:
                {
                // In tutorial mode the weapon stays hidden after a trip, matching how the INIT
                // case hides it.
                if (!clEngine.tutorialModeActive)
                    {
                    weapon.ShowWeapon();
                    weapon.StartFiring();
                    }
                if (DEBUG_DumpStateData)
                    {
                    Debug.Log("Cleared Trip");
                    }
                break;
                }
            case ePlayerState.EXPLOSION:
                {
                break;
                }
            case ePlayerState.DYING:
                {
                if (DEBUG_DumpStateData)
                    {
                    Debug.Log("Cleared DIE");
                    }
                playerAnimator.SetBool(cANIM_DIE, false);
                break;
                }
            case ePlayerState.TANK_RIDE:
                {
                // Clearing the ride ends invincibility and the riding flag and restores the run
                // pose, weapon and shadow. This runs on any exit from TANK_RIDE, whether to RUN or
                // elsewhere.
                isInvincible = false;
                isTankRiding = false;
                playerAnimator.SetFloat(cANIM_VERT, cRUN_BODY_VERT[weapon.currentWeapon.modelIndex, playerTrack]);
                playerAnimator.SetBool(cANIM_CROUCH, false);
                weapon.ShowWeapon();
                weapon.StartFiring();
                theShadow.enabled = true;
                break;
                }
            case ePlayerState.DEAD:
                {
                break;
                }
            default:
                {
                break;
                }
            }
        }
    //-------------------------------------------------------
    public void Process()
        {
        if (DEBUG_changeState)
            {
            DEBUG_changeState = false;
            RequestState(DEBUG_requestedState);
            }
        if (DEBUG_changeWeapon)
            {
            DEBUG_changeWeapon = false;
            LoadWeapon(DEBUG_requestedWeapon, false); 
            }
        // The input manager is updated before any inputManager.action is read in this call.
        inputManager.Process();

        // elapsed time meter
        if (currentState == ePlayerState.RUN || currentState == ePlayerState.JUMP || currentState == ePlayerState.TANK_RIDE)
            {
            if (!clEngine.tutorialModeActive)
                {
                metersCounterElapsedTime += Time.deltaTime * clEngine.scrollFactor;
                if (metersCounterElapsedTime >= 0.5f)
                    {
                    metersCounterElapsedTime = 0.0f;
                    clGameData.pProperties.pScore++;
                    clGameRefs.pHUD.pScript.mUpdateValues();
                    }
                }
            }

        switch (currentState)
            {
            case ePlayerState.INIT:
                {
                // The player stays in INIT until the maestro reports STATE_IDLE. Then the run
                // starts, with firing outside the tutorial and a hidden weapon inside it.
                if (clGameRefs.pEngine.pScript.maestro.currentState == clMaestro.STATE_IDLE)
                    {
                    RequestState(ePlayerState.RUN);
                    if (!clEngine.tutorialModeActive)
                        {
                        weapon.StartFiring();
                        }
                    else  // if we're in tutorial mode, hide the player's weapon...
                        {
                        weapon.HideWeapon();
                        }
                    }
                break;
                }
            case ePlayerState.IDLE:
                {
                break;
                }
            case ePlayerState.RUN:
                {
                if (!clEngine.tutorialModeActive)
                    {
                    // A swipe is consumed only when its move succeeds. A rejected one, such as a
                    // lane change already in progress, stays in inputManager.action for the checks
                    // below.
                    if (isCrouching)
                        {
                        inputManager.ConsumeAction();
                        }
                    //-- swipe track
                    if (inputManager.action == clInputManager.eAction.SWIPE_LEFT && ChangeTrack(cTRACK_LEFT))
                        {
                        inputManager.ConsumeAction();
                        }
                    if (inputManager.action == clInputManager.eAction.SWIPE_RIGHT && ChangeTrack(cTRACK_RIGHT))
                        {
                        inputManager.ConsumeAction();
                        }
                    // --- jump (swipe up)
                    if (jumpLockedUntilInputRelease && Input.touchCount == 0)
                        {
                        jumpLockedUntilInputRelease = false;
                        }
                    if (inputManager.action == clInputManager.eAction.SWIPE_UP)
                        {
                        if (!jumpLockedUntilInputRelease)
                            {
                            if (Jump())
                                {
                                inputManager.ConsumeAction();
                                jumpLockedUntilInputRelease = true;
                                }
                            }
                        else
                            {
                            inputManager.ConsumeAction();
                            }
                        }
                    // -- crouch (swipe down)
                    if (inputManager.action == clInputManager.eAction.SWIPE_DOWN && Crouch())
                        {
                        inputManager.ConsumeAction();
                        }
                    }
                break;
                }
            case ePlayerState.JUMP:
                {
                // Only lane changes are read in the air. Swipe up and down are ignored until Jump
                // returns to RUN.
                if (!hasChangedTrackMidAir)
                    {
                    //-- swipe track
                    if (inputManager.action == clInputManager.eAction.SWIPE_LEFT && ChangeTrack(cTRACK_LEFT))
                        {
                        inputManager.ConsumeAction();
                        hasChangedTrackMidAir = true;
                        }
                    if (inputManager.action == clInputManager.eAction.SWIPE_RIGHT && ChangeTrack(cTRACK_RIGHT))
                        {
                        inputManager.ConsumeAction();
                        hasChangedTrackMidAir = true;
                        }
                    }
                
                break;
                }
            case ePlayerState.TRIP:
                {
                break;
                }
            case ePlayerState.EXPLOSION:
                {
                // The push speed is explosionForce, which is multiplied by 0.98 each frame. 10
                // falls to about 1.33 after 100 frames, so the slowdown depends on frame rate.
                thePlayer.transform.Translate(explosionVector * Time.deltaTime * explosionForce);
                if (explosionInterpolationValue < 1.0f)
                    {
                    explosionInterpolationValue += Time.deltaTime * 1.0f;
                    if (explosionInterpolationValue > 1.0f)
                        {
                        explosionInterpolationValue = 1.0f;
                        }
                    }

                // Height follows a triangle over the first second: 0.25 gives 0.5, 0.5 gives 1.0,
                // and 1.0 gives 0. The world y is written directly, and the player stays at 0
                // until DEAD at 2 s.
                float tempIntValue = explosionInterpolationValue <= 0.5f ? Mathf.Lerp(0.0f, 1.0f, explosionInterpolationValue * 2) : Mathf.Lerp(0.0f, 1.0f, 2.0f - explosionInterpolationValue * 2);
                thePlayer.transform.position = new Vector3(thePlayer.transform.position.x, tempIntValue, thePlayer.transform.position.z);

                explosionForce *= 0.98f;

                dyingElapsedTime += Time.deltaTime;
                if (dyingElapsedTime > 2.0f)
                    {
                    RequestState(ePlayerState.DEAD);
                    }
                break;
                }
            case ePlayerState.DYING:
                {
                dyingElapsedTime += Time.deltaTime;
                if (dyingElapsedTime > 2.0f)
                    {
                    RequestState(ePlayerState.DEAD);
                    }
                break;
                }
            case ePlayerState.TANK_RIDE:
                {
                switch (tankRidingStage)
                    {
                    case cTANK_RIDE_STAGE_WAIT_PLAYER_DOING_NOTHING:
                        {
                        break;
                        }
                    case cTANK_RIDE_STAGE_EXIT_SCREEN:
                        {
                        // The player moves backward at 10 units per second along its local z until
                        // world z drops below -5. Starting from z = 0 that takes about 0.5 s.
                        thePlayer.transform.Translate(0.0f, 0.0f, -10.0f * Time.deltaTime);
                        if (thePlayer.transform.position.z < -5.0f)
                            {
                            // The player is moved under the tank's pivot and zeroed there, so it
                            // rides along with the spawned clEnemy_J. The crouch pose and zero run
                            // speed are set to match.
                            thePlayer.transform.parent = clEnemy_J.instance.playerPivot;
                            thePlayer.transform.localPosition = Vector3.zero;
                            //--
                            playerAnimator.SetFloat(cANIM_VERT, cCROUCH_BODY_VERT[weapon.currentWeapon.modelIndex, playerTrack]);
                            playerAnimator.SetBool(cANIM_CROUCH, true);
                            playerAnimator.SetFloat(cANIM_RUN, 0.0f);
                            tankRidingStage = cTANK_RIDE_STAGE_RIDING_TANK;
                            //--
                            int dispenserIndex = enemyDispenser.SpawnEnemy(clEnemyFactory.cENEMY_J);
                            enemyFactory.enemyArray[dispenserIndex].StartEnemy(0, 0);

                            // The scroll speed is raised to 4 for the ride. Stage 2 calls
                            // RestoreScrollFactor when the ride ends.
                            clGameRefs.pEngine.pScript.SetTemporaryScrollFactor(4.0f);
                            }
                        break;
                        }
                    case cTANK_RIDE_STAGE_RIDING_TANK:
                        {
                        if (tankRideOverFlag)
                            {
                            //--
                            tankRideOverFlag = false;
                            // SnapToTrack runs while the player is still under the tank pivot.
                            // Reassigning transform.parent afterwards keeps the world position, so
                            // the local offset from pTransform is the gap that stage 3 closes.
                            SnapToTrack(cTRACK_LEFT);
                            theShadow.enabled = true;
                            tankRidingStage = cTANK_RIDE_STAGE_RETURN_TO_TRACK;
                            thePlayer.transform.parent = pTransform;
                            //--
                            playerAnimator.SetBool(cANIM_CROUCH, false);
                            playerAnimator.SetFloat(cANIM_RUN, 3.0f);
                            requestedWeaponPointingDirection = Vector3.zero;
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_JUMP);
                            tankRideInterpolationValue = 0.0f;

                            clGameRefs.pEngine.pScript.RestoreScrollFactor();
                            }
                        else if (inputManager.action == clInputManager.eAction.TAP && isTankRiding)
                            {
                            clEnemy_J.instance.RequestFireTankMissile();
                            inputManager.ConsumeAction();
                            }
                        break;
                        }
                    case cTANK_RIDE_STAGE_RETURN_TO_TRACK:
                        {
                        bool returnFlag = false;
                        //--
                        tankRideInterpolationValue += 1.0f * Time.deltaTime;
                        if (tankRideInterpolationValue >= 1.0f)
                            {
                            returnFlag = true;
                            tankRideInterpolationValue = 1.0f;
                            }
                        //--
                        thePlayer.transform.localPosition = Vector3.Lerp(thePlayer.transform.localPosition, Vector3.zero, tankRideInterpolationValue);
                        float tempFloat = Mathf.Lerp(20.0f, 0.0f, tankRideInterpolationValue) * Time.deltaTime;
                        thePlayer.transform.Translate(0.0f, tempFloat, 0.0f);
                        //---
                        if (returnFlag) // ride is over
                            {
                            thePlayer.transform.localPosition = Vector3.zero;
                            // Requesting RUN clears TANK_RIDE, ending invincibility and restoring
                            // the weapon and shadow, then starts the run.
                            RequestState(ePlayerState.RUN);
                            }
                        break;
                        }
                    }
                break;
                }
            case ePlayerState.DEAD:
                {
                break;
                }
            default:
                {
                break;
                }
            }
        // The death states have already been advanced above. Returning here stops every movement,
        // timer and sound below while dying.
        if (willDie)
            {
            return;
            }
        // Each movement block below sets this false. The pointing influence and the start of the
        // tank ride run only in a frame where no movement block did.
        bool applyPointingInfluence = true;
        //-------------------
        // lateral movement/animation
        //-------------------
        if (isChangingTrack)
            {
            bool finished = false;
            trackInterpolationValue += Time.deltaTime * clEngine.scrollFactor * 5.0f;
            if (trackInterpolationValue >= 1)
                {
                trackInterpolationValue = 1;
                finished = true;
                }
            Vector3 tempV3 = pTransform.position;
            Vector3 tempV3Rot = thePlayer.transform.localRotation.eulerAngles;
            // playerTrack already holds the destination, so the origin is the other lane. For
            // example, a move to the right slides x from 3.5 to 6.5 with SmoothStep.
            int tempOrigin = (playerTrack == cTRACK_LEFT ? cTRACK_RIGHT : cTRACK_LEFT);
            int tempDest = playerTrack;
            float tempInt = Mathf.SmoothStep(cTRACK_POS_X[tempOrigin], cTRACK_POS_X[tempDest], trackInterpolationValue);
            float tempBodyVert = Mathf.Lerp(cRUN_BODY_VERT[weapon.currentWeapon.modelIndex, tempOrigin], cRUN_BODY_VERT[weapon.currentWeapon.modelIndex, tempDest], trackInterpolationValue);
            float tempBodyHoriz = Mathf.Lerp(cRUN_BODY_HORIZ[weapon.currentWeapon.modelIndex, tempOrigin], cRUN_BODY_HORIZ[weapon.currentWeapon.modelIndex, tempDest], trackInterpolationValue);
            playerAnimator.SetFloat(cANIM_HORIZ, tempBodyHoriz);
            playerAnimator.SetFloat(cANIM_VERT, tempBodyVert);
            //--
            float tempOriginZ = (tempDest == cTRACK_LEFT) ? 15.0f : -15.0f;
            float tempZ = Mathf.Lerp(tempOriginZ, 0.0f, trackInterpolationValue);
            //---
            if (finished)
                {
                isChangingTrack = false;
                }
            pTransform.position = new Vector3(tempInt, tempV3.y, tempV3.z);
            thePlayer.transform.localRotation = Quaternion.Euler(tempV3Rot.x, tempV3Rot.y, tempZ);
            applyPointingInfluence = false;
            }
        //-------------------
        // Ver
        //-------------------
        if (isJumping)
            {
            bool finished = false;
            // The jump advances by 2 × scrollFactor per second, so it lasts 0.5 s at a factor of
            // 1. Jump_b is cleared after 20 percent of it, giving the animator a short pulse.
            jumpInterpolationValue += Time.deltaTime * clEngine.scrollFactor * 2.0f;
            if (jumpInterpolationValue >= 1)
                {
                jumpInterpolationValue = 1;
                finished = true;
                }
            else if (jumpInterpolationValue > 0.2f)
                {
                playerAnimator.SetBool(cANIM_JUMP, false);
                }
            Vector3 tempV3 = thePlayer.transform.localPosition;
            float tempFloat = jumpInterpolationValue;
            float tempIntValue = 1.0f;
            if (jumpHeightBoost)
                {
                float tempPlayerAnimFloat = tempFloat <= 0.5f ? Mathf.Lerp(0.0f, -1.0f, tempFloat * 2) : Mathf.Lerp(0.0f, -1.0f, 2.0f - tempFloat * 2);
                playerAnimator.SetFloat(cANIM_VERT, tempPlayerAnimFloat);
                tempIntValue = 1.75f;
                }
            // Height is a triangle with its peak at tempIntValue. At 0.25 it is 0.5 normally, or
            // 0.875 when boosted. A boost set mid-jump lifts the curve at once.
            float tempInt = tempFloat <= 0.5f ? Mathf.Lerp(0.0f, tempIntValue, tempFloat * 2) : Mathf.Lerp(0.0f, tempIntValue, 2.0f - tempFloat * 2);
            if (finished)
                {
                isJumping = false;
                // During a tank ride the state is already TANK_RIDE. Only isJumping drops, which
                // lets the pointing block start stage 1 on the next frame.
                if (!isTankRiding)
                    {
                    RequestState(ePlayerState.RUN);
                    }
                }
            thePlayer.transform.localPosition = new Vector3(tempV3.x, tempInt, tempV3.z);
            applyPointingInfluence = false;
            }
        //-------------------
        // Ver Crouch
        //-------------------
        if (isCrouching)
            {
            // The crouch ends only through StopCrouching's delayed request. A delay of 0.2 returns
            // to RUN after about 0.2 s.
            if (stopCrouchingRequestFlag)
                {
                stopCrouchingDelay -= Time.deltaTime;
                if (stopCrouchingDelay < 0.0f)
                    {
                    stopCrouchingRequestFlag = false;
                    isCrouching = false;
                    RequestState(ePlayerState.RUN);
                    }
                }
            applyPointingInfluence = false;
            }
        //-------------------
        // trip
        //-------------------
        if (isTripping)
            {
            bool finished = false;
            // A trip lasts 1/scrollFactor seconds. Entering TRIP from JUMP has already cleared
            // isJumping, so the step below lowers an airborne player by 10 percent of the
            // remaining height each frame.
            tripInterpolationValue += Time.deltaTime * clEngine.scrollFactor * 1.0f;
            if (tripInterpolationValue >= 1)
                {
                tripInterpolationValue = 1;
                finished = true;
                }
            Vector3 tempV3 = pTransform.transform.localPosition;
            float tempFloat = tripInterpolationValue;
            //-- Horiz
            float tempPlayerHorizDest = tripImpactPoint.x + (1.0f * tripDogeDirection);
            // The lane x swings toward a point 1 unit from the impact on the player's side and
            // back, peaking at 0.5. For example, lane 3.5, impact 4.0 and direction -1 give 3.0 at
            // the midpoint.
            float tempPlayerHorizFloat = tempFloat <= 0.5f ? Mathf.Lerp(cTRACK_POS_X[playerTrack], tempPlayerHorizDest, tempFloat * 2) : Mathf.Lerp(cTRACK_POS_X[playerTrack], tempPlayerHorizDest, 2.0f - tempFloat * 2);
            //---
            float tempPlayerVertFloat = thePlayer.transform.localPosition.y > 0.0f ? Mathf.Lerp(thePlayer.transform.localPosition.y, 0.0f, 0.1f) : 0.0f;

            // The forward tilt goes 0 to 40 and back to 0 degrees. The second angle is passed as
            // the Euler y angle and swings by track: on the left from 45 toward 0 in the first
            // half, then 0 toward -45; mirrored on the right.
            float tempPlayerRotFloat = tempFloat <= 0.5f ? Mathf.Lerp(0.0f, 40.0f, tempFloat * 2) : Mathf.Lerp(0.0f, 40.0f, 2.0f - tempFloat * 2);
            float tempPlayerRotFloatZ = 0.0f;
            float tempPlayerRotFloatZDest = 0.0f;
            if (playerTrack == cTRACK_LEFT)
                {
                if (tempFloat <= 0.5f)
                    {
                    tempPlayerRotFloatZ = 45.0f;
                    tempPlayerRotFloatZDest = 0.0f;
                    }
                else
                    {
                    tempPlayerRotFloatZ = 0.0f;
                    tempPlayerRotFloatZDest = -45.0f;
                    }
                }
            else
                {
                if (tempFloat <= 0.5f)
                    {
                    tempPlayerRotFloatZ = -45.0f;
                    tempPlayerRotFloatZDest = 0.0f;
                    }
                else
                    {
                    tempPlayerRotFloatZ = 0.0f;
                    tempPlayerRotFloatZDest = 45.0f;
                    }
                }
            float tempPlayerRotFloatZResult = Mathf.Lerp(tempPlayerRotFloatZ, tempPlayerRotFloatZDest, tempFloat);
            //----
            float tempPlayerAnimFloat = tempFloat <= 0.5f ? Mathf.Lerp(0.0f, -1.0f, tempFloat * 2) : Mathf.Lerp(0.0f, -1.0f, 2.0f - tempFloat * 2);
            playerAnimator.SetFloat(cANIM_VERT, tempPlayerAnimFloat);
            //---
            float tempPlayerAnimFloat2 = playerTrack == cTRACK_LEFT ? 0 : 1;
            float tempPlayerAnimFloatHor = tempFloat <= 0.5f ? Mathf.Lerp(0.5f, tempPlayerAnimFloat2, tempFloat * 2) : Mathf.Lerp(0.5f, tempPlayerAnimFloat2, 2.0f - tempFloat * 2);
            playerAnimator.SetFloat(cANIM_HORIZ, tempPlayerAnimFloatHor);

            pTransform.localPosition = new Vector3(tempPlayerHorizFloat, tempV3.y, tempV3.z);
            thePlayer.transform.localPosition = new Vector3(thePlayer.transform.localPosition.x, tempPlayerVertFloat, thePlayer.transform.localPosition.z);
            thePlayer.transform.localRotation = Quaternion.Euler(tempPlayerRotFloat, tempPlayerRotFloatZResult, 0.0f);
            if (finished)
                {
                // NotifyStaticCollision already set playerTrack from the real x, so the snap lands
                // in the lane the player was in.
                SnapToTrack(playerTrack);
                isTripping = false;
                RequestState(ePlayerState.RUN);
                }
            applyPointingInfluence = false;
            }
        //-------------------
        // temporary weapons
        //-------------------
        if (temporaryWeaponLoad)
            {
            temporaryWeaponLoadElaspedTime += Time.deltaTime;
            // Expiry reloads primaryWeaponID as non-temporary. With the default of 10 s from Init,
            // a temporary weapon lasts 10 s of frames in which the player is not dying.
            if (temporaryWeaponLoadElaspedTime >= temporaryWeaponMaxTime)
                {
                temporaryWeaponLoad = false;
                playerHud.HideTemporaryWeapon();
                LoadWeapon(primaryWeaponID, false);
                }
            }
        //-------------------
        // apply horizontal animation/pointing influence 
        //-------------------
        if (applyPointingInfluence)
            {
            // A waiting tank ride begins here, in a frame with no other movement. Otherwise the
            // body turns toward the table pose plus the pointing x.
            if (isTankRiding)
                {
                if (tankRidingStage == cTANK_RIDE_STAGE_WAIT_PLAYER_DOING_NOTHING)
                    {
                    tankRidingStage = cTANK_RIDE_STAGE_EXIT_SCREEN;
                    }
                }
            else
                {
                float tempHorizResult = cRUN_BODY_HORIZ[weapon.currentWeapon.modelIndex, playerTrack] + (requestedWeaponPointingDirection.x * 1.0f);
                float tempCurrentValue = playerAnimator.GetFloat(cANIM_HORIZ);
                // The body eases 10 percent of the way per frame. For a pistol on the left track
                // (0.7) with pointing x -0.3, the target is 0.4 and the first frame gives 0.67.
                playerAnimator.SetFloat(cANIM_HORIZ, Mathf.Lerp(tempCurrentValue, tempHorizResult, 0.1f));
                }
            }
        //-------------------
        // run sfx
        //-------------------
        if (!isJumping && !isCrouching)
            {
            soundRunElapsedTime -= Time.deltaTime;
            if (soundRunElapsedTime < 0)
                {
                soundRunElapsedTime = 0.3f;
                clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_RUN_1 + UnityEngine.Random.Range(0, 3));
                }
            }

        }
    //-------------------------------------------------------
    public bool ChangeTrack(int destTrack)
        {
        // The call is rejected during a slide or toward the current lane, returning false so the
        // caller leaves the swipe unconsumed. On success the lane id switches at once, and Process
        // performs the slide.
        if (isChangingTrack)
            {
            return false;
            }
        if (destTrack == playerTrack)
            {
            return false;
            }
        playerTrack = destTrack;
        trackInterpolationValue = 0.0f;
        isChangingTrack = true;
        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_CHANGE_SIDE);
        return true;
        }
    //-------------------------------------------------------
    public void SnapToTrack(int destTrack)
        {
        // The x is set from the lane table and the world y and z are forced to 0. The pose,
        // rotation and local offset of the visual child are also reset, which cancels any running
        // lane change.
        playerTrack = destTrack;
        pTransform.position = new Vector3(cTRACK_POS_X[destTrack], 0.0f, 0.0f);
        trackInterpolationValue = 0.0f;
        isChangingTrack = false;
        playerAnimator.SetFloat(cANIM_HORIZ, cRUN_BODY_HORIZ[weapon.currentWeapon.modelIndex, destTrack]);
        playerAnimator.SetFloat(cANIM_VERT, cRUN_BODY_VERT[weapon.currentWeapon.modelIndex, destTrack]);
        thePlayer.transform.localRotation = Quaternion.identity;
        thePlayer.transform.localPosition = Vector3.zero;
        }
    //-------------------------------------------------------
    public bool Jump()
        {
        // isJumping is set before RequestState so that clearing RUN keeps the road scrolling. The
        // mid-air flags are reset after entering JUMP.
        if (isJumping)
            {
            return false;
            }
        jumpInterpolationValue = 0.0f;
        isJumping = true;
        RequestState(ePlayerState.JUMP);

        hasChangedTrackMidAir = false;
        jumpHeightBoost = false;
        return true;
        }
    //-------------------------------------------------------
    public bool Crouch()
        {
        // Crouching is refused while airborne or changing lanes. Clearing RUN stops the road and
        // the run animation, because isCrouching is not among the flags it checks.
        if (isCrouching)
            {
            return false;
            }
        if (isJumping)
            {
            return false;
            }
        if (isChangingTrack)
            {
            return false;
            }
        crouchingInterpolationValue = 0.0f;
        isCrouching = true;
        RequestState(ePlayerState.CROUCH);
        return true;
        }
    //-------------------------------------------------------
    public bool StopCrouching(float theDelay)
        {
        if (willDie)
            {
            return false;
            }
        if (!isCrouching)
            {
            return false;
            }
        if (isJumping)
            {
            return false;
            }
        if (isChangingTrack)
            {
            return false;
            }
        stopCrouchingRequestFlag = true;
        stopCrouchingDelay = theDelay;
        return true;
        }
    //-------------------------------------------------------
    public bool RequestTankRide(int rideMode = clEnemy_J.cRIDE_MODE_POWERUP)
        {
        if (willDie)
            {
            return false;
            }
        if (!clEnemy_J.IsTankEnabled())
            {
            Debug.Log("Requested Tank but it's not enabled...");
            return false;
            }
        //---
        isTankRiding = true;
        clEnemy_J.rideMode = rideMode;
        RequestState(ePlayerState.TANK_RIDE);
        //---
        return true;
        }
    //-------------------------------------------------------
    public void TankRideIsOver()
        {
        // Process picks this flag up during stage 2 of the ride.
        tankRideOverFlag = true;
        }
    //-------------------------------------------------------
    public void RequestAirStrike()
        {
        // Outside the tutorial, stock is deducted and the voice line plays only when
        // SetupAirStrike reports success. In the tutorial its result is ignored and no stock
        // changes.
        if (!clEngine.tutorialModeActive)
            {
            if (maestro.SetupAirStrike() == true)
                {
                clGameRefs.pShop.mDecProductStock(0, 2);
                VoiceEvent(cVOICE_EVENT_AIR_STRIKE);
                }
            }
        else
            {
            maestro.SetupAirStrike();
            VoiceEvent(cVOICE_EVENT_AIR_STRIKE);
            }
        }
    //-------------------------------------------------------
    public void LoadWeapon(int weaponID, bool temp = false)
        {
        // The weapon is swapped, and the pose is updated from the new model's row unless a lane
        // change is running; in that case Process blends with the new row anyway. Loading with
        // temp false leaves an active temporary timer running.
        if (willDie)
            {
            return;
            }
        weapon.LoadWeapon(weaponID);
        if (!isChangingTrack)
            {
            playerAnimator.SetFloat(cANIM_HORIZ, cRUN_BODY_HORIZ[weapon.currentWeapon.modelIndex, playerTrack]);
            playerAnimator.SetFloat(cANIM_VERT, cRUN_BODY_VERT[weapon.currentWeapon.modelIndex, playerTrack]);
            }
        if (temp)
            {
            temporaryWeaponLoad = true;
            temporaryWeaponLoadElaspedTime = 0.0f;
            playerHud.ShowTemporaryWeapon();
            }
        }
    //-------------------------------------------------------
    public void SetShootingAnimFlag(bool theState)
        {
        playerAnimator.SetBool(cANIM_SHOOT, theState);
        }
    //-------------------------------------------------------
    public void SetWeaponAnimFlag(int theAnimID)
        {
        playerAnimator.SetInteger(cANIM_WEAPON, theAnimID);
        }
    //-------------------------------------------------------
    public void NotifyEnemyOfContact(float damageVal, int factoryType)
        {
        // Death by contact happens only once and never while invincible. It records a mission
        // event, spawns the blood particle 1.5 above the player and goes to DYING.
        if (isInvincible)
            {
            return;
            }
        if (willDie)
            {
            return;
            }
        willDie = true;

        clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_DEATH_BY_HAZARD, factoryType, null);

        mFireParticle("PlayerBloodExplosion", new Vector3(0.0f, 1.5f, 0.0f), true);
        RequestState(ePlayerState.DYING);
        clGameRefs.pMainCamera.pScript.Shake(0.5f);
        }
    //-------------------------------------------------------
    public void NotifyExplosion(Vector3 impactPoint, float damageVal, int factoryType)
        {
        if (isInvincible)
            {
            return;
            }
        if (willDie)
            {
            return;
            }
        willDie = true;

        clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_DEATH_BY_HAZARD, factoryType, null);

        // The push points from the impact to the player on the ground plane, with z forced
        // positive. For example, player (3.5, 0, 0) and impact (4.5, 0, -2) give (-1, 0, 2),
        // normalized to about (-0.447, 0, 0.894).
        explosionVector = thePlayer.transform.position - impactPoint;
        explosionVector = new Vector3(explosionVector.x, 0.0f, Mathf.Abs(explosionVector.z));
        explosionVector.Normalize();
        explosionForce = 10.0f;

        mFireParticle("PlayerBloodExplosion", new Vector3(0.0f, 1.5f, 0.0f), true);
        RequestState(ePlayerState.EXPLOSION);
        clGameRefs.pMainCamera.pScript.Shake(0.5f);
        }
    //-------------------------------------------------------
    public void NotifyStaticCollision(Vector3 impactPoint)
        {
        // A dying player does not trip, so DYING or EXPLOSION goes on to DEAD.
        if (willDie)
            {
            return;
            }
        isTripping = true;
        tripImpactPoint = impactPoint;
        // The swerve goes away from the impact: a player left of it gets -1.
        if (pTransform.position.x < impactPoint.x)
            {
            tripDogeDirection = -1.0f;
            }
        else
            {
            tripDogeDirection = 1.0f;
            }
        //---- ensure correct track position
        if (pTransform.position.x < cTRACK_MIDDLE_POS_X)
            {
            playerTrack = cTRACK_LEFT;
            }
        else
            {
            playerTrack = cTRACK_RIGHT;
            }
        //-----
        RequestState(ePlayerState.TRIP);
        clGameRefs.pMainCamera.pScript.Shake(0.2f);
        }
    //-------------------------------------------------------
    #endregion
    //=========================================================
    #region notification methods
    //=========================================================
    public void NTF_GLB_PAUSE_ANIMATIONS()
        {
        }
    //-------------------------------------------------------
    public void NTF_GLB_UNPAUSE_ANIMATIONS()
        {
        }
    //-------------------------------------------------------
    protected void mFireParticle(string aParticle, Vector3 aPosition, bool aLocal)
        {
        // The particle prefab is loaded from Resources at Particles/PAR_ plus the name. An empty
        // name or a missing resource does nothing. With aLocal true it is placed under the player
        // at aPosition in local space; otherwise under the engine at that world position.
        bool useLocalCoordinates = true;
        if (aParticle.Length > 0)
            {
            string resourcePath = "Particles/PAR_" + aParticle;

            Object resource = Resources.Load(resourcePath);
            GameObject part = resource == null ? null : Instantiate(resource) as GameObject;
            if (part != null)
                {
                part.name = aParticle;
                if (!aLocal)
                    {
                    part.transform.parent = clGameRefs.pEngine.pTransform;
                    part.transform.position = aPosition;
                    }
                else if (aLocal == useLocalCoordinates)
                    {
                    part.transform.parent = thePlayer.transform;
                    part.transform.localPosition = aPosition;
                    }
                }
            }
        }
    //============================================================
    void OnTriggerEnter(Collider other)
        {
        // The UnityEngine.Object bool check skips colliders without clEnemyBase. A tank-riding
        // player deals 1000 damage. A mid-air bounce window of 0.1 to 0.6 on a jumpable enemy
        // gives a boost and no damage. Other jumps deal 1, and running or dying sends 0.
        clEnemyBase tempE = other.GetComponent<clEnemyBase>();
        if (tempE)
            {
            if (isTankRiding)
                {
                tempE.NotifyTakeDamage(1000.0f, clEnemyFactory.cDAMAGE_SOURCE_PLAYER, 0);
                }
            else if (!willDie)
                {
                if (isJumping)
                    {
                    if (tempE.isJumpable)
                        {
                        if (jumpInterpolationValue > 0.1f && jumpInterpolationValue < 0.6f)
                            {
                            // A bounce boosts the jump height and spends the mid-air lane change.
                            // For example, at 0.3 the height rises from 0.6 to 1.05.
                            hasChangedTrackMidAir = true;
                            jumpHeightBoost = true;
                            }
                        else
                            {
                            tempE.NotifyTakeDamage(1.0f, clEnemyFactory.cDAMAGE_SOURCE_PLAYER, 0);
                            }
                        }
                    else
                        {
                        tempE.NotifyTakeDamage(1.0f, clEnemyFactory.cDAMAGE_SOURCE_PLAYER, 0);
                        }
                    }
                else
                    {
                    tempE.NotifyTakeDamage(0.0f, clEnemyFactory.cDAMAGE_SOURCE_PLAYER, 0);
                    }
                }
            else
                {
                tempE.NotifyTakeDamage(0.0f, clEnemyFactory.cDAMAGE_SOURCE_PLAYER, 0);
                }
            }
        }



    //=========================================================
    #region voice stuff
    static float lastVoiceTimeStamp;
    /// <summary>
    /// Both fields are static, so the throttle is shared by every instance; Init resets them.
    /// </summary>
    static int lastVoiceEvent;

    public const int cVOICE_EVENT_KILLED_ZOMBIE_NEAR = 0;
    public const int cVOICE_EVENT_KILLED_ZOMBIE_FAR = 1;
    public const int cVOICE_EVENT_PUSHED_ZOMBIE = 2;
    public const int cVOICE_EVENT_AIR_STRIKE = 3;
    public const int cVOICE_EVENT_LARGE_EXPLOSION = 4;
    public const int cVOICE_EVENT_POWERUP = 5;

    /// <summary>
    /// A call is ignored if it repeats the last played event or comes within 2 s of it. Otherwise a
    /// chance roll decides: 1 in 4 for the three kill and push events, always for an air strike
    /// since Random.Range(0, 1) is 0, 1 in 3 for a large explosion, 1 in 2 for a powerup.
    /// </summary>
    public static void VoiceEvent(int voiceEvent)
        {
        //---
        if (voiceEvent == lastVoiceEvent)
            {
            return;
            }
        if (Time.time - lastVoiceTimeStamp < 2.0f)
            {
            return;
            }
        //---
        bool success = false;
        switch (voiceEvent)
            {
            case cVOICE_EVENT_KILLED_ZOMBIE_NEAR:
                {
                //---
                if (UnityEngine.Random.Range(0, 4) == 0)
                    {
                    success = true;
                    switch (UnityEngine.Random.Range(0, 4))
                        {
                        case 0:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_DIE);
                            break;
                            }
                        case 1:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_AH);
                            break;
                            }
                        case 2:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_EH);
                            break;
                            }
                        case 3:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_DOWN);
                            break;
                            }
                        }
                    }
                //---
                break;
                }
            case cVOICE_EVENT_KILLED_ZOMBIE_FAR:
                {
                //---
                if (UnityEngine.Random.Range(0, 4) == 0)
                    {
                    success = true;
                    switch (UnityEngine.Random.Range(0, 3))
                        {
                        case 0:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_YEAH);
                            break;
                            }
                        case 1:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_AH);
                            break;
                            }
                        case 2:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_OH_YEAH);
                            break;
                            }
                        }
                    }
                //---
                break;
                }
            case cVOICE_EVENT_PUSHED_ZOMBIE:
                {
                //---
                if (UnityEngine.Random.Range(0, 4) == 0)
                    {
                    success = true;
                    switch (UnityEngine.Random.Range(0, 3))
                        {
                        case 0:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_DIE);
                            break;
                            }
                        case 1:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_AH);
                            break;
                            }
                        case 2:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_DOWN);
                            break;
                            }
                        }
                    }
                //---
                break;
                }
            case cVOICE_EVENT_AIR_STRIKE:
                {
                //---
                if (UnityEngine.Random.Range(0, 1) == 0)
                    {
                    success = true;
                    switch (UnityEngine.Random.Range(0, 2))
                        {
                        case 0:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_KILL_ALL);
                            break;
                            }
                        case 1:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_HAHAHAH);
                            break;
                            }
                        }
                    }
                //---
                break;
                }
            case cVOICE_EVENT_LARGE_EXPLOSION:
                {
                //---
                if (UnityEngine.Random.Range(0, 3) == 0)
                    {
                    success = true;
                    switch (UnityEngine.Random.Range(0, 2))
                        {
                        case 0:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_OH_YEAH);
                            break;
                            }
                        case 1:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_HAHAHAH);
                            break;
                            }
                        }
                    }
                //---
                break;
                }
            case cVOICE_EVENT_POWERUP:
                {
                //---
                if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                    success = true;
                    switch (UnityEngine.Random.Range(0, 2))
                        {
                        case 0:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_YEAH);
                            break;
                            }
                        case 1:
                            {
                            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PLAYER_ALRIGHT);
                            break;
                            }
                        }
                    }
                //---
                break;
                }
            }


        // The cooldown and repeat checks update only when a line actually played, so a failed roll
        // lets the next event try at once.
        if (success)
            {
            lastVoiceEvent = voiceEvent;
            lastVoiceTimeStamp = Time.time;
            }
        
        }
    //---
    #endregion
    //============================================================
    #endregion

    }
