using UnityEngine;

/// <summary>
/// The steering wheel's state: OkKontrol turns it, GameManager.Reset clears it.
/// </summary>
public class Steering : MonoBehaviour {
    public static float wheelAngle;
    public static bool wheelBeingHeld;
}
