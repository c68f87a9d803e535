using UnityEngine;
using System.Collections;


/*
 * Make sure tags are set to Player
 * When player is complete fire everything. 
 * 
 * 
 * */
public class EndGame : MonoBehaviour {

	public GameObject mainCamera;
	public GameObject explosionCam;
	public GameObject vehicleControls;
	public GameObject miniMapView;
	public GamePlayManager gameplayManager;
	public DestructableCar destructCar;

	public AudioClip explosionSound;
	private AudioSource audio;


	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource> ();

	}
	
	void OnTriggerEnter(Collider other) {
		// This is an important trigger event! Keep this
		if (other.gameObject.tag == "Player") {


			vehicleControls.SetActive (false);
			miniMapView.SetActive (false);
			explosionCam.SetActive (true);
			mainCamera.SetActive (false);
			StartCoroutine (ExplosionDelay ());
			// Runs alongside ExplosionDelay, not after it. Both wait 3 seconds, so the level
			// completes at about the same moment the car explodes.
			StartCoroutine (EndThisGameDelay ());
		}
	}

	IEnumerator ExplosionDelay()
	{
		yield return new WaitForSeconds (3.0f);
		audio.clip = explosionSound;
		audio.PlayOneShot (explosionSound, 1f);

		destructCar.ReplaceWithDestructedOne ();
		// Shake starts by enabling the component on the explosion camera, the only camera active
		// by now.
		explosionCam.GetComponent<CameraShake> ().enabled = true;

	}

	IEnumerator EndThisGameDelay()
	{
		yield return new WaitForSeconds (3.0f);
		gameplayManager.LevelCompleted ();
	}
	
}
