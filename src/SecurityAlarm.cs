/*
 * When an object named SportsCar enters the trigger, enables this object's AudioSource and fails
 * the level through GamePlayManager three seconds later.
 */
using System.Collections;
using UnityEngine;

public class SecurityAlarm : MonoBehaviour {

	public GamePlayManager gameplayManamger;

	void OnTriggerEnter(Collider other)
	{
		Debug.Log("Collision with " + other.gameObject.name);

		if (other.gameObject.name == "SportsCar")
		{
            GetComponent<AudioSource>().enabled = true;
            StartCoroutine(GameFailAlarmDelay());

		}
	}

    IEnumerator GameFailAlarmDelay()
    {
        yield return new WaitForSeconds(3f);
        gameplayManamger.LevelFailed();
    }



}
