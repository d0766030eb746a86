/*
 * Runs the game-over screen. Start saves the profile, reads the score record and star balance, and
 * chooses whether a timed gift or a video-reward button appears. Update then steps a state
 * machine: it waits for the main pivot to stop, counts each nonzero data field up to its target in
 * visible steps, and then idles. Separately, Update enables the buttons once the menu is idle and
 * no press is held. Notifications arrive through methods named after the observed names, and
 * several call CutTheCrap first to jump the counters to their final values; gift timing and gift
 * turn are static, so they carry over between screens.
 */
using UnityEngine;

public class clSubGameOver : clSubMenu
{
	/// <summary>
	/// State values of the switch in Update; the first state moves on to the second by an
	/// increment, so those two stay consecutive.
	/// </summary>
	private const int STATE_WAIT_STOP_MOVING = 0;
	private const int STATE_SETUP_NEXT_BANG_FIELD = 1;
	private const int STATE_BANG_FIELD = 2;
	/// <summary>
	/// STATE_BANG_OVER lasts one frame before moving to STATE_IDLE, which is also the state
	/// CutTheCrap forces.
	/// </summary>
	private const int STATE_BANG_OVER = 30;
	private const int STATE_IDLE = 40;

	public TextMesh txtLocTitle;
	public TextMesh txtLocBtnRewardStars;
	public TextMesh[] pDataDesc;
	public TextMesh[] pDataValues;
	/// <summary>
	/// These index pDataDesc, pDataValues and both value buffers, but the code uses the literals 0,
	/// 1 and 2 rather than these names, so the two must agree.
	/// </summary>
	public const int DV_LEVEL_SCORE = 0;
	public const int DV_TOTAL_SCORE = 1;
	public const int DV_TOTAL_STARS = 2;
	public const int DATA_FIELD_COUNT = 3;
	/// <summary>
	/// Filled by mGetScore in Start; only pCurrent, pBest, pPrevious and pNewBest feed the
	/// counters.
	/// </summary>
	private clSubGameOver.stScore pScore;
	/// <summary>
	/// Static, so the 30-second first-gift delay is set only by the first game-over screen that
	/// starts, not by each one.
	/// </summary>
	public static bool hasInitializedGiftTimeInFirstRun = false;
	/// <summary>
	/// Gift amount by turn: turn 0 gives 100 and turns 1 and 2 give 50; ExecuteGift stops advancing
	/// at the last index, so every later gift gives 50.
	/// </summary>
	public static int[] cFREE_GIFT_STAR_AMOUNT = new int[]
	{
		100,
		50,
		50
	};
	public static int currentFreeGiftTurn = 0;
	/// <summary>
	/// Start uses this as the star counter's starting value, so the count runs from it up to the
	/// current balance.
	/// </summary>
	public static int oldStarCount;
	public int currentState;
	public int currentFieldIndex;
	/// <summary>
	/// A field's step is its target divided by this, so most fields finish in about five or six
	/// steps.
	/// </summary>
	private const int INCREMENT_STEPS_PER_FIELD = 5;
	/// <summary>
	/// One step runs when more than this many seconds have built up, and never more than one step
	/// per frame.
	/// </summary>
	private const float INCREMENT_DELAY_PER_STEP = 0.016f;
	/// <summary>
	/// dataTargetValues holds the final values; dataBufferValues holds what is shown while counting
	/// toward them.
	/// </summary>
	private int[] dataTargetValues;
	private int[] dataBufferValues;
	private int currentFieldIncrementAmount;
	private float incrementElapsedTime;
	private bool soundCounterFlipState;
	private float elapsedTime;
	public clMenuPositionComponent pMainPivot;
	public Texture2D gameIconShare;
	public Transform dataPivotTransform;
	public Transform currencyPivot;
	public SpriteRenderer currencySprite;
	public GameObject pFreeCoinsPivot;
	private bool freeCoinsButtonIsActive;
	/// <summary>
	/// Id returned by the waiting popup in NTF_FREE_COINS_BTN, used later by KillIncentivisedPopup
	/// to dismiss it.
	/// </summary>
	private int popupIncentivised_ID;
	public TextMesh txtRewardAmount;
	public clMenuTouchComponent pVideoRewardTouchComponent;
	public const int cVIDEO_REWARD_STAR_AMOUNT = 250;
	public clMenuColorFader videoRewardColorFader;
	public const int cGIFT_INTERVAL_IN_SECONDS = 240;
	/// <summary>
	/// Compared against Time.time, so it counts seconds since the application started.
	/// </summary>
	public static double nextGiftTime;
	public clMenuColorFader giftColorFader;
	public GameObject pGiftPivot;
	public clMenuTouchComponent pFreeGiftTouchComponent;
	public SpriteRenderer[] themedSprites;
	public TextMesh[] themedTexts;
	public SpriteRenderer[] themedSplitters;
	public clMenuColorFader tapToRestartFader;
	public clMenuTouchComponent[] buttonsToActivateArray;
	/// <summary>
	/// Once true, Update stops trying to enable buttons; the three flags below pick which optional
	/// buttons get enabled with the rest.
	/// </summary>
	public bool hasEnabledButton;
	public bool willActivateUnlockRandomBall;
	public bool willActivateVideoReward;
	public bool willActivateFreeGift;
	public Transform btnTapToRetry;

	private void Start()
	{
		// The first screen of the session schedules the first gift 30 seconds ahead; later screens
		// keep the shared timer.
		if (!clSubGameOver.hasInitializedGiftTimeInFirstRun)
		{
			clSubGameOver.hasInitializedGiftTimeInFirstRun = true;
			clSubGameOver.nextGiftTime = Time.time + 30f;
		}
		// All buttons start disabled, and Update enables them only after the menu is idle.
		this.hasEnabledButton = false;
		for (int i = 0; i < this.buttonsToActivateArray.Length; i++)
		{
			this.buttonsToActivateArray[i].SetInputEnabled(false);
		}
		this.pFreeGiftTouchComponent.SetInputEnabled(false);
		this.pVideoRewardTouchComponent.SetInputEnabled(false);
		this.txtLocBtnRewardStars.text = clLocStrings.cLST_SUB_GAME_OVER_FREE[clGameData.pLocalization.pLanguageIdx];
		this.pDataDesc[0].text = clLocStrings.cLST_SUB_GAME_OVER_DESC_SCORE[clGameData.pLocalization.pLanguageIdx];
		this.pDataDesc[1].text = clLocStrings.cLST_SUB_GAME_OVER_DESC_BEST[clGameData.pLocalization.pLanguageIdx];
		this.pFreeCoinsPivot.SetActive(false);
		this.freeCoinsButtonIsActive = false;
		this.txtRewardAmount.text = cVIDEO_REWARD_STAR_AMOUNT.ToString();
		this.pGiftPivot.SetActive(false);
		this.elapsedTime = 0f;
		this.dataTargetValues = new int[DATA_FIELD_COUNT];
		this.dataBufferValues = new int[DATA_FIELD_COUNT];
		// Data is saved before the score is read, and the three targets are taken from the profile
		// right after.
		clGameRefs.pProfileManager.mSaveData();
		clGameRefs.pProfileManager.mGetScore(ref this.pScore.pPrevious, ref this.pScore.pCurrent, ref this.pScore.pBest, ref this.pScore.pNewBest);
		this.dataTargetValues[0] = this.pScore.pCurrent;
		this.dataTargetValues[1] = this.pScore.pBest;
		this.dataTargetValues[2] = clGameRefs.pProfileManager.mGetShopTokens();
		// Zeroes every counter, then fields 1 and 2 get their own starting values below, so only
		// field 0 counts up from zero.
		this.ResetValueFields();
		// On a new best, the best counter starts at the previous score and climbs to the new best;
		// otherwise it starts already at its target.
		if (this.pScore.pNewBest)
		{
			this.dataBufferValues[1] = this.pScore.pPrevious;
			this.pDataValues[1].text = clAuxFunctions.mFormatValue(this.pScore.pPrevious);
		}
		else
		{
			this.dataBufferValues[1] = this.pScore.pBest;
			this.pDataValues[1].text = clAuxFunctions.mFormatValue(this.pScore.pBest);
		}
		this.dataBufferValues[2] = clSubGameOver.oldStarCount;
		this.pDataValues[2].text = clAuxFunctions.mFormatValue(clSubGameOver.oldStarCount) + " x";
		this.currentState = STATE_WAIT_STOP_MOVING;
		// Must run after the counters are set up; it decides which optional buttons the Update
		// loop will enable.
		this.EvaluateFreeCoinsOpportunity();
		clSubGameOver.PlayMusic();
	}

	/// <summary>
	/// Copies the theme manager's menu colours onto every themed sprite, text, splitter, fader and
	/// the currency icon.
	/// </summary>
	public void ApplyTheme()
	{
		for (int i = 0; i < this.themedSprites.Length; i++)
		{
			this.themedSprites[i].color = clThemeManager.themeMenuButtonColor;
		}
		for (int j = 0; j < this.themedTexts.Length; j++)
		{
			this.themedTexts[j].color = clThemeManager.themeMenuTextColor;
		}
		for (int k = 0; k < this.themedSplitters.Length; k++)
		{
			this.themedSplitters[k].color = clThemeManager.themeMenuButtonColor;
		}
		this.tapToRestartFader.fadedInColor = clThemeManager.themeMenuFaderColor;
		this.videoRewardColorFader.fadedInColor = clThemeManager.themeMenuFaderColor;
		this.giftColorFader.fadedInColor = clThemeManager.themeMenuFaderColor;
		this.videoRewardColorFader.fadedOutColor = clThemeManager.themeMenuButtonColor;
		this.giftColorFader.fadedOutColor = clThemeManager.themeMenuButtonColor;
		this.currencySprite.color = clThemeManager.themeMenuCurrencyColor;
	}

	/// <summary>
	/// Checks for the menu track by name before starting it, so both this screen and
	/// clSubMain.Start can call it each time they open.
	/// </summary>
	public static void PlayMusic()
	{
		if (!clGameRefs.pSoundManager.mIsMusicPlaying("00_Music_Menu"))
		{
			clGameRefs.pSoundManager.mPlayMusic(clGameDefs.cMUSIC_MENU, true, 0);
		}
	}

	/// <summary>
	/// Sets each buffer to 0 and writes "0" into each value text.
	/// </summary>
	private void ResetValueFields()
	{
		for (int i = 0; i < DATA_FIELD_COUNT; i++)
		{
			this.dataBufferValues[i] = 0;
			this.pDataValues[i].text = this.dataBufferValues[i].ToString();
		}
	}

	/// <summary>
	/// The switch drives the counting animation; the block after it enables the buttons once,
	/// independently of the counting.
	/// </summary>
	private void Update()
	{
		switch (this.currentState)
		{
		case STATE_WAIT_STOP_MOVING:
			// Counting waits until the main pivot has finished springing into place.
			if (this.pMainPivot.IsIdle())
			{
				// Starting at -1 lets the next state's increment land on field 0.
				this.currentFieldIndex = -1;
				this.currentState++;
			}
			break;
		case STATE_SETUP_NEXT_BANG_FIELD:
		{
			// Moves to the next field, then skips any field whose target is 0; the loop ends at
			// the first nonzero target or past the last field, and the guard caps it at 500
			// passes.
			this.currentFieldIndex++;
			int loopGuard = 0;
			while (true)
			{
				loopGuard++;
				if (this.currentFieldIndex >= DATA_FIELD_COUNT)
				{
					break;
				}
				if (this.dataTargetValues[this.currentFieldIndex] != 0)
				{
					break;
				}
				this.currentFieldIndex++;
				if (loopGuard > 500)
				{
					UnityEngine.Debug.Log("WARNING: Loop prevent trigger! Something is wrong...");
					break;
				}
			}
			// A field is found: both its label and value scale in, and the step size is set before
			// counting starts.
			if (this.currentFieldIndex < DATA_FIELD_COUNT)
			{
				if (this.pDataDesc[this.currentFieldIndex] != null)
				{
					clMenuScaler scaler = this.pDataDesc[this.currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
					if (scaler != null)
					{
						scaler.ScaleIn(false);
					}
				}
				if (this.pDataValues[this.currentFieldIndex] != null)
				{
					clMenuScaler scaler = this.pDataValues[this.currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
					if (scaler != null)
					{
						scaler.ScaleIn(false);
					}
				}
				// Integer division, floored at 1. Target 1234 gives 246 per step: 246, 492, 738,
				// 984, 1230, then 1476 is clamped to 1234 on the sixth step. Target 3 gives 0,
				// raised to 1, so it counts 1, 2, 3.
				this.currentFieldIncrementAmount = this.dataTargetValues[this.currentFieldIndex] / INCREMENT_STEPS_PER_FIELD;
				if (this.currentFieldIncrementAmount <= 0)
				{
					this.currentFieldIncrementAmount = 1;
				}
				this.incrementElapsedTime = 0f;
				this.currentState = STATE_BANG_FIELD;
			}
			else
			{
				this.currentState = STATE_BANG_OVER;
			}
			break;
		}
		case STATE_BANG_FIELD:
			this.incrementElapsedTime += Time.deltaTime;
			// The timer resets to zero after each step, so leftover time is not carried into the
			// next step.
			if (this.incrementElapsedTime > INCREMENT_DELAY_PER_STEP)
			{
				this.soundCounterFlipState = !this.soundCounterFlipState;
				this.incrementElapsedTime = 0f;
				this.dataBufferValues[this.currentFieldIndex] += this.currentFieldIncrementAmount;
				// On reaching or passing the target, the value is clamped, the label scales out,
				// the value is set scaled out, and the next field is set up on the following
				// frame.
				if (this.dataBufferValues[this.currentFieldIndex] >= this.dataTargetValues[this.currentFieldIndex])
				{
					this.dataBufferValues[this.currentFieldIndex] = this.dataTargetValues[this.currentFieldIndex];
					if (this.pDataDesc[this.currentFieldIndex] != null)
					{
						clMenuScaler scaler = this.pDataDesc[this.currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
						if (scaler != null)
						{
							scaler.ScaleOut(false);
						}
					}
					if (this.pDataValues[this.currentFieldIndex] != null)
					{
						clMenuScaler scaler = this.pDataValues[this.currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
						if (scaler != null)
						{
							scaler.SetScaledOut();
						}
					}
					this.currentState = STATE_SETUP_NEXT_BANG_FIELD;
				}
				// Field 2 is the star balance and is shown with an " x" suffix, as Start does.
				if (this.currentFieldIndex == 2)
				{
					this.pDataValues[this.currentFieldIndex].text = clAuxFunctions.mFormatValue(this.dataBufferValues[this.currentFieldIndex]) + " x";
				}
				else
				{
					this.pDataValues[this.currentFieldIndex].text = clAuxFunctions.mFormatValue(this.dataBufferValues[this.currentFieldIndex]);
				}
			}
			break;
		case STATE_BANG_OVER:
			this.currentState = STATE_IDLE;
			break;
		case STATE_IDLE:
			break;
		}
		// Runs every frame until it succeeds. If a press is held when the menu settles, the
		// buttons stay disabled until it is released.
		if (!this.hasEnabledButton && clGameRefs.pMenuManager.pScript.IsMenuIdle())
		{
			bool isInputDown = false;
			// On desktop the Fire1 button counts as a press; on any device, a touch does.
			if (SystemInfo.deviceType == DeviceType.Desktop && Input.GetButton("Fire1"))
			{
				isInputDown = true;
			}
			if (Input.touchCount > 0)
			{
				isInputDown = true;
			}
			if (!isInputDown)
			{
				if (this.willActivateFreeGift)
				{
					this.pFreeGiftTouchComponent.SetInputEnabled(true);
				}
				if (this.willActivateVideoReward)
				{
					this.pVideoRewardTouchComponent.SetInputEnabled(true);
				}
				for (int i = 0; i < this.buttonsToActivateArray.Length; i++)
				{
					this.buttonsToActivateArray[i].SetInputEnabled(true);
				}
				this.hasEnabledButton = true;
			}
		}
	}

	/// <summary>
	/// Springs the main pivot in with no delay and adds the fading background shadow from
	/// clSubMenu.
	/// </summary>
	public override void SpringInComponents()
	{
		this.pMainPivot.SpringToShowingPosition(0f);
		this.AttachShadow();
	}

	public override void SpringOutComponents()
	{
		this.pMainPivot.SpringToHiddenPosition(0f);
		this.RemoveShadow();
	}

	/// <summary>
	/// Every name added here is removed in UnRegisterObservers, and each has a public method of the
	/// same name in this class; keep all three in step.
	/// </summary>
	public override void RegisterObservers()
	{
		base.RegisterObservers();
		clNotificationCenter.AddObserver(this, "NTF_GO_MENU_BTN");
		clNotificationCenter.AddObserver(this, "NTF_TRY_AGAIN_BTN");
		clNotificationCenter.AddObserver(this, "NTF_GAME_CENTER");
		clNotificationCenter.AddObserver(this, "NTF_FACEBOOK_RANT");
		clNotificationCenter.AddObserver(this, "NTF_GO_SHOP_BTN");
		clNotificationCenter.AddObserver(this, "NTF_FREE_COINS_BTN");
		clNotificationCenter.AddObserver(this, "NTF_INCENTIVISED_REWARD_COMPLETE");
		clNotificationCenter.AddObserver(this, "NTF_INCENTIVISED_VIDEO_AVAILABLE");
		clNotificationCenter.AddObserver(this, "NTF_INCENTIVISED_VIDEO_FAILED");
		clNotificationCenter.AddObserver(this, "NTF_GIFT_BTN");
		clNotificationCenter.AddObserver(this, "NTF_RESTOREDATAPIVOTS");
		clNotificationCenter.AddObserver(this, "NTF_FACE_LIKE");
	}

	public override void UnRegisterObservers()
	{
		base.UnRegisterObservers();
		clNotificationCenter.RemoveObserver(this, "NTF_GO_MENU_BTN");
		clNotificationCenter.RemoveObserver(this, "NTF_TRY_AGAIN_BTN");
		clNotificationCenter.RemoveObserver(this, "NTF_GAME_CENTER");
		clNotificationCenter.RemoveObserver(this, "NTF_FACEBOOK_RANT");
		clNotificationCenter.RemoveObserver(this, "NTF_GO_SHOP_BTN");
		clNotificationCenter.RemoveObserver(this, "NTF_FREE_COINS_BTN");
		clNotificationCenter.RemoveObserver(this, "NTF_INCENTIVISED_REWARD_COMPLETE");
		clNotificationCenter.RemoveObserver(this, "NTF_INCENTIVISED_VIDEO_AVAILABLE");
		clNotificationCenter.RemoveObserver(this, "NTF_INCENTIVISED_VIDEO_FAILED");
		clNotificationCenter.RemoveObserver(this, "NTF_GIFT_BTN");
		clNotificationCenter.RemoveObserver(this, "NTF_RESTOREDATAPIVOTS");
		clNotificationCenter.RemoveObserver(this, "NTF_FACE_LIKE");
	}

	private void UnlockRandomBall()
	{
	}

	/// <summary>
	/// Turns the currency and data pivots back on.
	/// </summary>
	public void NTF_RESTOREDATAPIVOTS()
	{
		this.currencyPivot.gameObject.SetActive(true);
		this.dataPivotTransform.gameObject.SetActive(true);
	}

	/// <summary>
	/// Grants the current turn's gift: it sets the popup's amount, shows the congratulations popup,
	/// adds and saves the stars, refreshes the balance, advances the turn, and reports the gift
	/// mission event.
	/// </summary>
	private void ExecuteGift()
	{
		int giftAmount = clSubGameOver.cFREE_GIFT_STAR_AMOUNT[clSubGameOver.currentFreeGiftTurn];
		clPopupEarnedStars.rewardAmount = giftAmount;
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(7, clLocStrings.cLST_POPUP_TITLE_CONGRATULATIONS[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_YOU_EARNED[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);
		clGameRefs.pProfileManager.mAddShopTokens(giftAmount);
		clGameRefs.pProfileManager.mSaveData();
		this.UpdatePlayerCurrency();
		// Turn 2 is the last index, so the turn stops there.
		if (clSubGameOver.currentFreeGiftTurn < clSubGameOver.cFREE_GIFT_STAR_AMOUNT.Length - 1)
		{
			clSubGameOver.currentFreeGiftTurn++;
		}
		clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_COLLECT_A_GIFT, 1, null);
		this.RepositionTapToRestart();
	}

	/// <summary>
	/// Ends the counting at once: it forces STATE_IDLE, scales every label out, and writes each
	/// field's formatted target (field 2 without the " x" suffix). It does nothing if the state is
	/// already idle.
	/// </summary>
	private void CutTheCrap()
	{
		if (this.currentState != STATE_IDLE)
		{
			this.currentState = STATE_IDLE;
			for (int i = 0; i < DATA_FIELD_COUNT; i++)
			{
				if (this.pDataDesc[i] != null)
				{
					clMenuScaler scaler = this.pDataDesc[i].gameObject.GetComponent<clMenuScaler>();
					if (scaler != null)
					{
						scaler.ScaleOut(false);
					}
				}
				if (this.pDataValues[i] != null)
				{
					clMenuScaler scaler = this.pDataValues[i].gameObject.GetComponent<clMenuScaler>();
					if (scaler != null)
					{
						scaler.SetScaledOut();
					}
				}
				this.pDataValues[i].text = clAuxFunctions.mFormatValue(this.dataTargetValues[i]);
			}
		}
	}

	/// <summary>
	/// Sets only the local y to 1.14 and keeps x and z.
	/// </summary>
	private void SetDataPivotCenterScreen()
	{
		this.dataPivotTransform.localPosition = new Vector3(this.dataPivotTransform.localPosition.x, 1.14f, this.dataPivotTransform.localPosition.z);
	}

	/// <summary>
	/// Shows the profile's current star balance in field 2.
	/// </summary>
	private void UpdatePlayerCurrency()
	{
		this.pDataValues[2].text = clAuxFunctions.mFormatValue(clGameRefs.pProfileManager.mGetShopTokens());
	}

	/// <summary>
	/// The gift wins over the video reward. When a gift is due, the timer is pushed 240 seconds
	/// ahead. With neither a gift nor video rewards, only the retry button moves.
	/// </summary>
	private void EvaluateFreeCoinsOpportunity()
	{
		bool isGiftDue = false;
		if (Time.time > clSubGameOver.nextGiftTime)
		{
			isGiftDue = true;
			clSubGameOver.nextGiftTime = Time.time + cGIFT_INTERVAL_IN_SECONDS;
		}
		if (isGiftDue)
		{
			this.pGiftPivot.SetActive(true);
			this.willActivateFreeGift = true;
		}
		else if (clGameRefs.pAdManager.pVideoRewardEnabled)
		{
			this.ShowFreeCoinsVideoAd();
		}
		else
		{
			this.RepositionTapToRestart();
		}
	}

	/// <summary>
	/// Puts the retry button at local position (0, -1.35, 0).
	/// </summary>
	public void RepositionTapToRestart()
	{
		this.btnTapToRetry.localPosition = new Vector3(0f, -1.35f, 0f);
	}

	/// <summary>
	/// Shows the video-reward button and marks it for enabling by Update.
	/// </summary>
	private void ShowFreeCoinsVideoAd()
	{
		this.freeCoinsButtonIsActive = true;
		this.pFreeCoinsPivot.SetActive(true);
		this.willActivateVideoReward = true;
	}

	private void HideFreeCoinsVideoAd()
	{
		this.freeCoinsButtonIsActive = false;
		this.pFreeCoinsPivot.SetActive(false);
	}

	/// <summary>
	/// Starts the video-reward flow: with no connection it shows an error popup; otherwise it
	/// finishes the counters, hides the button, requests a video and shows a waiting popup until
	/// NTF_INCENTIVISED_VIDEO_AVAILABLE or NTF_INCENTIVISED_VIDEO_FAILED arrives.
	/// </summary>
	public void NTF_FREE_COINS_BTN()
	{
		if (!clAndroidTools.mIsConnected())
		{
			clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clAppGlobals._POPUP_OK, clLocStrings.cLST_POPUP_TITLE_ERROR[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);
		}
		else
		{
			this.CutTheCrap();
			this.HideFreeCoinsVideoAd();
			clGameRefs.pAdManager.mRequestVideoReward();
			this.popupIncentivised_ID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons(5, clLocStrings.cLST_POPUP_TITLE_FREE_STARS[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_PLEASE_WAIT[clGameData.pLocalization.pLanguageIdx], string.Empty, false, 0f);
		}
	}

	/// <summary>
	/// Dismisses the waiting popup opened in NTF_FREE_COINS_BTN.
	/// </summary>
	public void KillIncentivisedPopup()
	{
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(this.popupIncentivised_ID);
	}

	/// <summary>
	/// Grants the fixed 250-star video reward, saves it, shows the congratulations popup and
	/// refreshes the star balance.
	/// </summary>
	public void NTF_INCENTIVISED_REWARD_COMPLETE()
	{
		clPopupEarnedStars.rewardAmount = cVIDEO_REWARD_STAR_AMOUNT;
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(7, clLocStrings.cLST_POPUP_TITLE_CONGRATULATIONS[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_YOU_EARNED[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);
		clGameRefs.pProfileManager.mAddShopTokens(cVIDEO_REWARD_STAR_AMOUNT);
		clGameRefs.pProfileManager.mSaveData();
		this.pDataValues[2].text = clGameRefs.pProfileManager.mGetShopTokens().ToString();
		this.UpdatePlayerCurrency();
		this.RepositionTapToRestart();
	}

	/// <summary>
	/// Closes the waiting popup before showing the video.
	/// </summary>
	public void NTF_INCENTIVISED_VIDEO_AVAILABLE()
	{
		this.KillIncentivisedPopup();
		clGameRefs.pAdManager.mShowVideoReward();
	}

	/// <summary>
	/// Closes the waiting popup and shows a try-again-later popup instead.
	/// </summary>
	public void NTF_INCENTIVISED_VIDEO_FAILED()
	{
		this.KillIncentivisedPopup();
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clAppGlobals._POPUP_OK, clLocStrings.cLST_POPUP_TITLE_OOPS[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);
	}

	/// <summary>
	/// Finishes the counters, calls mCtrlShow(false), clears the menu, then hands control to the
	/// game manager; the shop and try-again handlers below follow the same order.
	/// </summary>
	public void NTF_GO_MENU_BTN()
	{
		this.CutTheCrap();
		clGameRefs.pAdManager.mCtrlShow(false);
		clGameRefs.pMenuManager.pScript.RequestClearMenu();
		clGameRefs.pGameManager.mEventBtMenu();
	}

	public void NTF_GO_SHOP_BTN()
	{
		this.CutTheCrap();
		clGameRefs.pAdManager.mCtrlShow(false);
		clGameRefs.pMenuManager.pScript.RequestClearMenu();
		clGameRefs.pGameManager.mEventBtShop();
	}

	public void NTF_TRY_AGAIN_BTN()
	{
		this.CutTheCrap();
		clGameRefs.pAdManager.mCtrlShow(false);
		clGameRefs.pMenuManager.pScript.RequestClearMenu();
		clGameRefs.pGameManager.mEventBtPlayAgain();
	}

	/// <summary>
	/// Finishes the counters, then opens the leaderboard.
	/// </summary>
	public void NTF_GAME_CENTER()
	{
		this.CutTheCrap();
		clGameCenterWrapper.pInstance.mShowLeaderboard();
	}

	/// <summary>
	/// Shares a screenshot with a message holding the player's score, then reports the share
	/// mission event.
	/// </summary>
	public void NTF_FACEBOOK_RANT()
	{
		this.CutTheCrap();
		UnityEngine.Debug.Log("SHARE");
		string text = "I just scored  " + clGameRefs.pProfileManager.mGetScore() + " in #LeftBehind ! Can you beat my score?";
		clAndroidTools.ShareScreenshot(this.gameIconShare, text, "Check out Left Behind!");
		clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_SHARE_SCORE, 1, null);
	}

	/// <summary>
	/// Shows an error popup when there is no connection, and otherwise calls mCallFacebook.
	/// </summary>
	public void NTF_FACE_LIKE()
	{
		if (!clAndroidTools.mIsConnected())
		{
			clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clAppGlobals._POPUP_OK, clLocStrings.cLST_POPUP_TITLE_ERROR[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);
		}
		else
		{
			clAndroidTools.mCallFacebook();
		}
	}

	/// <summary>
	/// Hides the gift button before granting the gift.
	/// </summary>
	public void NTF_GIFT_BTN()
	{
		this.CutTheCrap();
		this.pGiftPivot.SetActive(false);
		this.ExecuteGift();
	}

	/// <summary>
	/// Score record filled by mGetScore; pNewBest selects where the best counter starts.
	/// </summary>
	private struct stScore
	{
		public int pPrevious;
		public int pCurrent;
		public int pBest;
		public bool pNewBest;
	}
}
