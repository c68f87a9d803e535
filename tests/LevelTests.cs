/*
 * Drives the Level scene through scripted commands and checks the race flow end to end: the
 * countdown, pausing and settings, lap counting and level unlocking, the timer and power-ups,
 * failure triggers, traffic, the bus passenger mission, doors, the ending explosion and scene
 * reloads. Each test sets PlayerPrefs first because the scene reads them when it loads, then calls
 * Load, advances the game with Run and inspects objects found by name. Sounds and ads are checked
 * by counting lines the game prints into the shared log, so counts build up over every scene
 * loaded within one test.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest {

	/// <summary>
	/// Counts non-overlapping occurrences of a printed marker in everything logged since the test
	/// began; Regex.Escape makes the brackets in markers such as "[sound] Countdown" match
	/// literally instead of as a character class.
	/// </summary>
	int Count (string printed) {
		return Regex.Matches (log.ToString (), Regex.Escape (printed)).Count;
	}

	/// <summary>
	/// With character 2 and level 4 stored, only PlayerCar2 is active and the camera follows it.
	/// The countdown shows 5 at load, 1 after 4.1 s and GO at 5.15 s, by which point its sound has
	/// played five times. Only at GO do the controls appear, the AI barrier drop and the light turn
	/// green.
	/// </summary>
	[Fact]
	public void StartShowsTheCarSetsTheLevelAndCountsDown () {
		PlayerPrefs.SetInt ("CharacterSelected", 2);
		PlayerPrefs.SetInt ("LevelSelected", 4);
		Load ("Level");
		Assert.True (Find ("PlayerCar2").activeSelf);
		Assert.False (Find ("PlayerCar0").activeSelf);
		Assert.Same (Find ("PlayerCar2"), Get<RCC_Camera> ("MainCamera").playerCar);
		Assert.InRange (Get<Timer> ("Timer").time, 509f, 510f);
		Assert.Equal ("Laps: 0/3", Get<Text> ("LapsText").text);
		Assert.True (Find ("AICars").activeSelf);
		Assert.Equal ("5", Get<Text> ("CountdownText").text);
		Assert.False (Find ("Controls").activeSelf);
		Run ("wait 4.1");
		Assert.Equal ("1", Get<Text> ("CountdownText").text);
		Run ("wait 1.05");
		Assert.Equal ("GO", Get<Text> ("CountdownText").text);
		Assert.Equal (5, Count ("[sound] Countdown"));
		Assert.False (Find ("AICarBarrier").activeSelf);
		Assert.True (Find ("Controls").activeSelf);
		Assert.False (Find ("RedLight").activeSelf);
		Assert.True (Find ("GreenLight").activeSelf);
		// 2.1 s after GO, 7.25 s after load in all, the countdown panel and the green light are
		// both gone.
		Run ("wait 2.1");
		Assert.False (Find ("CountdownPanel").activeSelf);
		Assert.False (Find ("GreenLight").activeSelf);

		// The earlier character and level prefs still hold here, since only the constructor clears
		// PlayerPrefs; mode 1 reloads without AI cars or waypoints.
		PlayerPrefs.SetInt ("Mode", 1);
		Load ("Level");
		Assert.False (Find ("AICars").activeSelf);
		Assert.False (Find ("AIWaypoints").activeSelf);
	}

	/// <summary>
	/// Pausing drops timeScale to 0.0001 rather than zero and shows one ad; resuming restores a
	/// timeScale of 1.
	/// </summary>
	[Fact]
	public void PauseSettingsMusicRestartAndHome () {
		Load ("Level");
		Run ("key Escape");
		Assert.True (Find ("PausePanel").activeSelf);
		Assert.Equal (0.0001f, Time.timeScale);
		Assert.Equal (1, Count ("[ad]"));
		Run ("call GamePlayManager ResumeGame");
		Assert.False (Find ("PausePanel").activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Run ("call GamePlayManager SettingsPanel", "call GamePlayManager MusicToggle");
		Assert.True (Find ("SettingsPanel").activeSelf);
		Assert.Equal (0f, AudioListener.volume);
		// Clicks are sampled first, so the next assertion shows that closing settings plays no
		// click sound of its own.
		int clicks = Count ("[sound] ButtonClick");
		Run ("call GamePlayManager SettingsOkayPressed");
		Assert.Equal (clicks, Count ("[sound] ButtonClick"));
		Run ("call GamePlayManager MusicToggle");
		Assert.Equal (1f, AudioListener.volume);
		Assert.Equal (1f, Time.timeScale);

		// The reference is kept so that, after RestartGame reloads the scene, Unity's overloaded
		// bool conversion reports the old panel as destroyed.
		var pausePanel = Find ("PausePanel");
		Run ("call GamePlayManager RestartGame");
		Assert.False (pausePanel);
		Assert.Equal ("Level", SceneManager.GetActiveScene ().name);
		Run ("call GamePlayManager HomeButtonPressed");
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);

		// Count spans the whole test, so still seeing 1 here means this second pause, with
		// RemoveAds set, showed no ad.
		PlayerPrefs.SetInt ("RemoveAds", 1);
		Load ("Level");
		Run ("call GamePlayManager PauseGame");
		Assert.True (Find ("PausePanel").activeSelf);
		Assert.Equal (1, Count ("[ad]"));
	}

	/// <summary>
	/// Level 1 has two laps and finishing it raises LevelsUnlocked from 1 to 2.
	/// </summary>
	[Fact]
	public void LastLapCompletesTheLevelAndUnlocksTheNext () {
		PlayerPrefs.SetInt ("LevelSelected", 1);
		PlayerPrefs.SetInt ("LevelsUnlocked", 1);
		Load ("Level");
		// SportsCar entering the line changes nothing; only PlayerBody counts a lap, so the
		// player's first crossing reads 1/2.
		Run ("enter FinishLine SportsCar", "enter FinishLine PlayerBody");
		Assert.Equal ("LAPS: 1/2", Get<Text> ("LapsText").text);
		// Exiting and re-entering completes the second lap. An AI crossing 0.5 s later does not
		// fail the level, and the completed panel appears between 1.9 and 2.1 s after the finish.
		Run ("exit FinishLine PlayerBody", "enter FinishLine PlayerBody", "wait 0.5", "enter FinishLine AIBody", "wait 1.4");
		Assert.False (Find ("LevelCompletedPanel").activeSelf);
		Run ("wait 0.2");
		Assert.True (Find ("LevelCompletedPanel").activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelsUnlocked"));
		Run ("call GamePlayManager ResumeGame", "wait 1");
		Assert.Equal (1, Count ("[ad]"));
		Assert.False (Find ("LevelFailedPanel").activeSelf);
		// Next advances LevelSelected to 2 and reloads; that level has a single lap, so an AI
		// crossing first fails it.
		Run ("call GamePlayManager NextButtonOnLevelCompleted");
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelSelected"));
		Assert.Equal ("Laps: 0/1", Get<Text> ("LapsText").text);
		Run ("enter FinishLine AIBody");
		Assert.True (Find ("LevelFailedPanel").activeSelf);
	}

	/// <summary>
	/// Index 9 is handled as the last level in both racing (mode 0) and timed (mode 1) lists, so
	/// Next returns to the main menu instead of loading another level.
	/// </summary>
	[Theory]
	[InlineData (0, "LevelSelected", "LevelsUnlocked")]
	[InlineData (1, "TimedLevelSelected", "TimedLevelsUnlocked")]
	public void NextOnTheLastLevelGoesToTheMainMenu (int mode, string selected, string unlocked) {
		PlayerPrefs.SetInt ("Mode", mode);
		PlayerPrefs.SetInt (selected, 9);
		PlayerPrefs.SetInt (unlocked, 9);
		Load ("Level");
		Run ("call GamePlayManager LevelCompleted", "call GamePlayManager NextButtonOnLevelCompleted");
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	/// <summary>
	/// Starting from 12 s: half a second later the text reads 00 : 11 in white; 2 s after that,
	/// below ten seconds, it turns red and ticks once. Only PlayerBody collects the power-up, which
	/// lifts the remaining time into the 19 to 20 s range.
	/// </summary>
	[Fact]
	public void TimerTicksUnderTenSecondsFailsOnceAndPowerUpsAddTime () {
		Load ("Level");
		Get<Timer> ("Timer").time = 12f;
		Run ("wait 0.5");
		Assert.Equal ("00 : 11", Get<Text> ("TimerText").text);
		Assert.Equal (Color.white, Get<Text> ("TimerText").color);
		Run ("wait 2");
		Assert.Equal (Color.red, Get<Text> ("TimerText").color);
		Assert.Equal (1, Count ("[sound] TimerTick"));
		Run ("enter PowerUp SportsCar");
		Assert.True (Find ("PowerUp").activeSelf);
		Run ("enter PowerUp PlayerBody");
		Assert.False (Find ("PowerUp").activeSelf);
		Assert.InRange (Get<Timer> ("Timer").time, 19f, 20f);
		Assert.False (Get<AudioSource> ("Timer").loop);
		// After 18 s more, roughly 1 to 2 s remain and a second tick has played; the failed panel
		// appears within the following 0.5 s.
		Run ("wait 18");
		Assert.Equal (2, Count ("[sound] TimerTick"));
		Assert.False (Find ("LevelFailedPanel").activeSelf);
		Run ("wait 0.5");
		Assert.True (Find ("LevelFailedPanel").activeSelf);
		// Once the level has failed, IncreaseTime leaves the time under one second, and only the
		// one failure ad is counted.
		Run ("wait 1", "call Timer IncreaseTime");
		Assert.Equal (1, Count ("[ad]"));
		Assert.True (Get<Timer> ("Timer").time < 1f);
	}

	/// <summary>
	/// Falling off the terrain fails the level immediately. The security alarm starts sounding when
	/// the player enters and fails the level between 2.9 and 3.1 s later.
	/// </summary>
	[Fact]
	public void LeavingTheTerrainFailsAtOnceAndTheAlarmAfterThreeSeconds () {
		Load ("Level");
		Run ("enter OutOfTerrain PlayerBody");
		Assert.True (Find ("LevelFailedPanel").activeSelf);

		Load ("Level");
		Run ("enter SecurityAlarm PlayerBody", "enter SecurityAlarm SportsCar");
		Assert.True (Get<AudioSource> ("SecurityAlarm").enabled);
		Run ("wait 2.9");
		Assert.False (Find ("LevelFailedPanel").activeSelf);
		Run ("wait 0.2");
		Assert.True (Find ("LevelFailedPanel").activeSelf);
	}

	/// <summary>
	/// Each row lists the cars that must still be active after the first frame for that
	/// LevelsUnlocked value. With 0 or 4 stored, none of the listed cars stays active. Every other
	/// listed car must be inactive or gone, and the null check counts a missing car the same as an
	/// inactive one.
	/// </summary>
	[Theory]
	[InlineData (0)]
	[InlineData (2, "Level3Car1", "Level3Car2")]
	[InlineData (4)]
	[InlineData (9, "Level10Car1")]
	public void TrafficKeepsOnlyTheLevelsCars (int unlocked, params string [] kept) {
		PlayerPrefs.SetInt ("LevelsUnlocked", unlocked);
		Load ("Level");
		Run ("wait 0.02");
		foreach (var car in new [] { "Level1Car1", "Level2Car1", "Level3Car1", "Level3Car2", "Level4Car1", "Level6Car1", "Level7Car1", "Level9Car1", "Level10Car1" })
			Assert.Equal (System.Array.IndexOf (kept, car) >= 0, Find (car) != null && Find (car).activeSelf);
	}

	/// <summary>
	/// Parking needs both triggers: with only the first, the fill stays at 0; half a second into
	/// the second it is partly filled. By 1.1 s the bus is kinematic, the spot turns green and the
	/// passengers start walking.
	/// </summary>
	[Fact]
	public void BusParksBoardsThreePassengersAndReachesTheDestination () {
		Load ("Level");
		Run ("enter BusStop1 BusCollider", "enter ParkingTrigger1 BusBody", "wait 0.5");
		Assert.Equal (0f, Get<Image> ("ParkingImage").fillAmount);
		Run ("enter ParkingTrigger2 BusBody", "wait 0.5");
		Assert.InRange (Get<Image> ("ParkingImage").fillAmount, 0.3f, 0.7f);
		Run ("wait 0.6");
		Assert.Equal (0.5f, Get<Animator> ("Passenger1").parameters ["Forward"]);
		Assert.True (Get<Rigidbody> ("PlayerCar0").isKinematic);
		Assert.Equal (Color.green, Get<SpriteRenderer> ("BusStopParking").color);

		// Two boarded passengers are not enough. The hint appears only after the third, when the
		// bus is released, the stop is disabled and the destination is shown.
		Run ("enter Passenger1 BusCollider", "enter Passenger2 BusCollider");
		Assert.False (Find ("HintPanel").activeSelf);
		Run ("enter Passenger3 BusCollider", "wait 0.04");
		Assert.Equal ("Great Job! Now take them to the destination", Get<Text> ("HintText").text);
		Assert.False (Get<Rigidbody> ("PlayerCar0").isKinematic);
		Assert.False (Find ("BusStopParking").activeSelf);
		Assert.False (Get<BoxCollider> ("BusStop1").enabled);
		Assert.True (Find ("Destination").activeSelf);

		// Reaching the destination completes the level, shows the passengers there and plays one
		// ad.
		Run ("enter Destination BusCollider", "wait 0.1");
		Assert.True (Find ("LevelCompletedPanel").activeSelf);
		Assert.True (Find ("DestinationPassengers").activeSelf);
		Assert.Equal (1, Count ("[ad]"));
	}

	/// <summary>
	/// Each opening or closing of the fence or garage plays its sound once, so one enter and one
	/// exit give two sounds.
	/// </summary>
	[Fact]
	public void DoorsOpenForThePlayerAndCloseBehind () {
		Load ("Level");
		Run ("enter Fence PlayerBody");
		Assert.Equal ("FenceOpening", Get<Animator> ("Fence").state);
		Assert.False (Find ("FenceRedLight").activeSelf);
		Assert.True (Find ("FenceGreenLight").activeSelf);
		Assert.Equal (1, Count ("[sound] FenceSound"));
		Run ("exit Fence PlayerBody");
		Assert.Equal ("FenceClosing", Get<Animator> ("Fence").state);
		Assert.True (Find ("FenceRedLight").activeSelf);
		Assert.Equal (2, Count ("[sound] FenceSound"));
		Run ("enter Garage PlayerBody", "exit Garage PlayerBody");
		Assert.Equal ("GarageClosing", Get<Animator> ("Garage").state);
		Assert.Equal (2, Count ("[sound] GarageSound"));

		// The 0.04 s wait between one enter and one exit is expected to produce exactly two stay
		// messages.
		Run ("enter GarageInside PlayerBody", "wait 0.04", "exit GarageInside PlayerBody");
		Assert.Equal (1, Count ("Vehicle Entered in Garage.."));
		Assert.Equal (2, Count ("Vehicle Staying in Garage.."));
		Assert.Equal (1, Count ("Vehicle Exit the Garage.."));
	}

	/// <summary>
	/// The end trigger switches to the explosion camera and hides the controls. After about 3 s the
	/// car is replaced by a wreck and particles, the explosion sound plays once and the level
	/// completes. The shake then lasts less than a second and leaves the camera back at the origin.
	/// </summary>
	[Fact]
	public void EndingBlowsUpTheCarShakesTheCameraAndCompletes () {
		Load ("Level");
		Run ("enter EndTrigger PlayerCar0");
		Assert.True (Find ("ExplosionCamera").activeSelf);
		Assert.False (Find ("MainCamera").activeSelf);
		Assert.False (Find ("VehicleControls").activeSelf);
		Run ("wait 3.02");
		Assert.Null (Find ("PlayerCar0"));
		Assert.True (Find ("CarWreck(Clone)").activeInHierarchy);
		Assert.True (Find ("ExplosionParticles(Clone)").activeInHierarchy);
		Assert.Equal (1, Count ("[sound] Explosion"));
		Assert.True (Find ("LevelCompletedPanel").activeSelf);
		Run ("wait 0.02");
		Assert.True (Get<CameraShake> ("ExplosionCamera").enabled);
		Assert.NotEqual (new Vector3 (), Find ("ExplosionCamera").transform.position);
		Run ("wait 1");
		Assert.False (Get<CameraShake> ("ExplosionCamera").enabled);
		Assert.Equal (new Vector3 (), Find ("ExplosionCamera").transform.position);
	}

	/// <summary>
	/// The hood camera body goes from no interpolation to Interpolate after the first frame. The
	/// fan turns 90 degrees per second, 1.8 degrees over the 0.02 s wait, and the check uses three
	/// decimal places.
	/// </summary>
	[Fact]
	public void ResetReloadsHoodCameraFixesInterpolationFanTurns () {
		Load ("Level");
		var body = Get<Rigidbody> ("HoodCamera");
		var fan = Find ("Fan").transform;
		float y = fan.rotation.eulerAngles.y;
		Assert.Equal (RigidbodyInterpolation.None, body.interpolation);
		Run ("wait 0.02");
		Assert.Equal (RigidbodyInterpolation.Interpolate, body.interpolation);
		Assert.Equal (y + 90f * 0.02f, fan.rotation.eulerAngles.y, 3);

		// Key R reloads the scene and destroys the old rigidbody, which Unity's bool conversion
		// then reports as false.
		Run ("key R");
		Assert.False (body);
		Assert.Equal ("Level", SceneManager.GetActiveScene ().name);
	}
}
