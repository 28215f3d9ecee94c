using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : EngineTest
{
    /// <summary>A level with the chosen car, after its first frame; spawners hold until started.</summary>
    static Level Start(int car = 0, int number = 1)
    {
        GameManager.curCar = car;
        Level level = Scenes.BuildLevel(number);
        Engine.Step();
        GameManager.started = false;
        return level;
    }

    /// <summary>A traffic car at the player's pace, ahead of it.</summary>
    static CarMove Ahead(Level l, int index, float dx, float dz)
    {
        CarMove car = l.pooler.cars[index];
        car.Drive(l.cars[GameManager.curCar].transform.position + new Vector3(dx, 0, dz), Quaternion.identity, MovePlayer.speed);
        return car;
    }

    [Fact]
    public void CarDrivesForwardSteersByTiltWithinItsBarrierAndScreechesOnASwing()
    {
        Level l = Start();
        Transform car = l.cars[0].transform;
        Assert.False(l.cars[1].activeSelf || l.cars[2].activeSelf);
        float z = car.position.z;
        Engine.Run(1);
        // Speed 100 over fifty frames is 100 units of z.
        Assert.Equal(z + 100, car.position.z, 1);
        Input.acceleration = new Vector3(0.2f, 0, 0);
        Engine.Run(5);
        // Five seconds of tilt must leave the car within 0.62 of x = -270 instead of letting it
        // drift further.
        Assert.InRange(car.position.x, -270f, -269.38f);
        Input.acceleration = new Vector3(-0.2f, 0, 0);
        Engine.Run(0.3f);
        // Swinging the tilt the other way for 0.3 s must play exactly one one-shot, while x stays
        // below -269.5.
        Assert.Single(car.GetComponent<AudioSource>().oneShots);
        Assert.True(car.position.x < -269.5f);
    }

    [Fact]
    public void CameraSettlesFortyFromTheCarThirtyAboveAndLooksAtIt()
    {
        MovePlayer.speed = 0;
        Level l = Start();
        Engine.Run(5);
        Vector3 car = l.cars[0].transform.position, cam = l.cam.transform.position;
        // With speed 0 the car stays put; 40 away and 30 above leaves √(1600−900) ≈ 26.5 units
        // horizontally.
        Assert.Equal(40, Vector3.Distance(car, cam), 1);
        Assert.Equal(30, cam.y - car.y, 1);
        Near((car - cam).normalized, l.cam.transform.forward);
    }

    [Fact]
    public void SpawnersGiveCarsAtLaneSpeedOnceStartedAndTheCollectorTakesThemBack()
    {
        CarSpawnRate.minTime = CarSpawnRate.maxTime = 1;
        Level l = Start();
        Engine.Run(4);
        // Min and max spawn times of 1 make a car due every second, yet four seconds with started
        // false put no car in play.
        Assert.DoesNotContain(l.pooler.cars, c => c.inPlay);
        GameManager.started = true;
        Engine.Run(0.6f);
        CarMove[] given = l.pooler.cars.Where(c => c.inPlay).ToArray();
        Assert.Equal(3, given.Length);
        CarMove slow = given.Single(c => c.transform.position.x > -274);
        float z = slow.transform.position.z;
        Engine.Run(0.5f);
        // 15 units in 0.5 s means the lane beyond x = -274 drives at 30 a second.
        Assert.Equal(z + 15, slow.transform.position.z, 1);
        Engine.Run(2.5f);
        Assert.All(l.pooler.cars, c => Assert.True(c.inPlay));
        GameManager.started = false;
        Engine.Run(1.5f);
        Assert.False(slow.inPlay);
        // Once play stops, 1.5 s is enough for the collector, kept 30 behind the player, to park
        // the slow car at z -999 out of play.
        Assert.Equal(-999, slow.transform.position.z);
        Assert.Equal(l.cars[0].transform.position.z - 30, l.collector.transform.position.z, 3);
    }

    [Fact]
    public void MinigunDrainsWhileHeldStopsDryIgnoresAnEarlyPressAndRefills()
    {
        Level l = Start();
        FireGuns gun = l.cars[0].GetComponent<FireGuns>();
        AudioSource audio = l.cars[0].GetComponent<AudioSource>();
        gun.SetButton(true);
        Engine.Run(0.5f);
        // Held for 0.5 s the gauge falls from 1 to 0.75, a drain of 0.5 a second. 1.6 s more would
        // give −0.05, so the gauge ends at or just above 0 and the sound has stopped.
        Assert.Equal(0.75f, l.ammo.fillAmount, 3);
        Engine.Run(1.6f);
        Assert.InRange(l.ammo.fillAmount, 0f, 0.05f);
        Assert.False(audio.isPlaying);
        gun.SetButton(true);
        // A press on an empty gauge starts no sound.
        Assert.False(audio.isPlaying);
        gun.SetButton(false);
        Engine.Run(2);
        // Two seconds after release the gauge is full again.
        Assert.True(l.ammo.fillAmount >= 1);
    }

    [Fact]
    public void HitsSparkAndDamageAndAKillExplodesAndBanksTheReward()
    {
        PlayerPrefs.SetInt("minigunDamage", 50);
        PlayerPrefs.SetInt("cash", 5);
        Level l = Start();
        CarMove target = Ahead(l, 0, 0, 50);
        l.cars[0].GetComponent<FireGuns>().SetButton(true);
        Engine.Run(0.1f);
        // With minigunDamage 50 the target survives the first 0.1 s with a spark under it, and is
        // out of play by 0.2 s.
        Assert.True(target.inPlay);
        Assert.NotNull(target.GetComponentInChildren<SparksControl>());
        Engine.Run(0.1f);
        Assert.False(target.inPlay);
        Assert.True(GameObject.Find("explosion") != null);
        // Cash rises from 5 to 15, a reward of 10, and level 1's high score, kept under
        // "1hiscore", becomes 10.
        Assert.Equal(15, PlayerPrefs.GetInt("cash"));
        Assert.Equal(10, PlayerPrefs.GetInt("1hiscore"));
    }

    [Fact]
    public void MgAndCannonStopAtTheShotThatEmptiesTheGauge()
    {
        Level l = Start(1);
        FireGuns mg = l.cars[1].GetComponent<FireGuns>();
        mg.SetButton(true);
        Engine.Run(6);
        // Held for 6 s the mg plays its shot 13 times; the cannon, held 4 s, fires twice.
        Assert.Equal(13, l.cars[1].GetComponent<AudioSource>().oneShots.Count(c => c == mg.mgShot));
        l = Start(2);
        FireGuns cannon = l.cars[2].GetComponent<FireGuns>();
        cannon.SetButton(true);
        Engine.Run(4);
        Assert.Equal(2, l.cars[2].GetComponent<AudioSource>().oneShots.Count(c => c == cannon.turretShot));
    }

    [Fact]
    public void TurretUpgradeWidensTheBlastWhoseCarsArePushedAndDamaged()
    {
        PlayerPrefs.SetInt("turretDamage", 150);
        Level l = Start(2);
        // Health 1000 keeps the second car alive, so its push can be measured.
        l.pooler.cars[1].health = 1000;
        CarMove target = Ahead(l, 0, 0, 50), near = Ahead(l, 1, 10, 48);
        l.cars[2].GetComponent<FireGuns>().SetButton(true);
        Engine.Step();
        Assert.False(target.inPlay);
        // One frame of fire removes the target 50 ahead and throws the car 10 to its side more
        // than 25 units in x; cash goes from 0 to 10.
        Assert.True(near.transform.position.x > l.cars[2].transform.position.x + 25);
        Assert.Equal(10, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void RocketLaunchesAndBothButtonsWaitTwentyTicksOfTheUpgradedReload()
    {
        PlayerPrefs.SetInt("firstmissile", 3);
        Level l = Start();
        FireRocket launcher = l.cars[0].GetComponent<FireRocket>();
        launcher.Fire();
        Transform rocket = GameObject.Find("rocket").transform;
        float z = rocket.position.z;
        Assert.False(l.rocketBtn.interactable || l.rocketBtnBig.interactable);
        // A 0.005 s step keeps the rocket's travel and the reload boundary precise: 200 a second
        // for 1.7 s is 340 units, checked to whole units.
        Engine.Run(1.7f, 0.005f);
        Assert.Equal(z + 200 * 1.7f, rocket.position.z, 0);
        Assert.False(l.rocketBtn.interactable);
        Engine.Run(0.1f, 0.005f);
        // Both buttons come back between 1.7 s and 1.8 s after the launch.
        Assert.True(l.rocketBtn.interactable && l.rocketBtnBig.interactable);
        launcher.IncreaseReload();
        launcher.Fire();
        Engine.Run(0.91f, 0.005f);
        // After IncreaseReload, the button is usable again within 0.91 s of a launch.
        Assert.True(l.rocketBtn.interactable);
    }

    [Fact]
    public void SparksEmitForAFifthOfASecondAndGoBackToTheStack()
    {
        Level l = Start();
        Transform body = Ahead(l, 0, 0, 50).transform.GetChild(0);
        l.pooler.GiveSpark(body.position, body);
        Transform spark = body.GetChild(0);
        Engine.Run(0.18f);
        Assert.True(spark.GetComponent<ParticleEmitter>().emit);
        Engine.Run(0.04f);
        // Emitting at 0.18 s and stopped at 0.22 s brackets the fifth of a second; the spark has
        // then left the car body and sits under the pooler again.
        Assert.False(spark.GetComponent<ParticleEmitter>().emit);
        Assert.Same(l.pooler.transform, spark.parent);
    }

    [Fact]
    public void EnteringACheckMovesTheRearRoadPartAheadOncePerTwoSeconds()
    {
        Level l = Start();
        Engine.Run(2);
        // After two seconds the three parts sit at z 600, 200 and 400.
        Assert.Equal(new[] { 600f, 200f, 400f }, l.road.roadParts.Select(p => p.position.z));
        l.cars[0].transform.position = new Vector3(-279, 0, 190);
        Engine.Run(0.2f);
        // Moving the car to z 190 and running 0.2 s leaves the farthest part at 600, so this entry
        // moves no part.
        Assert.Equal(600f, l.road.roadParts.Max(p => p.position.z));
    }
}
