/*
 * Decides at scene start which of nine scene car objects remain, from the integer saved in
 * PlayerPrefs under "LevelsUnlocked". For a matching value it activates that value's car or cars
 * and destroys every other one. Values 0, 4 and 7, and any value below 0 or above 9, destroy all
 * nine. All of the work happens once, in Start, and nothing else reads or shares this state.
 */
using UnityEngine;

public class CarManager : MonoBehaviour
{
    /// <summary>
    /// All nine references must be assigned in the Inspector, because every branch of Start calls
    /// SetActive on some of them or Destroy on their gameObject, and an unassigned one throws at
    /// that call.
    /// </summary>
    public GameObject level1Car1;
    public GameObject level2Car1;
    public GameObject level3Car1;
    public GameObject level3Car2;
    public GameObject level4Car1;
    public GameObject level6Car1;
    public GameObject level7Car1;
    public GameObject level9Car1;
    public GameObject level10Car1;

    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 when the key has never been saved, so a fresh save takes this branch
        // and no car is left in the scene.
        if(PlayerPrefs.GetInt("LevelsUnlocked")==0)
        {
            // Destroy is deferred until the end of the current frame, so these objects still exist
            // for the rest of Start.
            Destroy(level1Car1.gameObject);
            Destroy(level2Car1.gameObject);
            Destroy(level3Car1.gameObject);
            Destroy(level3Car2.gameObject);
            Destroy(level4Car1.gameObject);
            Destroy(level6Car1.gameObject);
            Destroy(level7Car1.gameObject);
            Destroy(level9Car1.gameObject);
            Destroy(level10Car1.gameObject);
        }else if(PlayerPrefs.GetInt("LevelsUnlocked") == 1)
        {
            // Value 1 keeps two cars. For example, LevelsUnlocked = 1 activates level1Car1 and
            // level2Car1 and destroys the other seven.
            level1Car1.SetActive(true);
            level2Car1.SetActive(true);
            Destroy(level3Car1.gameObject);
            Destroy(level3Car2.gameObject);
            Destroy(level4Car1.gameObject);
            Destroy(level6Car1.gameObject);
            Destroy(level7Car1.gameObject);
            Destroy(level9Car1.gameObject);
            Destroy(level10Car1.gameObject);
        }else if (PlayerPrefs.GetInt("LevelsUnlocked") == 2)
        {
            // Value 2 keeps both level 3 cars and destroys the remaining seven.
            level3Car1.SetActive(true);
            level3Car2.SetActive(true);
            Destroy(level1Car1.gameObject);
            Destroy(level2Car1.gameObject);
            Destroy(level4Car1.gameObject);
            Destroy(level6Car1.gameObject);
            Destroy(level7Car1.gameObject);
            Destroy(level9Car1.gameObject);
            Destroy(level10Car1.gameObject);
        }else if (PlayerPrefs.GetInt("LevelsUnlocked") == 3)
        {
            // Value 3 keeps only level4Car1.
            level4Car1.SetActive(true);
            Destroy(level1Car1.gameObject);
            Destroy(level2Car1.gameObject);
            Destroy(level3Car1.gameObject);
            Destroy(level3Car2.gameObject);
            Destroy(level6Car1.gameObject);
            Destroy(level7Car1.gameObject);
            Destroy(level9Car1.gameObject);
            Destroy(level10Car1.gameObject);
        }else if(PlayerPrefs.GetInt("LevelsUnlocked") == 4)
        {
            // Value 4 activates nothing, so all nine are destroyed, the same result as value 0.
            Destroy(level1Car1.gameObject);
            Destroy(level2Car1.gameObject);
            Destroy(level3Car1.gameObject);
            Destroy(level3Car2.gameObject);
            Destroy(level4Car1.gameObject);
            Destroy(level6Car1.gameObject);
            Destroy(level7Car1.gameObject);
            Destroy(level9Car1.gameObject);
            Destroy(level10Car1.gameObject);
        }else if (PlayerPrefs.GetInt("LevelsUnlocked") == 5)
        {
            // From here on, the kept car's number is one above the saved value: 5 keeps
            // level6Car1, 6 keeps level7Car1, 8 keeps level9Car1 and 9 keeps level10Car1.
            level6Car1.SetActive(true);
            Destroy(level1Car1.gameObject);
            Destroy(level2Car1.gameObject);
            Destroy(level3Car1.gameObject);
            Destroy(level3Car2.gameObject);
            Destroy(level4Car1.gameObject);
            Destroy(level7Car1.gameObject);
            Destroy(level9Car1.gameObject);
            Destroy(level10Car1.gameObject);
        }else if (PlayerPrefs.GetInt("LevelsUnlocked") == 6)
        {
            level7Car1.SetActive(true);
            Destroy(level1Car1.gameObject);
            Destroy(level2Car1.gameObject);
            Destroy(level3Car1.gameObject);
            Destroy(level3Car2.gameObject);
            Destroy(level4Car1.gameObject);
            Destroy(level6Car1.gameObject);
            Destroy(level9Car1.gameObject);
            Destroy(level10Car1.gameObject);
        }else if (PlayerPrefs.GetInt("LevelsUnlocked") == 7)
        {
            // Value 7 activates nothing, so every car is destroyed.
            Destroy(level1Car1.gameObject);
            Destroy(level2Car1.gameObject);
            Destroy(level3Car1.gameObject);
            Destroy(level3Car2.gameObject);
            Destroy(level4Car1.gameObject);
            Destroy(level6Car1.gameObject);
            Destroy(level7Car1.gameObject);
            Destroy(level9Car1.gameObject);
            Destroy(level10Car1.gameObject);
        }else if (PlayerPrefs.GetInt("LevelsUnlocked") == 8)
        {
            // Value 8 keeps level9Car1 and destroys the other eight.
            level9Car1.SetActive(true);
            Destroy(level1Car1.gameObject);
            Destroy(level2Car1.gameObject);
            Destroy(level3Car1.gameObject);
            Destroy(level3Car2.gameObject);
            Destroy(level4Car1.gameObject);
            Destroy(level6Car1.gameObject);
            Destroy(level7Car1.gameObject);
            Destroy(level10Car1.gameObject);
        }else if (PlayerPrefs.GetInt("LevelsUnlocked") == 9)
        {
            // Value 9 keeps level10Car1 and destroys the other eight.
            level10Car1.SetActive(true);
            Destroy(level1Car1.gameObject);
            Destroy(level2Car1.gameObject);
            Destroy(level3Car1.gameObject);
            Destroy(level3Car2.gameObject);
            Destroy(level4Car1.gameObject);
            Destroy(level6Car1.gameObject);
            Destroy(level7Car1.gameObject);
            Destroy(level9Car1.gameObject);
        }else
        {
            // This branch handles any value outside 0 to 9, including negatives, and removes all
            // nine cars.
            Destroy(level1Car1.gameObject);
            Destroy(level2Car1.gameObject);
            Destroy(level3Car1.gameObject);
            Destroy(level3Car2.gameObject);
            Destroy(level4Car1.gameObject);
            Destroy(level6Car1.gameObject);
            Destroy(level7Car1.gameObject);
            Destroy(level9Car1.gameObject);
            Destroy(level10Car1.gameObject);
        }        
    }
}
