using UnityEngine;

/// <summary>
/// The rear finish zone, read by FinishOn and GameManager: true while a "Player" stays in it.
/// </summary>
public class FinishArka : MonoBehaviour {
	public static bool finishBack;

	void Start()
    {
		finishBack = false;
	}

    void OnTriggerStay(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            finishBack = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            finishBack = false;
        }
    }
}
