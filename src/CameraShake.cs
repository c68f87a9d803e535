using UnityEngine;

/// <summary>
/// Shakes this transform about where it stood while enabled, then puts it back and disables itself.
/// Runs on unscaled time, since the level may pause the game while the camera shakes.
/// </summary>
public class CameraShake : MonoBehaviour {

	public float shakeDuration = 1f;
	public float shakeAmount = 0.5f;

	private float shakeLeft;
	private Vector3 originalPosition;

	void Update () {
		if (shakeLeft <= 0) {
			originalPosition = transform.position;
			shakeLeft = shakeDuration;
		}
		shakeLeft -= Time.unscaledDeltaTime;
		if (shakeLeft > 0) {
			transform.position = originalPosition + Random.insideUnitSphere * shakeAmount;
		} else {
			transform.position = originalPosition;
			enabled = false;
		}
	}
}
