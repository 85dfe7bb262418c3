/*
 * Marks the front half of a stop zone. When a "Player" car's root Rigidbody is nearly still inside
 * it and FinishArka already reports the back half, it freezes the car for 2 seconds, sets the
 * static finishFront and opens the car's interaction trigger. Leaving the trigger clears
 * finishFront, so a new stop can fire again.
 */
using UnityEngine;
using System.Collections;

public class FinishOn :  MonoBehaviour {
	public static bool finishFront;
	public Rigidbody car;

	void Start()
    {
		finishFront = false;
	}

    void OnTriggerStay(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            car = col.transform.root.gameObject.GetComponent<Rigidbody>();
            // A speed below 0.01 counts as stopped. The !finishFront check keeps OnTriggerStay
            // from firing again every physics step.
            if (car.velocity.magnitude <0.01f)
            {
                if (FinishArka.finishBack && !finishFront)
                {
                    car.isKinematic = true;
                    StartCoroutine(Wait());
                    finishFront = true;
                    GameManager.OpenInteractionTrigger();
                }
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            finishFront = false;
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2f);
 
        car.isKinematic=false;
    }



}
