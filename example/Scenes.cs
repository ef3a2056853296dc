// The host's part of the scenes "home" and "game": the objects each would hold, wired as the Inspector
// would. Scenes are not written; the example and the tests register these builders with the engine
// stand-in.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers that build the hierarchy the Inspector would hold. Each call makes one new GameObject
/// under the given parent, or at the root when parent is null, because the parent test uses Unity's
/// object-to-bool conversion.
/// </summary>
public static class Make
{
    public static GameObject Child(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent ? parent.transform : null;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the new component rather than the object; callers reach the object through
    /// gameObject.
    /// </summary>
    public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return Child(name, parent, active).AddComponent<T>();
    }
}

/// <summary>
/// The home scene's objects, kept as fields so the example and tests can call the handlers the
/// buttons call and read which panels are showing.
/// </summary>
public class HomeScene
{
    /// <summary>
    /// Vehicle prices by index, one per car: index 0 costs 0 and index 7 costs 10000. The vehicle
    /// screen gets this same array as VP, and the example compares it with PlayerCoin to find the
    /// first car it cannot buy.
    /// </summary>
    public static readonly int[] Prices = { 0, 800, 1500, 2500, 4000, 6000, 8000, 10000 };

    public GameObject MainMenuPanel, ModePanel, VehiclePanel, LevelPanel, Loading, BlackScreen, ExitPopup, SettingPanel, PrivacyPopup;
    public mainmenu Menu;
    public Setting Settings;
    public ModeSelection Modes;
    public VehicalSelection Vehicles;
    public LevelSelection Levels;
    public JSONDemo Tile;

    /// <summary>The ads manager prefab: the manager and its three networks, with the IDs the Inspector
    /// holds until the config is fetched.</summary>
    public static GameObject AdsManagerPrefab()
    {
        GameObject prefab = Host.Prefab("AdsManager");
        prefab.AddComponent<AdsManager>().data = new JsonData[3];
        prefab.AddComponent<UnityAds>().interstitialId = "1000000";
        AdMobAds admob = prefab.AddComponent<AdMobAds>();
        admob.bannerId = "ca-app-pub-0000000000000000/0000000001";
        admob.interstitialId = "ca-app-pub-0000000000000000/0000000003";
        prefab.AddComponent<ChartboostAds>();
        return prefab;
    }

    /// <summary>
    /// This is registered with the host as the builder of "home". The example makes the ads manager
    /// prefab once and passes it to every build.
    /// </summary>
    public static HomeScene Build(GameObject adsManager)
    {
        var scene = new HomeScene();
        // Every panel hangs under one root canvas. Only the main menu and the black screen start
        // active; the rest start hidden.
        GameObject canvas = Make.Child("Canvas", null);
        scene.MainMenuPanel = Make.Child("MainMenu", canvas);
        scene.ModePanel = Make.Child("ModeSelection", canvas, false);
        scene.VehiclePanel = Make.Child("VehicleSelection", canvas, false);
        scene.LevelPanel = Make.Child("LevelSelection", canvas, false);
        scene.Loading = Make.Child("Loading", canvas, false);
        scene.ExitPopup = Make.Child("ExitPopup", canvas, false);
        scene.PrivacyPopup = Make.Child("PrivacyPopup", canvas, false);
        scene.SettingPanel = Make.Child("Settings", canvas, false);
        scene.BlackScreen = Make.Add<Image>("BlackScreen", canvas).gameObject;

        // The menu script sits on the canvas itself. Its field VehicalSelection is given the mode
        // panel, not the vehicle panel.
        scene.Menu = canvas.AddComponent<mainmenu>();
        scene.Menu.MainMenu = scene.MainMenuPanel;
        scene.Menu.VehicalSelection = scene.ModePanel;
        scene.Menu.Exit = scene.ExitPopup;
        scene.Menu.BlackScreen = scene.BlackScreen;
        scene.Menu.Setting = scene.SettingPanel;
        scene.Menu.privacyPopup = scene.PrivacyPopup;
        scene.Menu.adsManager = adsManager;
        scene.Menu.tipText = Make.Add<Text>("Tip", scene.MainMenuPanel);
        scene.Menu.tips = new[] { "Park inside the lines to finish a mission.", "Finished levels open the next ones.", "Tilt or steering wheel: pick your controls in Settings." };

        // Setting gets four pairs of objects, all starting active: sound on and off, and a plain
        // and a selected look for each control choice.
        scene.Settings = scene.SettingPanel.AddComponent<Setting>();
        scene.Settings.SoundOn = Make.Child("SoundOn", scene.SettingPanel);
        scene.Settings.SoundOf = Make.Child("SoundOff", scene.SettingPanel);
        scene.Settings.WhiteButtons = Make.Child("Buttons", scene.SettingPanel);
        scene.Settings.GreenButtons = Make.Child("Buttons (selected)", scene.SettingPanel);
        scene.Settings.WhiteTilt = Make.Child("Tilt", scene.SettingPanel);
        scene.Settings.GreenTilt = Make.Child("Tilt (selected)", scene.SettingPanel);
        scene.Settings.WhiteSterring = Make.Child("Steering", scene.SettingPanel);
        scene.Settings.GreenSterring = Make.Child("Steering (selected)", scene.SettingPanel);

        // The selection screens are chained by Next and Back: mode to vehicle, vehicle to level,
        // and level to the loading screen, with each Back one step behind. current is the panel
        // the script sits on.
        scene.Modes = scene.ModePanel.AddComponent<ModeSelection>();
        scene.Modes.Next = scene.VehiclePanel;
        scene.Modes.Back = scene.MainMenuPanel;
        scene.Modes.current = scene.ModePanel;
        scene.Modes.BlackScreen = scene.BlackScreen;
        scene.Modes.loading = scene.Loading;
        scene.Modes.PlayerScore = Make.Add<Text>("Coins", scene.ModePanel);

        VehicalSelection vehicles = scene.Vehicles = scene.VehiclePanel.AddComponent<VehicalSelection>();
        vehicles.PLayerCoins = Make.Add<Text>("Coins", scene.VehiclePanel);
        vehicles.PriceText = Make.Add<Text>("Price", scene.VehiclePanel);
        // The price label starts disabled and the not-enough-coins popup starts hidden. The
        // example reads that popup's activeSelf after trying to buy a car it cannot afford.
        vehicles.PriceText.enabled = false;
        vehicles.Next = scene.LevelPanel;
        vehicles.Back = scene.ModePanel;
        vehicles.current = scene.VehiclePanel;
        vehicles.INSUFFIECIENT = Make.Child("NotEnoughCoins", scene.VehiclePanel, false);
        vehicles.BuyImage = Make.Child("BuyImage", scene.VehiclePanel, false);
        vehicles.BlackScreen = scene.BlackScreen;
        vehicles.Lock = Make.Child("Lock", scene.VehiclePanel, false);
        vehicles.Unlocked = Make.Child("LockFrame", scene.VehiclePanel, false);
        vehicles.PlayBtn = Make.Child("Play", scene.VehiclePanel);
        vehicles.BuyBtn = Make.Child("Buy", scene.VehiclePanel, false);
        vehicles.loading = scene.Loading;
        // Eight names, Car 1 to Car 8, get one hidden object each in the same order. One vehicle
        // index therefore picks the name, the object and the price alike, and these names match
        // the cars of GameScene.
        vehicles.vehicalName = Enumerable.Range(1, 8).Select(n => "Car " + n).ToArray();
        vehicles.Vehicels = vehicles.vehicalName.Select(name => Make.Child(name, scene.VehiclePanel, false)).ToArray();
        vehicles.VP = Prices;

        scene.Levels = scene.LevelPanel.AddComponent<LevelSelection>();
        // Twenty level buttons, labelled 1 to 20, each get a hidden Lock child. The array holds
        // the Lock children, so Locks[0] belongs to level 1.
        scene.Levels.Locks = Enumerable.Range(1, 20).Select(n =>
        {
            GameObject button = Make.Add<Button>("Level " + n, scene.LevelPanel).gameObject;
            Make.Add<Text>("Label", button).text = n.ToString();
            return Make.Child("Lock", button, false);
        }).ToArray();
        scene.Levels.Next = scene.Loading;
        scene.Levels.Back = scene.VehiclePanel;
        scene.Levels.current = scene.LevelPanel;
        scene.Levels.BlackScreen = scene.BlackScreen;
        scene.Levels.PlayerScore = Make.Add<Text>("Coins", scene.LevelPanel);

        Image tile = Make.Add<Image>("PromotionTile", scene.MainMenuPanel);
        tile.enabled = false;
        scene.Tile = tile.gameObject.AddComponent<JSONDemo>();
        return scene;
    }
}

/// <summary>
/// The game scene's objects, kept as fields so the example can reach the cars, the missions and the
/// play script.
/// </summary>
public class GameScene
{
    /// <summary>
    /// These are static, so every build shares them: three sky materials, and one reward per level
    /// of 500 + 100 × index. Level 0 pays 500 and level 19 pays 2400.
    /// </summary>
    public static readonly Material[] SkyBoxes = { new Material { name = "Day" }, new Material { name = "Dusk" }, new Material { name = "Night" } };
    public static readonly int[] Rewards = Enumerable.Range(0, 20).Select(i => 500 + 100 * i).ToArray();

    public GamePlayC Play;
    public RCC_Camera Camera;
    public GameObject[] Missions, Cars;

    public static GameScene Build()
    {
        var scene = new GameScene();
        scene.Camera = Make.Add<RCC_Camera>("Main Camera", null);
        scene.Camera.gameObject.tag = "MainCamera";
        // Twenty hidden missions, one per level. Each puts its Parking trigger first and GameOver
        // second; the example takes child 0 as the parking spot, so that order must stay.
        scene.Missions = Enumerable.Range(1, 20).Select(n =>
        {
            GameObject mission = Make.Child("Mission " + n, null, false);
            Make.Add<Collider>("Parking", mission).gameObject.tag = "Parking";
            Make.Add<Collider>("GameOver", mission).gameObject.tag = "GameOver";
            return mission;
        }).ToArray();
        // Eight hidden cars tagged Player, in the order of the vehicle names. The front-left wheel
        // holds both a WheelCollider marked grounded and the RCC_WheelCollider, which looks up the
        // WheelCollider on its own object; the car controller points at that wheel.
        scene.Cars = Enumerable.Range(1, 8).Select(n =>
        {
            GameObject car = Make.Child("Car " + n, null, false);
            car.tag = "Player";
            car.AddComponent<vehicalController>();
            GameObject wheel = Make.Child("FrontLeftWheel", car);
            wheel.AddComponent<WheelCollider>().isGrounded = true;
            car.AddComponent<RCC_CarControllerV3>().FrontLeftWheelCollider = wheel.AddComponent<RCC_WheelCollider>();
            return car;
        }).ToArray();

        GameObject canvas = Make.Child("Canvas", null);
        // GamePlayC sits on its own root object, outside the canvas. It gets the same mission and
        // car arrays the scene keeps, so game.Cars[i] is the object it holds at index i.
        GamePlayC play = scene.Play = Make.Add<GamePlayC>("GameManager", null);
        play.MainCamera = scene.Camera;
        play.Missions = scene.Missions;
        play.PlayerCars = scene.Cars;
        play.GamePLay = Make.Child("GamePlay", canvas);
        play.timeText = Make.Add<Text>("Time", play.GamePLay);
        // The level-complete panel starts hidden and holds the next button and the earning text,
        // which the example reads after parking.
        play.LevelComplete = Make.Child("LevelComplete", canvas, false);
        play.next = Make.Child("Next", play.LevelComplete);
        play.earningText = Make.Add<Text>("Earning", play.LevelComplete);
        play.LevelFailed = Make.Child("LevelFailed", canvas, false);
        play.Pause = Make.Child("Pause", canvas, false);
        play.SettingPanel = Make.Child("Settings", canvas, false);
        play.SoundOn = Make.Child("SoundOn", play.SettingPanel);
        play.SoundOf = Make.Child("SoundOff", play.SettingPanel);
        play.Endless = Make.Child("Endless", canvas, false);
        play.hand = Make.Child("Hint", canvas, false);
        play.loading = Make.Child("Loading", canvas);
        play.SkyBoxes = SkyBoxes;
        play.levelRewards = Rewards;
        return scene;
    }
}
