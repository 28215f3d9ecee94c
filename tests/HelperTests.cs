using System;
using System.Collections.Generic;
using BrateLor.Animation;
using BrateLor.Common;
using BrateLor.Gameplay;
using BrateLor.VFX;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class HelperTests : EngineTest
{
    [Fact]
    public void RotatorTurnsByItsLocalAndWorldSpeedsPerSecond()
    {
        Rotator rotator = new GameObject().AddComponent<Rotator>();
        rotator.localRotationSpeed = new Vector3(0, 90, 0);
        // Run(1) is fifty 0.02 s frames, so 90 degrees a second about y turns forward (0,0,1) a
        // quarter turn onto right (1,0,0).
        Engine.Run(1);
        Near(Vector3.right, rotator.transform.forward);
        rotator.localRotationSpeed = Vector3.zero;
        rotator.worldRotationSpeed = new Vector3(0, 90, 0);
        // A further 90 degrees, now in world space, takes forward from right on to (0,0,-1).
        Engine.Run(1);
        Near(-Vector3.forward, rotator.transform.forward);
    }

    [Fact]
    public void MouseFollowSnapsToTheCursorOrClosesOnItBySpeed()
    {
        GameObject cam = new GameObject();
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        MouseFollow follow = new GameObject().AddComponent<MouseFollow>();
        Input.mousePosition = new Vector3(400, 300, 0);
        Engine.Step();
        Near(Vector3.zero, follow.transform.position);
        follow.speed = 5;
        Input.mousePosition = new Vector3(700, 300, 0);
        Engine.Step();
        // The first cursor position maps onto the origin. The expected x, 0.1·300·20·tan(π/6)/600
        // ≈ 0.577, takes 0.1 as speed 5 times the 0.02 s frame and 300 as the pixels the cursor
        // moved.
        Near(new Vector3(0.1f * 300 * 20 * MathF.Tan(MathF.PI / 6) / 600, 0, 0), follow.transform.position);
    }

    [Fact]
    public void DestroyAfterTimeRemovesTheObjectWhenItsTimeIsUp()
    {
        DestroyAfterTime timer = new GameObject().AddComponent<DestroyAfterTime>();
        timer.time = 1;
        Engine.Run(0.9f);
        // At 0.9 s the object still exists, and by 1.1 s it is gone, so removal falls around its
        // one-second time.
        Assert.True(timer.gameObject != null);
        Engine.Run(0.2f);
        Assert.True(timer.gameObject == null);
    }

    [Fact]
    public void DestroyOnParticlesDeadRemovesTheObjectOnceNoSystemIsAlive()
    {
        GameObject blast = new GameObject();
        blast.AddComponent<DestroyOnParticlesDead>();
        GameObject fire = new GameObject();
        fire.transform.parent = blast.transform;
        fire.AddComponent<ParticleSystem>().duration = 1;
        Engine.Run(0.9f);
        Assert.True(blast != null);
        Engine.Run(0.2f);
        Assert.True(blast == null);
    }

    [Fact]
    public void TrailsGoneRemovesTheObjectAndOnlyRefreshSeesLaterTrails()
    {
        GameObject cached = new GameObject(), refreshed = new GameObject();
        TrailRenderer first = cached.AddComponent<TrailRenderer>(), second = refreshed.AddComponent<TrailRenderer>();
        cached.AddComponent<DestroyOnTrailsDestroyed>();
        refreshed.AddComponent<DestroyOnTrailsDestroyed>().continousRefresh = true;
        Engine.Step();
        cached.AddComponent<TrailRenderer>();
        TrailRenderer later = refreshed.AddComponent<TrailRenderer>();
        Object.Destroy(first);
        Object.Destroy(second);
        // Two frames are needed: a Destroy takes effect only at the end of a frame, so the trails
        // vanish after the first frame and the object's own removal can follow in the second.
        Engine.Run(0.04f);
        Assert.True(cached == null);
        Assert.True(refreshed != null);
        Object.Destroy(later);
        Engine.Run(0.04f);
        Assert.True(refreshed == null);
    }

    [Fact]
    public void GetRandomReachesEveryObjectAndThrowsOnAnEmptyList()
    {
        RandomObject<int> random = new RandomObject<int> { objects = new List<int> { 4, 5, 6 } };
        HashSet<int> seen = new HashSet<int>();
        // With three values, the chance that 200 draws all miss one of them is about 3·(2/3)^200,
        // so this set check does not flake in practice.
        for (int i = 0; i < 200; i++) seen.Add(random.getRandom());
        Assert.True(seen.SetEquals(random.objects));
        random.objects.Clear();
        Assert.Throws<ArgumentOutOfRangeException>(() => random.getRandom());
    }

    [Fact]
    public void MultiKeyIndexerAddsAnInnerDictionaryAndTheTwoKeyCheckAddsNone()
    {
        MultiKeyDictionary<string, int, string> table = new MultiKeyDictionary<string, int, string>();
        Assert.False(table.ContainsKey("a", 1));
        // The empty table shows that the two-key check added nothing, while the indexer on the
        // next line creates the inner dictionary for "a".
        Assert.Empty(table);
        table["a"][1] = "x";
        Assert.True(table.ContainsKey("a", 1));
        Assert.False(table.ContainsKey("a", 2));
    }
}
