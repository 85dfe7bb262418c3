using UnityEngine;

/// <summary>
/// The arrow controls. ControlUI sets sol_deger / sag_deger while an arrow is held and sol_deger2 /
/// sag_deger2 on release; the wheel turns toward full lock while held and returns to 0 after release.
/// </summary>
public class OkKontrol : MonoBehaviour {
    public static bool sol_deger, sag_deger, sol_deger2, sag_deger2;
    public float maxAngle = 45f;
    public float turnSpeed = 180f;

    void Update()
    {
        float step = turnSpeed * Time.deltaTime;
        if (sol_deger)
            Steering.wheelAngle = Mathf.MoveTowards(Steering.wheelAngle, -maxAngle, step);
        else if (sag_deger)
            Steering.wheelAngle = Mathf.MoveTowards(Steering.wheelAngle, maxAngle, step);
        else if (sol_deger2 || sag_deger2)
        {
            Steering.wheelAngle = Mathf.MoveTowards(Steering.wheelAngle, 0f, step);
            if (Steering.wheelAngle == 0f)
            {
                sol_deger2 = false;
                sag_deger2 = false;
            }
        }
        Steering.wheelBeingHeld = sol_deger || sag_deger;
    }
}
