/*
 * Writes Debug.Log messages when an object tagged "Vehicle" enters, stays in or leaves this
 * trigger, and changes no state. OnTriggerStay logs on every physics step while the vehicle stays
 * inside.
 */
using UnityEngine;

public class GameComplete : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Vehicle")
        {
            Debug.Log("Vehicle Entered in Garage..");
        }
    }

    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Vehicle")
        {
            Debug.Log("Vehicle Staying in Garage..");
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Vehicle")
        {
            Debug.Log("Vehicle Exit the Garage..");
        }
    }

}
