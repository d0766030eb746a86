/*
 * Plays whole runs through the game's own input path: touches set with Input.SetTouches and
 * advanced with StandIn.Frame reach the HUD and player, and Press sends the menus' button
 * notifications. Each test calls Boot first, and Restart followed by Boot reloads only what the
 * game saved, which is how persistence is checked. Pause, Results, PlayTutorial and
 * AssertNormalRun are shared steps; Score, Jumper and MenuTests.Index read the live run, player
 * and open menu between frames.
 */
using UnityEngine;
using Xunit;
using static RunFixture;

/// <summary>
/// Around a run: the pause menu, the results menu's buttons and the tutorial, through the game's
/// own code with the host's content.
/// </summary>
public class PauseResultsTutorialTests : GameTest
{
    /// <summary>
    /// Reads the current run's score from game data, so it reads 0 as soon as a retry or try-again
    /// resets the run.
    /// </summary>
    static int Score { get { return clGameData.pProperties.pScore; } }

    /// <summary>A finger on the HUD's pause button, lifted.</summary>
    static void Pause()
    {
        // The finger is down for one frame and cleared on the next, so the button sees a press and
        // then a lift.
        Input.SetTouches(PauseButtonScreenPoint);
        StandIn.Frame(cFRAME);
        Input.SetTouches();
        StandIn.Frame(cFRAME);
    }

    /// <summary>The player runs into what comes on their lane; the results menu, counted up.</summary>
    static clSubGameOver Results()
    {
        // No input is given, so the player stays in whatever comes on their lane; the wait fails
        // after 60 game seconds (3600 frames of 1/60 s).
        for (float t = 0f; !Jumper.willDie; t += cFRAME)
        {
            Assert.True(t < 60f, "no death within 60 s");
            StandIn.Frame(cFRAME);
        }
        // WaitForResults gives null if no results menu appears within 5 s; the extra 2 s let the
        // menu's values count up.
        clSubGameOver results = WaitForResults(5f);
        Seconds(2f);
        return results;
    }

    [Fact]
    public void ThePauseButtonStopsTheRunAndContinueResumesItWithItsScoreAndLane()
    {
        Boot();
        Play();
        Seconds(1f);
        Swipe(200f, 0f);
        Seconds(1f);
        GameObject engine = clGameRefs.pEngine.pObject;

        // Pausing sets the time scale to 0 and opens menu 4; the score and the first road block's
        // z are then checked unchanged after 2 s to show the run is frozen.
        Pause();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(4, MenuTests.Index);
        int score = Score;
        Transform road = clRoadManager.GetInstance().roadBlocks[0].transform;
        float roadZ = road.position.z;
        Seconds(2f);
        Assert.Equal(score, Score);
        Assert.Equal(roadZ, road.position.z);

        // Continue resumes rather than restarts: the same engine object, full time scale, and the
        // player still at the x the earlier right swipe left them on.
        Press("NTF_CONTINUE_BTN");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(-1, MenuTests.Index);
        Assert.Same(engine, clGameRefs.pEngine.pObject);
        Assert.Equal(6.5f, Jumper.pTransform.position.x);
        // Up to 2 points may be gained by the resume press's frames, while a further second of
        // play must add more than that.
        Assert.InRange(Score, score, score + 2);
        Seconds(1f);
        Assert.True(Score > score + 2);
        Assert.Equal(0, StandIn.exceptionCount);
    }

    [Fact]
    public void RetryOnThePauseMenuStartsAFreshRunWithScore0()
    {
        Boot();
        Play();
        Seconds(2f);
        GameObject engine = clGameRefs.pEngine.pObject, hud = clGameRefs.pHUD.pObject;
        Assert.True(Score > 0);

        Pause();
        // Retry destroys the old engine and HUD (a destroyed Unity object compares equal to null)
        // and makes new ones whose score is 0 at once.
        Press("NTF_RETRY_BTN");
        Assert.True(engine == null);
        Assert.True(hud == null);
        Assert.NotNull(clGameRefs.pEngine.pObject);
        Assert.Equal(0, Score);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(-1, MenuTests.Index);
        Seconds(1.5f);
        // After 1.5 s the new run is idle with a small score, and the HUD's text shows the same
        // number.
        Assert.Equal(clEngine.STATE_IDLE, clGameRefs.pEngine.pScript.currentState);
        Assert.InRange(Score, 1, 4);
        Assert.Equal(Score.ToString(), clGameRefs.pHUD.pScript.pScore.pValue.text);
        Assert.Equal(0, StandIn.exceptionCount);
    }

    [Fact]
    public void TheResultsGiftAddsItsTokensOnceAndSavesThem()
    {
        Boot();
        Play();
        // The first results menu only starts the gift's clock; the gift is due 30 s later.
        Assert.False(Results().pGiftPivot.activeSelf);
        // The main menu then waits 30 game seconds so that the second results menu has the gift
        // due.
        Press("NTF_GO_MENU_BTN");
        Seconds(30f);
        Press("NTF_BTN_PLAY");
        clSubGameOver results = Results();
        Assert.True(results.pGiftPivot.activeSelf);
        int tokens = MenuTests.Tokens;
        // The gift adds 100 tokens immediately and shows a three-text popup; pressing OK
        // afterwards must not add them again.
        Press("NTF_GIFT_BTN");
        Assert.Equal(new[] { MenuTests.Loc(clLocStrings.cLST_POPUP_TITLE_CONGRATULATIONS), MenuTests.Loc(clLocStrings.cLST_POPUP_MSG_YOU_EARNED) + " 100",
            MenuTests.Loc(clLocStrings.cLST_POPUP_BTN_OK) }, MenuTests.PopupTexts());
        Assert.False(results.pGiftPivot.activeSelf);
        Assert.Equal(tokens + 100, MenuTests.Tokens);
        Assert.Equal(clAuxFunctions.mFormatValue(tokens + 100), results.pDataValues[clSubGameOver.DV_TOTAL_STARS].text);
        Press("NTF_POPUP_OK_BTN");
        Assert.Equal(tokens + 100, MenuTests.Tokens);
        Press("NTF_TRY_AGAIN_BTN");
        Assert.Equal(-1, MenuTests.Index);
        Assert.Equal(0, Score);
        Assert.Equal(0, StandIn.exceptionCount);

        // Reloading after a new process shows the 100 tokens were saved by the gift itself,
        // without any save call in the test.
        Restart();
        Boot();
        Assert.Equal(tokens + 100, MenuTests.Tokens);
    }

    [Fact]
    public void OnTheResultsTheShareCountsForItsMissionTheLikeWantsAConnectionAndTheShopButtonOpensTheStore()
    {
        Boot();
        Play();
        Results();
        // The == compares string-array references, so this finds the mission whose definition uses
        // that exact description array.
        int share = System.Array.FindIndex(clMissionDefs.missionDefinitions, d => d.missionDesc == clMissionLocStrings.cMSTR_SHARE_SCORE_WITH_FRIEND);
        Press("NTF_FACEBOOK_RANT");
        Assert.Equal(1, clMissionSystem.missionSlots[share].missionDone);

        // With the default reachability the like shows an error popup; once a carrier connection
        // is set, it opens the page instead.
        Press("NTF_FACE_LIKE");
        Assert.Equal(MenuTests.Loc(clLocStrings.cLST_POPUP_TITLE_ERROR), MenuTests.PopupTexts()[0]);
        Press("NTF_POPUP_OK_BTN");
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        // Console output is captured only around the press and restored before asserting, so the
        // printed OpenURL line can be searched while failures still reach the real console.
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter printed = new System.IO.StringWriter();
        System.Console.SetOut(printed);
        Press("NTF_FACE_LIKE");
        System.Console.SetOut(console);
        Assert.Contains("OpenURL: " + clGameDefs.cCALVORA_FACEBOOK, printed.ToString());
        Assert.Empty(MenuTests.PopupTexts());

        // The shop button leaves the run for menu 5 and the engine reference is cleared.
        Press("NTF_GO_SHOP_BTN");
        Assert.Equal(5, MenuTests.Index);
        Assert.Null(clGameRefs.pEngine);
        Assert.Equal(0, StandIn.exceptionCount);
    }

    /// <summary>
    /// Plays the tutorial to its end with the input each step asks for: swipes, jumps over what comes
    /// on the road, crouches and the weapon (or air strike) each choice offers.
    /// </summary>
    static void PlayTutorial(clTutorial tutorial)
    {
        // Each pass inspects the tutorial's step and sub-step and gives at most one input (a swipe
        // runs its own four frames), then runs one more frame; failing after 90 s names the step
        // where it stopped.
        for (float t = 0f; tutorial.currentState != clTutorial.cPROCESS_STATE_TUTORIAL_END; t += cFRAME)
        {
            Assert.True(t < 90f, "the tutorial stopped at step " + tutorial.currentState + "." + tutorial.subState);
            Assert.False(Jumper.willDie);
            int step = tutorial.currentState, sub = tutorial.subState;
            bool weapons = step == clTutorial.cPROCESS_STATE_WEAPON_SELECT, strike = step == clTutorial.cPROCESS_STATE_AIR_STRIKE;
            // Because && binds tighter than ||, each branch is a set of (sub-step, step) pairs,
            // for example sub-step 2 of the right-dodge step also swipes right.
            if (sub == 1 && step == clTutorial.cPROCESS_STATE_SWIPE_RIGHT || sub == 2 && step == clTutorial.cPROCESS_STATE_DODGE_ZOMBIE_TO_RIGHT)
                Swipe(200f, 0f);
            else if (sub == 1 && step == clTutorial.cPROCESS_STATE_SWIPE_LEFT)
                Swipe(-200f, 0f);
            else if (sub == 1 && step == clTutorial.cPROCESS_STATE_DASH || sub == 2 && step >= clTutorial.cPROCESS_STATE_DASH_MINES
                && step <= clTutorial.cPROCESS_STATE_DASH_ZOMBIE_CROWD && Jumper.currentState == clJumper.ePlayerState.RUN && Ahead<clEnemyBase>(3f, 6f) != null)
                Swipe(0f, 200f);
            else if ((weapons || strike) && (sub == 1 || sub == 5))
                Swipe(0f, -200f);
            else if ((weapons || strike) && (sub == 2 || sub == 6) && Jumper.isCrouching)
                Post("NTF_HUD_WEAPON_SELECT", (strike ? clPlayerHud.cAIR_STRIKE_BUTTON_ID : sub == 2 ? clWeapon.cWEAPON_ID_PISTOL : clWeapon.cWEAPON_ID_MINIGUN).ToString());
            // This frame runs whether or not an input was given, so the tutorial always advances.
            StandIn.Frame(cFRAME);
        }
    }

    /// <summary>
    /// A normal run means a normal start, tutorial mode off, the tutorial object inactive, the HUD
    /// shown and points already scored.
    /// </summary>
    static void AssertNormalRun()
    {
        Assert.Equal(clGameData.enGameStart.Normal, clGameData.pGame.pStart);
        Assert.False(clEngine.tutorialModeActive);
        Assert.False(clTutorial.instance.gameObject.activeInHierarchy);
        Assert.True(clGameRefs.pHUD.pObject.activeSelf);
        Assert.True(Score > 0);
    }

    [Fact]
    public void TheFirstPlayRunsTheTutorialWhoseEndStartsANormalRunAndTheSecondPlayDoesNot()
    {
        Boot();
        // A fresh profile wants the tutorial, and the first Play clears that flag by the time the
        // tutorial is showing.
        Assert.True(clGameRefs.pProfileManager.mGetTutorial());
        Press("NTF_BTN_PLAY");
        Seconds(1.5f);
        clTutorial tutorial = clTutorial.instance;
        Assert.Equal(clGameData.enGameStart.Tutorial, clGameData.pGame.pStart);
        Assert.Equal(clEnemyDispenser.MODE_TUTORIAL, clGameRefs.pEngine.pScript.enemyDispenser.mode);
        Assert.False(clGameRefs.pHUD.pObject.activeSelf);
        Assert.Equal("move right", tutorial.txtTutorial.text);
        Assert.False(tutorial.skipPivot.activeSelf);
        Assert.False(clGameRefs.pProfileManager.mGetTutorial());

        PlayTutorial(tutorial);
        // The tutorial ends with the enemy dispenser halted and no score; 2 s later a normal run
        // is in play.
        Assert.Equal(clEnemyDispenser.STATE_WAVE_HALT, clGameRefs.pEngine.pScript.enemyDispenser.currentState);
        Assert.Equal(0, Score);
        Seconds(2f);
        AssertNormalRun();

        // Back to the main menu from the pause menu, in the next theme (of two); the second Play.
        clThemeManager themes = clThemeManager.GetInstance();
        // Two themes (the second an empty added component) let returning to the main menu advance
        // the current theme from 0 to 1.
        themes.themes = new[] { themes.themes[0], themes.gameObject.AddComponent<clTheme>() };
        Pause();
        Press("NTF_GO_MENU_BTN");
        Seconds(0.5f);
        // The main menu is menu 0 and the engine has been removed.
        Assert.Equal(0, MenuTests.Index);
        Assert.Null(clGameRefs.pEngine);
        Assert.Equal(1, clThemeManager.currentTheme);
        Press("NTF_BTN_PLAY");
        Seconds(1.5f);
        AssertNormalRun();
        Assert.Equal(0, StandIn.exceptionCount);
    }

    [Fact]
    public void ADeathInTheTutorialStartsANormalRun()
    {
        // The first Play: the player moves right and left, then stays in the zombie's way.
        Boot();
        Press("NTF_BTN_PLAY");
        Seconds(1.5f);
        Swipe(200f, 0f);
        Seconds(1.5f);
        Swipe(-200f, 0f);
        GameObject engine = clGameRefs.pEngine.pObject;
        // The wait ends when the engine object is destroyed; Until also jumps the hazards it
        // checks for on the player's lane.
        Until(() => engine == null, 30f, "death");
        Seconds(2f);
        AssertNormalRun();
        Assert.Equal(0, StandIn.exceptionCount);
    }

    [Fact]
    public void TheTutorialButtonAndTheOptionsResetBringTheTutorialBackAndSkipEndsItInANormalRun()
    {
        // A returning player (the tutorial seen, saved) and the main menu's tutorial button: the
        // tutorial, its skip button showing.
        Boot();
        // Clearing and saving the tutorial flag models a returning player, for whom the tutorial
        // button still runs the tutorial but with the skip button shown.
        clGameRefs.pProfileManager.mSetTutorial(false);
        clGameRefs.pProfileManager.mSaveData();
        Press("NTF_BTN_TUTORIAL");
        Seconds(1.5f);
        Assert.Equal(clGameData.enGameStart.Tutorial, clGameData.pGame.pStart);
        Assert.True(clTutorial.instance.gameObject.activeInHierarchy);
        Assert.True(clTutorial.instance.skipPivot.activeSelf);
        Press("NTF_SKIP_TUTORIAL");
        Seconds(1.5f);
        AssertNormalRun();
        Assert.False(clGameRefs.pProfileManager.mGetTutorial());

        // The options' reset: saved, so the next Play in a new process runs the tutorial.
        Restart();
        Boot();
        Assert.False(clGameRefs.pProfileManager.mGetTutorial());
        Press("NTF_BTN_OPTIONS");
        // The reset's popup is left open and the process restarted, so the reset must already be
        // saved for the next Play to run the tutorial.
        Press("NTF_RESET_TUTORIAL_BTN");
        Assert.Equal(MenuTests.Loc(clLocStrings.cLST_POPUP_TITLE_TUTORIAL), MenuTests.PopupTexts()[0]);
        Restart();
        Boot();
        Press("NTF_BTN_PLAY");
        Seconds(1.5f);
        Assert.Equal(clGameData.enGameStart.Tutorial, clGameData.pGame.pStart);
        Assert.True(clTutorial.instance.gameObject.activeInHierarchy);
        Assert.Equal(0, StandIn.exceptionCount);
    }
}
