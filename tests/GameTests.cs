// One test for each thing the game offers, then the rules those rest on. The scenes are the example's;
// every class is src/'s own. Statics and saved state are shared, so the tests run one at a time.
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Undoes what an earlier test may have changed, after Scenes.Start: saved preferences are
    /// wiped, time runs at normal speed, audio is unpaused and both static menu modes are off.
    /// </summary>
    public GameTests()
    {
        Scenes.Start();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        AudioListener.pause = false;
        MainMenu.FreeMode = MainMenu.GarageMode = false;
    }

    /// <summary>
    /// Load runs 0.1 after loading so the scene's start-up code has run before any assert. Play
    /// goes through scene 1's level select rather than loading a level scene directly, so the level
    /// index is set the way the menu sets it.
    /// </summary>
    static void Load(int scene) { SceneManager.LoadScene(scene); Scenes.Run(0.1f); }
    static void Play(int level) { SceneManager.LoadScene(1); Scenes.levelSelect.SelectLevel(level); Scenes.Run(0.1f); }

    [Fact]
    public void BusDoorSlidesOverItsDurationAndDropsACommandMeanwhile()
    {
        Play(1);
        var door = Scenes.Car.GetComponent<BusDoorControl>();
        // Close is sent 0.5 into the opening slide. The door is then strictly between its ends,
        // with a 0.1 margin. After 1.1 in total it rests at finishPosition, so the close was
        // dropped, not queued.
        door.Event_OpenDoor();
        Scenes.Run(0.5f);
        door.Event_CloseDoor();
        Assert.InRange(door.door.transform.localPosition.z, door.startPosition.z + 0.1f, door.finishPosition.z - 0.1f);
        Scenes.Run(0.6f);
        Assert.Equal(door.finishPosition, door.door.transform.localPosition);
    }

    [Fact]
    public void CarShopSellsOnlyWhatTheMoneyCovers()
    {
        PlayerPrefs.SetInt("money", 3000);
        Load(0);
        var shop = Scenes.shop;
        shop.gameObject.SetActive(true);
        // With 3000 money, buying car 2 leaves 50, so it costs 2950. Buy_2 only opens confirmation
        // buys[1]. Yes_2 pays, saves car = 2 and car_2 = 1, and hides both the lock and the
        // confirmation.
        shop.Buy_2();
        Assert.True(shop.buys[1].activeSelf);
        shop.Yes_2();
        Assert.Equal((50, 2, 1), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("car"), PlayerPrefs.GetInt("car_2")));
        Assert.False(shop.locks[1].activeSelf || shop.buys[1].activeSelf);
        // With 50 left, confirming car 1 changes neither money nor the chosen car, and car 1 stays
        // unbought.
        shop.Buy_1();
        shop.Yes_1();
        Assert.Equal((50, 2), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("car")));
        Assert.Equal((false, true), (shop.ArabaSatınAlındıMı(0), shop.ArabaSatınAlındıMı(1)));
        // No_4 must close its confirmation. Buy_3 with too little money must not show buys[3], and
        // deactivating the shop must leave buys[2] hidden.
        shop.Buy_4();
        shop.No_4();
        shop.Buy_3();
        Assert.False(shop.buys[3].activeSelf);
        shop.gameObject.SetActive(false);
        Assert.False(shop.buys[2].activeSelf);
        // After a reload, the lock of the bought car has been destroyed, which Unity's == null
        // reports, while car 1 keeps its lock.
        Load(0);
        Assert.True(Scenes.shop.locks[1] == null && Scenes.shop.locks[0] != null);
    }

    [Fact]
    public void GarageSellsBodyKitsAndPreviewsRims()
    {
        PlayerPrefs.SetInt("money", 1000);
        Load(0);
        var car = Scenes.garageCar;
        var data = Scenes.carData;
        // Previewing body kit 2 raises its buy button to y 30 but saves nothing. Buying it takes
        // 500 of the 1000, saves bodykit = 1 and bodykit_2 = 1, updates the menu's money text and
        // removes its lock.
        car.Body_2();
        Scenes.Run(0.3f);
        Assert.Equal((30f, 0), (data.buyButtons[0].transform.localPosition.y, PlayerPrefs.GetInt("bodykit")));
        car.Body_Buy_2();
        Assert.Equal((500, 1, 1), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("bodykit"), PlayerPrefs.GetInt("bodykit_2")));
        Assert.Equal("500", Scenes.mainMenu.moneyText.text);
        Assert.False(data.locks[0].activeSelf);
        car.Rim_3();
        Scenes.Run(0.3f);
        Assert.Equal((30f, 0), (data.buyButtons[3].transform.localPosition.y, PlayerPrefs.GetInt("rim")));
        // Going back to rim 1 and reopening the rims panel parks buy buttons 2 and 3 at y -100.
        // scaled[0] collapses to y 0 and scaled[1] returns to y 1.
        car.Rim_1();
        car.Rims();
        Scenes.Run(0.6f);
        Assert.Equal(new[] { -100f, -100f }, data.buyButtons.Skip(2).Select(b => b.transform.localPosition.y));
        Assert.Equal((0f, 1f), (data.scaled[0].transform.localScale.y, data.scaled[1].transform.localScale.y));
        // After a reload, only carBody[1] is active, which matches the saved bodykit = 1.
        Load(0);
        Assert.Equal(new[] { false, true, false }, Scenes.carData.carBody.Select(b => b.activeSelf));
    }

    [Fact]
    public void DrivingControlsDriveTheInputsAndTheWheel()
    {
        PlayerPrefs.SetInt("car", 3);
        PlayerPrefs.SetFloat("sound", 0.8f);
        Play(1);
        var ui = Scenes.controlUI;
        // The saved sound value 0.8 has become the listener volume once the level is loaded.
        Assert.Equal(0.8f, AudioListener.volume);
        ui.Gaz();
        Assert.Equal(1f, VehicleStandardInput.gaz);
        // After releasing gas and selecting D, pressing gas again gives gaz 0 and fren 1, with
        // vites_r shown and vites_d hidden.
        ui.Gaz_Cek();
        ui.Vites_D();
        ui.Gaz();
        Assert.Equal((0f, 1f, true, false), (VehicleStandardInput.gaz, VehicleStandardInput.fren, ui.vites_r.activeSelf, ui.vites_d.activeSelf));
        // Holding the brake for 0.2 sets brake to 1 and swaps stops[0] for stops[3]. Releasing it
        // for 0.1 undoes both.
        ui.Fren();
        Scenes.Run(0.2f);
        Assert.Equal((1f, true, false), (VehicleStandardInput.brake, ui.stops[3].activeSelf, ui.stops[0].activeSelf));
        ui.Fren_Cek();
        Scenes.Run(0.1f);
        Assert.Equal((0f, false), (VehicleStandardInput.brake, ui.stops[3].activeSelf));
        // Holding left for 0.5 turns the wheel to -45 and marks it held. Releasing it for 0.5
        // brings the angle back to 0 and clears OkKontrol.sol_deger2.
        ui.Sol();
        Scenes.Run(0.5f);
        Assert.Equal((-45f, true), (Steering.wheelAngle, Steering.wheelBeingHeld));
        ui.Sol_Cek();
        Scenes.Run(0.5f);
        Assert.Equal((0f, false), (Steering.wheelAngle, OkKontrol.sol_deger2));
    }

    [Fact]
    public void MenusRestoreTimeAndSoundAndLeadOn()
    {
        Play(1);
        var ui = Scenes.controlUI;
        ui.Pause();
        Assert.Equal((true, false), (AudioListener.pause, ui.control.activeSelf));
        ui.Continue();
        Assert.Equal((1f, false, true), (Time.timeScale, AudioListener.pause, ui.control.activeSelf));
        ui.Pause();
        // Pausing and then choosing the garage loads scene 0 with time and sound restored and the
        // garage panel open.
        ui.GaragePause();
        Scenes.Run(0.1f);
        Assert.Equal((0, 1f, false, true), (SceneManager.GetActiveScene().buildIndex, Time.timeScale, AudioListener.pause, Scenes.mainMenu.garage.activeSelf));
        Play(5);
        // From level 5, NextLevel loads scene 2 with LevelIndex 6. At LevelIndex 40 it goes back
        // to scene 0.
        Scenes.controlUI.NextLevel();
        Assert.Equal((2, 6), (SceneManager.GetActiveScene().buildIndex, LevelSelect.LevelIndex));
        LevelSelect.LevelIndex = 40;
        Scenes.controlUI.NextLevel();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MissionPaysAtTheDropOff()
    {
        PlayerPrefs.SetInt("money", 100);
        Play(1);
        var level = Object.FindObjectOfType<Level>();
        var passenger = Scenes.passenger.transform.parent;
        Assert.Equal((level.characterPosition.position, level.getInPosition.position), (passenger.position, GameObject.FindGameObjectWithTag("finish").transform.position));
        // The passenger starts at characterPosition and the finish marker at getInPosition. The
        // payout is 200 plus 50, for a total of 250, so 100 money becomes 350, and level_1 is
        // saved.
        Scenes.Mission();
        Assert.Equal(new[] { "200", "50", "250" }, Scenes.gameManager.finishText.Select(t => t.text));
        Assert.Equal((350, 1), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("level_1")));
        var door = Scenes.Car.GetComponent<BusDoorControl>();
        // The passenger object is destroyed at the drop-off, and the bus door is back at its start
        // position.
        Assert.True(passenger == null && door.door.transform.localPosition.Equals(door.startPosition));
    }

    [Fact]
    public void ObstacleHitEndsTheGame()
    {
        Play(6);
        Scenes.controlUI.Gaz();
        Scenes.Crash(Scenes.obstacle);
        // Crashing while gas is held zeroes gaz, hides the controls and shows the game over panel.
        Assert.Equal(("Crashed", true, false, 0f), (Scenes.gameManager.gameOverText.text, Scenes.gameManager.gameOver.activeSelf, Scenes.controlUI.control.activeSelf, VehicleStandardInput.gaz));
    }

    [Fact]
    public void FreeRideRunsTheClockAndIgnoresCollisions()
    {
        Load(0);
        Scenes.mainMenu.FreeRide();
        Scenes.Run(0.1f);
        // Free ride loads no Level. After 0.1 the clock shows 01:59, and the car stands at one of
        // four spawn x values.
        Assert.Null(Object.FindObjectOfType<Level>());
        Assert.Equal("01:59", Scenes.gameManager.timeTxt.text);
        Assert.Contains(Scenes.Car.transform.position.x, new[] { -114f, 755f, 355f, 240f });
        // Hitting an obstacle or a passenger does nothing in free ride. The game ends only between
        // 118.1 and 120.6, and then because time is up.
        Scenes.Crash(Scenes.obstacle);
        Scenes.Crash(Scenes.passenger.gameObject);
        Scenes.Run(118f);
        Assert.False(Scenes.gameManager.gameOver.activeSelf);
        Scenes.Run(2.5f);
        Assert.Equal("Time is up", Scenes.gameManager.gameOverText.text);
    }

    [Fact]
    public void MissionScoreCountsFirstClearsTensAndTimeLeft()
    {
        Play(1);
        // Score restarts level 1, picks up, and drives for drive seconds. Only then does it switch
        // LevelIndex, so the final stop pays as that level.
        string Score(int level, float drive)
        {
            LevelSelect.LevelIndex = 1;
            Scenes.controlUI.Restart();
            Scenes.Run(0.1f);
            Scenes.StopAtFinish();
            Scenes.Board();
            Scenes.Run(drive);
            LevelSelect.LevelIndex = level;
            Scenes.StopAtFinish();
            return string.Join(" ", Scenes.gameManager.finishText.Select(t => t.text));
        }
        // A first clear of level 25 with a 3 second drive pays 400 plus 50. Repeating it pays 0
        // for the clear. With the save reset and a 45 second drive, the 50 drops to 0.
        Assert.Equal("400 50 450", Score(25, 3f));
        Assert.Equal("0 50 50", Score(25, 3f));
        PlayerPrefs.SetInt("level_25", 0);
        Assert.Equal("400 0 400", Score(25, 45f));
    }

    [Fact]
    public void GameOverReasons()
    {
        Play(1);
        Scenes.Crash(Scenes.passenger.gameObject);
        Assert.Equal("Crashed", Scenes.gameManager.gameOverText.text);

        Play(1);
        Scenes.StopAtFinish();
        // After pickup has started, hitting the passenger does not end the game. Once about 61 has
        // passed, an obstacle crash reports "Time is up" rather than "Crashed".
        Scenes.passenger.gameObject.SendMessage("OnTriggerEnter", Scenes.Car.transform.FindChild("SitStart").GetComponent<Collider>());
        Scenes.Run(0.1f);
        Scenes.Crash(Scenes.passenger.gameObject);
        Scenes.Board();
        Scenes.Run(50f);
        Assert.False(Scenes.gameManager.gameOver.activeSelf);
        Scenes.Run(11f);
        Scenes.Crash(Scenes.obstacle);
        Assert.Equal("Time is up", Scenes.gameManager.gameOverText.text);

        Play(1);
        // Without ever reaching the passenger, the game survives 99.5 and has failed by 100.5.
        Scenes.Run(99.5f);
        Assert.False(Scenes.gameManager.gameOver.activeSelf);
        Scenes.Run(1f);
        Assert.Equal("Failed \n Find the passenger", Scenes.gameManager.gameOverText.text);
    }

    [Fact]
    public void PickupNeedsBothZonesAStoppedCarAndThreeSeconds()
    {
        Play(1);
        var sitStart = Scenes.Car.transform.FindChild("SitStart").gameObject;
        // A stop of 2 is too short to activate SitStart. A full stop activates it and makes the
        // car kinematic, and 2.1 later the car is released.
        Scenes.StopAtFinish(2f);
        Assert.False(sitStart.activeSelf);
        Scenes.StopAtFinish();
        Assert.True(sitStart.activeSelf && Scenes.Car.GetComponent<Rigidbody>().isKinematic);
        Scenes.Run(2.1f);
        Assert.False(Scenes.Car.GetComponent<Rigidbody>().isKinematic);
        // The passenger entering SitStart after the car has left the finish zone does not board.
        // Boarding needs a new stop in the zone, which then moves the finish marker to
        // getOutPosition.
        Object.FindObjectOfType<FinishOn>().gameObject.SendMessage("OnTriggerExit", Scenes.Car.transform.FindChild("body").GetComponent<Collider>());
        Scenes.passenger.gameObject.SendMessage("OnTriggerEnter", sitStart.GetComponent<Collider>());
        Scenes.Run(0.5f);
        Assert.False(GameManager.passengerOn);
        Scenes.StopAtFinish();
        Assert.True(GameManager.passengerOn);
        Assert.Equal(Object.FindObjectOfType<Level>().getOutPosition.position, GameObject.FindGameObjectWithTag("finish").transform.position);
        // At the drop-off, the mission screen is still hidden at 2.5 and shown by 3.1.
        Scenes.StopAtFinish();
        Scenes.Run(2.5f);
        Assert.False(Scenes.gameManager.missionCompleted.activeSelf);
        Scenes.Run(0.6f);
        Assert.True(Scenes.gameManager.missionCompleted.activeSelf);
    }

    [Fact]
    public void ControlLayoutFollowsTheSavedChoice()
    {
        // Saved layouts 2 and 1 show that layout only. The out-of-range value 7 falls back to
        // layout 0.
        foreach (var (saved, shown) in new[] { (2, 2), (1, 1), (7, 0) })
        {
            PlayerPrefs.SetInt("control", saved);
            Play(1);
            Assert.Equal(Enumerable.Range(0, 3).Select(i => i == shown), Scenes.controlUI.controlOpt.Select(o => o.activeSelf));
        }
    }

    [Fact]
    public void FreeRideUnlocksAfterLevelFourOrFive()
    {
        // level_3 alone keeps free ride locked with its message. level_4 or level_5 on its own,
        // with all else wiped, destroys the lock.
        PlayerPrefs.SetInt("level_3", 1);
        Load(0);
        Assert.Equal("Finish 5 levels to unlock", Scenes.freeLock.text.text);
        foreach (var level in new[] { "level_4", "level_5" })
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt(level, 1);
            Load(0);
            Assert.True(Scenes.freeLock == null);
        }
    }
}
