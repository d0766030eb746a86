using UnityEngine;

/// <summary>
/// Boot script. Awake creates the managers in the order the code needs them; the first Update,
/// once every manager's Start has run, asks for the store products and starts the game manager.
/// </summary>
public class clLoader : MonoBehaviour {
	private bool pStarted;

	private T mCreateManager<T>(string aName) where T : MonoBehaviour {
		return new GameObject(aName).AddComponent<T>();
	}

	void Awake() {
		clGameRefs.pLoader = this;

		// The profile loads in its Awake; the language read from it comes next.
		mCreateManager<clProfileManager>(clGameDefs.cPREFAB_MANAGER_PROFILE_NAME);
		clGameData.mInitiate();

		clGameRefs.pShop = new clShop();
		mCreateManager<clSoundManager>(clGameDefs.cPREFAB_MANAGER_SOUND_NAME);
		mCreateManager<clAdManager>(clGameDefs.cPREFAB_MANAGER_AD_NAME);

		// The purchase plug-in answers on the behaviours of its own object.
		GameObject aIAP = new GameObject(clGameDefs.cPREFAB_MANAGER_IAP_NAME);
		aIAP.AddComponent<Sdkbox.IAP>();
		aIAP.AddComponent<clIAPManager>();

		mCreateManager<clNewsManager>(clGameDefs.cPREFAB_MANAGER_NEWS_NAME);
		mCreateManager<clMissionSystem>("MissionSystem");

		// The theme manager reads themes[defaultTheme] in Awake, so its one default theme is set
		// while the object is still inactive.
		GameObject aTheme = new GameObject("ThemeManager");
		aTheme.SetActive(false);
		clThemeManager aThemeManager = aTheme.AddComponent<clThemeManager>();
		aThemeManager.themes = new clTheme[] { aTheme.AddComponent<clTheme>() };
		aTheme.SetActive(true);

		mCreateManager<clQualityManager>("QualityManager");
		clQualityManager.UpdateQualityToProfiles();

		mCreateRoad();

		clGameCenterWrapper.pInstance.mInitialize();

		mCreateManager<clGameManager>(clGameDefs.cPREFAB_MANAGER_GAME_NAME);
	}

	/// <summary>
	/// The road scrolls behind the menus too. Its block prefab is set before it wakes, in its
	/// plainest form: one blank part of each kind that a block randomizes.
	/// </summary>
	private void mCreateRoad() {
		GameObject aRoad = new GameObject("RoadManager");
		aRoad.SetActive(false);
		clRoadManager aRoadManager = aRoad.AddComponent<clRoadManager>();
		clRoadBlock aBlock = aRoadManager.roadPrefab.AddComponent<clRoadBlock>();
		aBlock.roadsArray = new Transform[] { mCreatePart("Road", aBlock.transform) };
		aBlock.fencesArray = new Transform[] { mCreatePart("Fence", aBlock.transform) };
		aBlock.sidePropsArray = new Transform[] { mCreatePart("SideProps", aBlock.transform) };
		aBlock.buildingsArray = new Transform[] { mCreatePart("Building", aBlock.transform) };
		aRoad.SetActive(true);
	}

	private Transform mCreatePart(string aName, Transform aParent) {
		Transform aPart = new GameObject(aName).transform;
		aPart.parent = aParent;
		return aPart;
	}

	void Update() {
		// The game manager's Start resets what mStart sets, so it starts on the frame after.
		if(!pStarted) {
			pStarted = true;
			clGameRefs.pIAPManager.mGetProducts();
			clGameRefs.pGameManager.mStart();
		}
	}

	/// <summary>
	/// Sign-in answered, signed in or not; the game goes on either way.
	/// </summary>
	public void mGameCenterAuthenticateCallback() {
	}
}
