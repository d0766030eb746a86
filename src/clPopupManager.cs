using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popups over the menus. Each popup is an object under this one, with a TextMesh for its title,
/// its message and, for an OK popup, its button. Popups with no button stay until
/// RequestDismissPopUp; an OK popup closes when its OK is pressed.
/// OK press: the notification "NTF_POPUP_OK_BTN" (no data), which the OK button posts. It presses the
/// OK of the newest OK popup, closes it and then posts that popup's notification, if it has one.
/// </summary>
public class clPopupManager : MonoBehaviour
{
	public enum enType
	{
		Default
	}

	/// <summary>
	/// Shows clPopupEarnedStars.rewardAmount after its message.
	/// </summary>
	private const int cTYPE_EARNED_STARS = 7;

	/// <summary>
	/// Missions accomplished (clSubMain.NTF_BTN_MISSIONS). Its OK collects the rewards of the missions
	/// flagged for the end-game display and clears the flags, so the NTF_BTN_MISSIONS it posts then
	/// opens the missions menu instead of this popup again.
	/// </summary>
	private const int cTYPE_MISSIONS_ACCOMPLISHED = 12;

	struct stPopup
	{
		public int pID;
		public int pType;
		public bool pHasOK;
		public string pNotification;
		public GameObject pObject;
	}

	private List<stPopup> pPopups = new List<stPopup>();
	private int pNextID;

	void Awake()
	{
		clNotificationCenter.AddObserver(this, "NTF_POPUP_OK_BTN");
	}

	/// <summary>
	/// Returns the popup's id (0 or more). Every caller passes String.Empty, false and 0 for the last
	/// three, so the popup stays until RequestDismissPopUp.
	/// </summary>
	public int RequestPopupNoButtons(enType aType, string aTitle, string aMsg, string aNotification, bool aAutoDismiss, float aDismissTime)
	{
		return RequestPopupNoButtons((int)aType, aTitle, aMsg, aNotification, aAutoDismiss, aDismissTime);
	}

	public int RequestPopupNoButtons(int aType, string aTitle, string aMsg, string aNotification, bool aAutoDismiss, float aDismissTime)
	{
		return mAddPopup(aType, aTitle, aMsg, null, false, null);
	}

	/// <summary>
	/// aNotification may be empty or null: the OK then only closes the popup. Every caller passes true
	/// for aModal; nothing here depends on it.
	/// </summary>
	public int RequestPopupOK(int aType, string aTitle, string aMsg, string aButton, string aNotification, bool aModal)
	{
		switch (aType)
		{
		case cTYPE_EARNED_STARS:
			aMsg = aMsg + " " + clAuxFunctions.mFormatValue(clPopupEarnedStars.rewardAmount);
			break;
		case cTYPE_MISSIONS_ACCOMPLISHED:
			// The caller passes empty texts: this popup brings its own.
			aTitle = clMissionLocStrings.cMSTR_MISSION_COMPLETED[clGameData.pLocalization.pLanguageIdx];
			aMsg = clLocStrings.cLST_POPUP_MSG_YOU_EARNED[clGameData.pLocalization.pLanguageIdx] + " " + clAuxFunctions.mFormatValue(mMissionRewards(false));
			aButton = clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx];
			break;
		}

		return mAddPopup(aType, aTitle, aMsg, aButton, true, aNotification);
	}

	/// <summary>
	/// An id that is not showing (already closed, or never given) is ignored.
	/// </summary>
	public void RequestDismissPopUp(int aID)
	{
		for (int i = 0; i < pPopups.Count; i++)
		{
			if (pPopups[i].pID == aID)
			{
				Destroy(pPopups[i].pObject);
				pPopups.RemoveAt(i);
				return;
			}
		}
	}

	public void NTF_POPUP_OK_BTN()
	{
		for (int i = pPopups.Count - 1; i >= 0; i--)
		{
			if (pPopups[i].pHasOK)
			{
				stPopup popup = pPopups[i];
				Destroy(popup.pObject);
				pPopups.RemoveAt(i);

				if (popup.pType == cTYPE_MISSIONS_ACCOMPLISHED)
				{
					mMissionRewards(true);
				}

				if (!string.IsNullOrEmpty(popup.pNotification))
				{
					clNotificationCenter.PostNotification(this, popup.pNotification);
				}
				return;
			}
		}
	}

	private int mAddPopup(int aType, string aTitle, string aMsg, string aButton, bool aHasOK, string aNotification)
	{
		stPopup popup = new stPopup();
		popup.pID = pNextID++;
		popup.pType = aType;
		popup.pHasOK = aHasOK;
		popup.pNotification = aNotification;
		popup.pObject = new GameObject("Popup" + popup.pID);
		popup.pObject.transform.parent = transform;

		mAddText(popup.pObject.transform, "Title", aTitle);
		mAddText(popup.pObject.transform, "Message", aMsg);
		if (aHasOK)
		{
			mAddText(popup.pObject.transform, "Button", aButton);
		}

		pPopups.Add(popup);
		return popup.pID;
	}

	private void mAddText(Transform aParent, string aName, string aText)
	{
		GameObject textObject = new GameObject(aName);
		textObject.transform.parent = aParent;
		textObject.AddComponent<TextMesh>().text = aText;
	}

	/// <summary>
	/// Sums the coin rewards of the missions flagged for the end-game display. Collecting also pays
	/// them to the profile and clears the flags; the slots' progress goes to the mission profile
	/// first, so reloading the slots keeps those missions done.
	/// </summary>
	private int mMissionRewards(bool aCollect)
	{
		int total = 0;

		for (int i = 0; i < clMissionDefs.MISSION_COUNT; i++)
		{
			if (clMissionSystem.missionSlots[i].displayEndGameAchievement == 1)
			{
				clMissionDefs.stMissionDefinition mission = clMissionDefs.missionDefinitions[clMissionSystem.missionSlots[i].missionID];

				if (mission.rewardType == clMissionDefs.MISSION_REWARD_TYPE_COINS)
				{
					total += mission.rewardAmount;
				}

				if (aCollect)
				{
					clMissionSystem.missionSlots[i].displayEndGameAchievement = 0;
				}
			}
		}

		if (aCollect)
		{
			clGameRefs.pProfileManager.mAddShopTokens(total);
			clGameRefs.pProfileManager.mSaveData();

			clMissionSystem.EvaluateMissionSlotsCompletion();
			clMissionSystem.ReloadMissionSlots();
		}

		return total;
	}
}
