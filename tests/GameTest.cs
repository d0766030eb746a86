using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game keeps its state in statics and in the stand-in's scene: each test starts from an empty one.
/// </summary>
public abstract class GameTest
{
    protected const float cFRAME = 1f / 60f;

    protected GameTest()
    {
        StandIn.Reset();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) StandIn.Frame(cFRAME);
    }
}
