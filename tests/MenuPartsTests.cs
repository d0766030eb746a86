using UnityEngine;
using Xunit;

public class MenuPartsTests : GameTest
{
    static void Tap(Vector2 at)
    {
        Input.SetTouches(at);
        Frames(1);
        Input.SetTouches();
        Frames(1);
    }

    [Fact]
    public void ATouchOnAButtonPostsItsNotificationWithBothStringsUnlessItIsDisabled()
    {
        Boot();
        Press("NTF_BTN_SHOP");
        // A product's buy button as the store's product prefab holds it: the air strike (4) of the
        // consumables (0), which a new player cannot afford, under the menu camera's centre.
        GameObject buy = new GameObject("BuyButton");
        buy.AddComponent<BoxCollider>();
        clMenuTouchComponent button = buy.AddComponent<clMenuTouchComponent>();
        button.notificationName = "NTF_STORE_PRODUCT_BUTTON_PRESSED";
        button.str = "4";
        button.str2 = "0";
        button.touchCamera = clGameRefs.pMenuCamera.pScript.pCamera;
        Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);

        button.SetInputEnabled(false);
        Tap(centre);
        Assert.DoesNotContain(Object.FindObjectsOfType<TextMesh>(), t => t.text == "not enough coins!");

        button.SetInputEnabled(true);
        Tap(centre);
        Assert.Contains(Object.FindObjectsOfType<TextMesh>(), t => t.text == "not enough coins!");
        Assert.Equal(0, StandIn.exceptionCount);
    }

    [Fact]
    public void InterpolatorsRunToTheirEndOnUnscaledTime()
    {
        // The main camera starts its 0.5 s rise of 0.1 in Start; a colour fader made with only a
        // time runs at once, and looping once it fades in over 1 s, out again, then rests.
        Host.LoadBootScene();
        clMenuColorFader fader = new GameObject("Fader").AddComponent<clMenuColorFader>();
        fader.style = clMenuColorFader.STYLE.STYLE_LOOP_ONCE;
        Time.timeScale = 0f;
        Transform camera = clGameRefs.pMainCamera.pTransform;

        Frames(15);
        Assert.Equal(3.89f, camera.position.y, 3);
        Assert.Equal(0.25f, fader.fadeSprite.color.a, 2);

        Frames(45);
        Assert.Equal(3.94f, camera.position.y, 3);
        Assert.True(fader.fadeSprite.color.a > 0.95f);
        Assert.False(fader.IsIdle());

        Seconds(1.1f);
        Assert.Equal(3.94f, camera.position.y, 3);
        Assert.Equal(0f, fader.fadeSprite.color.a, 3);
        Assert.True(fader.IsIdle());
    }

    /// <summary>Frames that mFade reports running, called once a frame as clGameManager does.</summary>
    static int FadeFrames(float from, float to, bool hideWhenDone)
    {
        int frames = 0;
        do StandIn.Frame(cFRAME);
        while (clScreenFader.mFade(-10, Color.white, from, to, 0.25f, hideWhenDone) && ++frames < 100);
        StandIn.Frame(cFRAME);
        Assert.False(clScreenFader.mFade(-10, Color.white, from, to, 0.25f, hideWhenDone));
        return frames;
    }

    [Fact]
    public void TheScreenFaderRunsForItsTimeThenReportsDoneAndOtherArgumentsStartANewFade()
    {
        // The game manager's fade-in of the menu, then its fade-out before a run.
        Assert.InRange(FadeFrames(1f, 0f, true), 15, 16);
        Assert.InRange(FadeFrames(0f, 1f, false), 15, 16);
    }

    [Fact]
    public void APivotSpringsToShowingAfterItsDelayAndComesToRestWithTheGamePaused()
    {
        // The pause menu springs in after mSetPause has stopped scaled time.
        Time.timeScale = 0f;
        clMenuPositionComponent pivot = new GameObject("MainPivot").AddComponent<clMenuPositionComponent>();
        pivot.showingPosition = new Vector3(0f, 1f, 0f);
        pivot.hiddenPosition = new Vector3(0f, -12f, 0f);
        pivot.SnapToHiddenPosition();
        pivot.SpringToShowingPosition(0.3f);

        Seconds(0.2f);
        Assert.Equal(-12f, pivot.transform.localPosition.y);
        Assert.False(pivot.IsNearEnough());
        Assert.False(pivot.IsIdle());

        Seconds(1.5f);
        Assert.True(pivot.transform.localPosition == pivot.showingPosition);
        Assert.True(pivot.IsNearEnough());
        Assert.True(pivot.IsIdle());
    }
}
