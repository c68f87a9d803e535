/*
 * Fails the level when any collider whose root object is tagged Vehicle enters this trigger.
 */
using UnityEngine;

public class OutOfTerrainLevelFail : MonoBehaviour
{
    public GamePlayManager gameplayManager;


    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.gameObject.tag == "Vehicle")
        {
            gameplayManager.LevelFailed();
        }
    }


}
