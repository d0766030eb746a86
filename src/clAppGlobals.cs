/// <summary>
/// Menu indices and popup types shared by the menus.
/// </summary>
public class clAppGlobals
{
	/// <summary>
	/// Menu index of the main menu (clSubMain), the one the other menus go back to.
	/// </summary>
	public const int _MENU_INTRO = 0;

	/// <summary>
	/// Popup type of a plain message with an OK button.
	/// </summary>
	public const int _POPUP_OK = 0;
}
