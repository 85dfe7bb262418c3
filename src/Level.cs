using UnityEngine;

/// <summary>
/// One level prefab's data: the clock after pickup, the pickup and drop-off points of the finish
/// marker, and where the car and the passenger start.
/// </summary>
public class Level : MonoBehaviour {
    public float levelTime;
    public Transform getInPosition, getOutPosition, carPosition, characterPosition;
}
