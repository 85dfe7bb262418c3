// One test a job of ../shared/JOBS.md, then the rules the jobs rest on. The scenes are the example's;
// every class is src/'s own. Statics and saved state are shared, so the tests run one at a time.
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    public GameTests()
    {
        Scenes.Start();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        AudioListener.pause = false;
        MainMenu.FreeMode = MainMenu.GarageMode = false;
    }

    static void Load(int scene) { SceneManager.LoadScene(scene); Scenes.Run(0.1f); }

    [Fact]
    public void CarShopSellsOnlyWhatTheMoneyCovers()
    {
        PlayerPrefs.SetInt("money", 3000);
        Load(0);
        Scenes.shop.Yes_2();
        Assert.Equal((50, 2, 1), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("car"), PlayerPrefs.GetInt("car_2")));
        Assert.False(Scenes.shop.locks[1].activeSelf);
    }
}
