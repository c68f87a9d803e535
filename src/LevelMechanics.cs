/*
 * Runs a bus-stop boarding sequence. When the bus collider enters this trigger, a fill bar appears
 * and fills while p1 and p2 are both true. Once it is full and the bus is still inside, the bus is
 * frozen, the particles stop, the spot turns green and three passengers start walking. When
 * passengerCounter reaches 3, the bus is released, a hint and the destination appear, and the stop
 * is destroyed 15 seconds later. Leaving early resets the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMechanics : MonoBehaviour {

    public GamePlayManager gameplayManager;
    public GameObject passDestination;
	public GameObject passBusStop1;
    public GameObject parking1;
    public GameObject hintPanel;
    public int passengerCounter;
	public GameObject passenger1;
	public GameObject passenger2;
	public GameObject passenger3;
	public Image parkingImage;
    public bool p1;
    public bool p2;

	private ParticleSystem ps;
	private bool hasPassengersBoarded;
	private bool isInParking;
	private bool isenteredInParking;

	void Start () {
		ps = GetComponent<ParticleSystem> ();
		hasPassengersBoarded = false;
		isInParking = false;
		isenteredInParking = false;
		parkingImage.fillAmount = 0;
        p1 = p2 = false;
	}

	/// <summary>
	/// fillAmount grows by Time.deltaTime each frame only while both p1 and p2 are true, so the bar
	/// fills in about one scaled second. Image clamps it at 1.
	/// </summary>
	void Update () {
		if (isInParking) {
			if (parkingImage.fillAmount < 1 && p1 && p2) {
				parkingImage.fillAmount += Time.deltaTime;
			} else if (parkingImage.fillAmount >= 1) {
			}
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.CompareTag ("busCollider") && parkingImage.fillAmount < 1 && !hasPassengersBoarded) {
			isInParking = true;
			isenteredInParking = true;
            parkingImage.gameObject.SetActive(true);
		}
	}

	void OnTriggerStay(Collider other){
		// isenteredInParking is cleared here, so the boarding branch runs once per entry even
		// though OnTriggerStay fires every physics step.
		if (other.gameObject.CompareTag ("busCollider") && parkingImage.fillAmount >= 1 && !hasPassengersBoarded && isenteredInParking) {
			isenteredInParking = false;
            if (p1 && p2)
            {
                gameplayManager.BusKinematicTrue();
                StopParticles();
				parkingImage.gameObject.SetActive(false);
                parking1.GetComponent<SpriteRenderer>().color = Color.green;
                passenger1.GetComponent<Animator>().SetFloat("Forward", 0.5f);
                passenger2.GetComponent<Animator>().SetBool("MoveForward", true);
                passenger3.GetComponent<Animator>().SetFloat("Forward", 0.4f);
            }
		}
		// This check runs for any staying collider. Resetting passengerCounter, setting
		// hasPassengersBoarded and disabling the parent BoxCollider stop it from running again.
		if (passengerCounter >= 3) {
            gameplayManager.BusKinematicFalse();
            hasPassengersBoarded = true;
            hintPanel.SetActive(true);
            hintPanel.transform.GetChild(1).transform.GetComponent<Text>().text = "Great Job! Now take them to the destination";
            passengerCounter = 0;
            parking1.SetActive(false);
            parking1.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
            passDestination.SetActive(true);
			gameplayManager.DestinationTarget ();
			DestroyBusStop ();
		}
	}

	void OnTriggerExit(Collider other){
		// Resets only if some fill has happened. It returns the spot to red and hides the bar, so
		// the next entry starts from zero.
		if (other.transform.CompareTag ("busCollider") && parkingImage.fillAmount > 0) {
			parkingImage.fillAmount = 0;
			hasPassengersBoarded = false;
			isInParking = false;
            parking1.GetComponent<SpriteRenderer>().color = Color.red;
            parkingImage.gameObject.SetActive(false);
		}
	}

	public void StopParticles(){
		ps.enableEmission = false;
		ps.Stop ();
	}

	public void StartParticles(){
		ps.enableEmission = true;
		ps.Play ();
	}

	public void DestroyBusStop(){
		// The second argument delays destruction by 15 seconds.
		Object.Destroy (passBusStop1.gameObject, 15f);
	}
}
