/*
 * Drives the main-menu scene by switching panels: each navigation handler activates exactly one of
 * the main, character, mode, racing-level or timed-level menus and turns the players object on or
 * off. Start restores unlock progress and selections from PlayerPrefs and shows the main menu.
 * Choosing a mode stores Mode, enables level buttons up to the unlocked index and opens that level
 * list. Choosing a level records it in PlayerPrefs and shows the loading canvas. Many handlers
 * play the button sound through the AudioSource fetched in Start, so they must not run before
 * Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenusManager : MonoBehaviour {

    [Header ("Players")]
    public GameObject players;

    [Header ("Menus")]
    public GameObject mainMenu;
    public GameObject characterSelectionMenu;
    public GameObject racingLevelSelectionMenu;
    public GameObject timedLevelSelectionMenu;
    public GameObject modeMenu;
    public GameObject rewardedVideoPanel;
    public GameObject congratulationsPanel;
    public GameObject exitPanel;
    public GameObject loadingCanvas;
    public GameObject cameraParticles;
    public GameObject soundManager;




    [Header ("Values")]
    public GameObject rewardedVideoBtnRacing;
    public GameObject rewardedVideoBtnTimed;
    /// <summary>
    /// Loaded from LevelSelected in Start and compared with levelNo in LevelUnlockCheck to decide
    /// whether the rewarded-video button moves.
    /// </summary>
    public int selectedLevel;
    public int timedSelectedLevel;

    [Header ("Levels")]
    public GameObject [] levels;
    public GameObject [] timedLevels;
    /// <summary>
    /// Highest unlocked racing level index from LevelsUnlocked; LevelUnlockCheck enables buttons 0
    /// through this value inclusive, so a value of 2 enables three buttons.
    /// </summary>
    private int levelNo;
    private int timedLevelNo;


    // Audios

    [Header ("Audios")]
    public AudioClip buttonSound;
    private AudioSource audio;
    private bool isAppExit = false;

    // Use this for initialization
    void Start () {

        // Time.timeScale carries over between scene loads, so this returns it to normal speed if a
        // previous scene changed it.
        Time.timeScale = 1;
        isAppExit = false;
        
        PlayerPrefs.GetInt("RemoveAds", 0);

        // Both unlock counters default to 0, which leaves only the first level button of each list
        // enabled.
        levelNo = PlayerPrefs.GetInt ("LevelsUnlocked", 0);
        selectedLevel = PlayerPrefs.GetInt ("LevelSelected", 0);

        timedLevelNo = PlayerPrefs.GetInt("TimedLevelsUnlocked", 0);

        timedSelectedLevel = PlayerPrefs.GetInt("TimedLevelSelected",0);

        // Every button sound plays through this AudioSource, so the object needs one or the sound
        // calls throw.
        audio = GetComponent<AudioSource>();

        players.SetActive(true);
        mainMenu.SetActive(true);
        modeMenu.SetActive(false);
        characterSelectionMenu.SetActive (false);
        racingLevelSelectionMenu.SetActive (false);
        timedLevelSelectionMenu.SetActive(false);

        loadingCanvas.SetActive(false);
    }


    public void ShowExitPanel()
    {
        exitPanel.SetActive(true);
        AppodealAdsManager.Instance.ShowRewardedVideo();

    }

    public void QuitGameOkayPressed()
    {
        Application.Quit();
    }



    public void ShowRewadedVideo()
    {
        AppodealAdsManager.Instance.ShowRewardedVideo();
    }

    /// <summary>
    /// Enables racing level buttons 0 through levelNo. While levelNo is below 9 and not below
    /// selectedLevel, the rewarded-video button moves onto the button after each enabled one, so it
    /// ends on levels[levelNo + 1], the first locked level; this needs at least levelNo + 2 entries
    /// in levels. At levelNo 9 the video button is hidden, and when levelNo is below selectedLevel
    /// it keeps its place. Example: levelNo 3 and selectedLevel 2 enable buttons 0 to 3 and leave
    /// the video button on button 4.
    /// </summary>
    public void LevelUnlockCheck()
    {
        for (int i = 0; i <= levelNo; ++i)
        {
            levels[i].GetComponent<Button>().interactable = true;

            if (levelNo >= selectedLevel && levelNo < 9)
            {
                rewardedVideoBtnRacing.GetComponent<Button>().transform.position = levels[i + 1].GetComponent<Button>().transform.position;
                rewardedVideoBtnRacing.GetComponent<Button>().transform.rotation = levels[i + 1].GetComponent<Button>().transform.rotation;
            }

            else if (levelNo == 9)
            {
                rewardedVideoBtnRacing.SetActive(false);
            }

        }

    }

    /// <summary>
    /// Same steps as LevelUnlockCheck, using timedLevelNo, timedSelectedLevel, timedLevels and the
    /// timed video button.
    /// </summary>
    public void TimedLevelUnlockCheck()
    {
        for (int i = 0; i <= timedLevelNo; ++i)
        {
            timedLevels[i].GetComponent<Button>().interactable = true;

            if (timedLevelNo >= timedSelectedLevel && timedLevelNo < 9)
            {
                rewardedVideoBtnTimed.GetComponent<Button>().transform.position = timedLevels[i + 1].GetComponent<Button>().transform.position;
                rewardedVideoBtnTimed.GetComponent<Button>().transform.rotation = timedLevels[i + 1].GetComponent<Button>().transform.rotation;
            }

            else if (timedLevelNo == 9)
            {
                rewardedVideoBtnTimed.SetActive(false);
            }

        }

    }



    public void ShowRewardedVideoPanel()
    {
        ButtonClickSound();
        rewardedVideoPanel.SetActive(true);
    }

    public void CloseRewardedVideoPanel()
    {
        ButtonClickSound();
        rewardedVideoPanel.SetActive(false);
    }

    public void ShowCongratsPanel()
    {
        StartCoroutine(CongratsCoRoutine());
    }

    /// <summary>
    /// Hides the rewarded-video panel and shows the congratulations panel for three seconds of
    /// scaled time before hiding it again; the okay button can close it sooner.
    /// </summary>
    IEnumerator CongratsCoRoutine()
    {
        rewardedVideoPanel.SetActive(false);
        congratulationsPanel.SetActive(true);
        yield return new WaitForSeconds(3);
        congratulationsPanel.SetActive(false);

    }

    public void CongratulationsPanelOkayPressed()
    {
        congratulationsPanel.SetActive(false);
    }



    /// <summary>
    /// Turns off camera particles and the sound manager, shows the loading canvas, then stores
    /// Loading as 1 and the chosen index under LevelSelected. The parameter hides the field of the
    /// same name, so the selectedLevel field keeps its old value.
    /// </summary>
    public void LevelLoad (int selectedLevel)
    {
        cameraParticles.SetActive(false);
        soundManager.SetActive(false);
        loadingCanvas.SetActive(true);
        PlayerPrefs.SetInt("Loading",1);
        PlayerPrefs.SetInt ("LevelSelected", selectedLevel);
        audio.PlayOneShot (buttonSound, 1f);
    }

    /// <summary>
    /// Timed counterpart of LevelLoad, which saves the index under TimedLevelSelected instead.
    /// </summary>
    public void TimedLevelLoad(int timedSelectedLevel)
    {
        cameraParticles.SetActive(false);
        soundManager.SetActive(false);
        loadingCanvas.SetActive(true);
        PlayerPrefs.SetInt("Loading", 1);
        PlayerPrefs.SetInt("TimedLevelSelected", timedSelectedLevel);
        audio.PlayOneShot(buttonSound, 1f);

    
    }

    /// <summary>
    /// Main menu to character selection; players is active only on this screen, on
    /// BackToCharacterSelection and at Start.
    /// </summary>
    public void PlayButtonPressed()
    {
        ButtonClickSound();

        players.SetActive(true);
        modeMenu.SetActive(false);
        mainMenu.SetActive(false);
        characterSelectionMenu.SetActive (true);
        racingLevelSelectionMenu.SetActive (false);
        timedLevelSelectionMenu.SetActive(false);
    }

    public void BackToMainMenu()
    {
        ButtonClickSound();

        players.SetActive(false);
        mainMenu.SetActive(true);
        modeMenu.SetActive(false);
        characterSelectionMenu.SetActive (false);
        racingLevelSelectionMenu.SetActive (false);
        timedLevelSelectionMenu.SetActive(false);
    }

    public void BackToModeSelection()
    {
        ButtonClickSound();

        players.SetActive(false);
        mainMenu.SetActive(false);
        modeMenu.SetActive(true);
        characterSelectionMenu.SetActive(false);
        racingLevelSelectionMenu.SetActive(false);
        timedLevelSelectionMenu.SetActive(false);

    }

    public void BackToCharacterSelection()
    {
        ButtonClickSound();

        players.SetActive(true);
        mainMenu.SetActive(false);
        modeMenu.SetActive(false);
        characterSelectionMenu.SetActive(true);
        racingLevelSelectionMenu.SetActive(false);
        timedLevelSelectionMenu.SetActive(false);
    }

    /// <summary>
    /// Leads forward from character selection to the mode menu, the same panel state that
    /// BackToModeSelection sets.
    /// </summary>
    public void CharacterSelectionPressed()
    {
        ButtonClickSound();

        players.SetActive(false);
        mainMenu.SetActive(false);
        modeMenu.SetActive(true);
        characterSelectionMenu.SetActive(false);
        racingLevelSelectionMenu.SetActive(false);
        timedLevelSelectionMenu.SetActive(false);
    }

    /// <summary>
    /// Mode 0 marks racing; the mode is saved here because LevelLoad saves only the level.
    /// </summary>
    public void RacingModePressed()
    {
        PlayerPrefs.SetInt("Mode", 0);


        LevelUnlockCheck();

        ButtonClickSound();

        players.SetActive(false);
        mainMenu.SetActive(false);
        modeMenu.SetActive(false);
        characterSelectionMenu.SetActive(false);
        racingLevelSelectionMenu.SetActive(true);
        timedLevelSelectionMenu.SetActive(false);

    }

    /// <summary>
    /// Mode 1 marks timed play; the timed unlock check runs before its level list is shown.
    /// </summary>
    public void TimedModePressed()
    {
        PlayerPrefs.SetInt("Mode",1);

        TimedLevelUnlockCheck();

        ButtonClickSound();

        players.SetActive(false);
        mainMenu.SetActive(false);
        modeMenu.SetActive(false);
        characterSelectionMenu.SetActive(false);
        racingLevelSelectionMenu.SetActive(false);
        timedLevelSelectionMenu.SetActive(true);
    }

    /// <summary>
    /// PlayOneShot plays buttonSound at full volume and does not cut off other clips on the same
    /// AudioSource.
    /// </summary>
    public void ButtonClickSound()
    {
        audio.PlayOneShot (buttonSound, 1f);
    }

    /// <summary>
    /// Opens a fixed store web address through the platform.
    /// </summary>
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.samplestudio.racinggame");
    }

    public void MoreApps()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

}
