// The start: does Unity's part (scenes, frames, a player's input) and prints what the scripts did.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Running total, over every Play call, of pool cars that went from out of play to in play
    /// during a single step.
    /// </summary>
    static int given;

    /// <summary>Runs frames, counting the traffic cars that the pool puts in play.</summary>
    static void Play(float seconds)
    {
        // t is a double stepped by 0.02, so Play(3) runs about 150 steps; rounding in the sum can
        // shift the last one.
        for (double t = 0; t < seconds; t += 0.02)
        {
            // Snapshot taken before the step, in the order of pooler.cars, so before[i] pairs with
            // the index i that Where passes; a car already in play before the step is not counted
            // again.
            bool[] before = Scenes.level.pooler.cars.Select(c => c.inPlay).ToArray();
            Engine.Step();
            given += Scenes.level.pooler.cars.Where((c, i) => c.inPlay && !before[i]).Count();
        }
    }

    public static void Main()
    {
        // Fills Engine.scenes with the builders for build indexes 0 to 4, which LoadScene relies
        // on, so it has to come first.
        Scenes.Register();
        // 3000 covers exactly the two buys below: car 1's shop costs 2000 and map 2 costs 1000
        // (see Scenes.BuildMenu).
        PlayerPrefs.SetInt("cash", 3000);
        SceneManager.LoadScene(0);
        // LoadScene only records the index and the scene is built at the end of a frame, so
        // Scenes.menu is set only after running.
        Engine.Run(0.1f);
        Menu menu = Scenes.menu;
        Console.WriteLine($"menu: cash {menu.cash.text}, billing calls {string.Join(", ", AndroidJavaObject.calls)}");
        menu.menu.NextCar();
        menu.menu.Next();
        // shops[0] is the shop for car 1 and maps[0] is map 2, in the order Scenes.BuildMenu
        // creates them.
        Console.WriteLine($"carousel: car {GameManager.curCar} shown, its play button {(menu.shops[0].play.interactable ? "open" : "locked")}");
        menu.shops[0].BuyCar();
        Console.WriteLine($"bought car 1: play {(menu.shops[0].play.interactable ? "open" : "locked")}, cash {menu.cash.text}");
        menu.maps[0].BuyMap();
        Console.WriteLine($"bought map 2: {(menu.maps[0].GetComponent<UnityEngine.UI.Button>().interactable ? "open" : "locked")}, cash {menu.cash.text}");
        menu.menu.SetMap(2);
        Engine.Run(1.1f);

        Level level = Scenes.level;
        // GameManager.Awake activates only the entry of level.cars at curCar, so this is the car
        // being driven.
        GameObject car = level.cars[GameManager.curCar];
        Console.WriteLine($"level {level.manager.levelNumber} loaded, playing car {GameManager.curCar}: {car.name}");
        Play(3);
        FireGuns gun = car.GetComponent<FireGuns>();
        gun.SetButton(true);
        Play(4.5f);
        gun.SetButton(false);
        // Every traffic car keeps CarMove's default reward of 10, which CarDestroyed adds to
        // score, so score / 10 is the number destroyed; the key is levelNumber + "hiscore", here
        // level 2.
        Console.WriteLine($"gun fired dry: gauge {level.ammo.fillAmount:F2}, cars given {given}, destroyed {level.manager.score / 10}, cash {PlayerPrefs.GetInt("cash")}, hi score {PlayerPrefs.GetInt("2hiscore")}");
        Play(3.5f);
        Console.WriteLine($"gun reloaded: gauge {level.ammo.fillAmount:F2}");
        car.GetComponent<FireRocket>().Fire();
        Console.WriteLine($"rocket away: button {(level.rocketBtn.interactable ? "ready" : "reloading")}");
        Play(3.7f);
        Console.WriteLine($"rocket gauge {level.rocketGauge.fillAmount:F2}, button {(level.rocketBtn.interactable ? "ready" : "reloading")}");
        float x = car.transform.position.x;
        Input.acceleration = new Vector3(0.2f, 0, 0);
        Play(0.5f);
        Input.acceleration = new Vector3(-0.2f, 0, 0);
        Play(0.5f);
        AudioClip[] screeches = car.GetComponent<MovePlayer>().screeches;
        // Counts the one-shots that are either screech clip; each AudioClip is its own object, so
        // the gun's shot clips on the same AudioSource don't match.
        Console.WriteLine($"tilt: x {x:F1} -> {car.transform.position.x:F1}, screeches {car.GetComponent<AudioSource>().oneShots.Count(screeches.Contains)}");
        Console.WriteLine($"drove to z {car.transform.position.z:F0}, road parts at z {string.Join(", ", level.road.roadParts.Select(p => p.position.z))}, camera at {level.cam.transform.position}");
        // One step runs with Escape released; BuildLevel put a StartAppBackPlugin on its BackKey
        // object.
        Input.keysUp.Add(KeyCode.Escape);
        Engine.Step();
        Console.WriteLine($"back key: quit {Engine.quit}, ads loaded {StartApp.StartAppWrapper.adsLoaded}");
    }
}
