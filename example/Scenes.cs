using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes in code, with the objects that the scripts need and the names, tags and
/// parents that they check. Build index 0 is the main menu, 1 the level.
/// </summary>
public static class Scenes {

	public static void Add () {
		Engine.AddScene ("MainMenu", MainMenu);
		Engine.AddScene ("Level", Level);
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true, string tag = "Untagged") {
		var go = new GameObject (name) { tag = tag };
		go.transform.parent = parent ? parent.transform : null;
		go.SetActive (active);
		return go;
	}

	static T Make<T> (string name, GameObject parent = null, bool active = true, string tag = "Untagged") where T : Component, new() {
		return Make (name, parent, active, tag).AddComponent<T> ();
	}

	static Animator Door (GameObject door, string closing, string opening, string parameter) {
		var anim = door.AddComponent<Animator> ();
		anim.state = closing;
		anim.transitions.Add ((closing, parameter, true, opening));
		anim.transitions.Add ((opening, parameter, false, closing));
		return anim;
	}

	static void MainMenu () {
		var menus = Make<MenusManager> ("MenusManager");
		menus.gameObject.AddComponent<AudioSource> ();
		menus.buttonSound = new AudioClip ("ButtonClick");
		menus.mainMenu = Make ("MainMenuPanel");
		menus.characterSelectionMenu = Make ("CharacterSelectionPanel");
		menus.modeMenu = Make ("ModePanel");
		menus.racingLevelSelectionMenu = Make ("RacingLevelsPanel");
		menus.timedLevelSelectionMenu = Make ("TimedLevelsPanel");
		menus.rewardedVideoPanel = Make ("RewardedVideoPanel", active: false);
		menus.congratulationsPanel = Make ("CongratulationsPanel", active: false);
		menus.exitPanel = Make ("ExitPanel", active: false);
		menus.cameraParticles = Make ("CameraParticles");
		menus.soundManager = Make ("SoundManager");
		menus.levels = new GameObject [10];
		menus.timedLevels = new GameObject [10];
		for (int i = 0; i < 10; i++) {
			menus.levels [i] = Make<Button> ("RacingLevel" + i, menus.racingLevelSelectionMenu).gameObject;
			menus.timedLevels [i] = Make<Button> ("TimedLevel" + i, menus.timedLevelSelectionMenu).gameObject;
			menus.levels [i].transform.position = menus.timedLevels [i].transform.position = new Vector3 (i, 0, 0);
			menus.levels [i].GetComponent<Button> ().interactable = menus.timedLevels [i].GetComponent<Button> ().interactable = false;
		}
		menus.rewardedVideoBtnRacing = Make<Button> ("RacingRewardedVideoButton", menus.racingLevelSelectionMenu).gameObject;
		menus.rewardedVideoBtnTimed = Make<Button> ("TimedRewardedVideoButton", menus.timedLevelSelectionMenu).gameObject;

		var players = Make<CharacterSelection> ("Players");
		menus.players = players.gameObject;
		foreach (var car in new [] { "CarClassC", "CarClassB", "CarClassA", "CarClassS" })
			Make (car, players.gameObject);
		players.buttonClickSound = Make ("ButtonClickSound");
		players.selectButton = Make<Button> ("SelectButton", menus.characterSelectionMenu).gameObject;
		players.unlockAllButton = Make<Button> ("UnlockAllButton", menus.characterSelectionMenu, false).gameObject;
		players.playerName = Make<Text> ("PlayerName", menus.characterSelectionMenu);

		Make<IAPManager> ("IAPManager");

		var loader = Make<PreLoader> ("LoadingCanvas");
		menus.loadingCanvas = loader.gameObject;
		loader.loadingScreen = Make ("LoadingScreen", loader.gameObject, false);
		loader.slider = Make<Slider> ("LoadingSlider", loader.loadingScreen);
		loader.loadingText = Make<Text> ("LoadingText", loader.loadingScreen);

		var picker = Make<ColorPickerBySliders> ("ColorPicker");
		picker.redSlider = Make<Slider> ("RedSlider", picker.gameObject);
		picker.greenSlider = Make<Slider> ("GreenSlider", picker.gameObject);
		picker.blueSlider = Make<Slider> ("BlueSlider", picker.gameObject);
	}

	static void Level () {
		var game = Make<GamePlayManager> ("GamePlayManager");
		game.gameObject.AddComponent<AudioSource> ();
		game.buttonClickAudio = new AudioClip ("ButtonClick");
		game.levelCompletedAudio = new AudioClip ("LevelCompleted");
		game.levelFailedAudio = new AudioClip ("LevelFailed");
		game.countdownAudio = new AudioClip ("Countdown");
		game.isMusicOn = true;
		game.rccCameraScript = Make<RCC_Camera> ("MainCamera");

		// The cars' root is tagged Vehicle, each car Player, each body Vehicle; car 0 is also the bus.
		var playerCars = Make ("PlayerCars", tag: "Vehicle");
		playerCars.AddComponent<BoxCollider> ();
		game.selectedCharacter = new GameObject [4];
		for (int i = 0; i < 4; i++) {
			game.selectedCharacter [i] = Make ("PlayerCar" + i, playerCars, tag: "Player");
			game.selectedCharacter [i].AddComponent<Rigidbody> ();
			game.selectedCharacter [i].AddComponent<BoxCollider> ();
			Make<BoxCollider> ("PlayerBody", game.selectedCharacter [i], tag: "Vehicle");
		}
		Make<BoxCollider> ("BusCollider", game.selectedCharacter [0], tag: "busCollider");
		Make<BoxCollider> ("BusBody", game.selectedCharacter [0], tag: "BodyCollider");
		Make<BoxCollider> ("SportsCar");

		game.AICars = Make ("AICars");
		Make<BoxCollider> ("AIBody", game.AICars);
		game.timedLevels = new [] { Make ("AICar0", game.AICars, false), Make ("AICar1", game.AICars, false), Make ("AICar2", game.AICars, false) };
		game.AIWaypoints = Make ("AIWaypoints");
		game.controls = Make ("Controls");
		game.countdownTimer = Make<Text> ("CountdownText", Make ("CountdownPanel"));
		game.redLight = Make ("RedLight");
		game.greenLight = Make ("GreenLight", active: false);
		game.aiCarBarrier = Make ("AICarBarrier");
		game.pausePanel = Make ("PausePanel", active: false);
		game.levelFailedPanel = Make ("LevelFailedPanel", active: false);
		game.levelCompletedPanel = Make ("LevelCompletedPanel", active: false);
		game.settingsPanel = Make ("SettingsPanel", active: false);

		game.finishRace = Make<FinishRace> ("FinishLine");
		game.finishRace.gameObject.AddComponent<BoxCollider> ();
		game.finishRace.lapsText = Make<Text> ("LapsText");
		game.finishRace.gamePlayManager = game;

		game.levelTimer = Make<Timer> ("Timer");
		game.levelTimer.gameObject.AddComponent<AudioSource> ();
		game.levelTimer.gameplayManager = game;
		game.levelTimer.timerLabel = Make<Text> ("TimerText");
		game.levelTimer.timerTickTick = new AudioClip ("TimerTick");
		game.levelTimer.powerUp = new AudioClip ("PowerUp");

		var powerUp = Make<PowerUpTimer> ("PowerUp");
		powerUp.gameObject.AddComponent<BoxCollider> ();
		powerUp.myTimer = game.levelTimer;

		var outOfTerrain = Make<OutOfTerrainLevelFail> ("OutOfTerrain");
		outOfTerrain.gameObject.AddComponent<BoxCollider> ();
		outOfTerrain.gameplayManager = game;

		var alarm = Make<SecurityAlarm> ("SecurityAlarm");
		alarm.gameObject.AddComponent<BoxCollider> ();
		alarm.gameObject.AddComponent<AudioSource> ().enabled = false;
		alarm.gameplayManamger = game;

		var traffic = Make<CarManager> ("CarManager");
		traffic.level1Car1 = Make ("Level1Car1", active: false);
		traffic.level2Car1 = Make ("Level2Car1", active: false);
		traffic.level3Car1 = Make ("Level3Car1", active: false);
		traffic.level3Car2 = Make ("Level3Car2", active: false);
		traffic.level4Car1 = Make ("Level4Car1", active: false);
		traffic.level6Car1 = Make ("Level6Car1", active: false);
		traffic.level7Car1 = Make ("Level7Car1", active: false);
		traffic.level9Car1 = Make ("Level9Car1", active: false);
		traffic.level10Car1 = Make ("Level10Car1", active: false);

		var stop = Make<LevelMechanics> ("BusStop1");
		stop.gameObject.AddComponent<BoxCollider> ();
		stop.gameObject.AddComponent<ParticleSystem> ();
		stop.gameplayManager = game;
		stop.passBusStop1 = stop.gameObject;
		stop.parking1 = Make<SpriteRenderer> ("BusStopParking", stop.gameObject).gameObject;
		stop.parking1.GetComponent<SpriteRenderer> ().color = Color.red;
		stop.parkingImage = Make<Image> ("ParkingImage", active: false);
		stop.hintPanel = Make ("HintPanel", active: false);
		Make<Text> ("HintTitle", stop.hintPanel);
		Make<Text> ("HintText", stop.hintPanel);
		for (int i = 1; i <= 2; i++) {
			var parking = Make<ParkingTrigger> ("ParkingTrigger" + i, stop.gameObject);
			parking.gameObject.AddComponent<BoxCollider> ();
			parking.levelMech = stop;
			parking.triggerNo = i;
		}
		var passengers = new GameObject [3];
		for (int i = 0; i < 3; i++) {
			passengers [i] = Make<Animator> ("Passenger" + (i + 1), stop.gameObject).gameObject;
			passengers [i].AddComponent<BoxCollider> ();
			passengers [i].AddComponent<Passenger> ().levelMech = stop;
		}
		stop.passenger1 = passengers [0];
		stop.passenger2 = passengers [1];
		stop.passenger3 = passengers [2];

		var destination = Make<DestinationMechanics> ("Destination", active: false);
		stop.passDestination = destination.gameObject;
		destination.gameObject.AddComponent<BoxCollider> ();
		destination.gameObject.AddComponent<ParticleSystem> ();
		destination.gameplayManager = game;
		destination.parking1 = Make<SpriteRenderer> ("DestinationParking", destination.gameObject).gameObject;
		destination.parking1_Indicator = Make ("DestinationIndicator", destination.gameObject);
		destination.destinationPassengerParent = Make ("DestinationPassengers", destination.gameObject, false);
		destination.passenger1 = Make<Animator> ("DestinationPassenger1", destination.destinationPassengerParent).gameObject;
		destination.passenger2 = Make<Animator> ("DestinationPassenger2", destination.destinationPassengerParent).gameObject;
		destination.passenger3 = Make<Animator> ("DestinationPassenger3", destination.destinationPassengerParent).gameObject;

		foreach (var kind in new [] { "Fence", "Garage" }) {
			var door = Make<GarageDoor> (kind, tag: kind);
			door.gameObject.AddComponent<BoxCollider> ();
			door.gameObject.AddComponent<AudioSource> ();
			Door (door.gameObject, kind + "Closing", kind + "Opening", kind + "Open");
			door.gameplayManager = game;
			door.fenceSound = new AudioClip ("FenceSound");
			door.garageSound = new AudioClip ("GarageSound");
			door.terminalLight = Make (kind + "TerminalLight");
			Make (kind + "RedLight", door.terminalLight, false);
			Make (kind + "YellowLight", door.terminalLight, false);
			Make (kind + "GreenLight", door.terminalLight, false);
		}

		// Prefabs live under an inactive holder; their copies are active.
		var prefabs = Make ("Prefabs", active: false);
		var end = Make<EndGame> ("EndTrigger");
		end.gameObject.AddComponent<BoxCollider> ();
		end.gameObject.AddComponent<AudioSource> ();
		end.explosionSound = new AudioClip ("Explosion");
		end.gameplayManager = game;
		end.mainCamera = game.rccCameraScript.gameObject;
		end.explosionCam = Make ("ExplosionCamera", active: false);
		end.explosionCam.AddComponent<CameraShake> ().enabled = false;
		end.vehicleControls = Make ("VehicleControls");
		end.miniMapView = Make ("MiniMap");
		end.destructCar = game.selectedCharacter [0].AddComponent<DestructableCar> ();
		end.destructCar.destructedVersion = Make ("CarWreck", prefabs);
		end.destructCar.destructionParticles = Make<ParticleSystem> ("ExplosionParticles", prefabs).gameObject;

		Make<GameComplete> ("GarageInside").gameObject.AddComponent<BoxCollider> ();
		Make<RCC_HoodCamera> ("HoodCamera").gameObject.AddComponent<Rigidbody> ().interpolation = RigidbodyInterpolation.Interpolate;
		var reset = Make<RCCResetScene> ("SceneReset");
		reset.gameObject.AddComponent<RCC_ResetScene> ();
		var fan = Make<FanRotation> ("Fan");
		fan.rotateYSpeed = 90;
	}
}
