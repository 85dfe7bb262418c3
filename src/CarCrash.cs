/*
 * Turns the player car's collisions into GameManager static flags, and does so only outside free
 * mode. Contact with an "Engel" or "TrafficCar" tag sets isCrashed on every hit, and hitting a
 * "character" sets hitCharacter at most once per scene.
 */
using UnityEngine;

public class CarCrash : MonoBehaviour {

    bool once = true;

	// Use this for initialization
	void Start () {
        once = true;
	}
	
	void OnCollisionEnter (Collision col) {
        if (!MainMenu.FreeMode)
        {
            if (col.gameObject.tag == "Engel" || col.gameObject.tag == "TrafficCar")
            {
                GameManager.isCrashed = true;
            }
            else if (col.gameObject.tag == "character")
            {
                // once is cleared only when hitCharacter is actually set, which needs no passenger
                // aboard. Hits while a passenger is on leave the guard open for later.
                if (once)
                {
                    if (!GameManager.passengerOn)
                    {
                        GameManager.hitCharacter = true;
                        once = false;
                    }
                }
            }
        }
        Debug.Log("free mode " + MainMenu.FreeMode + " isCrashed " + GameManager.isCrashed);
    }
}
