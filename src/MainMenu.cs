using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0. GarageMode, set by ControlUI.Garage, opens the garage at Start. The free ride spawns no
/// level, since Instantiate spawns none at LevelIndex 0.
/// </summary>
public class MainMenu : MonoBehaviour {
    public static bool FreeMode, GarageMode;
    public Text moneyText;
    public GameObject garage;

    void Start()
    {
        UpdateMoney();
        if (GarageMode)
        {
            garage.SetActive(true);
        }
    }

    public void UpdateMoney()
    {
        moneyText.text = "" + PlayerPrefs.GetInt("money", 0);
    }

    public void LevelMenu()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    public void FreeRide()
    {
        FreeMode = true;
        LevelSelect.LevelIndex = 0;
        UnityEngine.SceneManagement.SceneManager.LoadScene(2);
    }
}
