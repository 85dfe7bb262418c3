/*
 * Runs a four-car shop where each car has its own confirmation panel in buys and its own lock
 * overlay in locks, with the same index for both. Buy_N opens panel N-1, No_N closes it, and Yes_N
 * closes it and hands a fixed price to PayCarPrice. A purchase is stored in PlayerPrefs under
 * 1-based keys, and ArabaSatınAlındıMı reads it back.
 */
using UnityEngine;

public class BuyCars : MonoBehaviour
{
    public GameObject[] buys,locks;

    void Start()
    {
	}

    void OnEnable()
    {
    }

    /// <summary>
    /// Hides the four confirmation panels and skips any null slot, so buys needs at least four
    /// entries even if some are empty.
    /// </summary>
    void OnDisable()
    {
        for (int i=0;i<4;i++)
        {
            if (buys[i] == null)
                continue;
            buys[i].SetActive(false);
            Debug.Log("for loop " + i);
        }
    }

    public void Buy_1()
    {
        buys[0].SetActive(true);
    }

    public void Buy_2()
    {
        buys[1].SetActive(true);
    }

    public void Buy_3()
    {
        buys[2].SetActive(true);
    }

    public void Buy_4()
    {
        buys[3].SetActive(true);
    }

    public void Yes_1()
    {
        buys[0].SetActive(false);
        PayCarPrice(1450, 0);
}

    public void Yes_2()
    {
        buys[1].SetActive(false);
        PayCarPrice(2950, 1);
    }

    public void Yes_3()
    {
        buys[2].SetActive(false);
        PayCarPrice(3850, 2);
    }

    public void Yes_4()
    {
        buys[3].SetActive(false);
        PayCarPrice(5650, 3);
    }

    public void No_1()
    {
        buys[0].SetActive(false);
    }

    public void No_2()
    {
        buys[1].SetActive(false);
    }

    public void No_3()
    {
        buys[2].SetActive(false);
    }

    public void No_4()
    {
        buys[3].SetActive(false);
    }

    /// <summary>
    /// Buys only if the stored money covers the price. With 2000 money, price 1450 and lockIndex 0,
    /// it stores 550, sets "car" to 1 and "car_1" to 1, hides locks[0] and returns 550. With 1000
    /// money it writes nothing and returns 0. An exact spend also returns 0, and every Yes_N
    /// ignores the result.
    /// </summary>
    int PayCarPrice(int price, int lockIndex)
    {
        int money = PlayerPrefs.GetInt("money", 0);
        if (money >= price)
        {
            int moneyLeft = money - price;
            PlayerPrefs.SetInt("money", moneyLeft);
            // The keys are 1-based, so lock 0 is saved as car 1 and key "car_1".
            PlayerPrefs.SetInt("car", lockIndex+1);
            PlayerPrefs.SetInt("car_" + (lockIndex + 1), 1);
            Debug.Log("car_" + (lockIndex+1) + "" + PlayerPrefs.GetInt("car_" + (lockIndex + 1)));
            //update ui
            locks[lockIndex].SetActive(false);
            return moneyLeft;
        }
        else
        {
            return 0;
        }
    }
    
    public bool ArabaSatınAlındıMı(int index)
    {        
            // Reads the same 1-based key that PayCarPrice writes. A missing key defaults to 0, and
            // any value other than 1 gives false.
            int value = PlayerPrefs.GetInt("car_" + (index + 1),0);               
            if (value == 1)            
            {
            return true;                  
            }         
        else
        {
            return false;
        }
    }
}
