/*
 * Destroys the parent object of any collider tagged "character" that enters this trigger, then
 * closes the door; Awake shares the door controller through GameManager.
 */
using UnityEngine;

public class SitStartCharacterCollideController : MonoBehaviour
{
    [SerializeField] public BusDoorControl doorControl;

    private void Awake()
    {
        GameManager.doorControl = doorControl;
    }

   private void OnTriggerEnter(Collider collider)
    {

            if (collider.CompareTag("character"))
            {
                 Debug.Log("Karakter yok edilmeli");
            Destroy(collider.transform.parent.gameObject);
                doorControl.Event_CloseDoor();
            }
    }
}
