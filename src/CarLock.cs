/*
 * Destroys the lock object on Start when the PlayerPrefs key named in plyrStr holds any nonzero
 * value, such as a "car_N" flag written by a purchase.
 */
using UnityEngine;

public class CarLock : MonoBehaviour {

    public string plyrStr ;

    // Use this for initialization
    void Start()
    {

        if (PlayerPrefs.GetInt(plyrStr, 0) != 0)
        {
            Destroy(gameObject);

        }
        Debug.Log("" + plyrStr + " " + PlayerPrefs.GetInt(plyrStr, 0));
    }

}
