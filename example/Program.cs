// The start: the play a player would make from scene 0, with the saved money as its one argument.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Start();
// With no argument the run starts with 5000; int.Parse throws on text that is not a whole number.
PlayerPrefs.SetInt("money", args.Length > 0 ? int.Parse(args[0]) : 5000);
SceneManager.LoadScene(0);
// One frame: it sends Start to the new scene's behaviours, so MainMenu has filled its money text
// before Show reads it.
Scenes.Run(0.1f);
Show("main menu");

Scenes.shop.gameObject.SetActive(true);
Scenes.shop.Buy_4();
Scenes.shop.Yes_4();
Show("car 4 (5650) asked for: owned " + Scenes.shop.ArabaSatınAlındıMı(3));
Scenes.shop.Buy_2();
Scenes.shop.Yes_2();
Scenes.shop.gameObject.SetActive(false);
Show("car 2 (2950) asked for: owned " + Scenes.shop.ArabaSatınAlındıMı(1) + ", car " + PlayerPrefs.GetInt("car"));
Scenes.mainMenu.garage.SetActive(true);
Scenes.garageCar.Body_2();
// Three frames, giving any tween started by the preview 0.3 s of game time before the y is read.
Scenes.Run(0.3f);
Show("body kit 2 previewed: its buy button at y " + Scenes.carData.buyButtons[0].transform.localPosition.y);
Scenes.garageCar.Body_Buy_2();
Show("body kit 2 bought: selected " + PlayerPrefs.GetInt("bodykit"));

Scenes.mainMenu.LevelMenu();
Scenes.levelSelect.SelectLevel(1);
for (int level = 1; level <= 5; level++)
{
    Scenes.Run(0.1f);
    Scenes.Mission();
    var score = Scenes.gameManager.finishText;
    Show($"level {LevelSelect.LevelIndex} completed: level {score[0].text}, time {score[1].text}, total {score[2].text}");
    Scenes.controlUI.NextLevel();
}

Scenes.Run(0.1f);
Scenes.Crash(Scenes.obstacle);
Show("level 6, obstacle hit: " + Scenes.gameManager.gameOverText.text);
Scenes.controlUI.Pause();
Show("paused: time scale " + Time.timeScale);
Scenes.controlUI.Continue();
Show("continued: time scale " + Time.timeScale);
Scenes.controlUI.Garage();
Scenes.Run(0.1f);
// This uses Object's bool conversion: a destroyed FreeLock reads false, and only then does the
// free ride below run.
Show("garage open: " + Scenes.mainMenu.garage.activeSelf + ", free ride locked: " + (bool)Scenes.freeLock);

if (!Scenes.freeLock)
{
    Scenes.mainMenu.FreeRide();
    Scenes.Run(0.1f);
    Show("free ride: car at " + Scenes.Car.transform.position + ", clock " + Scenes.gameManager.timeTxt.text);
    Scenes.Crash(Scenes.obstacle);
    Show("obstacle hit: game over shown " + Scenes.gameManager.gameOver.activeSelf);
    // About 1210 frames of 0.1 s, which is 121 s of game time at time scale 1.
    Scenes.Run(121f);
    Show("after 120 s: " + Scenes.gameManager.gameOverText.text);
}

// The shown money appears only while the last MainMenu still exists; once its scene is unloaded it
// compares equal to null.
static void Show(string what) =>
    Console.WriteLine($"== [{SceneManager.GetActiveScene().name}] {what} | money {PlayerPrefs.GetInt("money")}" +
        (Scenes.mainMenu ? $", shown {Scenes.mainMenu.moneyText.text}" : ""));
