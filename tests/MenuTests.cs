/*
 * Loads the menu scene through Scenes.Register and SceneManager.LoadScene and checks the car
 * carousel, map selection, car and map purchases, upgrades, high scores, billing calls and the
 * back key against PlayerPrefs. Open rebuilds the menu from whatever PlayerPrefs a test has set,
 * so a second call stands for a later visit. Shown checks that only the chosen car and its panel
 * are active, and Usable reads an upgrade's button. Purchases are judged by stored cash and flags,
 * the cash text, button state, audio one-shots and the calls recorded by AndroidJavaObject.
 */
using System.Linq;
using StartApp;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    /// <summary>The menu scene as a player left PlayerPrefs, after its first frame.</summary>
    static Menu Open()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        // Two 0.02 s frames: a scene change happens only at the end of a frame, and the new
        // scene's scripts start in the frame after.
        Engine.Run(0.04f);
        return Scenes.menu;
    }

    static void Shown(Menu m, int car)
    {
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i == car, m.cars[i].activeSelf);
            Assert.Equal(i == car, m.panels[i].activeSelf);
        }
    }

    static bool Usable(PressUpgrade up) => up.GetComponent<Button>().interactable;

    [Fact]
    public void CarouselWrapsBothWaysWithItsPanelsAndNextKeepsTheShownCar()
    {
        Menu m = Open();
        m.menu.PrevCar();
        // Prev from car 0 wraps to car 2, and Next from 2 wraps back to 0.
        Shown(m, 2);
        m.menu.NextCar();
        Shown(m, 0);
        m.menu.NextCar();
        Shown(m, 1);
        m.menu.Next();
        // Next stores the shown car, 1, as the car to play.
        Assert.Equal(1, GameManager.curCar);
    }

    [Fact]
    public void SetMapShowsLoadingAndLoadsThatLevelASecondLater()
    {
        Menu m = Open();
        m.menu.SetMap(3);
        Assert.True(m.loading.activeSelf);
        Engine.Run(0.9f);
        // At 0.9 s the level is still 0; by 1.1 s the menu is gone, its cash text comparing equal
        // to null, and level 3 is loaded.
        Assert.Equal(0, GameManager.Instance.levelNumber);
        Engine.Run(0.2f);
        Assert.True(m.cash == null);
        Assert.Equal(3, GameManager.Instance.levelNumber);
    }

    [Fact]
    public void MenuStartCallsBillingMakesTheSdkOnceAndShowsTheStoredCash()
    {
        PlayerPrefs.SetInt("cash", 750);
        Menu m = Open();
        Assert.Equal("750", m.cash.text);
        Assert.Equal(new[] { "com.unity3d.player.z.paymenu" }, AndroidJavaObject.calls);
        // The menu's Start makes one Android call and builds a "New Game Object" carrying tter. On
        // reopening, the scene change has destroyed that object and none reappears, while the call
        // list, kept between opens, gains a second entry.
        Assert.True(GameObject.Find("New Game Object").GetComponent<tter>() != null);
        Open();
        Assert.True(GameObject.Find("New Game Object") == null);
        Assert.Equal(2, AndroidJavaObject.calls.Count);
    }

    [Fact]
    public void BuyingCarsChargesUnlocksAndOpensWhatTheRestAffords()
    {
        PlayerPrefs.SetInt("cash", 7500);
        Menu m = Open();
        HasCar car1 = m.shops[0], car2 = m.shops[1];
        Assert.False(car1.play.interactable || car2.play.interactable);
        m.menu.NextCar();
        Assert.False(car1.uppi.interactable || car1.uppi2.interactable);
        car2.BuyCar();
        // Car 2 takes 5000 of the 7500.
        Assert.Equal(2500, PlayerPrefs.GetInt("cash"));
        Assert.True(car2.play.interactable);
        Assert.False(car2.buy.activeSelf || car2.lockki.activeSelf);
        car1.BuyCar();
        // Car 1 takes 2000, leaving 500, and its two upgrade buttons open at that cash.
        Assert.Equal("500", m.cash.text);
        Assert.True(car1.uppi.interactable && car1.uppi2.interactable);
        Assert.Equal(2, m.menu.aSource.oneShots.Count);
        // Each purchase plays one sound and makes no Android call; the single call is the one from
        // the menu's Start.
        Assert.Single(AndroidJavaObject.calls);
        car2.BuyCar();
        Assert.Equal("com.unity3d.player.z.se", AndroidJavaObject.calls.Last());
        // Buying car 2 again with only 500 adds an Android call and leaves the cash as it was.
        Assert.Equal(500, PlayerPrefs.GetInt("cash"));
        m = Open();
        Assert.True(m.shops[0].play.interactable && m.shops[1].play.interactable);
        // Reopening reads both cars back as owned from PlayerPrefs.
        Assert.False(m.shops[0].lockki.activeSelf || m.shops[1].lockki.activeSelf);
    }

    [Fact]
    public void BuyingAMapNeedsItsPriceAndStoredMapsComeUnlocked()
    {
        PlayerPrefs.SetInt("map3", 1);
        Menu m = Open();
        MapActivate map2 = m.maps[0], map3 = m.maps[1];
        Assert.True(map3.GetComponent<Button>().interactable);
        Assert.False(map3.transform.GetChild(0).gameObject.activeSelf);
        map2.BuyMap();
        Assert.True(m.nocash.activeSelf);
        Engine.Run(2.4f);
        Assert.True(m.nocash.activeSelf);
        Engine.Run(0.2f);
        // The no-cash notice stays for 2.4 s and is gone by 2.6 s.
        Assert.False(m.nocash.activeSelf);
        PlayerPrefs.SetInt("cash", 999);
        map2.BuyMap();
        Assert.True(m.nocash.activeSelf);
        // 999 is one short, so the notice shows and the button stays closed; 1000 then buys map 2,
        // leaving 0, storing map2 as 1 and hiding its lock child.
        Assert.False(map2.GetComponent<Button>().interactable);
        PlayerPrefs.SetInt("cash", 1000);
        map2.BuyMap();
        Assert.Equal("0", m.cash.text);
        Assert.Equal(1, PlayerPrefs.GetInt("map2"));
        Assert.True(map2.GetComponent<Button>().interactable);
        Assert.False(map2.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void UpgradeButtonsShowTheStoredLevelOrMaxAndCloseWhenNotOwnedOrTooDear()
    {
        PlayerPrefs.SetInt("cash", 700);
        PlayerPrefs.SetInt("minigun", 1);
        PlayerPrefs.SetInt("hascar1", 1);
        PlayerPrefs.SetInt("cannon", 3);
        Menu m = Open();
        PressUpgrade minigun = m.upgrades[0], cannon = m.upgrades[2], turret = m.upgrades[4];
        Assert.Equal("14", minigun.damaAmo.text);
        Assert.Equal(0.5f, minigun.filli.fillAmount);
        Assert.Equal("1000", minigun.GetComponentInChildren<Text>().text);
        Assert.Equal(14, PlayerPrefs.GetInt("minigunDamage"));
        // Minigun level 1 shows damage 14, a half-filled gauge and a next price of 1000, above the
        // 700 held, so its button is closed while the second upgrade is open.
        Assert.False(Usable(minigun));
        Assert.True(Usable(m.upgrades[1]));
        m.menu.NextCar();
        Assert.False(cannon.gameObject.activeSelf);
        // Cannon at level 3 hides its button, shows the max marker and stores cannonDamage 50.
        Assert.True(cannon.max.activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("cannonDamage"));
        m.menu.NextCar();
        Assert.False(Usable(turret));
        PlayerPrefs.SetInt("cash", 1000);
        m.menu.NextCar();
        // Raising cash to 1000 shows only after a car change makes the buttons check again.
        Assert.True(Usable(minigun));
    }

    [Fact]
    public void UpgradedChargesRaisesTheLevelAndSiblingsRecheck()
    {
        PlayerPrefs.SetInt("cash", 1000);
        Menu m = Open();
        PressUpgrade minigun = m.upgrades[0], missile = m.upgrades[1];
        minigun.Upgraded();
        Assert.Equal("500", m.cash.text);
        Assert.Equal(1, PlayerPrefs.GetInt("minigun"));
        Assert.Equal(14, PlayerPrefs.GetInt("minigunDamage"));
        Assert.Equal("1000", minigun.GetComponentInChildren<Text>().text);
        // Upgrading takes 500 of the 1000 and stores level 1 with damage 14. With 500 left, the
        // next price of 1000 closes the minigun, while the missile stays open until its own
        // upgrade.
        Assert.False(Usable(minigun));
        Assert.True(Usable(missile));
        missile.Upgraded();
        Assert.False(Usable(missile));
        Assert.Equal(0.5f, missile.filli.fillAmount);
    }

    [Fact]
    public void FirstMissileGaugeAndHiScoresShowWhatIsStored()
    {
        PlayerPrefs.SetInt("2hiscore", 120);
        Menu m = Open();
        Assert.Equal("120", m.hiScores[1].GetComponent<Text>().text);
        // A stored score shows as its number, a missing one as "-".
        Assert.Equal("-", m.hiScores[0].GetComponent<Text>().text);
        m.menu.UpgradeFirstMissiles();
        Assert.Equal(0.5f, m.menu.firstMissileReloImg.fillAmount);
        m.menu.firstMissileReloImg.fillAmount = 1;
        PlayerPrefs.SetInt("firstMissileReload", 1);
        m.menu.UpgradeFirstMissiles();
        // With nothing stored the gauge reads 0.5; with firstMissileReload 1 stored, the preset 1
        // is left unchanged.
        Assert.Equal(1, m.menu.firstMissileReloImg.fillAmount);
    }

    [Fact]
    public void BackPluginLoadsAnAdAndTheBackKeyQuits()
    {
        Open();
        Assert.Equal(1, StartAppWrapper.adsLoaded);
        Assert.False(Engine.quit);
        Input.keysUp.Add(KeyCode.Escape);
        // Escape counts as released for this one Step only, since keysUp is cleared at the frame's
        // end.
        Engine.Step();
        Assert.True(Engine.quit);
    }
}
