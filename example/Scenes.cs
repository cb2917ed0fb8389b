// The engine's part: the scenes and prefabs that the game's editor would hold, built in code and
// registered with the engine stand-in. No art ships: materials, textures and sprites are blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Scenes are registered as builders called by name, while prefabs are built once here and
    /// registered under resource paths such as "Bus/Bus".
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Cover", Cover);
        Engine.RegisterScene("SceneSelect", SceneSelectScene);
        // The Loading scene holds only the Loading component, which moves on to the pending scene.
        Engine.RegisterScene("Loading", () => Go("Loading").AddComponent<Loading>());
        Engine.RegisterScene("Shop", Shop);
        Engine.RegisterScene("Garage", Garage);
        Engine.RegisterScene("Level", Level);
        Engine.RegisterScene("RoadMap", RoadMap);
        Engine.Prefab(Bus(), "Bus/Bus");
        Engine.Prefab(Truck(), "Bus/Truck");
        Engine.Prefab(Level1(), "Level/Level1");
        Engine.Prefab(Level2(), "Level/Level2");
        Engine.Prefab(Label(null, "Tip1", "Drive to the stop and park in its box.").gameObject, "Tip1");
        Engine.Prefab(Label(null, "Tip2", "Passengers aboard: on to the next stop.").gameObject, "Tip2");
    }

    /// <summary>The truck levels; the garage, whose car choice is not in this code, picks the car the level is made for.</summary>
    public static readonly int[] TruckLevels = { 2 };

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are relative to the parent. Only yaw
    /// is applied.
    /// </summary>
    public static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, float yaw = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localEulerAngles = new Vector3(0, yaw, 0);
        return go;
    }

    /// <summary>
    /// Text defaults to empty, and Program's show command lists only labels with text.
    /// </summary>
    static Text Label(GameObject parent, string name, string text = "")
    {
        var label = Go(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A UI element that UITween shows and hides under the name; hidden ones start at scale 0.</summary>
    static GameObject Tween(GameObject go, string tweenName, bool hidden = true)
    {
        go.AddComponent<UITween>().tweenName = tweenName;
        // Program's show command skips objects scaled at or below 0.01, so hidden tweens stay out
        // of its listing.
        if (hidden) go.transform.localScale = Vector3.zero;
        return go;
    }

    /// <summary>
    /// The collider is returned so callers can set its center, as Vehicle does.
    /// </summary>
    static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    static void Coins()
    {
        var coins = Go("Coins").AddComponent<Coins>();
        // The Coins component writes to a Text on its own object.
        coins.text = coins.gameObject.AddComponent<Text>();
    }

    static void Cover()
    {
        var cover = Go("Cover").AddComponent<Cover>();
        Tween(Go("Title", cover.gameObject), "Cover");
        // Setting sits at the root and starts at scale zero, so its Music and Sound toggles are
        // hidden with it.
        var setting = Tween(Go("Setting"), "Setting");
        cover.music = Go("Music", setting).AddComponent<Toggle>();
        cover.sound = Go("Sound", setting).AddComponent<Toggle>();
        Go("BGM").AddComponent<BGMStayCtrl>();
        Coins();
    }

    static void SceneSelectScene()
    {
        var select = Go("SceneSelect").AddComponent<SceneSelect>();
        select.info = Label(select.gameObject, "Info");
        select.sceneCreator = Go("SceneList").AddComponent<LevelListMaker>();
        // This single SceneButton is the template that LevelListMaker hides and clones once per
        // entry.
        var button = Go("SceneButton", select.sceneCreator.gameObject).AddComponent<SceneButton>();
        button.sceneName = Label(button.gameObject, "Name");
        button.needCoin = Label(button.gameObject, "Coin");
        button.needMoney = Label(button.gameObject, "Price");
        button.view = Go("View", button.gameObject).AddComponent<Image>();
        button.lockImage = Go("Lock", button.gameObject).AddComponent<Image>();
        button.outLine = Go("OutLine", button.gameObject).AddComponent<Image>();
        button.buyButton = Go("Buy", button.gameObject).AddComponent<Button>().gameObject;
        button.buyButton2 = Go("BuyByRealMoney", button.gameObject).AddComponent<Button>().gameObject;
        select.sceneCreator.template = button.gameObject;
        var window = Go("InfoWindows").AddComponent<InfoWindowsCtrl>();
        window.info = Label(window.gameObject, "Question");
        Go("Yes", window.gameObject).AddComponent<Button>();
        // Only No is kept in a field because AddInfo hides it for ok-only questions. Yes is a
        // plain button.
        window.noButton = Go("No", window.gameObject).AddComponent<Button>().gameObject;
        Coins();
    }

    static void Shop()
    {
        var coins = Go("Coins1000").AddComponent<BuyCashButton>();
        coins.key = "coins_1000";
        coins.AddCoin = 1000;
        // Both purchase buttons grant coins, 1000 and 500, and only the second sets removeAd.
        var noAds = Go("RemoveAds").AddComponent<BuyCashButton>();
        noAds.key = "remove_ads";
        noAds.AddCoin = 500;
        noAds.removeAd = true;
        Coins();
    }

    static void Garage()
    {
        var user = Main.Sington().GetUserData();
        // This writes into the shared user data, so it holds for the rest of the run. For example,
        // nowlevel 2 is found at index 0 and gives "Truck", while nowlevel 1 gives -1 and "Bus".
        user.nowcar = System.Array.IndexOf(TruckLevels, user.nowlevel) >= 0 ? "Truck" : "Bus";
        Go("Main Camera", null, 0, 3, -10).AddComponent<Camera>().tag = "MainCamera";
        var bus = Go("BusView").AddComponent<ShowCarCameraInfo>();
        bus.targetPosition = new Vector3(0, 3, -8);
        // Exactly one view is active, the one matching nowcar.
        bus.gameObject.SetActive(user.nowcar == "Bus");
        var truck = Go("TruckView").AddComponent<ShowCarCameraInfo>();
        truck.targetPosition = new Vector3(8, 4, -10);
        truck.gameObject.SetActive(user.nowcar == "Truck");
    }

    static void Level()
    {
        var camera = Go("Main Camera", null, 0, 6, -14);
        camera.AddComponent<Camera>().tag = "MainCamera";
        Go("Directional light").AddComponent<Light>();
        var skin = Go("SceneCtrl").AddComponent<SceneChanger>();
        skin.road = new Material { name = "Road" };
        skin.cliff = new Material { name = "Cliff" };
        skin.two = new Material { name = "Two" };
        skin.ground = new Material { name = "Ground" };
        skin.bottom = new Material { name = "Bottom" };

        var ui = Go("UI").AddComponent<CarParkUICtrl>();
        ui.gameTimeText = Label(ui.gameObject, "Time");
        ui.goodText = Label(ui.gameObject, "Goods");
        ui.infoText = Label(ui.gameObject, "Info");
        Tween(ui.infoText.gameObject, "ShowInfo");
        // Pause, Fail and Win start inactive and at scale zero.
        ui.pause = Panel(ui, "Pause", "Pause");
        ui.fail = Panel(ui, "Fail", "Fail");
        ui.win = Panel(ui, "Win", "win");
        // The stars and win-over parts pass hidden false, so they keep full scale and show as soon
        // as Win is shown.
        for (int i = 1; i <= 3; i++) Tween(Go("Star" + i, ui.win), "Star" + i, false);
        ui.starBonue = Label(ui.win, "StarBonus");
        ui.timeBonus = Label(ui.win, "GoodsBonus");
        ui.totalBonus = Label(ui.win, "TotalBonus");
        ui.starInfo = Label(ui.win, "StarInfo");
        ui.timeInfo = Label(ui.win, "GoodsInfo");
        Tween(Go("WinOver", ui.win), "winOver", false);
        Tween(Go("WinButtons", ui.win), "winOverButton", false);
        ui.blackmask = Go("BlackMask", ui.gameObject);

        var rule = Go("GameRule").AddComponent<CarParkGameRule>();
        // SmoothFollow sits on the camera object, and the rule and the UI hold references to each
        // other.
        rule.followCamera = camera.AddComponent<SmoothFollow>();
        rule.uiCtrl = ui;
        ui.gameRule = rule;
        // These names match the Camera1, Camera3 and Camera4 anchors that Vehicle builds. Camera2,
        // Camera5 and Dead are not listed.
        rule.cameraList = new[] { "Camera1", "Camera3", "Camera4" };
        rule.unloadBtn = Go("UnloadBtn", ui.gameObject).AddComponent<Button>();
        // The final point is 160 along Z. It posts MissionComplete instead of ParkComplete and
        // starts inactive.
        rule.finalPoint = Go("FinalPoint", null, 0, 0, 160);
        Point<ParkingPoint>(rule.finalPoint).notification = "MissionComplete";
        rule.finalPoint.SetActive(false);
    }

    static GameObject Panel(CarParkUICtrl ui, string name, string tweenName)
    {
        var panel = Tween(Go(name, ui.gameObject), tweenName);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>A parking point whose two detector cubes lie 3 ahead and 3 behind it.</summary>
    public static T Point<T>(GameObject parent, string name = "ParkingPoint") where T : ParkingPointBase
    {
        // The cubes must be named Cube01 and Cube02, because ParkingPointBase.Start finds them by
        // those names. The point component is added last, after its cubes exist.
        var point = Go(name, parent);
        for (int i = 1; i <= 2; i++)
        {
            var cube = Go("Cube0" + i, point, 0, 0.5f, i == 1 ? 3 : -3);
            Box(cube, 1, 1, 1, true);
            cube.AddComponent<ParkingCube>();
        }
        return point.AddComponent<T>();
    }

    /// <summary>A vehicle tagged Player, 10 long, with its camera views, back lights and front wheels.</summary>
    static GameObject Vehicle(string name)
    {
        var car = Go(name);
        // ParkingCube reacts only to objects tagged Player.
        car.tag = "Player";
        car.AddComponent<Rigidbody>();
        // The 10-long box, centred 1.5 up, spans z -5 to 5 and y 0 to 3, so a car centred on a
        // parking point covers both cubes at ±3.
        Box(car, 2.5f, 3, 10).center = new Vector3(0, 1.5f, 0);
        car.AddComponent<RCCCarControllerV2>();
        // These are empty anchors that hold camera positions and angles.
        Go("Camera1", car, 0, 6, -14);
        Go("Camera2", car, 12, 8, 0, -90);
        Go("Camera3", car, 0, 2.5f, 4);
        Go("Camera4", car, 0, 25, -5);
        Go("Camera5", car, -10, 5, -10, 45);
        Go("Dead", car, 15, 20, -25, -30);
        foreach (bool right in new[] { false, true })
        {
            // Left is built first, then right. Back lights sit at the rear end (z -5), red with
            // alpha 0. Wheel colliders sit at x ±1.2, z 3, and each wheel model follows its
            // collider.
            var light = Go(right ? "BackLightRight" : "BackLightLeft", car, right ? 1 : -1, 1, -5);
            light.AddComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0);
            light.AddComponent<BackLight>().isRight = right;
            var collider = Go(right ? "WheelColliderFR" : "WheelColliderFL", car, right ? 1.2f : -1.2f, 0.5f, 3).AddComponent<WheelCollider>();
            Go(right ? "WheelFR" : "WheelFL", car).AddComponent<WheelFollow>().wheel = collider;
        }
        return car;
    }

    static GameObject Bus()
    {
        var bus = Vehicle("Bus");
        // Both path points lie on the right side (x 3.5 and 1.4, z 3), near the door at x 1.3.
        bus.AddComponent<BusRoadInfo>().list = new[] { Go("Path1", bus, 3.5f, 0, 3).transform, Go("Path2", bus, 1.4f, 0, 3).transform };
        var door = Tween(Go("Door", bus, 1.3f, 1, 3), "OpenBusDoor");
        // The door carries two UITween components: OpenBusDoor, which starts at scale zero, and
        // OpenBusDoor2.
        door.AddComponent<UITween>().tweenName = "OpenBusDoor2";
        return bus;
    }

    static GameObject Truck()
    {
        var truck = Vehicle("Truck");
        var ani = truck.AddComponent<TruckAni>();
        ani.container = Go("Container", truck, 0, 1.5f, -1).transform;
        // The back cover is a child of the container, so it moves with it.
        ani.backCover = Go("BackCover", ani.container.gameObject, 0, 0, -4).transform;
        ani.obj01 = Go("Cargo", truck, 0, 2, -3).transform;
        // The cargo starts flat at Y scale 0, and its target Y scale is 1.
        ani.obj01.localScale = new Vector3(1, 0, 1);
        ani.containerTargetRotation = ani.obj01TargetRotation = new Vector3(-30, 0, 0);
        ani.backCoverTargetRotation = new Vector3(-100, 0, 0);
        ani.objTargetScale_y = 1;
        var bed = Go("GoodTriger", ani.container.gameObject);
        Box(bed, 2.4f, 2, 6, true);
        var goods = new Transform[7];
        for (int i = 0; i < goods.Length; i++)
        {
            // i % 2 puts goods in two columns at x -0.6 and 0.6. Z runs from -2.1 to 2.1 in steps
            // of 0.7, inside the 6-long bed. For example, i = 3 gives (0.6, 0.5, 0).
            var good = Go("Good" + (i + 1), bed, i % 2 * 1.2f - 0.6f, 0.5f, i * 0.7f - 2.1f);
            good.tag = "Goods";
            good.AddComponent<Rigidbody>();
            Box(good, 0.6f, 0.6f, 0.6f);
            // Goods start hidden until GoodTriger.Show shows them.
            good.SetActive(false);
            goods[i] = good.transform;
        }
        bed.AddComponent<GoodTriger>().goods = goods;
        return truck;
    }

    static void Stop(GameObject level, float z)
    {
        // The MissionPoint tag marks each stop along Z in the level.
        var point = Go("MissionPoint", level, 0, 0, z);
        point.tag = "MissionPoint";
        var mission = Go("Stop", point).AddComponent<BusParkMission>();
        mission.list = new List<DancePeople>();
        for (int i = 1; i <= 6; i++)
        {
            // Six passengers stand at x 4, with local z from 2 (i = 1) to 4.5 (i = 6).
            var man = Go("Passenger" + i, point, 4, 0, 1.5f + i * 0.5f);
            man.AddComponent<Animator>();
            mission.list.Add(man.AddComponent<DancePeople>());
        }
        // The parking point is a child of Stop, so its ParkOK message goes to the BusParkMission
        // there.
        Point<ParkingPoint>(mission.gameObject);
    }

    static GameObject Level1()
    {
        var level = Go("Level1");
        Go("CarStartPoint", level, 0, 0, -10);
        Stop(level, 40);
        Stop(level, 100);
        var outSide = Go("OutSide", level, 30, 0, 80);
        // The trigger spans x 25 to 35 and z -20 to 180, alongside both stops.
        Box(outSide, 10, 6, 200, true);
        outSide.AddComponent<OutSideTriger>();
        var ai = Go("AICar", level, -20, 0, 0);
        ai.AddComponent<Rigidbody>();
        Box(ai, 2, 2, 4);
        // Each Vector2's y is used as the Z coordinate.
        var points = new[] { new Vector2(-20, 40), new Vector2(-60, 40), new Vector2(-60, 0) };
        RoadPoint first = null, last = null;
        for (int i = 0; i < points.Length; i++)
        {
            var point = Go("RoadPoint" + (i + 1), level, points[i].x, 0, points[i].y).AddComponent<RoadPoint>();
            // The first point is kept, and each later one is linked from the previous one.
            if (last == null) first = point; else last.next = point;
            last = point;
        }
        // Linking the last point back to the first makes the AI car's route a loop of three
        // points.
        last.next = first;
        ai.AddComponent<AICar>().point = first;
        var door = Go("ColorDoor", level, -8, 0, 70);
        door.AddComponent<Renderer>().material = new Material { name = "Door" };
        door.AddComponent<ColorDoor>();
        Go("Sign", Go("Signs", level, -6, 0, 20)).AddComponent<SetParent>();
        return level;
    }

    static GameObject Level2()
    {
        var level = Go("Level2");
        Go("CarStartPoint", level, 10, 0, -10);
        var belt = Go("Conveyor", level, 20, 0.5f, 30);
        Box(belt, 2, 1, 8);
        var conveyor = belt.AddComponent<TransmissionControl>();
        conveyor.belt = new Material { name = "Belt" };
        conveyor.speed = 0.01f;
        conveyor.goodsName = "Box";
        // Conveyor objects move 5 per second along Z.
        conveyor.velocitySpeed = new Vector3(0, 0, 5);
        conveyor.transmissionCamera = Go("BeltCamera", belt, 5, 5, 0).AddComponent<Camera>();
        Go("StartPoint", belt, 0, 0.5f, -3);
        // TrueParkingPoint stands at z 42, inside the ArrowCube trigger, which spans z 35 to 49.
        // The arrow above it starts inactive.
        Point<TrueParkingPoint>(Go("TruckPark", level, 20, 0, 42), "TrueParkingPoint");
        Go("DropTarget", level, 20, 1, 37);
        var arrowCube = Go("ArrowCube", level, 20, 0, 42);
        Box(arrowCube, 6, 4, 14, true);
        var arrow = Go("Arrow", level, 20, 6, 42);
        arrow.SetActive(false);
        arrowCube.AddComponent<ArrowTriger>().arrow = arrow;
        // Unloading takes place at a separate ParkingPoint, far from the belt.
        Point<ParkingPoint>(Go("UnloadPoint", level, -20, 0, 80), "UnloadParking");
        return level;
    }

    static GameObject Tile(string name, bool easy, bool medium, bool hard, params Vector2[] exits)
    {
        var map = Go(name).AddComponent<Map>();
        map.easy = easy;
        map.medium = medium;
        map.hard = hard;
        // Without exits, Map keeps its default of one exit straight ahead at (0,1).
        if (exits.Length > 0) map.exits = exits;
        return Engine.Prefab(map.gameObject);
    }

    static void RoadMap()
    {
        var creator = Go("RoadMap").AddComponent<RoadMapCreator>();
        // There is one tile per difficulty. Unrotated, the turn exits toward +X and the fork exits
        // both ways on X.
        creator.maps = new[] {
            Tile("RoadStraight", true, false, false),
            Tile("RoadTurn", false, true, false, new Vector2(1, 0)),
            Tile("RoadFork", false, false, true, new Vector2(1, 0), new Vector2(-1, 0)),
        };
        creator.startMap = Tile("MapStart", false, false, false);
        creator.endMap = Tile("MapEnd", false, false, false);
        // These counts are 4 easy, 3 medium and 2 hard tiles, and autoCreat is off.
        creator.easyCount = 4;
        creator.mediumCount = 3;
        creator.hardCount = 2;
        creator.autoCreat = false;
        creator.mapsName = new List<string>();
        creator.mapsPosition = new List<Vector3>();
        creator.mapsAnlge = new List<Vector3>();
    }
}
