/*
 * Slides the door object between two local positions with a LeanTween move, eased by tweenType,
 * and ignores any open or close request while the door is already moving.
 */
using UnityEngine;

public class BusDoorControl : MonoBehaviour
{
    [SerializeField] public GameObject door;
    [SerializeField] public Vector3 startPosition;
    [SerializeField] public Vector3 finishPosition;
    [SerializeField] public float duration;
    [SerializeField] public LeanTweenType tweenType;

    [ContextMenu("Open Door")]

    public void Event_OpenDoor()
    {
        if (LeanTween.isTweening(door))
            return;

        // Snapping to startPosition first makes the tween always cover the full path over
        // duration, even if the door was left elsewhere.
        door.transform.localPosition = startPosition;
        LeanTween.moveLocal(door, finishPosition, duration).setEase(tweenType);

    }

    [ContextMenu("Close Door")]
    public void Event_CloseDoor()
    {
        if (LeanTween.isTweening(door))
            return;

        door.transform.localPosition = finishPosition;
        LeanTween.moveLocal(door, startPosition, duration).setEase(tweenType);
    }
}
