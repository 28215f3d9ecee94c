// The engine's part that Unity's scene files would hold: the menu (build index 0) and the levels
// (1 to 4) as objects, components and inspector values. Art and sound are blank placeholders.
using UnityEngine;
using UnityEngine.UI;
using BrateLor.Gameplay;
using BrateLor.VFX;

/// <summary>
/// Handles to the menu scene's objects, kept so Program can drive the menu and read its state.
/// </summary>
public class Menu
{
    public MainMenu menu;
    public Text cash;
    public GameObject loading, nocash;
    public GameObject[] cars = new GameObject[3], panels = new GameObject[3];
    public PressUpgrade[] upgrades;
    public HasCar[] shops;
    public MapActivate[] maps;
    public ShowHiScore[] hiScores = new ShowHiScore[4];
}

/// <summary>
/// Handles to a level's objects; each BuildLevel call fills a new one.
/// </summary>
public class Level
{
    public GameManager manager;
    public GameObject[] cars = new GameObject[3];
    public CarPooler pooler;
    public Teleport spawners, collector;
    public RoadManager road;
    public CamereFollow cam;
    public Image ammo, rocketGauge;
    public Button rocketBtn, rocketBtnBig;
}

/// <summary>
/// menu and level hold only the most recently built scene of each kind; every build replaces them.
/// </summary>
public static class Scenes
{
    public static Menu menu;
    public static Level level;

    /// <summary>Lets SceneManager.LoadScene reach the menu and the four levels.</summary>
    public static void Register()
    {
        Engine.scenes[0] = () => BuildMenu();
        for (int n = 1; n <= 4; n++)
        {
            // A copy per pass: the lambdas capture variables, so capturing n directly would leave
            // every builder reading n after the loop ends, 5, instead of 1 to 4.
            int number = n;
            Engine.scenes[n] = () => BuildLevel(number);
        }
    }

    /// <summary>
    /// With no parent the object is at the root; active false is for objects that the scripts show
    /// later.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static T Make<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// Layers used here: 8 for the player cars, 9 for traffic bodies (the guns' mask), 0 for the
    /// road and collector triggers.
    /// </summary>
    static GameObject Box(string name, Vector3 at, Vector3 size, int layer, bool trigger = false, Transform parent = null)
    {
        GameObject go = Make(name, parent);
        go.transform.position = at;
        go.layer = layer;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    public static Menu BuildMenu()
    {
        Menu m = menu = new Menu();
        // GameManager shares this object with MainMenu; its levelNumber stays 0, so its Awake
        // returns before touching cars, camera or teleports.
        GameObject main = Make("GameManager");
        main.AddComponent<GameManager>();
        main.AddComponent<StartAppBackPlugin>();
        m.menu = main.AddComponent<MainMenu>();
        m.menu.aSource = main.AddComponent<AudioSource>();
        m.menu.buySound = new AudioClip();
        m.menu.cash = m.cash = Make<Text>("cash");
        m.menu.loading = m.loading = Make("loading", null, false);
        m.nocash = Make("nocash", null, false);
        m.menu.firstMissileReloImg = Make<Image>("firstMissileReload");
        for (int i = 0; i < 3; i++)
        {
            // Only car 0 and its weapon panel start active; the other two stay hidden.
            m.cars[i] = Make("car" + i, null, i == 0);
            m.panels[i] = Make("weapons" + i, null, i == 0);
        }
        m.menu.cars = m.cars;
        m.menu.weapUIs = m.panels;
        // Indexes matter: 0 and 1 belong to car 0, 2 and 3 to car 1, 4 to car 2, and Shop below
        // picks them by these positions.
        m.upgrades = new[]
        {
            Upgrade(m, 0, "minigun", 11, 14, 18, 24),
            Upgrade(m, 0, "firstmissile", 0, 1, 2, 3),
            Upgrade(m, 1, "cannon", 25, 30, 40, 50),
            Upgrade(m, 1, "secondmissile", 0, 1, 2, 3),
            Upgrade(m, 2, "turret", 100, 125, 150, 200),
        };
        // Car 0 has no shop; car 1 costs 2000 and unlocks two upgrade buttons, car 2 costs 5000
        // and has only the turret.
        m.shops = new[] { Shop(m, 1, 2000, m.upgrades[2], m.upgrades[3]), Shop(m, 2, 5000, m.upgrades[4], null) };
        // Maps 2 to 4 cost 1000, 2000 and 3000; map 1 gets no MapActivate.
        m.maps = new[] { Map(m, 2, 1000), Map(m, 3, 2000), Map(m, 4, 3000) };
        for (int i = 0; i < 4; i++)
        {
            // One per level 1 to 4, each starting with the text "-".
            m.hiScores[i] = Make<ShowHiScore>("hiscore" + (i + 1));
            m.hiScores[i].levelNmbr = i + 1;
            m.hiScores[i].gameObject.AddComponent<Text>().text = "-";
        }
        return m;
    }

    /// <summary>
    /// damages holds one value per upgrade step, matching the four prices in moneys and the four
    /// fill levels; the last price is 0.
    /// </summary>
    static PressUpgrade Upgrade(Menu m, int car, string type, params int[] damages)
    {
        PressUpgrade up = Make<PressUpgrade>(type, m.panels[car].transform);
        up.gameObject.AddComponent<Button>();
        up.type = type;
        up.carNumb = car;
        up.moneys = new[] { 500, 1000, 2000, 0 };
        up.damages = damages;
        up.fills = new[] { 0.25f, 0.5f, 0.75f, 1f };
        // The label starts at 500, the first entry of moneys.
        Make<Text>("price", up.transform).text = "500";
        // Fill, damage text and max marker go under the car's weapon panel, so they show and hide
        // with it.
        up.filli = Make<Image>(type + "Fill", m.panels[car].transform);
        up.damaAmo = Make<Text>(type + "Damage", m.panels[car].transform);
        up.max = Make(type + "Max", m.panels[car].transform, false);
        up.cash = m.cash;
        return up;
    }

    static HasCar Shop(Menu m, int car, int cost, PressUpgrade up1, PressUpgrade up2)
    {
        HasCar shop = Make<HasCar>("shop" + car);
        shop.carNmbr = car;
        shop.cost = cost;
        shop.cash = m.cash;
        shop.buy = Make("buy" + car, shop.transform);
        shop.lockki = Make("lock" + car, shop.transform);
        shop.play = Make<Button>("play" + car, shop.transform);
        shop.uppi = up1.GetComponent<Button>();
        // The upgrade's first price, 500 for all of them.
        shop.up1prize = up1.moneys[0];
        // Car 2 passes null, leaving uppi2 and up2prize at their defaults.
        if (up2 != null)
        {
            shop.uppi2 = up2.GetComponent<Button>();
            shop.up2prize = up2.moneys[0];
        }
        return shop;
    }

    static MapActivate Map(Menu m, int number, int prize)
    {
        MapActivate map = Make<MapActivate>("map" + number);
        // The map button starts locked, with a lock child under the map object.
        map.gameObject.AddComponent<Button>().interactable = false;
        Make("lock", map.transform);
        map.mapNmbr = number;
        map.prize = prize;
        map.nocash = m.nocash;
        return map;
    }

    static GameObject Blast(string name)
    {
        GameObject exp = Engine.Prefab(Make(name));
        exp.AddComponent<DestroyOnParticlesDead>();
        // The fire system keeps the default playOnAwake, unlike the muzzle, so it starts when the
        // blast is woken.
        Make<ParticleSystem>("fire", exp.transform);
        return exp;
    }

    public static Level BuildLevel(int number)
    {
        Level l = level = new Level();
        Make("BackKey").AddComponent<StartAppBackPlugin>();
        l.manager = Make<GameManager>("GameManager");
        l.manager.levelNumber = number;
        // One speed per lane index: lane 0 gets 70, lane 1 50, lane 2 30.
        l.manager.laneSpeeds = new[] { 70f, 50f, 30f };
        l.ammo = Make<Image>("ammo");
        l.rocketGauge = Make<Image>("rocketGauge");
        l.rocketBtn = Make<Button>("rocketButton");
        l.rocketBtnBig = Make<Button>("rocketButtonBig");
        GameObject rocketBG = Make("rocketBG", null, false);
        GameObject rocket = Engine.Prefab(Make("rocket"));
        rocket.AddComponent<MoveForward>().speed = 200;
        rocket.AddComponent<DestroyAfterTime>().time = 3;
        GameObject tankExp = Blast("tankExplosion");

        for (int i = 0; i < 3; i++)
        {
            // All three cars start at the same spot, x -279 and z 10, 2 wide and 4 long;
            // GameManager.Awake leaves only curCar active.
            GameObject car = l.cars[i] = Box("player" + i, new Vector3(-279, 0, 10), new Vector3(2, 1.5f, 4), 8);
            car.AddComponent<Rigidbody>();
            AudioSource audio = car.AddComponent<AudioSource>();
            MovePlayer move = car.AddComponent<MovePlayer>();
            move.canTurn = true;
            move.rotateSpeed = 10;
            move.screeches = new[] { new AudioClip(), new AudioClip() };
            FireGuns gun = car.AddComponent<FireGuns>();
            // Car index i gets gun type i of the FireGuns.Gun enum.
            gun.curGun = (FireGuns.Gun)i;
            gun.aSource = audio;
            gun.mgShot = new AudioClip();
            gun.turretShot = new AudioClip();
            gun.firePlace = Make("firePlace", car.transform).transform;
            // 2.5 ahead of the centre, 0.5 past the nose of the 4-long box, so shots and rockets
            // start outside the car's own collider.
            gun.firePlace.localPosition = new Vector3(0, 0, 2.5f);
            gun.minigunAnim = gun.cannonAnim = car.AddComponent<Animator>();
            gun.muzzle = Make<ParticleSystem>("muzzle", car.transform);
            // Off at wake, so the muzzle flash plays only when the gun fires.
            gun.muzzle.playOnAwake = false;
            gun.tankExp = tankExp;
            // 1 << 9 is 512, layer 9 only: the traffic bodies, not the player cars on layer 8.
            gun.maski = 1 << 9;
            gun.minigunImg = l.ammo;
            FireRocket launcher = car.AddComponent<FireRocket>();
            launcher.rocketPlace = gun.firePlace;
            launcher.rocket = rocket;
            launcher.rocketImg = l.rocketGauge;
            launcher.rocketImgBG = rocketBG;
            launcher.rocketBtn = l.rocketBtn;
            launcher.rocketBtnBig = l.rocketBtnBig;
        }
        // GameManager.Awake reads cars and cam to activate the chosen car and point the camera at
        // it.
        l.manager.cars = l.cars;

        l.cam = Make<CamereFollow>("Main Camera");
        l.cam.gameObject.AddComponent<Camera>();
        // Starts 30 above and 40 behind the car (z -30 against the car's z 10).
        l.cam.transform.position = new Vector3(-279, 30, -30);
        l.cam.smoothFollow = l.cam.smoothLook = 5;
        l.manager.cam = l.cam;

        l.pooler = Make<CarPooler>("CarPooler");
        // Parked far off the road: CarMove.TeleportContact moves cars leaving play to this
        // position.
        l.pooler.transform.position = new Vector3(-999, -999, -999);
        // Eight cars is the cap on traffic in play at once; GiveCar gives nothing when all are in
        // play.
        l.pooler.cars = new CarMove[8];
        for (int k = 0; k < l.pooler.cars.Length; k++)
        {
            l.pooler.cars[k] = Make<CarMove>("traffic" + k);
            l.pooler.cars[k].transform.position = l.pooler.transform.position;
            // The collider is a child on layer 9 the size of a player car; CarMove sits on the
            // parent.
            Box("body", l.pooler.transform.position, new Vector3(2, 1.5f, 4), 9, false, l.pooler.cars[k].transform);
        }
        l.pooler.sparks = new Transform[6];
        for (int k = 0; k < l.pooler.sparks.Length; k++)
        {
            // Six sparks under the pooler, pushed onto its stack in Awake.
            l.pooler.sparks[k] = Make<SparksControl>("spark" + k, l.pooler.transform).transform;
            l.pooler.sparks[k].gameObject.AddComponent<ParticleEmitter>();
        }
        l.pooler.explosion = Blast("explosion");

        // Spawners ride 250 ahead of the car, one a lane; the collector behind it sends cars back.
        l.spawners = Make<Teleport>("spawners");
        l.spawners.dist = 250;
        // z 260 is the car's z 10 plus dist 250.
        l.spawners.transform.position = new Vector3(-279, 0, 260);
        for (int lane = 0; lane < 3; lane++)
        {
            SpawnCar spawner = Make<SpawnCar>("lane" + lane, l.spawners.transform);
            // Lane offsets -6, 0 and 6 put lanes 0, 1 and 2 at x -285, -279 and -273.
            spawner.transform.localPosition = new Vector3((lane - 1) * 6, 0, 0);
            spawner.laneNmbr = lane;
            spawner.gameObject.AddComponent<MeshRenderer>();
        }
        // z -20 is 30 behind the car, matching dist -30; 30 wide, it spans all three lanes.
        l.collector = Box("collector", new Vector3(-279, 0, -20), new Vector3(30, 10, 2), 0, true).AddComponent<Teleport>();
        l.collector.dist = -30;
        // GameManager.Awake calls Initialize on each of these with the active car.
        l.manager.teleports = new[] { l.spawners, l.collector };

        l.road = Make<RoadManager>("road");
        // Matches the 200 spacing of the parts below.
        l.road.partLength = 200;
        l.road.roadParts = new Transform[3];
        for (int k = 0; k < 3; k++)
        {
            Transform part = l.road.roadParts[k] = Make("road" + k).transform;
            // Parts at z 0, 200 and 400; on the first check entered, RoadManager moves the
            // rearmost (z 0) to 400 + 200 = 600.
            part.position = new Vector3(-279, 0, k * 200);
            // A trigger 30 wide and 1 deep at the part's start, telling its ShiftRoad when
            // something enters.
            ShiftRoad check = Box("check", part.position, new Vector3(30, 10, 1), 0, true, part).AddComponent<ShiftRoad>();
            check.roadPart = part;
            check.roadNmbr = k;
        }
        return l;
    }
}
