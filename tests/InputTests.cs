using UnityEngine;
using Xunit;
using static RunFixture;

/// <summary>The jumper's input manager, made with the run and driven by its frames (clJumper.Process).</summary>
public class InputTests : GameTest
{
    static clInputManager.eAction Step(params Vector2[] touches)
    {
        Input.SetTouches(touches);
        StandIn.Frame(cFRAME);
        return Jumper.inputManager.action;
    }

    [Fact]
    public void InARunATapIsHeldForItsTimeToLiveAnUpwardDragJumpsAndAShortDownwardOneCrouchesOnRelease()
    {
        Boot();
        Play();
        Seconds(1f);

        // A tap (nothing in a run on foot takes it) is held for 0.25 s.
        Step(new Vector2(300, 300));
        Assert.Equal(clInputManager.eAction.TAP, Step());
        for (int i = 0; i < 14; i++) Assert.Equal(clInputManager.eAction.TAP, Step());
        Assert.Equal(clInputManager.eAction.NONE, Step());

        // An upward drag past 20 px is a swipe while the finger is still down: the player jumps.
        Step(new Vector2(300, 300));
        Step(new Vector2(300, 330));
        Assert.Equal(clJumper.ePlayerState.JUMP, Jumper.currentState);
        Step();
        Seconds(1.5f);

        // A downward drag must pass 100 px to end early: at 60 px it ends when the finger lifts.
        Step(new Vector2(300, 300));
        Step(new Vector2(300, 240));
        Assert.False(Jumper.isCrouching);
        Step();
        Assert.True(Jumper.isCrouching);
        Assert.Equal(0, StandIn.exceptionCount);
    }

    [Fact]
    public void AFingerHeldAfterASwipeAndLiftedLeavesTheSwipeForItsTimeToLive()
    {
        Boot();
        Play();
        Seconds(1f);

        // A swipe left on the left lane, which the player does not take; the finger stays down, then
        // lifts 2 px further on: the swipe is still the action, no tap replaces it.
        Assert.Equal(clJumper.cTRACK_LEFT, Jumper.playerTrack);
        Step(new Vector2(300, 300));
        Assert.Equal(clInputManager.eAction.SWIPE_LEFT, Step(new Vector2(260, 300)));
        Step(new Vector2(260, 300));
        Step(new Vector2(258, 300));
        Assert.Equal(clInputManager.eAction.SWIPE_LEFT, Step());
        Assert.Equal(0, StandIn.exceptionCount);
    }
}
