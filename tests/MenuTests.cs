/*
 * Drives the MainMenu scene and checks panel navigation, level unlocking for each mode, the
 * loading screen, car class selection, the side panels and the colour sliders. Each test starts
 * from cleared PlayerPrefs, triggers menu methods through Run, and then asserts which named
 * objects are active, what PlayerPrefs hold and what the game printed to the log.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest {

	/// <summary>
	/// Asserts that exactly the named panels, out of the five main menu panels, are active; any
	/// name outside those five is ignored.
	/// </summary>
	static void AssertOnly (params string [] shown) {
		foreach (var panel in new [] { "MainMenuPanel", "CharacterSelectionPanel", "ModePanel", "RacingLevelsPanel", "TimedLevelsPanel" })
			Assert.Equal (System.Array.IndexOf (shown, panel) >= 0, Find (panel).activeSelf);
	}

	/// <summary>
	/// After each step only one panel is active. Timed mode stores Mode 1 and racing mode stores 0;
	/// the -1 default tells a stored 0 apart from a missing key. Players hides on the mode panel
	/// and comes back with character selection.
	/// </summary>
	[Fact]
	public void NavigationShowsOnePanelAtATime () {
		Load ("MainMenu");
		AssertOnly ("MainMenuPanel");
		Run ("call MenusManager PlayButtonPressed");
		AssertOnly ("CharacterSelectionPanel");
		Assert.True (Find ("CarClassC").activeInHierarchy);
		Run ("call MenusManager CharacterSelectionPressed");
		AssertOnly ("ModePanel");
		Assert.False (Find ("Players").activeSelf);
		Run ("call MenusManager TimedModePressed");
		AssertOnly ("TimedLevelsPanel");
		Assert.Equal (1, PlayerPrefs.GetInt ("Mode"));
		Run ("call MenusManager BackToModeSelection", "call MenusManager RacingModePressed");
		AssertOnly ("RacingLevelsPanel");
		Assert.Equal (0, PlayerPrefs.GetInt ("Mode", -1));
		Run ("call MenusManager BackToCharacterSelection");
		AssertOnly ("CharacterSelectionPanel");
		Assert.True (Find ("Players").activeSelf);
		Run ("call MenusManager BackToMainMenu");
		AssertOnly ("MainMenuPanel");
		Assert.Contains ("[sound] ButtonClick", log.ToString ());
	}

	/// <summary>
	/// With 3 stored, buttons 0 to 3 are interactable and 4 to 9 are locked, and the rewarded video
	/// button sits on Level4, the first locked one. With 9 stored, every button is open and that
	/// button is hidden.
	/// </summary>
	[Theory]
	[InlineData ("LevelsUnlocked", "RacingModePressed", "Racing")]
	[InlineData ("TimedLevelsUnlocked", "TimedModePressed", "Timed")]
	public void LevelListUnlocksUpToTheStoredLevel (string key, string mode, string list) {
		PlayerPrefs.SetInt (key, 3);
		Load ("MainMenu");
		Run ("call MenusManager " + mode);
		for (int i = 0; i < 10; i++)
			Assert.Equal (i <= 3, Get<Button> (list + "Level" + i).interactable);
		Assert.Equal (Find (list + "Level4").transform.position, Find (list + "RewardedVideoButton").transform.position);

		PlayerPrefs.SetInt (key, 9);
		Load ("MainMenu");
		Run ("call MenusManager " + mode);
		Assert.True (Get<Button> (list + "Level9").interactable);
		Assert.False (Find (list + "RewardedVideoButton").activeSelf);
	}

	/// <summary>
	/// LevelLoad stores the chosen level. Progress reads 0 % at once, 33 % after 0.02 s, and 100 %
	/// with a full slider after 0.06 s; the Level scene is active after one more wait.
	/// </summary>
	[Fact]
	public void LevelLoadShowsProgressAndEndsInTheLevel () {
		Load ("MainMenu");
		Run ("call MenusManager LevelLoad 2", "call LoadingCanvas LoadSceneAsynchronously 1");
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelSelected"));
		Assert.True (Find ("LoadingScreen").activeInHierarchy);
		Assert.Equal ("Loading... 0 %", Get<Text> ("LoadingText").text);
		Run ("wait 0.02");
		Assert.Equal ("Loading... 33 %", Get<Text> ("LoadingText").text);
		Run ("wait 0.04");
		Assert.Equal ("Loading... 100 %", Get<Text> ("LoadingText").text);
		Assert.Equal (1f, Get<Slider> ("LoadingSlider").value);
		Run ("wait 0.02");
		Assert.Equal ("Level", UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
	}

	/// <summary>
	/// Left from the first class wraps round to Class S, which stays locked until unlock-all is
	/// bought, so its Unlock All button shows instead of Select. Right twice from S selects index
	/// 1, later loaded as PlayerCar1. After the purchase, one step right shows Class A as
	/// selectable.
	/// </summary>
	[Fact]
	public void CarClassesWrapAndNeedUnlockAll () {
		Load ("MainMenu");
		Run ("call MenusManager PlayButtonPressed", "call Players ToggleLeft");
		Assert.Equal ("Class S", Get<Text> ("PlayerName").text);
		Assert.True (Find ("CarClassS").activeSelf);
		Assert.False (Find ("CarClassC").activeSelf);
		Assert.True (Find ("UnlockAllButton").activeSelf);
		Assert.False (Find ("SelectButton").activeSelf);
		Run ("call Players ToggleRight");
		Assert.Equal ("Class C", Get<Text> ("PlayerName").text);
		Assert.True (Find ("SelectButton").activeSelf);
		Run ("call Players ToggleRight", "call Players SelectCharacter");
		Assert.Equal (1, PlayerPrefs.GetInt ("CharacterSelected"));
		Load ("Level");
		Assert.True (Find ("PlayerCar1").activeSelf);
		Assert.False (Find ("PlayerCar0").activeSelf);

		Load ("MainMenu");
		Get<IAPManager> ("IAPManager").ProcessPurchase (new PurchaseEventArgs (new Product (IAPManager.PRODUCT_UNLOCK_ALL)));
		Run ("call Players ToggleRight");
		Assert.Equal ("Class A", Get<Text> ("PlayerName").text);
		Assert.True (Find ("SelectButton").activeSelf);
		Assert.False (Find ("UnlockAllButton").activeSelf);
	}

	/// <summary>
	/// Opening the exit panel requests a rewarded video, the rate and more-apps buttons print store
	/// URLs, and confirming quit sets Engine.quit.
	/// </summary>
	[Fact]
	public void PanelsOpenCloseAndLeave () {
		Load ("MainMenu");
		Run ("call MenusManager ShowRewardedVideoPanel");
		Assert.True (Find ("RewardedVideoPanel").activeSelf);
		Run ("call MenusManager CloseRewardedVideoPanel");
		Assert.False (Find ("RewardedVideoPanel").activeSelf);
		Run ("call MenusManager ShowExitPanel");
		Assert.True (Find ("ExitPanel").activeSelf);
		Assert.Contains ("[ad] rewarded video requested", log.ToString ());
		Run ("call MenusManager RateUs", "call MenusManager MoreApps");
		Assert.Contains ("[url] https://play.google.com/store/apps/details?id=", log.ToString ());
		Assert.Contains ("[url] https://play.google.com/store/apps/developer?id=", log.ToString ());
		Run ("call MenusManager QuitGameOkayPressed");
		Assert.True (Engine.quit);
	}

	/// <summary>
	/// Showing congratulations closes the rewarded panel. It hides itself between 2.9 and 3.1 s
	/// later, or at once when Okay is pressed.
	/// </summary>
	[Fact]
	public void CongratulationsPanelHidesAfterThreeSeconds () {
		Load ("MainMenu");
		Run ("call MenusManager ShowRewardedVideoPanel", "call MenusManager ShowCongratsPanel");
		Assert.False (Find ("RewardedVideoPanel").activeSelf);
		Assert.True (Find ("CongratulationsPanel").activeSelf);
		Run ("wait 2.9");
		Assert.True (Find ("CongratulationsPanel").activeSelf);
		Run ("wait 0.2");
		Assert.False (Find ("CongratulationsPanel").activeSelf);
		Run ("call MenusManager ShowCongratsPanel", "call MenusManager CongratulationsPanelOkayPressed");
		Assert.False (Find ("CongratulationsPanel").activeSelf);
	}

	/// <summary>
	/// The green slider is never moved and stays at 0, so red 0.5 and blue 1 give (0.5, 0, 1).
	/// </summary>
	[Fact]
	public void ColourFollowsTheSliders () {
		Load ("MainMenu");
		Run ("slide RedSlider 0.5", "slide BlueSlider 1");
		Assert.Equal (new Color (0.5f, 0f, 1f), Get<ColorPickerBySliders> ("ColorPicker").color);
	}
}
