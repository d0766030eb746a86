/*
 * Runs the game's top-level flow as a frame-driven state machine: Update dispatches on pPrgCtrl,
 * and each sub-state (menu fade, start sequence, game over, reset) advances one step per frame and
 * hands off to the next by setting pPrgCtrl. Public mEvent* methods, called from menus and
 * gameplay, only set target states and leave the work to Update. A reset always runs FadeOut,
 * ResetData and DestroyObjs, then jumps to pResetTarget to rebuild the main menu, the shop or a
 * new level. Engine and HUD objects are created per run and published through the static
 * clGameRefs holders, which other code reads.
 */
using System;
using UnityEngine;


public class clGameManager : MonoBehaviour {
	/// <summary>
	/// Seconds after game over before giving up on a pending interstitial and showing the game-over
	/// menu anyway.
	/// </summary>
	private const float cGAMEOVER_TIMEOUT_INTERSTITIAL = 12.0f;
    /// <summary>
    /// Seconds after game over before a waiting popup appears while the interstitial is still
    /// loading.
    /// </summary>
    private const float cGAMEOVER_TIMEOUT_POPMSG = 2.0f;

    #region ENUMERATORS
    enum enMenuCtrl {Null, FadeIn, Idle, FadeOut}
	enum enPrgCtrl {Null, Idle, Start, MainMenu, Game, GameOver, Reset }
	enum enResetGame {Null, FadeOut, ResetData, DestroyObjs, MainMenu, PlayLevel, Shop }
	enum enStartSeq {Null, FadeIn, Enter, PlayerControl }
	#endregion

    #region STRUCTURES
    struct stResults {
        public float pTimeout;
        public int pMenuIdx;

        /// <summary>
        /// Fills both fields in one call.
        /// </summary>
        public void mSetUp(float aTimeout, int aMenuIdx) {
            this.pTimeout = aTimeout;
            this.pMenuIdx = aMenuIdx;
        }
    }    
    #endregion

    bool pEnabled;
	enPrgCtrl pPrgCtrl;
	enStartSeq pStartSeq;
	enResetGame pResetGame;
	enResetGame pResetTarget;
    enMenuCtrl pMainMenu;
    stResults pGameResults;
    /// <summary>
    /// Id of the waiting popup shown during game over; -1 means none has been requested for this
    /// game over.
    /// </summary>
    int pPopUpInterID;
    /// <summary>
    /// Seconds accumulated in the game-over state, reset to 0 when a run ends.
    /// </summary>
    float pDelayCounter;
    /// <summary>
    /// Copied from Time.deltaTime at the start of each active Update, so it reflects
    /// Time.timeScale.
    /// </summary>
    float pDeltaTime;
    bool pPaused;
    bool pTutorial;
	
    void mDestroyTapdaq()
    {
        GameObject temp = null;
    }

	void mCreateEngine() {		
		// Instantiates the "Engine" prefab from Resources and renames it, since Unity appends
		// "(Clone)" to instantiated objects.
		GameObject aObject = UnityEngine.Object.Instantiate(Resources.Load("Engine")) as GameObject;
		aObject.name = "Engine";

        // A fresh holder is made each run; mHoldersDestroy sets it back to null.
        clGameRefs.pEngine = new clGenericHolder<clEngine>();
		clGameRefs.pEngine.mAssign(ref aObject);
	}
		
    void mCreateHUD()
    {
        GameObject aObject = UnityEngine.Object.Instantiate(Resources.Load("HUD")) as GameObject;

        clGameRefs.pHUD = new clGenericHolder<clHUD>();
        clGameRefs.pHUD.mAssign(ref aObject);
    }

	void mCreateMainMenu(){
		// The first call finds the scene's MenuManager and initializes it; later calls, after a
		// reset, reuse the holder, advance to the next theme and show the intro menu.
		if(clGameRefs.pMenuManager == null){
			GameObject aObject = GameObject.Find("MenuManager");

			clGameRefs.pMenuManager = new clGenericHolder<clMenuManager>();
			clGameRefs.pMenuManager.mAssign(ref aObject);
			clGameRefs.pMenuManager.pScript.Initialize();
		}
		else {
			clThemeManager.GetInstance().NextTheme();
			clGameRefs.pMenuManager.pScript.RequestMenuIndex(clAppGlobals._MENU_INTRO);
		}
	}

    void mCreateMainMenuGoShop()
    {
        // Same lookup as mCreateMainMenu; on later calls it opens menu index 5 instead of the
        // intro menu, with no theme change.
        if (clGameRefs.pMenuManager == null)
        {
            GameObject aObject = GameObject.Find("MenuManager");

            clGameRefs.pMenuManager = new clGenericHolder<clMenuManager>();
            clGameRefs.pMenuManager.mAssign(ref aObject);
            clGameRefs.pMenuManager.pScript.Initialize();
        }
        else
            clGameRefs.pMenuManager.pScript.RequestMenuIndex(5);
    }

    void mHoldersEnabled(bool aEnable)
    {
        clGameRefs.pHUD.pScript.mEnabled(aEnable);
    }
		
	void mHoldersDestroy(){
		if(clGameRefs.pEngine != null){
			// Switched off at once: Destroy waits for the frame's end, and a run left from the
			// pause menu still fires its weapon, which reaches clGameRefs.pEngine.
			clGameRefs.pEngine.pObject.SetActive(false);
			UnityEngine.Object.Destroy(clGameRefs.pEngine.pObject);
			clGameRefs.pEngine = null;
		}

		if(clGameRefs.pHUD != null){
			UnityEngine.Object.Destroy(clGameRefs.pHUD.pObject);
			clGameRefs.pHUD = null;
		}
	}
    
	public void mSetPause(bool aPaused){
        pPaused = aPaused;
        // Mirrored into clGameData.pPaused, which Update checks, so none of the state machines
        // advance while paused.
        clGameData.pPaused = pPaused;
		// A time scale of 0 freezes deltaTime-driven gameplay; 1 restores normal speed.
		Time.timeScale = (pPaused ? 0.0f : 1.0f);
		clGameRefs.pSoundManager.mPause(pPaused);

		// Pausing opens menu index 4; resuming clears the menu and turns its camera off.
		if(pPaused)
			clGameRefs.pMenuManager.pScript.RequestMenuIndex(4);
		else {
			clGameRefs.pMenuManager.pScript.RequestDisableMenuCamera();
			clGameRefs.pMenuManager.pScript.RequestClearMenu();
		}
	}

    void mGameCenterPostScore()
    {
        // Reports the profile's stored score, which mEventPlayerGameOver has just updated.
        long cScore = clGameRefs.pProfileManager.mGetScore();

        string cLeaderboardID = "SCORE";

        clGameCenterWrapper.pInstance.mReportScore(cScore, cLeaderboardID);
    }

    void mInitiate(){
		// Puts every sub-state back to Null so no step of a previous sequence is resumed.
		this.pDelayCounter = 0.0f;
		this.pStartSeq = enStartSeq.Null;
		this.pResetGame = enResetGame.Null;
		this.pMainMenu = enMenuCtrl.Null;
		this.pPrgCtrl = enPrgCtrl.Null;
	}

    void mMainMenu(){
        switch(this.pMainMenu) {
            case enMenuCtrl.FadeIn:
                // The fade-in keeps running while mFade returns true; once it returns false the
                // menu sits in Idle until mMenuPlay or mEventBtTutorial requests FadeOut.
                if(!clScreenFader.mFade(-10, Color.white, 1.0f, 0.0f, 0.25f, true))
                    this.pMainMenu = enMenuCtrl.Idle;
            break;
            case enMenuCtrl.Idle:
            break;
            case enMenuCtrl.FadeOut:
                // After the fade to white finishes, the run is built behind the covered screen.
                if(!clScreenFader.mFade(-10, Color.white, 0.0f, 1.0f, 0.25f, false)){
                    this.pMainMenu = enMenuCtrl.Null;
                    this.mPlayGame();
                }
            break;
        }
    }

    void mPlayGame(){
        // Game data is reset before the engine and HUD are created so the new run starts from
        // clean values.
        clGameData.mReset();
        clGameData.pGame.pStart = (pTutorial ? clGameData.enGameStart.Tutorial : clGameData.enGameStart.Normal);

		this.mCreateEngine();
        this.mCreateHUD();
        
        // Mission slots are reset for the run and the play-game event counts one play.
        clMissionSystem.ResetMissionSlotsForNewRun();
        clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_PLAY_GAME, 1, null);

        // Hands control to mStartSequence through the Start program state.
        this.pStartSeq = enStartSeq.FadeIn;
		this.pPrgCtrl = enPrgCtrl.Start;
    }
    
    public void mMenuPlay()
    {
        // The profile's tutorial flag is cleared and saved right away, so the tutorial is offered
        // only until the first play.
        pTutorial = clGameRefs.pProfileManager.mGetTutorial();
        clGameData.pGame.pStart = (pTutorial ? clGameData.enGameStart.Tutorial : clGameData.enGameStart.Normal);

        if ( pTutorial )
        {
            clGameRefs.pProfileManager.mSetTutorial( false );
            clGameRefs.pProfileManager.mSaveData( );
            clGameRefs.pMenuManager.pScript.RequestClearMenu();
            clEngine.tutorialModeActive = true;
        }
        else
            clGameRefs.pMenuManager.pScript.RequestClearMenu();

        this.pMainMenu = enMenuCtrl.FadeOut;
    }

    void mStartSequence(){
        switch(this.pStartSeq) {
            case enStartSeq.FadeIn:
                // When the fade-in from white ends, the run is marked running and the banner is
                // shown.
                if(!clScreenFader.mFade(-10, Color.white, 1.0f, 0.0f, 0.25f, true)){
                    clGameData.pGame.pRunning = true;
                    clGameRefs.pAdManager.mShowBanner();
                    this.pStartSeq = enStartSeq.PlayerControl;
                }
            break;

            case enStartSeq.PlayerControl:
                // One extra frame passes here before the Game state, where Update does nothing and
                // gameplay runs elsewhere.
                this.pStartSeq = enStartSeq.Null;
                this.pPrgCtrl = enPrgCtrl.Game;
            break;
        }
    }
	
	void mResetGame(){
        switch(this.pResetGame) {
            case enResetGame.FadeOut:
                // The fade to white must finish before the menu is cleared and the HUD disabled,
                // so the teardown is hidden.
                if ( !clScreenFader.mFade( -10, Color.white, 0.0f, 1.0f, 0.25f, false ) )
                {
                    clGameRefs.pMenuManager.pScript.RequestClearMenu();
                    this.mHoldersEnabled(false);
                    this.pResetGame = enResetGame.ResetData;
                }
            break;
        	case enResetGame.ResetData:
                // Each following case runs on its own frame: data reset, then object destruction,
                // then the rebuild chosen by pResetTarget.
                clGameData.mReset();

                clGameRefs.pMainCamera.pScript.mReset();
                this.pResetGame = enResetGame.DestroyObjs;
            break;
            case enResetGame.DestroyObjs:
                this.mHoldersDestroy();

                GC.Collect();

                // pResetTarget is set by the caller (MainMenu, PlayLevel or Shop) before Reset
                // starts.
                this.pResetGame = pResetTarget;
            break;
        	case enResetGame.MainMenu:
				this.mInitiate();
				this.mCreateMainMenu();

                this.pMainMenu = enMenuCtrl.FadeIn;
                this.pPrgCtrl = enPrgCtrl.MainMenu;
            break;
            case enResetGame.PlayLevel:
                // mPlayGame picks the start mode from pTutorial, which the caller has already set.
                this.mInitiate();
                this.mPlayGame();
            break;

            case enResetGame.Shop:
                this.mInitiate();
                this.mCreateMainMenuGoShop();

                this.pMainMenu = enMenuCtrl.FadeIn;
                this.pPrgCtrl = enPrgCtrl.MainMenu;
            break;
        }
	}

    void mGameOver(){
        // Example: with no interstitial requested, the game-over menu is requested once 0.5 s have
        // passed; with one requested but not loaded, the popup appears at 2 s and the menu at 12
        // s.
        this.pDelayCounter += this.pDeltaTime;
        if(this.pDelayCounter >= 0.5f){
            if(clGameRefs.pAdManager.pRequest.pInterstitial){
                if(clGameRefs.pAdManager.mIsInterstitialLoaded()){
                    clGameRefs.pAdManager.mShowInterstitial();
                    // Idle waits for mShowGameResults to be called to bring up the results.
                    this.pPrgCtrl = enPrgCtrl.Idle;
                }else{
                    // The id check keeps the popup from being requested again on every frame after
                    // 2 s.
                    if(this.pDelayCounter>=clGameManager.cGAMEOVER_TIMEOUT_POPMSG && this.pPopUpInterID==-1){
						pPopUpInterID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons (clPopupManager.enType.Default, string.Empty, string.Empty, string.Empty, false, 0.0f);
                    }
                    if(this.pDelayCounter>=clGameManager.cGAMEOVER_TIMEOUT_INTERSTITIAL)
                        mRequestGameOverMenu();
                }
            }else {
                mRequestGameOverMenu();
            }
        }
    }

    private void mRequestGameOverMenu(){
        // Passes false to mCtrlShow before the results menu opens.
        clGameRefs.pAdManager.mCtrlShow(false);

        // Dismisses the waiting popup only if one was opened during this game over.
        if(pPopUpInterID>-1){
            clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(pPopUpInterID);
        }

        clGameRefs.pMenuManager.pScript.RequestMenuIndex(2);
        // Null matches no case in Update, so the game-over state stops running.
        pPrgCtrl = enPrgCtrl.Null;
    }

    public void mShowGameResults(){
        // Acts only after an interstitial has moved the state to Idle, the run has ended and the
        // results menu (index 2) isn't already open, so repeated calls don't reopen it.
        if(this.pPrgCtrl==enPrgCtrl.Idle && !clGameData.pGame.pRunning && clGameRefs.pMenuManager.pScript.activeSubMenuIndex!=2){
            mRequestGameOverMenu();
        }
    }

    public void mStart(){
        // Called from outside to leave Null; until then Update does nothing.
        mCreateMainMenu();
        pMainMenu = enMenuCtrl.FadeIn;
        pPrgCtrl = enPrgCtrl.MainMenu;
    }

	public void mEventPlayerGameOver(){
        // Mission events are sent before the tutorial check, so tutorial runs also report their
        // score.
        clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_SCORE, clGameData.pProperties.pScore, null);
        clMissionSystem.EvaluateMissionSlotsCompletion();

		clGameData.pGame.pRunning = false;
		
		// Ending a tutorial run skips results and rewards and restarts straight into a level;
		// pTutorial is now false, so mPlayGame starts it in Normal mode.
		if(clGameData.pGame.pStart == clGameData.enGameStart.Tutorial){
            clEngine.tutorialModeActive = false;
            pTutorial = false;
            this.pResetGame = enResetGame.FadeOut;
            this.pResetTarget = enResetGame.PlayLevel;
            this.pPrgCtrl = enPrgCtrl.Reset;
		}else {
			
			clGameRefs.pAdManager.mAvaliate();
			
            clGameRefs.pHUD.pScript.mEnabled(false);
            clGameRefs.pProfileManager.mSetScore(clGameData.pProperties.pScore);
			
            // The token count before adding this run's tokens is kept for clSubGameOver.
            clSubGameOver.oldStarCount = clGameRefs.pProfileManager.mGetShopTokens( );
			clGameRefs.pProfileManager.mAddShopTokens(clGameData.pProperties.pTokens);
			clGameRefs.pProfileManager.mSaveData();
			
            mGameCenterPostScore();

            this.pGameResults.mSetUp(8.0f, 2);

            // Clears the popup id and timer that mGameOver relies on for this game over.
            this.pPopUpInterID = -1;
			this.pDelayCounter = 0.0f;
			
			this.pPrgCtrl = enPrgCtrl.GameOver;
		}
		
	}

    public void mEventBtMenu(){
        // Unpausing first is needed: Update skips everything while clGameData.pPaused is set, so
        // the reset would never start.
        mSetPause(false);

        clGameRefs.pEngine.pScript.mEnabled(false);
        // The engine is disabled before the fade-out, which takes several frames.
        this.pResetGame = enResetGame.FadeOut;
        this.pResetTarget = enResetGame.MainMenu;
        this.pPrgCtrl = enPrgCtrl.Reset;
    }

    public void mEventBtShop()
    {
        mSetPause(false);

        clGameRefs.pEngine.pScript.mEnabled(false);
        this.pResetGame = enResetGame.FadeOut;
        this.pResetTarget = enResetGame.Shop;
        this.pPrgCtrl = enPrgCtrl.Reset;
    }

	public void mEventBtPlayAgain()
	{
		// Called from the game-over menu; it neither unpauses nor disables the engine, unlike
		// mEventBtRetry.
		clEngine.tutorialModeActive = false;
        this.pResetGame = enResetGame.FadeOut;
        this.pResetTarget = enResetGame.PlayLevel;
        this.pPrgCtrl = enPrgCtrl.Reset;
	}

	public void mEventBtContinue()
	{
        mSetPause(false);
	}

    public void mEventBtRetry(){
        mSetPause(false);
        clGameRefs.pEngine.pScript.mEnabled(false);
        this.pResetGame = enResetGame.FadeOut;
        this.pResetTarget = enResetGame.PlayLevel;
        this.pPrgCtrl = enPrgCtrl.Reset;
    }
    
    public void mEventBtTutorial()
    {
        // Sets the same state mMenuPlay sets for a first-time tutorial, without touching the saved
        // profile flag.
        pTutorial = true;
        clEngine.tutorialModeActive = true;
        clGameData.pGame.pStart = clGameData.enGameStart.Tutorial;
        
		clGameRefs.pMenuManager.pScript.RequestClearMenu();
        this.pMainMenu = enMenuCtrl.FadeOut;
    }

    public void mEventTutorialEnd()
    {
        // Same restart into a normal level as the tutorial branch of mEventPlayerGameOver, without
        // its mission events.
        clGameData.pGame.pRunning = false;
        clEngine.tutorialModeActive = false;
        pTutorial = false;
        this.pResetGame = enResetGame.FadeOut;
        this.pResetTarget = enResetGame.PlayLevel;
        this.pPrgCtrl = enPrgCtrl.Reset;
    }
	// Use this for initialization
	void Awake()
    {
        // Subscribes to the "NTF_PAUSE" notification that the HUD's pause button posts; the
        // NTF_PAUSE method below handles it.
        clNotificationCenter.AddObserver( this, "NTF_PAUSE" );
    }
	
	void Start () {
        // Publishes this instance through clGameRefs.pGameManager.
        clGameRefs.pGameManager = this.transform.GetComponent<clGameManager>();

        this.pEnabled=true;
        this.pPrgCtrl = enPrgCtrl.Null;		
	}
	
	void Update () {
        // Nothing advances while disabled or paused, including fades and the game-over timer.
        if(this.pEnabled && !clGameData.pPaused){
            this.pDeltaTime = Time.deltaTime;

            switch(this.pPrgCtrl) {
                case enPrgCtrl.Idle:
                break;
                case enPrgCtrl.MainMenu:
                    this.mMainMenu();
                break;
                case enPrgCtrl.Start:
                    this.mStartSequence();
                break;
                case enPrgCtrl.Game:
                break;
                case enPrgCtrl.GameOver:
                    this.mGameOver();
                break;
                case enPrgCtrl.Reset:
                    this.mResetGame();
                break;
            }
        }
	}

    public void NTF_PAUSE( clNotification aNotification )
    {
		// Each notification flips the pause state, so the same button both pauses and resumes.
		mSetPause( !pPaused );
    }
}
