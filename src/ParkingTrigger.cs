/*
 * Tracks whether a BodyCollider-tagged collider is inside one of two parking triggers at BusStop1,
 * raising levelMech.p1 or p2 while it overlaps and clearing it on exit.
 */
using UnityEngine;

public class ParkingTrigger : MonoBehaviour
{
    public LevelMechanics levelMech;

    public int triggerNo;


    /// <summary>
    /// Sets the flag on every physics step during the overlap, so it comes back even if other code
    /// clears it; triggerNo values other than 1 or 2 do nothing.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {

        if (other.transform.tag == "BodyCollider" && transform.parent.name == "BusStop1")
        {

            if (triggerNo == 1)
            {
                levelMech.p1 = true;
            }
            else if (triggerNo == 2)
            {
                levelMech.p2 = true;
            }

        }

    }

    private void OnTriggerExit(Collider other)
    {

        if (other.transform.tag == "BodyCollider" && transform.parent.name == "BusStop1")
        {

            if (triggerNo == 1)
            {
                levelMech.p1 = false;
            }
            else if (triggerNo == 2)
            {
                levelMech.p2 = false;
            }

        }

    }
}
