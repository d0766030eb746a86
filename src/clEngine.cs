/*
 * Runs one game session as a state machine that Update steps each frame. INIT calls Init on the
 * enemy factory, jumper, maestro and enemy dispenser. START_GAME waits until at least half a
 * second has passed and the maestro is idle, then starts the dispenser in pattern or tutorial
 * mode. IDLE processes all four objects until the maestro reports game over, which finishes them
 * and moves to DEAD. While IDLE, RequestManageState raises a flag that the next idle frame turns
 * into STATE_MANAGE, and ReturnFromManageState goes back; lauchManageStateAction chooses what
 * entering and leaving do.
 */
using UnityEngine;

public class clEngine : MonoBehaviour 
{
	/// <summary>
	/// Static, so other classes read it and it outlives a session. Start puts it back to the
	/// default, and SetTemporaryScrollFactor and RestoreScrollFactor swap it.
	/// </summary>
	public static float scrollFactor = DEFAULT_SCROLL_FACTOR;

    public const float DEFAULT_SCROLL_FACTOR 	= 1.2F;
    /// <summary>
    /// Values for currentState that Update switches on; any other value makes Update do nothing
    /// beyond the scroll override.
    /// </summary>
    public const int STATE_DEAD			= -1;
	public const int STATE_INIT      	= 0;
	public const int STATE_START_GAME  	= 1;
	public const int STATE_IDLE  		= 2;
    public const int STATE_MANAGE       = 3;
    /// <summary>
    /// Values for lauchManageStateAction, given by the caller of RequestManageState. NONE only
    /// pauses and unpauses animations, MENU requests menu index 4 and clears it afterwards, and
    /// EVENT only logs when dumpData is set.
    /// </summary>
    public const int MANAGE_ACTION_NONE                             = -1;
    public const int MANAGE_ACTION_MENU                             = 0;
    public const int MANAGE_ACTION_EVENT                            = 1;

    	
	/// <summary>
	/// Gates the state machine. Start sets it true, and mEnabled can freeze the engine without
	/// leaving the current state.
	/// </summary>
	private bool pEnabled;

	public clEnemyFactory enemyFactory;
	public clJumper jumper;
	public clMaestro maestro;
	public clEnemyDispenser enemyDispenser;

	public int currentState;

	/// <summary>
	/// Reset to zero by INIT and when START_GAME completes. Only START_GAME adds Time.deltaTime, so
	/// it measures time spent in that state.
	/// </summary>
	public float elapsedTime;
	public float scrollFactorBackup;
    
    /// <summary>
    /// When true, Update copies scrollFactorManipulator into scrollFactor every frame, even while
    /// the engine is disabled or paused, overriding any temporary factor.
    /// </summary>
    public bool allowScrollFactorManipulator        = false;
    public float scrollFactorManipulator            = DEFAULT_SCROLL_FACTOR;

    /// <summary>
    /// Set by RequestManageState and consumed on the next IDLE frame that is not a game over.
    /// EnterManageState clears it.
    /// </summary>
    public bool requestStateManageFlag              = false;
    public int lauchManageStateAction               = MANAGE_ACTION_NONE;

    public static int waveNumber                    = 0;
    public static int currentPlayerLevelBuffer      = 0;
    
    int firstStepsFilled                            = 0;

    bool dumpData                                   = false; // debug switch

    public static bool tutorialModeActive           = false;
    
    public static bool MOD_CoinX2                   = false;
    public static bool MOD_Magnet                   = false;
    public static bool MOD_DoubleDamage              = false;
    public static bool MOD_AmmoCrate                 = false;

	public void mEnabled (bool aEnabled)
	{
		pEnabled = aEnabled;
	}

	public void mChangeCharacter ()
	{
	}

	// Use this for initialization
	void Awake () 
	{
		// Set in Awake so that the first Update runs the INIT branch.
		currentState = STATE_INIT;
	}

	void Start () 
	{
		pEnabled = true;

        requestStateManageFlag                  = false;
        lauchManageStateAction                  = MANAGE_ACTION_NONE;
        
        firstStepsFilled                        = 0;

        waveNumber                              = 0;
        
		// scrollFactor, waveNumber and the statics on other classes below would otherwise carry
		// values over from an earlier session.
		scrollFactor 							= DEFAULT_SCROLL_FACTOR;

		clEnemy_A.soundOwnerID					= -1;

		clRoadManager.noPropsMode				= false;


		clEnemy_J.EnableTank();

        clGameRefs.pSoundManager.mPlayMusic (clGameDefs.cMUSIC_GAME, true, 0);
        
        // Shop boosts are applied only outside tutorial mode. In tutorial mode the engine instead
        // observes NTF_SKIP_TUTORIAL, whose handler is the method of that name below.
        if (!tutorialModeActive)
        {
            clGameRefs.pShop.mApplyCoinMagnet ();
            clGameRefs.pShop.mApplyCoinsX2 ();
            clGameRefs.pShop.mApplyDoubleDamage ();
            clGameRefs.pShop.mApplyAmmoCrate ();
        }
        else
        {
            clNotificationCenter.AddObserver (this, "NTF_SKIP_TUTORIAL");
        }
	}

    /// <summary>
    /// Only one level is saved, so nested calls overwrite the backup: 1.2, then set 0.5, then set 0
    /// saves 0.5, and restoring gives 0.5.
    /// </summary>
    public void SetTemporaryScrollFactor (float val)
    {
        scrollFactorBackup  = scrollFactor;
        scrollFactor        = val;
    }

    public void RestoreScrollFactor ()
    {
        scrollFactor        = scrollFactorBackup;
    }

    /// <summary>
    /// Ignored outside STATE_IDLE, so requests during startup, management or after game over are
    /// dropped. A second request before the next frame replaces the action.
    /// </summary>
    public void RequestManageState (int requestedAction)
    {
        if (currentState == STATE_IDLE)
        {
            requestStateManageFlag      = true;
            lauchManageStateAction      = requestedAction;
        }
    }
    
    /// <summary>
    /// Called only from the IDLE branch. It clears the request, posts the animation pause and runs
    /// the action's entry step. Switching state last means the IDLE branch stops processing objects
    /// from the next frame on.
    /// </summary>
    void EnterManageState ()
    {
        requestStateManageFlag      = false;
        
        clNotificationCenter.PostNotification (this, "NTF_GLB_PAUSE_ANIMATIONS");
        
        switch (lauchManageStateAction)
        {
            case MANAGE_ACTION_NONE:
            {
                // do nothing!
                break;
            }
            
            case MANAGE_ACTION_MENU:
            {
                clGameRefs.pMenuManager.pScript.RequestMenuIndex (4);
                break;
            }
            
            case MANAGE_ACTION_EVENT:
            {
                if (dumpData)
                {
                    Debug.Log ("ENGINE: entered MANAGE_ACTION_EVENT");
                }
                
                break;
            }
        }
        
        
        currentState    = STATE_MANAGE;
    }
    
    /// <summary>
    /// Mirrors EnterManageState by reading the same lauchManageStateAction, so that value must stay
    /// unchanged while managing. It does not check currentState; calling it from any state, DEAD
    /// included, forces STATE_IDLE.
    /// </summary>
    public void ReturnFromManageState ()
    {
        switch (lauchManageStateAction)
        {
            case MANAGE_ACTION_NONE:
            {
                // do nothing!
            break;
            }
            
            case MANAGE_ACTION_MENU:
            {
                clGameRefs.pMenuManager.pScript.RequestClearMenu ();
            break;
            }
            
            case MANAGE_ACTION_EVENT:
            {
                if (dumpData)
                {
                    Debug.Log ("ENGINE: exited MANAGE_ACTION_EVENT");
                }
            
            break;
            }
        }
    
        clNotificationCenter.PostNotification (this, "NTF_GLB_UNPAUSE_ANIMATIONS");
        currentState    = STATE_IDLE;
    }
    
    /// <summary>
    /// Runs once on game over. It removes the skip-tutorial observer even if none was added, then
    /// calls Finish on the four objects.
    /// </summary>
    void FinishObjects ()
    {
        clNotificationCenter.RemoveObserver (this, "NTF_SKIP_TUTORIAL");
        
        
        
        // kill jumper instance
        jumper.Finish ();

        // kill enemy-factory instance
        enemyFactory.Finish ();

        // kill maestro
        maestro.Finish ();

        // kill enemy-dispenser instance
        enemyDispenser.Finish ();
    }
    
    public void NTF_SKIP_TUTORIAL ()
    {
        clTutorial.instance.SkipTutorial ();
    }

	// Update is called once per frame
	void Update () 
	{
		if (allowScrollFactorManipulator)
		{
			scrollFactor = scrollFactorManipulator;
		}
		
		// While clGameData.pPaused is set, no state advances and elapsedTime does not grow.
		if (pEnabled && !clGameData.pPaused)
		{

			switch (currentState)
			{
				case STATE_INIT :
				{
					enemyFactory.Init ();
					jumper.Init ();
					maestro.Init ();
					enemyDispenser.Init ();
                    
					elapsedTime = 0;
					currentState = STATE_START_GAME;
				break;
				}

				case STATE_START_GAME :
				{
					elapsedTime += Time.deltaTime;

					maestro.Process ();

					

					// Both conditions must hold. If the maestro goes idle at 0.3 s, the engine
					// still waits until 0.5 s; if the maestro is busy past 0.5 s, the engine keeps
					// waiting.
					if (elapsedTime >= 0.5F)
					{
						if (maestro.currentState == clMaestro.STATE_IDLE)
						{

							elapsedTime = 0;
							
                            if (!tutorialModeActive)
                            {
                                enemyDispenser.StartPatternMode ();
                            }
                            else
                            {
                                enemyDispenser.StartTutorialMode ();

                            }
							



							currentState = STATE_IDLE;
						}
					}
				break;
				}

				case STATE_IDLE :
				{
					maestro.Process ();
					jumper.Process ();

					enemyFactory.Process ();
					enemyDispenser.Process ();

					// Game over is checked after the frame's processing. Because of the else, a
					// pending manage request is skipped on that frame, and the DEAD state then
					// blocks any new one.
					if (maestro.currentState == clMaestro.STATE_GAME_OVER)
					{
                        if (dumpData)
                        {
                            Debug.Log ("ENGINE: GAME OVER!");
                        }

						FinishObjects ();

						currentState = STATE_DEAD;

						clGameRefs.pHUD.pObject.SetActive (false);

						enemyDispenser.SendEnemiesUnder ();

						clRoadManager.GetInstance ().GameOverEvent ();

						clGameRefs.pGameManager.mEventPlayerGameOver ();

						clGameRefs.pSoundManager.mPlaySound (clGameDefs.cSOUND_GAME_OVER);
					}
					else
                    if (requestStateManageFlag)
                    {
                        EnterManageState ();
                    }

				break;
				}
                
                // Nothing is processed here, so game objects stay frozen until
                // ReturnFromManageState.
                case STATE_MANAGE :
                {
                    switch (lauchManageStateAction)
                    {
                        case MANAGE_ACTION_NONE :
                        {
                            
                            // do nothing!
                        break;
                        }
                        
                        case MANAGE_ACTION_MENU :
                        {
                            
                            // do nothing!
                        break;
                        }
                        
                        case MANAGE_ACTION_EVENT :
                        {
                            // do nothing
                                    
                        break;
                        }
                        
                    }
                    
                break;
                }

				// After game over, the maestro, jumper and factory keep processing, but the
				// dispenser does not.
				case STATE_DEAD :
				{
					maestro.Process ();
					jumper.Process ();

					enemyFactory.Process ();
				break;
				}
			}
		}
	}
}
