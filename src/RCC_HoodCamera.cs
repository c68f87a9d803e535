/*
 * Turns Rigidbody interpolation off for one physics step and then sets it to Interpolate, both on
 * Start and whenever FixShake is called.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/Camera/Hood Camera")]
public class RCC_HoodCamera : MonoBehaviour {

	void Start (){
		StartCoroutine("FixShakeDelayed");
	}

	public void FixShake (){
		StartCoroutine("FixShakeDelayed");
	}

	IEnumerator FixShakeDelayed (){

		// An object without a Rigidbody ends the coroutine at once.
		if(!GetComponent<Rigidbody>())
		yield break;

		yield return new WaitForFixedUpdate ();
		GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.None;
		yield return new WaitForFixedUpdate ();
		GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;

	}

}
