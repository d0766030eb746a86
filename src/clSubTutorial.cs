/*
 * Tutorial overlay. The go-to-game button stops the tutorial animation, turns off the engine's
 * tutorial mode and asks the game manager to play again. Showing springs the pivot in, while
 * hiding snaps it away without animation.
 */
using UnityEngine;

public class clSubTutorial : clSubMenu
{
    public clMenuPositionComponent pMainPivot;

    public Animator tutorialAnimator;

    /// <summary>
    /// Guards NTF_GO_GAME_BTN so that only the first press starts the game.
    /// </summary>
    bool isDone;

    void Start()
    {
        isDone = false;
    }

    public override void SpringInComponents()
    {
        pMainPivot.SpringToShowingPosition();
    }

    public override void SpringOutComponents()
    {
        pMainPivot.SnapToHiddenPosition();
    }

    public override void RegisterObservers()
    {
        base.RegisterObservers();
        clNotificationCenter.AddObserver(this, "NTF_GO_GAME_BTN");
    }

    public override void UnRegisterObservers()
    {
        base.UnRegisterObservers();
        clNotificationCenter.RemoveObserver(this, "NTF_GO_GAME_BTN");
    }

    public void NTF_GO_GAME_BTN()
    {
        if (isDone) return;

        isDone = true;

        // Speed 0 freezes the animator on its current frame.
        tutorialAnimator.speed = 0.0f;

        // Tutorial mode is switched off before the game manager restarts play.
        clEngine.tutorialModeActive = false;
        clGameRefs.pGameManager.mEventBtPlayAgain();
    }
}
