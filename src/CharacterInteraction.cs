using UnityEngine;

/// <summary>
/// On the passenger: notes when its trigger meets the car's opened "SitStart" trigger. The static
/// outlives a scene, so Start clears it.
/// </summary>
public class CharacterInteraction : MonoBehaviour {
    public static bool isInsideTrigger;
    public Transform closestInteractiveObject;

    void Start()
    {
        isInsideTrigger = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.name == "SitStart")
        {
            isInsideTrigger = true;
            closestInteractiveObject = col.transform;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.name == "SitStart")
        {
            isInsideTrigger = false;
            closestInteractiveObject = null;
        }
    }
}
