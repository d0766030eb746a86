/*
 * Static registry that lets any script reach shared managers and scene objects. clGameManager
 * fills pEngine and pHUD per run and nulls them on reset; holders expose pObject and pScript.
 */
using UnityEngine;

public class clGameRefs { 
	
	public static clGenericHolder<clMainCamera> pMainCamera;
	public static clGenericHolder<clMenuCamera> pMenuCamera ;
	public static clGenericHolder<clMenuManager> pMenuManager;
	public static clShop pShop;
	
	public static clLoader pLoader;
	
	public static clSoundManager pSoundManager;
	public static clProfileManager pProfileManager;
	public static clIAPManager pIAPManager;
	public static clAdManager pAdManager;
	public static clGameManager pGameManager;
    public static clNewsManager pNewsManager;

	public static clGenericHolder<clPlayfield> pPlayfield;

	public static clGenericHolder<clEngine> pEngine;
	public static clGenericHolder<clHUD> pHUD;
}
