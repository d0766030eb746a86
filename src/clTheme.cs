/*
 * Holds one theme's gameplay and menu colours, all white by default. clThemeManager.ApplyThemeID
 * copies them into its static fields.
 */
using UnityEngine;

public class clTheme : MonoBehaviour {
	public Color32 BackgroundColor = Color.white;
	public Color32 BombColor = Color.white;
	public Color32 TrailColor = Color.white;
	public Color32 PlayerColor = Color.white;
	
	public string MENUS = "----------------------------------";
	
	public Color32 menuTextColor = Color.white;
	public Color32 menuButtonColor = Color.white;
	public Color32 menuCurrencyColor = Color.white;
	public Color32 menuTutorialColor = Color.white;
	public Color32 menuFaderColor = Color.white;
	
}
