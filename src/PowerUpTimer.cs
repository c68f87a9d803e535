/*
 * When PlayerBody enters, adds time through the linked Timer and then deactivates this pickup.
 */
using UnityEngine;

public class PowerUpTimer : MonoBehaviour
{

    public Timer myTimer;

    private void OnTriggerEnter(Collider other)
    {

        if (other.name == "PlayerBody")
        {
            myTimer.IncreaseTime();
            gameObject.SetActive(false);
        }

    }

}
