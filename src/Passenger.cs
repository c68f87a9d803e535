using UnityEngine;

/// <summary>
/// A passenger walking to the bus boards it when the bus collider touches it: the bus stop counts
/// it once, and the passenger is hidden.
/// </summary>
public class Passenger : MonoBehaviour {

	public LevelMechanics levelMech;

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.CompareTag ("busCollider")) {
			levelMech.passengerCounter++;
			gameObject.SetActive (false);
		}
	}
}
