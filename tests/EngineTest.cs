using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine with the game's statics as a fresh run has them.</summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
        GameManager.curCar = 0;
        GLOBE.IS_CREATE = 0;
        MovePlayer.speed = 100;
        CarSpawnRate.minTime = 1;
        CarSpawnRate.maxTime = 3;
    }

    protected static void Near(Vector3 want, Vector3 got) =>
        Assert.True(Vector3.Distance(want, got) < 0.01f, $"want {want}, got {got}");
}
