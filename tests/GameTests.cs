/*
 * Drives the game's scenes through the engine's frame loop and checks the menus, the bus and truck
 * levels, the conveyor and the world pieces by what the objects show afterwards. Play is the one
 * shared helper: Load resets part of the saved user data, the time scale and the random seed,
 * loads a scene and runs half a second, and Wait runs more frames. Lookups scan Engine.objects by
 * name and also match the "(Clone)" suffix that Instantiate adds. The tests share that static
 * engine state, the game's data singleton and the console, so parallel test runs are turned off
 * for the assembly.
 */
using System;
using System.IO;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes as the engine does.</summary>
static class Play
{
    static Play() { Scenes.Register(); }

    public static GDEUserDataData User { get { return Main.Sington().GetUserData(); } }
    public static CarParkGameRule Rule { get { return CarParkGameRule.instanse; } }
    public static string View { get { return Rule.followCamera.viewName; } }

    /// <summary>
    /// Only level, money, place, car, that level's stars, the time scale and the seed are reset
    /// here. Other saved data, such as a scene's lock, carries over from earlier tests, so a test
    /// that depends on it sets it itself.
    /// </summary>
    public static void Load(string scene, int level = 1, int money = 500, string place = "City")
    {
        User.nowlevel = level;
        User.money = money;
        User.nowScene = place;
        // Array.IndexOf gives -1 when the level is absent, so only the levels listed in
        // Scenes.TruckLevels get the truck and every other level gets the bus.
        User.nowcar = Array.IndexOf(Scenes.TruckLevels, level) >= 0 ? "Truck" : "Bus";
        Main.Sington().GetNowLevelData(level).nowStars = 0;
        TimeManager.scale = 1;
        // A fixed seed makes every random draw in the scene repeat from run to run, so placements
        // and counts checked later are the same each time.
        UnityEngine.Random.InitState(7);
        Engine.LoadScene(scene);
        // Half a second of frames lets the scene start before the test reads it. Tests that check
        // a countdown count this half second as already spent.
        Engine.Run(0.5f);
    }

    /// <summary>
    /// First throws when nothing matches, so a missing object fails the test at once rather than
    /// giving null.
    /// </summary>
    public static GameObject Find(string name) { return Engine.objects.First(o => o.name == name || o.name == name + "(Clone)"); }
    /// <summary>
    /// Gives null when the object exists but lacks the component, and throws, through Find, when
    /// the object is missing.
    /// </summary>
    public static T Get<T>(string name) where T : class { return Find(name).GetComponent<T>(); }
    public static void Wait(float seconds) { Engine.Run(seconds); }
    public static string Scene { get { return Application.loadedLevelName; } }
    public static string Text(string name) { return Get<Text>(name).text; }

    public static void Move(string name, float x, float z, float yaw = 0)
    {
        Find(name).transform.position = new Vector3(x, 0, z);
        Find(name).transform.eulerAngles = new Vector3(0, yaw, 0);
    }

    /// <summary>What the action logs.</summary>
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(console); }
        return log.ToString();
    }
}

public class MenuTests
{
    [Fact]
    public void CoverKeepsTheSettingsAndOpensTheMenus()
    {
        PersistentAudioSettings.MixerVolume = 0;
        MasterAudio.StartPlaylist("InGame");
        Play.Load("Cover");
        var cover = Play.Get<Cover>("Cover");
        Assert.Equal((false, true), (cover.sound.isOn, cover.music.isOn));
        Assert.Equal(Vector3.one, Play.Find("Title").transform.localScale);
        Assert.Equal("Cover", MasterAudio.OnlyPlaylistController.PlaylistName);
        cover.OnSound(true);
        cover.OnMusic(false);
        Assert.Equal((1f, 0f), (PersistentAudioSettings.MixerVolume, PersistentAudioSettings.MusicVolume));
        // The music volume lives in static settings, so it is set back to 1 here for the later
        // steps and tests.
        PersistentAudioSettings.MusicVolume = 1;
        Transform setting = Play.Find("Setting").transform;
        cover.OnSetting();
        Play.Wait(0.5f);
        cover.OnCloseSetting();
        Play.Wait(0.5f);
        Assert.Equal(Vector3.zero, setting.localScale);
        cover.OnSetting();
        Play.Wait(0.5f);
        Assert.Equal(Vector3.one, setting.localScale);
        cover.OnSetting();
        Play.Wait(0.5f);
        Assert.Equal(Vector3.zero, setting.localScale);
        cover.OnHelp();
        Play.Wait(2.1f);
        Assert.Equal("Help", Play.Scene);
        Play.Load("Cover");
        Play.Get<Cover>("Cover").OnPlayer();
        Play.Wait(2.1f);
        Assert.Equal("SceneSelect", Play.Scene);
    }

    [Fact]
    public void CoinsFollowTheMoneyAndOnlyAPaidPurchaseAddsThem()
    {
        Play.Load("Shop", money: 100);
        var noAds = Play.Get<BuyCashButton>("RemoveAds");
        noAds.ClickBuy();
        Play.Wait(0.6f);
        Assert.Equal("100", Play.Text("Coins"));
        SDKManager.payForTests = true;
        try { noAds.ClickBuy(); } finally { SDKManager.payForTests = false; }
        Play.Wait(0.6f);
        Assert.Equal("600", Play.Text("Coins"));
        Assert.DoesNotContain("Ad:", Play.Log(() => Play.Load("Level")));
        Play.Load("Cover");
        Play.Get<Coins>("Coins").OnShop();
        Play.Wait(2.1f);
        Assert.Equal("Shop", Play.Scene);
    }

    [Fact]
    public void SceneSelectListsTheScenesAndUnlocksWithEnoughCoins()
    {
        var desert = (GDESceneDataData)Main.Sington().GetGameDate()["Desert"];
        // The Desert data object is shared and Load does not reset it, so the test locks it
        // explicitly.
        desert.isunlcok = false;
        // 299 coins is one short of Desert's 300 price, so the first confirm has to give the
        // not-enough-cash text. With exactly 300 the purchase leaves 0, selects Desert, hides its
        // lock and outlines its button. Choosing City then moves the outline away from Desert.
        Play.Load("SceneSelect", money: 299);
        Assert.Equal("City Desert Snow", string.Join(" ", new[] { 1, 2, 3 }.Select(i => Play.Get<SceneButton>("SceneButton" + i).sceneName.text)));
        Assert.Equal("Downtown streets with bus stops and a freight yard.", Play.Get<SceneSelect>("SceneSelect").info.text);
        var button = Play.Get<SceneButton>("SceneButton2");
        var window = Play.Get<InfoWindowsCtrl>("InfoWindows");
        Assert.Equal(("300", true), (button.needCoin.text, button.lockImage.gameObject.activeSelf));
        button.OnClick();
        window.OnYes();
        Assert.Equal("Not enough cash!\nDo you wanna buy some?", window.info.text);
        Play.User.money = 300;
        button.OnClick();
        window.OnYes();
        Assert.Equal((0, "Desert", false, true), (Play.User.money, Play.User.nowScene, button.lockImage.gameObject.activeSelf, button.outLine.gameObject.activeSelf));
        Assert.Equal(desert.info, Play.Get<SceneSelect>("SceneSelect").info.text);
        Play.Get<SceneButton>("SceneButton1").OnClick();
        Assert.Equal(("City", false), (Play.User.nowScene, button.outLine.gameObject.activeSelf));
        Play.Get<SceneSelect>("SceneSelect").OnNext();
        Play.Wait(1);
        Assert.Equal("Garage", Play.Scene);
    }

    [Fact]
    public void LockedSceneOffersTheShopOrBillingAndBackGoesToCover()
    {
        Play.Load("SceneSelect", money: 0);
        var snow = Play.Get<SceneButton>("SceneButton3");
        snow.OnBuyByRealMoney();
        Assert.False(snow.data.isunlcok);
        snow.OnClick();
        Play.Get<InfoWindowsCtrl>("InfoWindows").OnYes();
        Play.Get<InfoWindowsCtrl>("InfoWindows").OnYes();
        Play.Wait(2.1f);
        Assert.Equal("Shop", Play.Scene);
        Play.Load("SceneSelect");
        Play.Get<SceneSelect>("SceneSelect").OnBack();
        Play.Wait(2.1f);
        Assert.Equal("Cover", Play.Scene);
    }

    [Fact]
    public void TheLevelWearsTheChosenScenesSkin()
    {
        Play.Load("Level", place: "Desert");
        var skin = Play.Get<SceneChanger>("SceneCtrl");
        Assert.Equal("Scene/DesertRoad Scene/DesertCliff Scene/DesertTwo Scene/DesertGround Scene/DesertBottom",
            string.Join(" ", new[] { skin.road, skin.cliff, skin.two, skin.ground, skin.bottom }.Select(m => m.textures["_MainTex"].name)));
        Assert.Equal(1.3f, Play.Get<Light>("Directional light").intensity);
    }
}

public class LevelTests
{
    [Fact]
    public void TheLevelStartsAtTheStartPointAndCountsDown()
    {
        Play.Load("Level");
        Assert.Equal(new Vector3(0, 0, -10), Play.Rule.userCar.transform.position);
        Assert.Equal(Play.Rule.userCar.transform, Play.Rule.followCamera.target);
        Assert.Equal((2, "01:59", "InGame"), (Play.Rule.missionCount, Play.Text("Time"), MasterAudio.OnlyPlaylistController.PlaylistName));
        Play.Wait(1);
        Assert.NotNull(Play.Find("Tip1"));
        Play.Rule.time = 0.5f;
        Play.Wait(2);
        Assert.Equal(("Time Out!", "00:00", true, 0f), (Play.Text("Info"), Play.Text("Time"), Play.Rule.uiCtrl.fail.activeSelf, Time.timeScale));
    }

    [Fact]
    public void EditorLevelsCountUpAndLevelTwoShowsNoTip()
    {
        Play.Load("Level", level: 2);
        Play.Rule.EditorLevel = true;
        float time = Play.Rule.time;
        Play.Wait(1);
        Assert.True(Play.Rule.time > time);
        Assert.DoesNotContain(Engine.objects, o => o.name == "Tip1(Clone)");
    }

    [Fact]
    public void DrivingOutsideCrashesTheVehicle()
    {
        Play.Load("Level");
        Play.Move("Bus", 30, 50);
        Play.Wait(5.5f);
        Assert.Equal(("Dead", false, "Your truck crashed!", true), (Play.View, Play.Rule.userCar.canControl, Play.Text("Info"), Play.Rule.uiCtrl.fail.activeSelf));
    }

    [Fact]
    public void ACrashAfterTheTimeOutAddsNoSecondMessage()
    {
        Play.Load("Level");
        Play.Rule.time = 0.1f;
        Play.Wait(0.2f);
        Play.Move("Bus", 30, 50);
        Play.Wait(5.5f);
        Assert.Equal("Time Out!", Play.Text("Info"));
    }

    [Fact]
    public void PauseStopsTimeAndTheButtonsNavigate()
    {
        Play.Load("Level");
        Play.Rule.ShowPause();
        float time = Play.Rule.time;
        Play.Wait(1);
        Assert.Equal((0f, time, true), (Time.timeScale, Play.Rule.time, Play.Rule.uiCtrl.pause.activeSelf));
        Play.Rule.HidePause();
        Play.Wait(1.1f);
        Assert.Equal((1f, false), (Time.timeScale, Play.Rule.uiCtrl.pause.activeSelf));
        Assert.True(Play.Rule.time < time);
        Play.Rule.CameraNextChange();
        Play.Rule.CameraNextChange();
        Play.Rule.CameraNextChange();
        Assert.Equal("Camera1", Play.View);
        Play.Rule.OnReset();
        Play.Wait(1);
        Assert.Equal("Level", Play.Scene);
        Play.Rule.OnLevelSelect();
        Play.Wait(1);
        Assert.Equal("Garage", Play.Scene);
        Play.Load("Level");
        Play.Rule.OnMenu();
        Play.Wait(1);
        Assert.Equal("Cover", Play.Scene);
    }

    [Fact]
    public void PauseAndCamerasWaitForControl()
    {
        Play.Load("Level");
        Play.Rule.userCar.canControl = false;
        Play.Rule.ShowPause();
        Play.Rule.CameraNextChange();
        Assert.Equal((1f, "Camera1"), (Time.timeScale, Play.View));
    }

    [Fact]
    public void NextLevelGoesOnInTheSceneElseToSceneSelectOrCover()
    {
        Play.Load("Level");
        Play.Rule.OnNextLevel();
        Play.Wait(1);
        Assert.Equal(("Garage", 2), (Play.Scene, Play.User.nowlevel));
        Play.Load("Level", level: 2);
        TimeManager.scale = 0;
        Play.Rule.OnNextLevel();
        Play.Wait(1);
        Assert.Equal(("SceneSelect", 2), (Play.Scene, Play.User.nowlevel));
        Play.Load("Level");
        Play.User.nowlevel = 3;
        Play.Rule.OnNextLevel();
        Play.Wait(1);
        Assert.Equal("Cover", Play.Scene);
    }

    [Fact]
    public void TheBusPicksUpThePassengersAtEachStop()
    {
        Play.Load("Level");
        var stops = Engine.objects.Where(o => o.name == "Stop").Select(o => o.GetComponent<BusParkMission>()).ToList();
        Assert.All(stops, stop => Assert.InRange(stop.list.Count, 2, 3));
        Play.Move("Bus", 0, 40);
        Play.Wait(1.5f);
        Assert.Equal(("Camera2", false), (Play.View, Play.Rule.userCar.canControl));
        Assert.Equal((true, false), (stops[0].list[0].walkToTarget, stops[0].list[1].walkToTarget));
        Assert.NotEqual(Vector3.zero, Play.Find("Door").transform.localScale);
        Play.Wait(2);
        Assert.True(stops[0].list[1].walkToTarget);
        Play.Wait(12);
        Assert.Equal((1, true, "Camera1", false), (Play.Rule.missionCount, Play.Rule.userCar.canControl, Play.View, Play.Rule.finalPoint.activeSelf));
        Assert.NotNull(Play.Find("Tip2"));
        Play.Move("Bus", 0, 100);
        Play.Wait(15);
        Assert.True(Play.Rule.finalPoint.activeSelf);
    }

    [Fact]
    public void TheFinalPointWinsStarsAndCoinsOnce()
    {
        Play.Load("Level", money: 0);
        Main.Sington().GetNowLevelData(1).nowStars = 1;
        Main.Sington().GetNowLevelData(2).isunlcok = false;
        Play.Rule.finalPoint.SetActive(true);
        Play.Move("Bus", 0, 160);
        Play.Wait(8);
        Assert.Equal((200, 3, true), (Play.User.money, Main.Sington().GetNowLevelData(1).nowStars, Main.Sington().GetNowLevelData(2).isunlcok));
        Assert.Equal(("200", "x2  x100", true), (Play.Text("StarBonus"), Play.Text("StarInfo"), Play.Rule.uiCtrl.win.activeSelf));
        Assert.Equal(Vector3.one, Play.Find("WinButtons").transform.localScale);
    }

    [Fact]
    public void StarsFollowTheTimeLeftAndOnlyNewOnesPay()
    {
        Play.Load("Level", money: 0);
        Play.Rule.time = 50;
        Play.Rule.finalPoint.SetActive(true);
        Play.Move("Bus", 0, 160);
        Play.Wait(8);
        Assert.Equal((200, 2), (Play.User.money, Main.Sington().GetNowLevelData(1).nowStars));
        Assert.Equal(Vector3.zero, Play.Find("Star3").transform.localScale);
        Play.Load("Level", money: 0);
        Main.Sington().GetNowLevelData(1).nowStars = 3;
        Play.Rule.finalPoint.SetActive(true);
        Play.Move("Bus", 0, 160);
        Play.Wait(8);
        Assert.Equal(0, Play.User.money);
    }
}

public class TruckTests
{
    [Fact]
    public void TheConveyorLoadsTheParkedTruck()
    {
        Play.Load("Level", level: 2);
        Play.Move("Truck", 20, 42);
        Play.Wait(3);
        var belt = TransmissionControl.GetInstance();
        Assert.Equal((true, true), (belt.inMoving, belt.transmissionCamera.gameObject.activeSelf));
        Assert.InRange(belt.objectIndex, 2, 9);
        Play.Wait(12);
        Assert.Equal((false, "7/7", true), (belt.inMoving, Play.Text("Goods"), Play.Rule.userCar.canControl));
        Assert.All(belt.goods, good => Assert.True(good == null));
    }

    [Fact]
    public void TheBeltWaitsForATruckParkedLongEnoughCentredAndStraight()
    {
        Play.Load("Level", level: 2);
        Play.Move("Truck", 20, 42);
        Play.Wait(0.5f);
        Play.Move("Truck", 21.5f, 42);
        Play.Wait(1);
        Play.Move("Truck", 20, 42, 30);
        Play.Wait(0.5f);
        Assert.False(TransmissionControl.GetInstance().inMoving);
        Play.Move("Truck", 20, 42);
        Play.Wait(0.1f);
        Assert.True(TransmissionControl.GetInstance().inMoving);
    }

    [Fact]
    public void AParkingPointPostingTransmissionMoveStartsTheBelt()
    {
        Play.Load("Level", level: 2);
        Play.Get<ParkingPoint>("UnloadParking").notification = "TransmissionMove";
        Play.Find("Arrow").SetActive(true);
        Play.Move("Truck", -20, 80);
        Play.Wait(1.5f);
        Assert.Equal((true, false, false), (TransmissionControl.GetInstance().inMoving, Play.Rule.userCar.canControl, Play.Find("ArrowCube").activeSelf));
    }

    [Fact]
    public void LostGoodsLowerTheCountAndLosingAllFails()
    {
        Play.Load("Level", level: 2);
        Play.Get<GoodTriger>("GoodTriger").Show();
        Play.Wait(0.1f);
        Play.Move("Good3", 0, 0);
        Play.Wait(0.1f);
        Assert.Equal(("6/7", false), (Play.Text("Goods"), Play.Rule.isFail));
        foreach (int i in new[] { 1, 2, 4, 5, 6, 7 }) Play.Move("Good" + i, 0, 0);
        Play.Wait(2.5f);
        Assert.Equal(("0/7", "All the goods lost!", true), (Play.Text("Goods"), Play.Text("Info"), Play.Rule.uiCtrl.fail.activeSelf));
    }

    [Fact]
    public void TheUnloadButtonTipsTheGoodsAndWinsWithThemOnce()
    {
        Play.Load("Level", level: 2, money: 0);
        Play.Get<GoodTriger>("GoodTriger").Show();
        Play.Move("Truck", -20, 80);
        Play.Wait(1.5f);
        Assert.True(Play.Rule.unloadBtn.gameObject.activeSelf);
        Play.Rule.PressUnloadBtn();
        Play.Wait(1.6f);
        Assert.Equal(("Camera5", 330f), (Play.View, Mathf.Round(Play.Find("Container").transform.localEulerAngles.x)));
        Play.Wait(10);
        Assert.Equal((0f, 800, "350", "x7  x50"), (Play.Find("Container").transform.localEulerAngles.x, Play.User.money, Play.Text("GoodsBonus"), Play.Text("GoodsInfo")));
    }

    [Fact]
    public void AParkingPointPostingUnloadThingsEndsTheDelivery()
    {
        Play.Load("Level", level: 2, money: 0);
        Play.Get<GoodTriger>("GoodTriger").Show();
        Play.Get<ParkingPoint>("UnloadParking").notification = "UnloadThings";
        Play.Move("Truck", -20, 80);
        Play.Wait(8);
        Assert.Equal((800, true), (Play.User.money, Play.Rule.uiCtrl.win.activeSelf));
    }
}

public class WorldTests
{
    [Fact]
    public void TheAICarDrivesFromRoadPointToRoadPoint()
    {
        Play.Load("Level");
        var car = Play.Get<AICar>("AICar");
        RoadPoint first = car.point;
        while (car.point == first) Engine.Frame();
        Assert.InRange(Vector3.Distance(car.transform.position, first.transform.position), 2.8f, 3);
        Play.Wait(0.3f);
        Assert.Equal((first.next, 330f, 10f), (car.point, Mathf.Round(car.transform.eulerAngles.y), Mathf.Round(car.GetComponent<Rigidbody>().velocity.magnitude)));
    }

    [Fact]
    public void TheRoadMapChainsItsTilesAndLaysThemAgain()
    {
        Play.Load("RoadMap");
        var creator = Play.Get<RoadMapCreator>("RoadMap");
        Engine.Call(creator, "CreatWorld");
        var tiles = creator.loadmap;
        for (int i = 1; i < tiles.Count - 1; i++)
        {
            Assert.Equal(tiles[i].transform.position - tiles[i - 1].transform.position, tiles[i].transform.forward * 130);
            Vector3 exit = Quaternion.Inverse(tiles[i].transform.rotation) * new Vector3(tiles[i].outMapVec.x, 0, tiles[i].outMapVec.y);
            Assert.Contains(new Vector2(Mathf.Round(exit.x), Mathf.Round(exit.z)), tiles[i].exits);
        }
        Assert.Equal(tiles[tiles.Count - 2].transform.position, tiles[tiles.Count - 1].transform.position + tiles[tiles.Count - 1].transform.forward * 130);
        Assert.Equal((tiles.Count - 2, 13f * (tiles.Count - 2)), (creator.mapsName.Count, creator.BestTime));
        creator.CreatLevel();
        Assert.Equal(2 * tiles.Count, Engine.objects.Count(o => o.GetComponent<Map>() != null));
    }

    [Fact]
    public void BackLightsFollowTheStickAndWheelsTheirColliders()
    {
        Play.Load("Level");
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        CrossPlatformInputManager.SetAxis("Horizontal", 1);
        Play.Wait(1);
        Assert.Equal((1f, 0f), (Mathf.Round(Play.Get<SpriteRenderer>("BackLightRight").color.a), Mathf.Round(Play.Get<SpriteRenderer>("BackLightLeft").color.a)));
        // The axes live in a static dictionary that Load does not clear, so each one is set back
        // to 0 before the test ends.
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        Play.Wait(1);
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        Assert.Equal(0f, Mathf.Round(Play.Get<SpriteRenderer>("BackLightRight").color.a));
        Assert.Equal(Play.Find("WheelColliderFL").transform.position, Play.Find("WheelFL").transform.position);
    }

    [Fact]
    public void ArrowDoorAndSignInTheLevels()
    {
        Play.Load("Level");
        Material door = Play.Get<Renderer>("ColorDoor").material;
        var colours = Enumerable.Range(0, 60).Select(i => { Engine.Frame(); return door.color; }).ToList();
        Assert.Contains(colours, c => c.r > 0.45f && c.g < 0.05f);
        Assert.Contains(colours, c => c.r < 0.05f && c.g > 0.45f);
        Assert.Contains(colours, c => c.r > 0.45f && c.g > 0.41f);
        Assert.Null(Play.Find("Sign").transform.parent);
        Play.Load("Level", level: 2);
        Play.Move("Truck", 20, 42);
        Play.Wait(0.1f);
        Assert.True(Play.Find("Arrow").activeSelf);
        Play.Move("Truck", 0, 0);
        Play.Wait(0.1f);
        Assert.False(Play.Find("Arrow").activeSelf);
    }

    [Fact]
    public void GarageViewsMoveTheCameraAndReadItsPlace()
    {
        Play.Load("Garage");
        Assert.Equal(new Vector3(0, 3, -8), Camera.main.transform.position);
        var truck = Play.Get<ShowCarCameraInfo>("TruckView");
        truck.gameObject.SetActive(true);
        Play.Wait(0.6f);
        Assert.Equal(truck.targetPosition, Camera.main.transform.position);
        Camera.main.transform.position = new Vector3(1, 2, 3);
        Engine.Call(truck, "ReadTargetCamera");
        Assert.Equal(new Vector3(1, 2, 3), truck.targetPosition);
    }
}
