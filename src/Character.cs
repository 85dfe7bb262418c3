using UnityEngine;

/// <summary>
/// The passenger, on a child of the object that moves. StartGoToInteraction walks it toward the
/// target each frame and counts it as in the car from then.
/// </summary>
public class Character : MonoBehaviour {
    public CharacterInteraction interaction;
    public float speed = 1.5f;
    public static bool isInsideCar;

    Transform target;

    void Start()
    {
        isInsideCar = false;
    }

    void Update()
    {
        if (target != null)
        {
            transform.parent.position = Vector3.MoveTowards(transform.parent.position, target.position, speed * Time.deltaTime);
        }
    }

    public void StartGoToInteraction(Transform interactiveObject)
    {
        target = interactiveObject;
        isInsideCar = true;
    }

    public void InterruptInteraction()
    {
        target = null;
    }
}
