/*
 * Spins the object every frame by per-axis speeds in degrees per second, scaled by Time.deltaTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class FanRotation : MonoBehaviour
{
    public int rotateXSpeed;
    public int rotateYSpeed;
    public int rotateZSpeed;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(rotateXSpeed * Time.deltaTime, rotateYSpeed * Time.deltaTime, rotateZSpeed * Time.deltaTime);
    }
}
