/*
 * Opens and closes a fence or a garage, chosen by this object's tag, when a collider whose parent
 * is tagged Player enters or leaves the trigger. It does this by setting Animator bools and
 * swapping the terminal light's children: child 0 is shown while closed and child 2 while open.
 */
using UnityEngine;

public class GarageDoor : MonoBehaviour {

	public bool hasFenceKey;
	public bool hasGarageKey;
	public GameObject terminalLight;
	public AudioClip garageSound;
	public AudioClip fenceSound;
	private AudioSource audio;
	public GamePlayManager  gameplayManager;

	private Animator anim;

	void Start () {
		hasFenceKey = true;
		terminalLight.transform.GetChild (0).gameObject.SetActive (true);
		audio = GetComponent<AudioSource> ();
		anim = GetComponent<Animator> ();
	}

	void OnTriggerEnter(Collider other){
		if (other.transform.parent.gameObject.CompareTag("Player")) {
			if (this.gameObject.tag == "Fence") {
				anim.SetBool ("FenceOpen", true);
				terminalLight.transform.GetChild (0).gameObject.SetActive (false);
				terminalLight.transform.GetChild (2).gameObject.SetActive (true);
				// The state is read in the same frame that SetBool is called, so it reports the
				// state before this change. The fence sound plays only when a fence that is
				// closing is opened again.
				if (anim.GetCurrentAnimatorStateInfo (0).IsName ("FenceClosing")) {
					audio.clip = fenceSound;
					if (!audio.isPlaying) {
						audio.PlayOneShot (fenceSound, 1f);
					}
				}
			}

			else if(this.gameObject.tag == "Garage"){
				anim.SetBool ("GarageOpen", true);
				if (anim.GetCurrentAnimatorStateInfo (0).IsName ("GarageClosing")) {
					audio.clip = garageSound;
					audio.PlayOneShot (garageSound, 1f);
				}
			}
		}
	}


	void OnTriggerExit(Collider other){
		if (other.transform.parent.gameObject.CompareTag("Player")) {
			if (this.gameObject.tag == "Fence") {
				anim.SetBool ("FenceOpen", false);
				terminalLight.transform.GetChild (0).gameObject.SetActive (true);
				terminalLight.transform.GetChild (2).gameObject.SetActive (false);
				// Leaving while the fence is still opening stops this source and plays the fence
				// sound again for the reversal.
				if (anim.GetCurrentAnimatorStateInfo (0).IsName ("FenceOpening")) {
					audio.Stop ();
					audio.PlayOneShot (fenceSound, 1f);
				}
			}

			else if(this.gameObject.tag == "Garage"){
				anim.SetBool ("GarageOpen", false);
				// Same check for the garage: its sound plays only when the garage is left while
				// still opening.
				if (anim.GetCurrentAnimatorStateInfo (0).IsName ("GarageOpening")) {
					audio.PlayOneShot (garageSound, 1f);
				}
			}
		}
	}
}
