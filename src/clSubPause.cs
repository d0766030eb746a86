/*
 * Pause menu. Showing it springs the main pivot in and attaches a shadow, and hiding reverses
 * both. Each of the three buttons, reached through notifications, clears the menu first and then
 * passes the choice to the game manager as a menu, retry or continue event.
 */
using UnityEngine;

public class clSubPause : clSubMenu
{
    public clMenuPositionComponent pMainPivot;

    public override void SpringInComponents()
    {
        pMainPivot.SpringToShowingPosition();
        AttachShadow();
    }

    public override void SpringOutComponents()
    {
        pMainPivot.SpringToHiddenPosition();
        RemoveShadow();
    }

    public override void RegisterObservers()
    {
        base.RegisterObservers();
        clNotificationCenter.AddObserver(this, "NTF_GO_MENU_BTN");
        clNotificationCenter.AddObserver(this, "NTF_RETRY_BTN");
        clNotificationCenter.AddObserver(this, "NTF_CONTINUE_BTN");
    }

    /// <summary>
    /// Removes the same three names RegisterObservers adds.
    /// </summary>
    public override void UnRegisterObservers()
    {
        base.UnRegisterObservers();
        clNotificationCenter.RemoveObserver(this, "NTF_GO_MENU_BTN");
        clNotificationCenter.RemoveObserver(this, "NTF_RETRY_BTN");
        clNotificationCenter.RemoveObserver(this, "NTF_CONTINUE_BTN");
    }

    //BUTTONS FUNCTIONS ------------------------------------------

    public void NTF_GO_MENU_BTN()
    {
        // The menu is cleared before the game manager handles the event; all three buttons use
        // this order.
        clGameRefs.pMenuManager.pScript.RequestClearMenu();
        clGameRefs.pGameManager.mEventBtMenu();
    }

    public void NTF_RETRY_BTN()
    {
        clGameRefs.pMenuManager.pScript.RequestClearMenu();
        clGameRefs.pGameManager.mEventBtRetry();
    }

    public void NTF_CONTINUE_BTN()
    {
        clGameRefs.pMenuManager.pScript.RequestClearMenu();
        clGameRefs.pGameManager.mEventBtContinue();
    }
}
