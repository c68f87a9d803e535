/*
 * Shows one child of this object at a time as a character choice, and saves the chosen position to
 * PlayerPrefs under "CharacterSelected". Start builds the list from the children in hierarchy
 * order and shows the saved index. ToggleLeft and ToggleRight hide the current child, wrap the
 * index around the list, show the new child, set the class label and switch between the select and
 * unlock-all buttons. SelectCharacter stores the current index. The toggles rely on Start having
 * filled characterList first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelection : MonoBehaviour
{
    /// <summary>
    /// index is the position in characterList of the child that is currently shown.
    /// </summary>
    GameObject[] characterList;
    int index;

    public GameObject buttonClickSound;
    public GameObject selectButton;
    public GameObject unlockAllButton;
    public Text playerName;


    // Start is called before the first frame update
    void Start()
    {
        characterList = new GameObject[transform.childCount];

        // The saved index defaults to 0 and must be below the child count, or the lookup of
        // characterList[index] below throws.
        index = PlayerPrefs.GetInt("CharacterSelected");

        buttonClickSound.SetActive(false);

        // Fill the Array
        for (int i = 0; i < transform.childCount; i++)
            characterList[i] = transform.GetChild(i).gameObject;

        // Toggle OFF the gameobjects
        foreach (GameObject go in characterList)
            go.SetActive(false);

        // Toggle on the selected index
        if (characterList[index])
            characterList[index].SetActive(true);

        // Only indices 0 to 3 have labels, so any further child leaves the text unchanged.
        if(index == 0)
        {
            playerName.text = "Class C";
        }
        else if(index == 1)
        {
            playerName.text = "Class B";
        }
        else if(index == 2)
        {
            playerName.text = "Class A";
        }
        else if(index == 3)
        {
            playerName.text = "Class S";
        }
    }

    public void ToggleLeft()
    {
        buttonClickSound.SetActive(true);
        //Turn off the current model
        characterList[index].SetActive(false);

        index--;
        // Wraps to the last child. With four children, going left from 0 lands on 3.
        if (index < 0)
            index = characterList.Length - 1;

        // Turn on the new Current model
        characterList[index].SetActive(true);
        buttonClickSound.SetActive(false);

        if (index == 0)
        {
            playerName.text = "Class C";
        }
        else if (index == 1)
        {
            playerName.text = "Class B";
        }
        else if (index == 2)
        {
            playerName.text = "Class A";
        }
        else if (index == 3)
        {
            playerName.text = "Class S";
        }
        
        // Indices 2 and 3 show unlockAllButton in place of selectButton, unless "UnlockAll" has
        // been saved as 1.
        if(index ==2 || index == 3)
        {
            selectButton.SetActive(false);
            unlockAllButton.SetActive(true);
            if(PlayerPrefs.GetInt("UnlockAll")==1)
            {
                selectButton.SetActive(true);
                unlockAllButton.SetActive(false);
            }
        }
        else
        {
            selectButton.SetActive(true);
            unlockAllButton.SetActive(false);
        }
    }

    public void ToggleRight()
    {
        buttonClickSound.SetActive(true);
        //Turn off the current model
        characterList[index].SetActive(false);

        index++;
        // Wraps to the first child. With four children, going right from 3 lands on 0.
        if (index >= characterList.Length)
            index = 0;

        // Turn on the new Current model
        characterList[index].SetActive(true);
        buttonClickSound.SetActive(false);

        if (index == 0)
        {
            playerName.text = "Class C";
        }
        else if (index == 1)
        {
            playerName.text = "Class B";
        }
        else if (index == 2)
        {
            playerName.text = "Class A";
        }
        else if (index == 3)
        {
            playerName.text = "Class S";
        }

        if (index == 2 || index == 3)
        {
            selectButton.SetActive(false);
            unlockAllButton.SetActive(true);
            if (PlayerPrefs.GetInt("UnlockAll") == 1)
            {
                selectButton.SetActive(true);
                unlockAllButton.SetActive(false);
            }
        }
        else
        {
            selectButton.SetActive(true);
            unlockAllButton.SetActive(false);
        }
    }

    public void SelectCharacter()
    {
        // Only this call saves the choice, so toggling alone leaves the stored selection
        // unchanged.
        PlayerPrefs.SetInt("CharacterSelected", index);
    }
}
