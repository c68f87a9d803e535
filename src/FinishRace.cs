/*
 * Counts entries of "PlayerBody" as laps, shows the count in lapsText and completes the level when
 * the count reaches levelCounter.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishRace : MonoBehaviour
{
    public int myCounter;
    public int levelCounter;
    public Text lapsText;
    public GamePlayManager gamePlayManager;
    void Start()
    {
        lapsText.text = "Laps: " + myCounter + "/" + levelCounter;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "PlayerBody")
        {
            myCounter += 1;
            lapsText.text = "LAPS: " + myCounter + "/" + levelCounter;
        }
        // With levelCounter 3, the third player entry completes the level, and a fourth does not,
        // because the values are no longer equal.
        if(other.name == "PlayerBody" && myCounter == levelCounter)
        {
            gamePlayManager.preLevelCompleted();
        }
        else if (other.name == "AIBody" && myCounter < levelCounter)
        {
            // An "AIBody" entry fails the level whenever the player's count is still below
            // levelCounter.
            gamePlayManager.LevelFailed();
        }
    }
}
