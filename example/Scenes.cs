// The engine's part, as Unity and the scene files would do it: builds what each scene holds (scenes are
// not written; plain GameObjects stand where art would be), runs frames, and delivers what a physics
// engine would with SendMessage. It holds no game logic: every result comes from src/.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EVP;

/// <summary>
/// Each build reassigns these fields, so after a scene change the old references point at destroyed
/// objects, which compare equal to null.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Game time per frame is this times Time.timeScale; Run, StopAtFinish, Board and Crash all
    /// step by it.
    /// </summary>
    public const float FrameTime = 0.1f;

    // What the player clicks and the physics touches in the scene that is loaded.
    public static MainMenu mainMenu;
    public static BuyCars shop;
    public static CustomCar garageCar;
    public static CarData carData;
    public static FreeLock freeLock;
    public static LevelSelect levelSelect;
    public static ControlUI controlUI;
    public static GameManager gameManager;
    public static GameObject obstacle;
    public static Collider passenger;

    public static void Start()
    {
        // The position in this array is the build index that src/ loads by, and GetActiveScene
        // reads scene names from here.
        SceneManager.buildList = new[] { "MainMenu", "LevelMenu", "Game" };
        // LoadScene calls Build while loading is set, so no behaviour wakes until the whole scene
        // exists.
        SceneManager.builder = Build;
    }

    static void Build(int scene)
    {
        // Any index other than 0 and 1 builds the game scene.
        if (scene == 0) MainMenuScene();
        else if (scene == 1) levelSelect = Make("LevelSelect").AddComponent<LevelSelect>();
        else GameScene();
    }

    /// <summary>
    /// SetActive comes after parenting; during a load it only sets the flag, and waking waits for
    /// LoadScene.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var gameObject = new GameObject(name) { tag = tag };
        if (parent != null) gameObject.transform.parent = parent.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// Names run from 1, so a count of 3 under "body" makes body1, body2 and body3.
    /// </summary>
    static GameObject[] Parts(GameObject parent, string name, int count, bool active = true) =>
        Enumerable.Range(1, count).Select(n => Make(name + n, parent, active: active)).ToArray();

    static GameObject Lock(GameObject parent, string key)
    {
        var overlay = Make("lock " + key, parent);
        overlay.AddComponent<CarLock>().plyrStr = key;
        return overlay;
    }

    static void MainMenuScene()
    {
        var menu = Make("MainMenu");
        mainMenu = menu.AddComponent<MainMenu>();
        mainMenu.moneyText = Make("money", menu).AddComponent<Text>();
        var garage = mainMenu.garage = Make("garage", menu, active: false);

        var car = Make("garage car");
        carData = car.AddComponent<CarData>();
        carData.carBody = Parts(car, "body", 3);
        carData.carRim = Parts(car, "rim", 3);
        carData.carBodyStr = new[] { "bodykit", "bodykit_2", "bodykit_3" };
        carData.carRimStr = new[] { "rim", "rim_2", "rim_3" };
        carData.bodyPrice = new[] { 500, 800 };
        carData.rimPrice = new[] { 300, 450 };
        carData.buyButtons = Parts(garage, "buy", 4);
        foreach (var button in carData.buyButtons) button.transform.localPosition = new Vector3(0f, -100f, 0f);
        carData.locks = new[] { "bodykit_2", "bodykit_3", "rim_2", "rim_3" }.Select(key => Lock(garage, key)).ToArray();
        carData.scaled = Parts(garage, "panel", 2);
        // The rim panel starts flat (y scale 0) while the body kit panel is at full scale.
        carData.scaled[1].transform.localScale = new Vector3(1f, 0f, 1f);
        garageCar = car.AddComponent<CustomCar>();

        var shopPanel = Make("shop", menu, active: false);
        shop = shopPanel.AddComponent<BuyCars>();
        shop.buys = Parts(shopPanel, "confirm", 4, false);
        // Car locks hang off the menu, not the shop panel, so they stay active while the shop is
        // hidden; their keys are car_1 to car_4.
        shop.locks = Enumerable.Range(1, 4).Select(n => Lock(menu, "car_" + n)).ToArray();

        var freeRideLock = Make("free ride lock", menu);
        freeLock = freeRideLock.AddComponent<FreeLock>();
        freeLock.text = freeRideLock.AddComponent<Text>();
    }

    static void GameScene()
    {
        var cars = new GameObject[5];
        var stops = new GameObject[5];
        for (int i = 0; i < cars.Length; i++)
        {
            // Every car starts inactive; Car picks the one at the saved "car" index.
            var car = cars[i] = Make("car " + i, active: false);
            car.AddComponent<Rigidbody>();
            car.AddComponent<CarCrash>();
            // The body child carries the "Player" tag that the finish zones check, and CarBody
            // finds it by the name "body".
            Make("body", car, "Player").AddComponent<Collider>();
            stops[i] = Make("stop lamp", car, active: false);
            var door = car.AddComponent<BusDoorControl>();
            door.door = Make("door", car);
            // The same assignment also places the door at its start position.
            door.startPosition = door.door.transform.localPosition = new Vector3(1f, 0f, 2f);
            door.finishPosition = new Vector3(1f, 0f, 3f);
            door.duration = 1f;
            door.tweenType = LeanTweenType.easeInOutQuad;
            // The name must stay "SitStart": CharacterInteraction matches it, and Board finds the
            // child by it.
            var sitStart = Make("SitStart", car);
            sitStart.transform.localPosition = new Vector3(1.5f, 0f, 2f);
            sitStart.AddComponent<Collider>();
            sitStart.AddComponent<SitStartCharacterCollideController>().doorControl = door;
        }

        var ui = Make("ControlUI");
        ui.AddComponent<VehicleStandardInput>();
        controlUI = ui.AddComponent<ControlUI>();
        controlUI.stops = stops;
        var control = controlUI.control = Make("control", ui);
        controlUI.vites_d = Make("D", control);
        controlUI.vites_r = Make("R", control);
        controlUI.pauseObje = Make("pause", ui, active: false);
        controlUI.controlOpt = new[] { Make("arrows", control), Make("tilt", control), Make("wheel", control) };
        controlUI.controlOpt[0].AddComponent<OkKontrol>();

        var manager = Make("GameManager");
        gameManager = manager.AddComponent<GameManager>();
        gameManager.cars = cars;
        gameManager.control = control;
        gameManager.gameOver = Make("game over", manager, active: false);
        gameManager.gameOverText = Make("reason", gameManager.gameOver).AddComponent<Text>();
        gameManager.missionCompleted = Make("mission completed", manager, active: false);
        gameManager.finishText = Parts(gameManager.missionCompleted, "score", 3).Select(s => s.AddComponent<Text>()).ToArray();
        // Built with a RectTransform, which Make cannot give, because rectTime is typed as one.
        var clock = new GameObject("clock", typeof(RectTransform));
        clock.transform.parent = manager.transform;
        gameManager.rectTime = (RectTransform)clock.transform;
        gameManager.timeTxt = clock.AddComponent<Text>();

        var spawner = Make("Instantiate").AddComponent<Instantiate>();
        // Six prefabs: lvl[0] is level 1 and lvl[5] is level 6.
        spawner.lvl = Enumerable.Range(1, 6).Select(LevelPrefab).ToArray();
        spawner.finish = Make("finish", tag: "finish");
        // As a prefab the marker is not live and gets no messages; only a copy made by
        // Object.Instantiate, which does not carry the flag, can be found by tag.
        spawner.finish.prefab = true;
        Make("front", spawner.finish).AddComponent<FinishOn>();
        Make("rear", spawner.finish).AddComponent<FinishArka>();

        // The character sits under a "passenger" object because Character.Update moves its parent.
        var person = Make("character", Make("passenger"), "character");
        passenger = person.AddComponent<Collider>();
        person.AddComponent<Character>().interaction = person.AddComponent<CharacterInteraction>();
        obstacle = Make("obstacle", tag: "Engel");
    }

    static GameObject LevelPrefab(int n)
    {
        var root = Make("level " + n);
        root.prefab = true;
        var level = root.AddComponent<Level>();
        // Level 1 gets 60 s and level 6 gets 110 s.
        level.levelTime = 50f + 10f * n;
        level.carPosition = Make("car", root).transform;
        level.getInPosition = Make("get in", root).transform;
        level.characterPosition = Make("character", root).transform;
        level.getOutPosition = Make("get out", root).transform;
        // For level 1: the car is at (10, 0, 0), get in at (10, 0, 30), the character at (15, 0,
        // 30) and get out at (210, 0, 60), all relative to the root.
        level.carPosition.localPosition = new Vector3(10f * n, 0f, 0f);
        level.getInPosition.localPosition = new Vector3(10f * n, 0f, 30f);
        level.characterPosition.localPosition = new Vector3(10f * n + 5f, 0f, 30f);
        level.getOutPosition.localPosition = new Vector3(10f * n + 200f, 0f, 60f);
        return root;
    }

    public static void Run(float seconds)
    {
        // Starting half a frame in makes the count round to seconds / FrameTime despite float
        // drift: 0.1 gives 1 frame, 0.3 gives 3 and 3 gives 30.
        for (float t = FrameTime / 2; t < seconds; t += FrameTime) Time.Frame(FrameTime);
    }

    /// <summary>
    /// The saved "car" index picks the car and must lie between 0 and 4.
    /// </summary>
    public static GameObject Car => gameManager.cars[PlayerPrefs.GetInt("car", 0)];

    static Collider CarBody => Car.transform.FindChild("body").GetComponent<Collider>();

    /// <summary>The car comes to the finish marker at this speed and is in both of its zones.</summary>
    public static void StopAtFinish(float speed = 0f)
    {
        // The tag lookup skips prefabs, so this is the placed marker's position.
        Car.transform.position = GameObject.FindGameObjectWithTag("finish").transform.position;
        Car.GetComponent<Rigidbody>().velocity = new Vector3(speed, 0f, 0f);
        // The rear zone is told first, so finishBack is already true when FinishOn handles its own
        // stay.
        Object.FindObjectOfType<FinishArka>().gameObject.SendMessage("OnTriggerStay", CarBody);
        Object.FindObjectOfType<FinishOn>().gameObject.SendMessage("OnTriggerStay", CarBody);
        Time.Frame(FrameTime);
    }

    /// <summary>The passenger's trigger meets the open SitStart; once picked up the marker moves off, so
    /// the car leaves both zones; the passenger walks to SitStart and reaches it.</summary>
    public static void Board()
    {
        var sitStart = Car.transform.FindChild("SitStart");
        // This gives CharacterInteraction the SitStart transform and sets isInsideTrigger.
        passenger.gameObject.SendMessage("OnTriggerEnter", sitStart.GetComponent<Collider>());
        Time.Frame(FrameTime);
        Object.FindObjectOfType<FinishOn>().gameObject.SendMessage("OnTriggerExit", CarBody);
        // The rear exit clears FinishArka.finishBack.
        Object.FindObjectOfType<FinishArka>().gameObject.SendMessage("OnTriggerExit", CarBody);
        // At most 300 frames (30 s); at the default 1.5 units/s the character covers 0.15 per
        // frame, so 5 units takes 34 frames.
        for (int i = 0; i < 300 && Vector3.Distance(passenger.transform.position, sitStart.position) > 0.01f; i++)
            Time.Frame(FrameTime);
        sitStart.gameObject.SendMessage("OnTriggerEnter", passenger);
    }

    /// <summary>Pickup, boarding, the drive, and the stop at the drop-off.</summary>
    public static void Mission()
    {
        StopAtFinish();
        Board();
        Run(3f);
        StopAtFinish();
    }

    public static void Crash(GameObject other)
    {
        // The message reaches the car's behaviours only while the car is live; an inactive car
        // gets nothing.
        Car.SendMessage("OnCollisionEnter", new Collision(other));
        Time.Frame(FrameTime);
    }
}
