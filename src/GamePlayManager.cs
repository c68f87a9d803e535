/*
 * Runs one race scene from start to result. Awake loads the saved vehicle, unlock progress and
 * level choice from PlayerPrefs and, in mode 0, enables one random entry of timedLevels. Start
 * then shows only the chosen vehicle, hands it to the RCC camera, sets the time limit and lap
 * target for the mode, and starts a five-second countdown whose end enables the controls. The
 * pause, settings, completed and failed panels stall play by setting Time.timeScale to 0.0001.
 * Finishing a level writes unlock progress back to PlayerPrefs, and Awake reads it again when the
 * scene reloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour {

	[Header ("Game mechanics")]
	public int playerIndex;
	/// <summary>
	/// Highest racing level unlocked. LevelCompleted compares it with levelSelected to decide
	/// whether finishing a level advances progress.
	/// </summary>
	public int levelIndex;
    /// <summary>
    /// Timed-mode counterpart of levelIndex, read from TimedLevelsUnlocked.
    /// </summary>
    public int timedLevelIndex;
	public int levelSelected;
    public int timedLevelSelected;
    public int modeSelected;
    public RCC_Camera rccCameraScript;
    public GameObject changeCameraButton;
    public GameObject[] selectedCharacter;
    public GameObject[] timedLevels;
	public GameObject controls;
	public GameObject AICars;
	public GameObject AIWaypoints;
	public FinishRace finishRace;
	public Timer levelTimer;
	public Text countdownTimer;

	[Header ("Probes")]
	public GameObject redLight;
	public GameObject greenLight;
	public GameObject aiCarBarrier;
	/// <summary>
	/// Index of the timedLevels entry that LevelSelection enabled at random in mode 0.
	/// </summary>
	public int activeAICar;

	[Header ("Panels")]
	public GameObject pausePanel;
	public GameObject levelFailedPanel;
	public GameObject levelCompletedPanel;
    public GameObject settingsPanel;

    [Header ("Audios")]
	public AudioClip buttonClickAudio;
	public AudioClip levelCompletedAudio;
	public AudioClip levelFailedAudio;
	public AudioClip countdownAudio;
	public bool isMusicOn;

    [Header("Level completed stuff")]
    public GameObject completedCountdownPanel;
    public Text xpLevelText;
    public int xpLevelCompleted;
    public int previousXpLevel;

    private AudioSource audio;

    [Header("Screen Fading")]
    public Image FadeImg;
    public float fadeSpeed = 0.5f;
    public bool sceneStarting = true;

    /// <summary>
    /// Runs before Start, so the saved indices and the randomly enabled entry are in place before
    /// Start uses them.
    /// </summary>
    void Awake () {
		playerIndex = PlayerPrefs.GetInt("CharacterSelected");
        levelIndex = PlayerPrefs.GetInt("LevelsUnlocked", 0);
        timedLevelIndex = PlayerPrefs.GetInt("TimedLevelsUnlocked", 0);
        levelSelected = PlayerPrefs.GetInt("LevelSelected", 0);
        timedLevelSelected = PlayerPrefs.GetInt("TimedLevelSelected", 0);
        LevelSelection();
	}
	
	void Start () {

		// LevelCompleted leaves timeScale at 0.0001, and NextButtonOnLevelCompleted reloads the
		// scene without changing it, so it is restored here. Otherwise the countdown's
		// WaitForSeconds, which uses scaled time, would barely advance.
		Time.timeScale = 1;
        PlayerPrefs.GetInt("RemoveAds");
        PlayerPrefs.SetInt("BackToMain", 1);

		controls.SetActive(false);
		audio = GetComponent<AudioSource>();

		// Every vehicle is hidden first and only the one at playerIndex is shown, so playerIndex
		// must lie within the array's bounds.
		foreach (GameObject a in selectedCharacter){
			a.SetActive(false);
		}

		if (selectedCharacter [playerIndex]) {
			selectedCharacter [playerIndex].SetActive (true);
		}

		if (FindObjectOfType<RCC_Camera> ()) {
			FindObjectOfType<RCC_Camera> ().SetPlayerCar (selectedCharacter [playerIndex].gameObject);
		}

		// Mode 0 takes its limits from LevelSelected. Mode 1 uses TimedLevelSelected and also
		// turns off the AI cars and their waypoints. Any other mode sets neither, so the timer
		// keeps its inspector value.
		if (PlayerPrefs.GetInt ("Mode") == 0) {
			RacingObjectiveText ();
		}
		else if (PlayerPrefs.GetInt ("Mode") == 1) {
			TimedObjectiveText ();
			AIWaypoints.SetActive (false);
			AICars.SetActive (false);
		}

		StartCoroutine (CountdownTimer (5));

	}

	/// <summary>
	/// With count 5 the label shows 5, 4, 3, 2, 1 for one scaled second each, with a beep per
	/// number. It then shows GO and calls PropsDisable to release the race.
	/// </summary>
	IEnumerator CountdownTimer(int count){
		while (count > 0) { 
			countdownTimer.text = count.ToString ();
			audio.PlayOneShot (countdownAudio, 1f);
			yield return new WaitForSeconds (1f);
			count--;
		}
		countdownTimer.text = "GO";
		PropsDisable ();

	}
		
	void Update(){

		// Escape only opens the pause panel. Pressing it again while paused calls PauseGame again
		// instead of resuming.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			PauseGame ();
		}

	}

	public void DestinationTarget(){
	}

	public void BusKinematicTrue(){
		selectedCharacter [playerIndex].GetComponent<Rigidbody> ().isKinematic = true;
	}

	public void BusKinematicFalse(){
		selectedCharacter [playerIndex].GetComponent<Rigidbody> ().isKinematic = false;
	}

	/// <summary>
	/// Random.Range with integer bounds excludes the upper bound, so activeAICar runs from 0 to
	/// Length - 1. With 4 entries, one of indices 0 to 3 is enabled. Mode 1 enables none.
	/// </summary>
	public void LevelSelection(){
		if (PlayerPrefs.GetInt ("Mode") == 0) {
			activeAICar = Random.Range (0, timedLevels.Length);
			if (timedLevels [activeAICar]) {
				timedLevels [activeAICar].SetActive (true);
			}
		}
		else if (PlayerPrefs.GetInt ("Mode") == 1) {
		}
	}

	/// <summary>
	/// While RemoveAds is 0, a rewarded video is requested before the pause panel opens. The
	/// timeScale of 0.0001 then stalls physics and scaled timers until ResumeGame sets it back to
	/// 1.
	/// </summary>
	public void PauseGame(){
		ButtonClickSound ();
        if(PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            AppodealAdsManager.Instance.ShowRewardedVideo();
        }
        pausePanel.SetActive (true);
		Time.timeScale = 0.0001f;
	}

	public void ResumeGame(){
		ButtonClickSound ();
        pausePanel.SetActive (false);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// timeScale is reset before the reload because a restart is reached from a stalled panel.
	/// </summary>
	public void RestartGame(){
		Time.timeScale = 1f;
		ButtonClickSound ();
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
	}

	/// <summary>
	/// AudioListener.volume mutes every sound in the scene, not only music. The first toggle
	/// inverts whatever isMusicOn was set to in the inspector.
	/// </summary>
	public void MusicToggle(){
		isMusicOn = !isMusicOn;
		AudioListener.volume = isMusicOn ? 1f : 0f;
	}

	public void HomeButtonPressed(){
		ButtonClickSound ();
		SceneManager.LoadScene ("MainMenu");
	}

	IEnumerator ObjectivePanelDelay(){
		yield return new WaitForSeconds (3f);
	}

	/// <summary>
	/// Called when the countdown ends. It opens the AI barrier, enables the controls and switches
	/// to the green light. Two scaled seconds later, RemoveGO hides the countdown's parent panel
	/// and the green light.
	/// </summary>
	public void PropsDisable(){
		aiCarBarrier.SetActive (false);
		controls.SetActive (true);
		redLight.SetActive (false);
		greenLight.SetActive (true);
		Invoke ("RemoveGO", 2);
	}

	public void RemoveGO(){
		countdownTimer.transform.parent.gameObject.SetActive (false);
		greenLight.SetActive(false);
	}

	/// <summary>
	/// Maps LevelSelected to a time limit in seconds and to finishRace.levelCounter. Level 3 gives
	/// 320 s and a counter of 2. Values outside 0 to 9 get 999 s and leave levelCounter unchanged.
	/// </summary>
	public void RacingObjectiveText(){

		if (PlayerPrefs.GetInt ("LevelSelected") == 0) {
			levelTimer.time = 170f;
			finishRace.levelCounter = 1;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 1) {
			levelTimer.time = 340f;
			finishRace.levelCounter = 2;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 2) {
			levelTimer.time = 170f;
			finishRace.levelCounter = 1;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 3) {
			levelTimer.time = 320f;
			finishRace.levelCounter = 2;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 4) {
			levelTimer.time = 510f;
			finishRace.levelCounter = 3;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 5) {
			levelTimer.time = 490f;
			finishRace.levelCounter = 3;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 6) {
			levelTimer.time = 640f;
			finishRace.levelCounter = 4;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 7) {
			levelTimer.time = 620f;
			finishRace.levelCounter = 4;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 8) {
			levelTimer.time = 600f;
			finishRace.levelCounter = 4;
		}
		else if (PlayerPrefs.GetInt ("LevelSelected") == 9) {
			levelTimer.time = 570f;
			finishRace.levelCounter = 4;
		}
		else{
			levelTimer.time = 999;
		}	
	}

	/// <summary>
	/// The same mapping for timed mode, keyed by TimedLevelSelected, with slightly different
	/// limits. Timed level 4 gives 520 s and a counter of 3.
	/// </summary>
	public void TimedObjectiveText(){
		if (PlayerPrefs.GetInt ("TimedLevelSelected") == 0) {
			levelTimer.time = 170f;
			finishRace.levelCounter = 1;
		}
		else if (PlayerPrefs.GetInt ("TimedLevelSelected") == 1) {
			levelTimer.time = 330f;
			finishRace.levelCounter = 2;
		}
		else if (PlayerPrefs.GetInt ("TimedLevelSelected") == 2) {
			levelTimer.time = 160f;
			finishRace.levelCounter = 1;
		}
		else if (PlayerPrefs.GetInt ("TimedLevelSelected") == 3) {
			levelTimer.time = 320f;
			finishRace.levelCounter = 2;
		}
		else if (PlayerPrefs.GetInt ("TimedLevelSelected") == 4) {
			levelTimer.time = 520f;
			finishRace.levelCounter = 3;
		}
		else if (PlayerPrefs.GetInt ("TimedLevelSelected") == 5) {
			levelTimer.time = 510f;
			finishRace.levelCounter = 3;
		}
		else if (PlayerPrefs.GetInt ("TimedLevelSelected") == 6) {
			levelTimer.time = 630f;
			finishRace.levelCounter = 4;
		}
		else if (PlayerPrefs.GetInt ("TimedLevelSelected") == 7) {
			levelTimer.time = 610f;
			finishRace.levelCounter = 4;
		}
		else if (PlayerPrefs.GetInt ("TimedLevelSelected") == 8) {
			levelTimer.time = 590f;
			finishRace.levelCounter = 4;
		}
		else if (PlayerPrefs.GetInt ("TimedLevelSelected") == 9) {
			levelTimer.time = 570f;
			finishRace.levelCounter = 4;
		}
		else{
			levelTimer.time = 999;
		}
    }

	public void ObjectiveOkayPressed(){
	}

	public void HintPanelForFence(){
	}

	public void HintPanelForGarage(){

	}

    public void SettingsPanel()
    {
        Time.timeScale = 0.0001f;
        ButtonClickSound();
        settingsPanel.SetActive(true);
    }

    public void SettingsOkayPressed()
    {

        Time.timeScale = 1f;
        ButtonClickSound();
        settingsPanel.SetActive(false);
    }

    public void HintOkayPressed(){
	}

	/// <summary>
	/// The camera script is disabled at once so it stops following the vehicle. LevelCompleted runs
	/// two scaled seconds later.
	/// </summary>
	public void preLevelCompleted()
    {
        Invoke("LevelCompleted", 2f);
        rccCameraScript.enabled = false;
    }

    public void LevelCompleted()
    {
        if(PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            AppodealAdsManager.Instance.ShowRewardedVideo();
        }

        // Progress advances only when the finished level is the newest unlocked one. Selected 3
        // with 3 unlocked stores 4, while replaying level 2 with 4 unlocked changes nothing. A
        // selection of 9 or more with a different unlocked index sets both keys to 9.
        if (PlayerPrefs.GetInt ("Mode") == 0) {
			if (levelSelected < 9 && levelSelected == levelIndex) {
				PlayerPrefs.SetInt ("LevelsUnlocked", levelIndex + 1);
			} else if (levelSelected >= 9 && levelSelected != levelIndex) {
				PlayerPrefs.SetInt ("LevelsUnlocked", 9);
				PlayerPrefs.SetInt ("LevelSelected", 9);
			}
		} else if (PlayerPrefs.GetInt ("Mode") == 1) {
			if (timedLevelSelected < 9 && timedLevelSelected == timedLevelIndex) {
				PlayerPrefs.SetInt ("TimedLevelsUnlocked", timedLevelIndex + 1);
			} else if (timedLevelSelected >= 9 && timedLevelSelected != timedLevelIndex) {
				PlayerPrefs.SetInt ("TimedLevelsUnlocked", 9);
				PlayerPrefs.SetInt ("TimedLevelSelected", 9);
			}
		}

        // The panel stays up with play stalled at 0.0001. Start resets timeScale when the scene
        // loads again.
        levelCompletedPanel.SetActive(true);
        Time.timeScale = 0.0001f;
    }

    void RespectEarned()
    {

    }

    void LevelCompletedCountdown()
    {

    }

	public void NextButtonOnLevelCompleted()
    { 
        // Below level 9, the selection is advanced and the same scene reloaded, so Awake and Start
        // pick up the new level. At level 9 it returns to the main menu only when at least 9
        // levels are unlocked; otherwise the button does nothing.
        if(PlayerPrefs.GetInt("Mode") == 0)
        {
            if (levelSelected < 9)
            {
                PlayerPrefs.SetInt("LevelSelected", levelSelected + 1);
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
            else
            {
                if (PlayerPrefs.GetInt("LevelsUnlocked") >= 9)
                {
                    SceneManager.LoadScene("MainMenu");
                }
            }
        }
        else if (PlayerPrefs.GetInt("Mode") == 1)
        {
            if (timedLevelSelected < 9)
            {
                PlayerPrefs.SetInt("TimedLevelSelected", timedLevelSelected + 1);
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
            else
            {
                if (PlayerPrefs.GetInt("TimedLevelsUnlocked") >= 9)
                {
                    SceneManager.LoadScene("MainMenu");
                }
            }
        }

    }


	/// <summary>
	/// Like LevelCompleted, it requests a rewarded video when RemoveAds is 0, then stalls play
	/// behind the failed panel. It leaves unlock progress unchanged.
	/// </summary>
	public void LevelFailed(){
        if(PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            AppodealAdsManager.Instance.ShowRewardedVideo();
        }
        levelFailedPanel.SetActive (true);
		Time.timeScale = 0.0001f;
    }

    void RewardVideoSuccessMethod(bool success)
    {
        if (success)
        {
            Debug.Log("Rewarded Video Called successfully-----");
        }
        else
        {
            Debug.Log("Rewarded Video not Called successfully-----");

        }
    }


    /// <summary>
    /// audio is assigned in Start, so this relies on Start having already run.
    /// </summary>
    public void ButtonClickSound(){
		audio.PlayOneShot(buttonClickAudio, 1f);
	}

}
