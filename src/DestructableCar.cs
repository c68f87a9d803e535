/*
 * Replaces this car with a wrecked copy: it spawns the particle and destructed prefabs at its
 * pose, then destroys itself.
 */
using UnityEngine;

public class DestructableCar : MonoBehaviour
{
    public GameObject destructedVersion;
    public GameObject destructionParticles;

    public void ReplaceWithDestructedOne()
    {
        Instantiate(destructionParticles, transform.position, transform.rotation);
        Instantiate(destructedVersion, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
