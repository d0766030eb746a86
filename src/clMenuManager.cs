using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the sub-menus, on the scene object "MenuManager". Each request makes the requested menu
/// afresh, its script on a new object under this one (the menus set themselves up in Start); the menu
/// it replaces stops observing, springs out and is destroyed once its position components are idle.
/// Menu indices: 0 clSubMain, 1 clSubOptions, 2 clSubGameOver, 3 clSubTutorial, 4 clSubPause,
/// 5 clSubStore, 6 clSubMissions.
/// </summary>
public class clMenuManager : MonoBehaviour
{
	private static clMenuManager instance = null;

	public clPopupManager pPopupManager;

	/// <summary>
	/// Instantiated by clSubMenu.AttachShadow for the menus that sit over the game.
	/// </summary>
	public clFadeShadow SubMenuShadowPrefab;

	/// <summary>
	/// The content the menus made here would hold from their inspector, handed to them before their
	/// Start: the store's and the missions list's block prefabs, the missions progress gauge (a sprite
	/// with clMenuGauge) and the results menu's field texts (clSubGameOver.pDataDesc and pDataValues,
	/// one a field; the tokens field has no description). Gauge and texts are cloned into the menu.
	/// </summary>
	public GameObject StoreProductPrefab;
	public GameObject MissionBlockPrefab;
	public GameObject MissionsGaugePrefab;
	public TextMesh[] GameOverDataDesc;
	public TextMesh[] GameOverDataValues;

	/// <summary>
	/// -1 while no menu is open.
	/// </summary>
	public int activeSubMenuIndex = -1;

	private clSubMenu pActiveSubMenu;
	private List<clSubMenu> pLeavingSubMenus = new List<clSubMenu>();

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		for (int i = pLeavingSubMenus.Count - 1; i >= 0; i--)
		{
			if (mIsIdle(pLeavingSubMenus[i].transform))
			{
				Destroy(pLeavingSubMenus[i].gameObject);
				pLeavingSubMenus.RemoveAt(i);
			}
		}
	}

	public static clMenuManager GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// First call from the game manager; later returns to the main menu request it themselves.
	/// </summary>
	public void Initialize()
	{
		RequestMenuIndex(clAppGlobals._MENU_INTRO);
	}

	public void RequestMenuIndex(int aIndex)
	{
		RequestClearMenu();
		mEnableMenuCamera(true);

		GameObject menuObject = new GameObject("SubMenu" + aIndex);
		menuObject.transform.parent = transform;
		menuObject.transform.localPosition = Vector3.zero;

		switch (aIndex)
		{
		case 0:
			clSubMain subMain = menuObject.AddComponent<clSubMain>();
			subMain.ApplyTheme();
			pActiveSubMenu = subMain;
			break;
		case 1:
			pActiveSubMenu = menuObject.AddComponent<clSubOptions>();
			break;
		case 2:
			clSubGameOver subGameOver = menuObject.AddComponent<clSubGameOver>();
			subGameOver.pDataDesc = mCloneAll(GameOverDataDesc, menuObject.transform);
			subGameOver.pDataValues = mCloneAll(GameOverDataValues, menuObject.transform);
			subGameOver.ApplyTheme();
			pActiveSubMenu = subGameOver;
			break;
		case 3:
			pActiveSubMenu = menuObject.AddComponent<clSubTutorial>();
			break;
		case 4:
			pActiveSubMenu = menuObject.AddComponent<clSubPause>();
			break;
		case 5:
			clSubStore subStore = menuObject.AddComponent<clSubStore>();
			subStore.productPrefab = StoreProductPrefab;
			pActiveSubMenu = subStore;
			break;
		case 6:
			clSubMissions subMissions = menuObject.AddComponent<clSubMissions>();
			subMissions.blockPrefab = MissionBlockPrefab;
			subMissions.gaugeMissionsProgress = mClone(MissionsGaugePrefab, menuObject.transform).GetComponent<clMenuGauge>();
			pActiveSubMenu = subMissions;
			break;
		}

		activeSubMenuIndex = aIndex;
		pActiveSubMenu.RegisterObservers();
		pActiveSubMenu.SpringInComponents();
	}

	/// <summary>
	/// With no menu open it does nothing, so calling it twice in a row is harmless.
	/// </summary>
	public void RequestClearMenu()
	{
		if (pActiveSubMenu != null)
		{
			pActiveSubMenu.UnRegisterObservers();
			pActiveSubMenu.SpringOutComponents();
			pLeavingSubMenus.Add(pActiveSubMenu);
			pActiveSubMenu = null;
		}

		activeSubMenuIndex = -1;
	}

	/// <summary>
	/// The menu camera draws the menus over the game; it is off while playing and back on with the next
	/// menu request.
	/// </summary>
	public void RequestDisableMenuCamera()
	{
		mEnableMenuCamera(false);
	}

	/// <summary>
	/// True once no menu is still springing out and the open one, if any, has come to rest.
	/// </summary>
	public bool IsMenuIdle()
	{
		return pLeavingSubMenus.Count == 0 && (pActiveSubMenu == null || mIsIdle(pActiveSubMenu.transform));
	}

	/// <summary>
	/// The scene's MenuCamera registers itself in clGameRefs; with none there is nothing to switch.
	/// </summary>
	private void mEnableMenuCamera(bool aEnable)
	{
		if (clGameRefs.pMenuCamera != null)
		{
			clGameRefs.pMenuCamera.pScript.pCamera.enabled = aEnable;
		}
	}

	private GameObject mClone(GameObject aPrefab, Transform aParent)
	{
		GameObject clone = Instantiate<GameObject>(aPrefab);
		clone.transform.parent = aParent;
		return clone;
	}

	/// <summary>
	/// A clone of each text under the menu; a missing text stays null.
	/// </summary>
	private TextMesh[] mCloneAll(TextMesh[] aPrefabs, Transform aParent)
	{
		TextMesh[] clones = new TextMesh[aPrefabs.Length];
		for (int i = 0; i < aPrefabs.Length; i++)
		{
			if (aPrefabs[i] != null)
			{
				clones[i] = mClone(aPrefabs[i].gameObject, aParent).GetComponent<TextMesh>();
			}
		}
		return clones;
	}

	/// <summary>
	/// True when no position component in the hierarchy is still moving.
	/// </summary>
	private bool mIsIdle(Transform aTransform)
	{
		clMenuPositionComponent positionComponent = aTransform.GetComponent<clMenuPositionComponent>();
		if (positionComponent != null && !positionComponent.IsIdle())
		{
			return false;
		}

		foreach (Transform child in aTransform)
		{
			if (!mIsIdle(child))
			{
				return false;
			}
		}

		return true;
	}
}
