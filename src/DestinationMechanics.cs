/*
 * Acts as a parking destination. While an object tagged "busCollider" is inside the trigger and
 * hasPassengersBoarded is true, it stops this object's particles, makes the bus kinematic through
 * GamePlayManager, turns the parking sprite green, starts the passengers' animations and reports
 * the level complete. The flag is then cleared, so the sequence runs at most once unless something
 * sets the flag again. Leaving the trigger turns the sprite white again.
 */
using UnityEngine;

public class DestinationMechanics : MonoBehaviour
{
    public GamePlayManager gameplayManager;
    public GameObject destinationPassengerParent;
    public GameObject parking1_Indicator;
    public GameObject parking1;
    public GameObject passenger1;
    public GameObject passenger2;
    public GameObject passenger3;
    ParticleSystem ps;
    public bool hasPassengersBoarded;

    // Start is called before the first frame update
    void Start()
    {
        // A ParticleSystem must be on this same object, because StopParticles uses ps.
        ps = this.GetComponent<ParticleSystem>();
        hasPassengersBoarded = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("collided gameobject tag=== " + other.transform.root.tag);
        if (other.gameObject.CompareTag("busCollider") && hasPassengersBoarded == true)
        {
            gameplayManager.BusKinematicTrue();
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.gameObject.CompareTag("busCollider") && hasPassengersBoarded == true)
        {
            Debug.Log("object collided name: " + other.gameObject.name);
            StopParticles();
            gameplayManager.BusKinematicTrue();
            parking1.GetComponent<SpriteRenderer>().color = Color.green;
            destinationPassengerParent.SetActive(true);
            passenger1.GetComponent<Animator>().SetFloat("Forward", 0.5f);
            passenger2.GetComponent<Animator>().SetBool("MoveForward",true);
            passenger3.GetComponent<Animator>().SetFloat("Forward", 0.3f);            
            gameplayManager.LevelCompleted();
            // Cleared after LevelCompleted, so later OnTriggerStay calls skip the whole block.
            hasPassengersBoarded = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.CompareTag("busCollider"))
        {
            parking1.GetComponent<SpriteRenderer>().color = Color.white;
        }
    }

    public void StopParticles()
    {
        ps.enableEmission = false;
        ps.Stop();
    }
}
