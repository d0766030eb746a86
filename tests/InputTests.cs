using UnityEngine;
using Xunit;

public class InputTests : GameTest
{
    readonly clInputManager input = new GameObject("Player").AddComponent<clInputManager>();

    clInputManager.eAction Step(params Vector2[] touches)
    {
        Input.SetTouches(touches);
        StandIn.Frame(cFRAME);
        input.Process();
        return input.action;
    }

    [Fact]
    public void SwipesAndTapAreReportedAndClearAfterTheirTimeToLive()
    {
        input.Init();
        Step(new Vector2(300, 300));
        Assert.Equal(clInputManager.eAction.SWIPE_UP, Step(new Vector2(300, 380)));
        Step();

        Step(new Vector2(300, 300));
        Assert.Equal(clInputManager.eAction.SWIPE_LEFT, Step(new Vector2(200, 310)));
        Step();

        Step(new Vector2(300, 300));
        Assert.Equal(clInputManager.eAction.TAP, Step());
        for (int i = 0; i < 14; i++) Assert.Equal(clInputManager.eAction.TAP, Step());
        Assert.Equal(clInputManager.eAction.NONE, Step());
    }
}
