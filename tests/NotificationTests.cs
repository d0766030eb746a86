using UnityEngine;
using Xunit;

public class NotificationTests : GameTest
{
    /// <summary>A test-only observer of NTF_TEST that counts its calls and can take another off the list.</summary>
    public class Listener : MonoBehaviour
    {
        public int calls;
        public Listener removes;

        void NTF_TEST()
        {
            calls++;
            if (removes) clNotificationCenter.RemoveObserver(removes, "NTF_TEST");
        }
    }

    [Fact]
    public void APostReachesAHandlerWithoutArgumentsAndOneTakingTheNotificationWithItsData()
    {
        Boot();

        Press("NTF_BTN_SHOP");
        Assert.Equal(5, clGameRefs.pMenuManager.pScript.activeSubMenuIndex);
        // The store parses the product ID from str and its category from str2: the air strike (4)
        // of the consumables (0), which a new player cannot afford.
        Press("NTF_STORE_PRODUCT_BUTTON_PRESSED", "4", "0");
        Assert.Contains(Object.FindObjectsOfType<TextMesh>(), t => t.text == "not enough coins!");
        Assert.Equal(0, StandIn.exceptionCount);
    }

    [Fact]
    public void AnObserverRemovedDuringAPostAndADestroyedOneAreNotCalled()
    {
        // Two observers that each take the other off: only the one called first runs.
        Listener one = new GameObject("One").AddComponent<Listener>();
        Listener other = new GameObject("Other").AddComponent<Listener>();
        Listener destroyed = new GameObject("Destroyed").AddComponent<Listener>();
        one.removes = other;
        other.removes = one;
        foreach (Listener listener in new[] { one, other, destroyed })
            clNotificationCenter.AddObserver(listener, "NTF_TEST");
        Object.Destroy(destroyed.gameObject);
        Frames(1);

        clNotificationCenter.PostNotification(one, "NTF_TEST");

        Assert.Equal(1, one.calls + other.calls);
        Assert.Equal(0, destroyed.calls);
    }

    [Fact]
    public void TheHudPauseButtonPausesTheGameAndOpensThePauseMenu()
    {
        Boot();
        // The HUD as its prefab holds it: the score text with its renderer, and the pause button
        // with its collider, seen by the main camera, reporting to the HUD's mBtnPause.
        GameObject hud = new GameObject("HUD");
        clHUD script = hud.AddComponent<clHUD>();
        script.pScore.pValue.gameObject.AddComponent<MeshRenderer>();
        clButton pause = script.pBtPause.pScript;
        pause.gameObject.AddComponent<BoxCollider>();
        pause.pCamera = Camera.main;
        pause.pReceiver = hud;
        pause.pMethod = "mBtnPause";
        Vector2 corner = new Vector2(Screen.width - 40, Screen.height - 40);
        pause.transform.position = Camera.main.ScreenToWorldPoint(corner);
        Frames(1);

        Input.SetTouches(corner);
        Frames(1);
        Assert.Equal(1f, Time.timeScale);
        Input.SetTouches();
        Frames(1);

        Assert.Equal(0f, Time.timeScale);
        Assert.True(clGameData.pPaused);
        Assert.Equal(4, clGameRefs.pMenuManager.pScript.activeSubMenuIndex);
        Assert.Equal(0, StandIn.exceptionCount);
    }
}
