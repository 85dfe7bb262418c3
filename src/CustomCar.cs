/*
 * Drives the garage customisation for one car, with all assets held by the CarData on the car's
 * root. For bodies and rims, slot [0] of carBodyStr or carRimStr stores the selected index, and
 * slots [1] and [2] store ownership flags. Previewing an option shows it at once but saves it only
 * when it is owned, otherwise a buy button slides up. Buy buttons 0 and 1 belong to bodies 2 and
 * 3, and buttons 2 and 3 to rims 2 and 3, which also matches the locks order.
 */
using UnityEngine;

public class CustomCar : MonoBehaviour {

    MainMenu main;
    CarData carData;

    // Use this for initialization
    void Start () {
        // Hides every body and rim, then shows the saved choices. The saved indices default to 0
        // and must stay inside the arrays.
        main = FindObjectOfType<MainMenu>();
        carData = transform.root.GetComponent<CarData>();
        Deactive(carData.carBody);
        Deactive(carData.carRim);

        carData.carBody[PlayerPrefs.GetInt(carData.carBodyStr[0], 0)].SetActive(true);
        carData.carRim[PlayerPrefs.GetInt(carData.carRimStr[0], 0)].SetActive(true);
    }

    /// <summary>
    /// Switches panels by animating scaled[0] to full height and scaled[1] to zero height over 0.5
    /// s. Rims does the reverse, and both do nothing when scaled[0] is null.
    /// </summary>
    public void Bodykit () {
        if (carData.scaled[0] != null)
        {
            LeanTween.scale(carData.scaled[0], new Vector3(1f, 1f, 1f), 0.5f);
            LeanTween.scale(carData.scaled[1], new Vector3(1f, 0f, 1f), 0.5f);
        }
    }

    public void Body_1()
    {
        Deactive(carData.carBody);
        carData.carBody[0].SetActive(true);
        // A y of -100 hides a buy button and 30 shows it. Body 1 is always free, so both body
        // buttons are hidden and index 0 is saved.
        Move(carData.buyButtons[0], -100f);
        Move(carData.buyButtons[1], -100f);
        PlayerPrefs.SetInt(carData.carBodyStr[0], 0);
    }

    public void Body_2()
    {
        Deactive(carData.carBody);
        carData.carBody[1].SetActive(true);
        // An unowned body is only previewed and not saved, so the next Start shows the previously
        // saved body again.
        if (PlayerPrefs.GetInt(carData.carBodyStr[1], 0) != 0)
        {
            PlayerPrefs.SetInt(carData.carBodyStr[0], 1);
        }
        else
        {
            Move(carData.buyButtons[0], 30f);
        }
        Move(carData.buyButtons[1], -100f);
    }

    public void Body_3()
    {
        Deactive(carData.carBody);
        carData.carBody[2].SetActive(true);     
        if (PlayerPrefs.GetInt(carData.carBodyStr[2], 0) != 0)
        {
            PlayerPrefs.SetInt(carData.carBodyStr[0], 2);
        }
        else
        {
            Move(carData.buyButtons[1], 30f);
        }
        Move(carData.buyButtons[0], -100f);
    }

    public void Body_Buy_2()
    {
        // Example: money 500 and bodyPrice[0] 300 store 200, select body 1, mark it owned, hide
        // locks[0] and refresh the menu's money display. The buy button is left where it is.
        if (PlayerPrefs.GetInt("money", 0) >= carData.bodyPrice[0])
        {
            int money = PlayerPrefs.GetInt("money", 0);
            PlayerPrefs.SetInt("money", money - carData.bodyPrice[0]);
            PlayerPrefs.SetInt(carData.carBodyStr[0], 1);
            PlayerPrefs.SetInt(carData.carBodyStr[1], 1);
            carData.locks[0].SetActive(false);
            main.UpdateMoney();
        }
    }

    public void Body_Buy_3()
    {
        if (PlayerPrefs.GetInt("money", 0) >= carData.bodyPrice[1])
        {
            int money = PlayerPrefs.GetInt("money", 0);
            PlayerPrefs.SetInt("money", money - carData.bodyPrice[1]);
            PlayerPrefs.SetInt(carData.carBodyStr[0], 2);
            PlayerPrefs.SetInt(carData.carBodyStr[2], 1);
            carData.locks[1].SetActive(false);
            main.UpdateMoney();
        }
    }

    public void Rims()
    {
        if (carData.scaled[0] != null)
        {
            LeanTween.scale(carData.scaled[1], new Vector3(1f, 1f, 1f), 0.5f);
            LeanTween.scale(carData.scaled[0], new Vector3(1f, 0f, 1f), 0.5f);
        }
    }

    public void Rim_1()
    {
        // Mirrors Body_1 for rims, using buyButtons 2 and 3 and carRimStr.
        Deactive(carData.carRim);
        carData.carRim[0].SetActive(true);
        Move(carData.buyButtons[2], -100f);
        Move(carData.buyButtons[3], -100f);
        PlayerPrefs.SetInt(carData.carRimStr[0], 0);
    }

    public void Rim_2()
    {
        Deactive(carData.carRim);
        carData.carRim[1].SetActive(true);
        if (PlayerPrefs.GetInt(carData.carRimStr[1], 0) != 0)
        {
            PlayerPrefs.SetInt(carData.carRimStr[0], 1);
        }
        else
        {
            Move(carData.buyButtons[2], 30f);
        }
        Move(carData.buyButtons[3], -100f);
    }

    public void Rim_3()
    {
        Deactive(carData.carRim);
        carData.carRim[2].SetActive(true);
        if (PlayerPrefs.GetInt(carData.carRimStr[2], 0) != 0)
        {
            PlayerPrefs.SetInt(carData.carRimStr[0], 2);
        }
        else
        {
            Move(carData.buyButtons[3], 30f);
        }
        Move(carData.buyButtons[2], -100f);
    }

    public void Rim_Buy_2()
    {
        // Mirrors Body_Buy_2 with rimPrice[0] and locks[2].
        if (PlayerPrefs.GetInt("money", 0) >= carData.rimPrice[0])
        {
            int money = PlayerPrefs.GetInt("money", 0);
            PlayerPrefs.SetInt("money", money - carData.rimPrice[0]);
            PlayerPrefs.SetInt(carData.carRimStr[0], 1);
            PlayerPrefs.SetInt(carData.carRimStr[1], 1);
            carData.locks[2].SetActive(false);
            main.UpdateMoney();
        }
    }

    public void Rim_Buy_3()
    {
        if (PlayerPrefs.GetInt("money", 0) >= carData.rimPrice[1])
        {
            int money = PlayerPrefs.GetInt("money", 0);
            PlayerPrefs.SetInt("money", money - carData.rimPrice[1]);
            PlayerPrefs.SetInt(carData.carRimStr[0], 2);
            PlayerPrefs.SetInt(carData.carRimStr[2], 1);
            carData.locks[3].SetActive(false);
            main.UpdateMoney();
        }
    }

    /// <summary>
    /// Unlike Move, does not skip null entries.
    /// </summary>
    void Deactive(GameObject[] obj)
    {
        foreach (var item in obj)
        {
            item.SetActive(false);
        }
    }

    void Move(GameObject obj,float to)
    {
        if (obj != null)
        {
            LeanTween.moveLocalY(obj, to, 0.2f);
        }
    }
}
