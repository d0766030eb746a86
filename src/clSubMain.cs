/*
 * Runs the main menu screen. Start plays menu music, and when missions are accomplished it
 * highlights the missions button with a sound, a particle and a count of flagged mission slots.
 * Button notifications registered in RegisterObservers map to same-named methods that start play,
 * open other menus or call platform helpers. A static flag records whether the menu's pivots are
 * sprung in.
 */
using System;
using UnityEngine;

public class clSubMain : clSubMenu
{
	public clMenuPositionComponent pMainPivot;
	public clMenuPositionComponent pTopPivot;
	public clMenuScaler missionsScaler;
	public GameObject missionCounterPivot;
	public TextMesh txtMissionCounter;
	public SpriteRenderer[] themedSprites;
	public clMenuColorFader tapToPlayFader;
	public SpriteRenderer logoSprite;
	public static bool canPlayFakePlayerSound = false;

	private void Start()
	{
		if (this.pMainPivot == null)
		{
			UnityEngine.Debug.Log("ERROR: Main Pivot is null");
		}
		clSubGameOver.PlayMusic();
		// The counter shows how many mission slots have displayEndGameAchievement equal to 1.
		if (clMissionSystem.GetInstance().MissionsAccomplished())
		{
			this.missionsScaler.ScaleIn(false);
			clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_MENU_GOT_MISSIONS);
			// The particle is parented to the missions scaler, so it appears at that button's
			// position.
			this.mFireParticle("MenuRewardCollect", Vector3.zero, this.missionsScaler.gameObject.transform);
			this.missionCounterPivot.SetActive(true);
			int flaggedCount = 0;
			for (int i = 0; i < clMissionDefs.MISSION_COUNT; i++)
			{
				if (clMissionSystem.missionSlots[i].displayEndGameAchievement == 1)
				{
					flaggedCount++;
				}
			}
			this.txtMissionCounter.text = flaggedCount.ToString();
		}
		else
		{
			this.missionCounterPivot.SetActive(false);
		}
	}

	public void ApplyTheme()
	{
		for (int i = 0; i < this.themedSprites.Length; i++)
		{
			this.themedSprites[i].color = clThemeManager.themeMenuButtonColor;
		}
		this.tapToPlayFader.fadedInColor = clThemeManager.themeMenuFaderColor;
		this.logoSprite.color = clThemeManager.themeMenuFaderColor;
	}

	public override void SpringInComponents()
	{
		this.pMainPivot.SpringToShowingPosition(0f);
		this.pTopPivot.SpringToShowingPosition(0f);
		// True only between spring in and spring out.
		clSubMain.canPlayFakePlayerSound = true;
	}

	public override void SpringOutComponents()
	{
		this.pMainPivot.SpringToHiddenPosition(0f);
		this.pTopPivot.SpringToHiddenPosition(0f);
		clSubMain.canPlayFakePlayerSound = false;
	}

	/// <summary>
	/// Every name added here is also removed in UnRegisterObservers and has a same-named public
	/// method below.
	/// </summary>
	public override void RegisterObservers()
	{
		base.RegisterObservers();
		clNotificationCenter.AddObserver(this, "NTF_BTN_PLAY");
		clNotificationCenter.AddObserver(this, "NTF_BTN_OPTIONS");
		clNotificationCenter.AddObserver(this, "NTF_BTN_LIKE");
		clNotificationCenter.AddObserver(this, "NTF_BTN_MISSIONS");
		clNotificationCenter.AddObserver(this, "NTF_BTN_RATE_APP");
		clNotificationCenter.AddObserver(this, "NTF_BTN_SHOP");
		clNotificationCenter.AddObserver(this, "NTF_BTN_TUTORIAL");
		clNotificationCenter.AddObserver(this, "NTF_BTN_GAME_CENTER");
	}

	public override void UnRegisterObservers()
	{
		base.UnRegisterObservers();
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_PLAY");
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_OPTIONS");
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_LIKE");
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_MISSIONS");
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_RATE_APP");
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_SHOP");
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_TUTORIAL");
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_GAME_CENTER");
	}

	public void NTF_BTN_PLAY()
	{
		clGameRefs.pGameManager.mMenuPlay();
	}

	public void NTF_BTN_TUTORIAL()
	{
		// Counts tutorial launches from the menu before starting the tutorial.
		clTutorial.tutorialRepeatCount++;
		clGameRefs.pGameManager.mEventBtTutorial();
	}

	public void NTF_BTN_OPTIONS()
	{
		clGameRefs.pMenuManager.pScript.RequestMenuIndex(1);
	}

	public void NTF_BTN_GAME_CENTER()
	{
		clGameCenterWrapper.pInstance.mShowLeaderboard();
	}

	public void NTF_BTN_LIKE()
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

	public void NTF_BTN_RATE_APP()
	{
		// Opens the app's store page and records the rating flag in the profile.
		Application.OpenURL("market://details?id=com.example.leftbehind");
		clGameRefs.pProfileManager.mSetRate(1);
	}

	public void NTF_BTN_SHOP()
	{
		clGameRefs.pMenuManager.pScript.RequestMenuIndex(5);
	}

	/// <summary>
	/// With missions to collect, it opens popup type 12 and passes its own notification name;
	/// otherwise it opens menu index 6.
	/// </summary>
	public void NTF_BTN_MISSIONS()
	{
		if (clMissionSystem.GetInstance().MissionsAccomplished())
		{
			clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(12, string.Empty, string.Empty, string.Empty, "NTF_BTN_MISSIONS", true);
		}
		else
		{
			clGameRefs.pMenuManager.pScript.RequestMenuIndex(6);
		}
	}

	/// <summary>
	/// An empty name does nothing. "MenuRewardCollect" loads "Particles/PAR_MenuRewardCollect" from
	/// Resources, renames the instance to "MenuRewardCollect", and places it at aPosition in
	/// theParent's local space.
	/// </summary>
	protected void mFireParticle(string aParticle, Vector3 aPosition, Transform theParent)
	{
		if (aParticle.Length > 0)
		{
			string filepath = "Particles/PAR_" + aParticle;
			GameObject particleObject = UnityEngine.Object.Instantiate(Resources.Load(filepath)) as GameObject;
			if (particleObject != null)
			{
				particleObject.name = aParticle;
				particleObject.transform.parent = theParent;
				particleObject.transform.localPosition = aPosition;
			}
		}
	}
}
