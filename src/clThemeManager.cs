/*
 * Applies a chosen clTheme by copying its colours into static fields that other code reads, then
 * asks the main camera script to refresh. Awake picks the default theme and Start applies it
 * again. NextTheme steps through the themes array and wraps at the end. Update also holds debug
 * tools: inspector flags that advance the theme or capture a screenshot of each theme in turn, and
 * a key that saves a screenshot.
 */
using UnityEngine;

public class clThemeManager : MonoBehaviour {
	/// <summary>
	/// NextTheme counts from this static index. ApplyThemeID only sets theCurrentTheme, so calling
	/// it directly with another ID lets the two differ.
	/// </summary>
	public static int currentTheme = 0;
	public static Color32 themeBackgroundColor = Color.white;
	public static Color32 themeBombColor = Color.white;
	public static Color32 themeTrailColor = Color.white;
	public static Color32 themePlayerColor = Color.white;
	
	public static Color32 themeMenuTextColor = Color.white;
	public static Color32 themeMenuButtonColor = Color.white;
	public static Color32 themeMenuCurrencyColor = Color.white;
	public static Color32 themeMenuTutorialColor = Color.white;
	public static Color32 themeMenuFaderColor = Color.white;
	
	public int theCurrentTheme;
	public int defaultTheme;
	public clTheme[] themes;
	public static clThemeManager instance;
	
	public bool DEBUG_DisableNextTheme = false;
	public bool DEBUG_NextThemeTrigger = false;
	public bool DEBUG_ForceDefaultTheme = false;
	public bool DEBUG_TakeScreens1 = false;
	public bool DEBUG_TakeScreens2 = false;
	
	public static int DEBUG_storeScreenshotID = 0;
	
	public Material[] playerMaterials;
	public Sprite[] storeTrailSprites;
	
	// Use this for initialization
	void Awake () {
		takeScreenShotsProcess = -1;
		instance = this;		
		darken = false;
		theCurrentTheme = currentTheme = defaultTheme;
		ApplyThemeID(defaultTheme);
	}
	
	// Use this for initialization
	void Start () {
		// Applies the default again after the Awake calls. The camera is only refreshed once
		// clGameRefs.pMainCamera and its script are set.
		ApplyThemeID(defaultTheme);
	}
	
	public static clThemeManager GetInstance()
	{
		return instance;
	}
	
	// Update is called once per frame
	void Update () {
		if(DEBUG_NextThemeTrigger)
		{
			DEBUG_NextThemeTrigger = false;
			NextTheme();
		}
		// Both flags must be ticked to start a capture run, and only while fewer than 35 shots
		// have been taken.
		if( DEBUG_TakeScreens1 && DEBUG_TakeScreens2 && DEBUG_storeScreenshotID < 35)
		{
			DEBUG_TakeScreens1 = DEBUG_TakeScreens2 = false;
			takeScreenShotsProcess = 0;
			takeScreenShotsWaitStable =0.0f;
		}
		
		if(takeScreenShotsProcess != -1)
		{
			
			
			// Frames alternate between capture and theme change: shot 0 captures the current
			// theme, the next frame advances it, and the frame after that writes theme_01. The run
			// ends when the ID reaches 35.
			if(takeScreenShotsFrameRender == false)
			{
				string path = Application.dataPath + "/screenshots/";
				// IDs below 10 get a leading zero, so 7 gives theme_07.png and 12 gives
				// theme_12.png.
				string file = (DEBUG_storeScreenshotID<10)?("theme_0" + DEBUG_storeScreenshotID ):("theme_" + DEBUG_storeScreenshotID );
					
				Application.CaptureScreenshot(path + file + ".png");
				
				DEBUG_storeScreenshotID ++;
				
				if(DEBUG_storeScreenshotID >= 35)
					takeScreenShotsProcess = -1;
		
			}else{
				NextTheme ();
					
			}
			takeScreenShotsFrameRender = !takeScreenShotsFrameRender;
		}
		// Pressing A adds one to the shared ID before saving, and the shot is taken at three times
		// the resolution.
		if(Input.GetKeyUp("a") )
		{
			DEBUG_storeScreenshotID ++;
			string path = Application.dataPath + "/screenshots/";
			string file = (DEBUG_storeScreenshotID<10)?("screen_0" + DEBUG_storeScreenshotID ):("screen_" + DEBUG_storeScreenshotID );
			
			Application.CaptureScreenshot(path + file + ".png",3);
		}
	}
	
	
	int takeScreenShotsProcess = -1;
	float takeScreenShotsWaitStable = 0.0f;
	bool takeScreenShotsFrameRender = false;
	
	public void NextTheme()
	{
		// This flag makes NextTheme do nothing, which also stops the theme change step of a
		// capture run.
		if(DEBUG_DisableNextTheme)
		return;
		
		currentTheme = currentTheme+1;
		// Wraps back to the first theme: with 4 themes, index 3 goes to 0.
		if(currentTheme >= themes.Length)
		{
			currentTheme = 0;
		}
		ApplyThemeID(currentTheme);
	}
	
	bool darken;
	float darkenTime;
	
	public void Darken()
	{
		darken = true;
		darkenTime =0.0f;
	}
	
	public void ApplyThemeID(int themeID)
	{
		theCurrentTheme  = themeID;
		themeBackgroundColor = themes[themeID].BackgroundColor;
		themeBombColor = themes[themeID].BombColor;
		themePlayerColor = themes[themeID].PlayerColor;
		themeTrailColor = themes[themeID].TrailColor;
		
		themeMenuButtonColor = themes[themeID].menuButtonColor;
		themeMenuCurrencyColor = themes[themeID].menuCurrencyColor;
		themeMenuTextColor     = themes[themeID].menuTextColor;
		themeMenuTutorialColor  = themes[themeID].menuTutorialColor;
		themeMenuFaderColor = themes[themeID].menuFaderColor;
		
		
		// When either reference is null the camera refresh is skipped, but the static colours
		// above are still updated.
		if(clGameRefs.pMainCamera != null)
		{
			if(clGameRefs.pMainCamera.pScript!=null)
			{
				clGameRefs.pMainCamera.pScript.ApplyTheme();
			}
		}
	}
}
