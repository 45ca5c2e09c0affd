using DestroyIt;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built in code the way the scene files would hold them: objects, names, tags,
/// components, field values and children. "Menu" is build index 0 and "Game" index 1.
/// </summary>
public static class Scenes {

	public static void Register () {
		Engine.AddScene ("Menu", Menu);
		Engine.AddScene ("Game", Game);
	}

	/// <summary>
	/// Loads a scene as the engine does, at the end of a frame, then runs its first frame.
	/// </summary>
	public static void Open (string scene) {
		SceneManager.LoadScene (scene);
		Engine.Step ();
		Engine.Step ();
	}

	static GameObject Make (string name, Transform parent = null, Vector3 position = default) {
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	static T Make<T> (string name, Transform parent = null, Vector3 position = default) where T : Component {
		return Make (name, parent, position).AddComponent<T> ();
	}

	static GameObject Hidden (string name, Transform parent) {
		GameObject go = Make (name, parent);
		go.SetActive (false);
		return go;
	}

	static Text Label (string name, Transform parent, string text) {
		Text label = Make<Text> (name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// A button with a lock object and a lock text, as on the bike and map select panels.
	/// </summary>
	static GameObject Locked (string name, Transform parent, out GameObject padlock, out Text lockText) {
		GameObject button = Make<Button> (name, parent).gameObject;
		padlock = Make (name + "Lock", button.transform);
		lockText = Make<Text> (name + "LockText", button.transform);
		return button;
	}

	static void Menu () {
		Transform canvas = Make ("Canvas").transform;
		MenuManager menu = Make<MenuManager> ("MenuManager");
		menu.mainPanel.mainPanelprefab = Make ("MainPanel", canvas);
		menu.exitPanel = Hidden ("ExitPanel", canvas);
		menu.resultsPanel.resultsPanelprefab = Hidden ("ResultsPanel", canvas);

		MenuManager.SettingsPanel settings = menu.settingsPanel;
		settings.settingPanelPrefab = Make ("SettingsPanel", canvas);
		Transform panel = settings.settingPanelPrefab.transform;
		settings.soundToggle = Make<Toggle> ("SoundToggle", panel);
		settings.musicToggle = Make<Toggle> ("MusicToggle", panel);
		settings.qualityText = Label ("QualityText", panel, "Quality");
		settings.qualitySlider = Make<Slider> ("QualitySlider", panel);
		settings.qualityToggles = new [] { Make<Toggle> ("Quality1", panel), Make<Toggle> ("Quality2", panel), Make<Toggle> ("Quality3", panel), Make<Toggle> ("Quality4", panel) };
		settings.diffText = Label ("DifficultyText", panel, "Difficulty");
		settings.diffSlider = Make<Slider> ("DifficultySlider", panel);
		settings.diffToggles = new [] { Make<Toggle> ("Easy", panel), Make<Toggle> ("Hard", panel) };
		settings.control1 = Make<Toggle> ("Control1", panel);
		settings.control2 = Make<Toggle> ("Control2", panel);
		settings.autoGas = Make<Toggle> ("AutoGasToggle", panel);
		ColorChanger tint = Make<ColorChanger> ("SoundButton", panel);
		tint.gameObject.AddComponent<Image> ();
		Make<Image> ("IconImage", tint.transform);
		tint.originalColor = Color.white;
		tint.changeColor = Color.green;

		MenuManager.SelectCarPanel bikes = menu.selectCarPanel;
		bikes.selectCarPanelprefab = Make ("BikeSelectPanel", canvas);
		panel = bikes.selectCarPanelprefab.transform;
		bikes.car1 = Locked ("Bike1", panel, out bikes.car1Lock, out bikes.car1LockText);
		bikes.car2 = Locked ("Bike2", panel, out bikes.car2Lock, out bikes.car2LockText);
		bikes.car3 = Locked ("Bike3", panel, out bikes.car3Lock, out bikes.car3LockText);

		menu.selectMapPanel.selectMapPanelprefab = Make ("MapSelectPanel", canvas);
		panel = menu.selectMapPanel.selectMapPanelprefab.transform;
		menu.selectMapPanel.map1 = Locked ("Map2", panel, out menu.selectMapPanel.map1Lock, out menu.selectMapPanel.map1LockText);
		menu.loadingPanel = Make ("LoadingPanel", canvas);

		RateDialog rate = Make<RateDialog> ("RateDialog");
		rate.packageName = "com.example.bikeride";
		rate.developerName = "Example Studio";
		rate.RatePanel = Make ("RatePanel", canvas);
		Make<Ads> ("Ads");
	}

	static void Game () {
		GameManager game = Make<GameManager> ("GameManager");
		game.canvasController = Make<CanvasController> ("Canvas");
		Transform canvas = game.canvasController.transform;

		GameManager.ControlPanel controls = game.controlPanel;
		controls.controlPanelPrefab = Make ("ControlPanel", canvas);
		Transform panel = controls.controlPanelPrefab.transform;
		controls.arrowControl = Make ("ArrowPanel", panel);
		controls.arrowControlAG = Make ("ArrowAutoGasPanel", panel);
		controls.tiltControl = Make ("TiltPanel", panel);
		controls.tiltControlAG = Make ("TiltAutoGasPanel", panel);
		controls.distanceText = Make<Text> ("Distance", panel);
		controls.speedText = Make<Text> ("Speed", panel);
		controls.gearText = Make<Text> ("Gear", panel);
		controls.fuelSlider = Make<Slider> ("Fuel", panel);
		controls.countDownText = Make<Text> ("CountDown", panel);
		controls.movePanel = Make ("MovePanel", panel);
		controls.fadePanel = Hidden ("FadePanel", panel);
		controls.fadePanel.AddComponent<Animator> ();
		game.pauseButton = Make ("PauseButton", panel);

		game.pausePanel.pausePanelPrefab = Make ("PausePanel", canvas);
		panel = game.pausePanel.pausePanelPrefab.transform;
		game.pausePanel.refuelButton = Make ("RefuelButton", panel);
		game.pausePanel.menuButton = Make ("MenuButton", panel);
		game.pausePanel.resumeButton = Make ("ResumeButton", panel);
		game.pausePanel.titleText = Label ("PauseTitle", panel, "Paused");

		game.outOfFuelPanel.outOfFuelPanelPrefab = Make ("OutOfFuelPanel", canvas);
		panel = game.outOfFuelPanel.outOfFuelPanelPrefab.transform;
		game.outOfFuelPanel.refuelButton = Make ("RefuelButton", panel);
		game.outOfFuelPanel.menuButton = Make ("MenuButton", panel);
		game.outOfFuelPanel.titleText = Label ("OutOfFuelTitle", panel, "Out of fuel");

		game.tankPanel.tankPanelPrefab = Make ("TankPanel", canvas);
		game.tankPanel.titleText = Label ("TankTitle", game.tankPanel.tankPanelPrefab.transform, "Tank filled");
		game.tapToStartPanel = Make ("TapToStartPanel", canvas);
		game.loadingPanel = Make ("LoadingPanel", canvas);

		GameObject camera = Make ("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.AddComponent<BikeCamera> ();

		// The first map has an obstacle and water ahead of its spawn points; the second lies far off.
		game.firstMap.firstMapPrefab = Map ("Map1", 0f, out game.firstMap.spawnPoints);
		game.secondMap.secondMapPrefab = Map ("Map2", 1000f, out game.secondMap.spawnPoints);
		game.maps = new [] { game.firstMap.firstMapPrefab, game.secondMap.secondMapPrefab };
		Transform map = game.firstMap.firstMapPrefab.transform;
		GameObject obstacle = Make ("Laci", map, new Vector3 (0f, 0.5f, 30f));
		obstacle.AddComponent<Rigidbody> ();
		obstacle.AddComponent<Collider> ().radius = 1f;
		obstacle.AddComponent<Laci> ();
		Collider water = Make<Collider> ("Water", map, new Vector3 (0f, 0f, 60f));
		water.radius = 5f;
		water.isTrigger = true;
		water.gameObject.AddComponent<WaterTrigger> ();

		game.carPrefabs = new GameObject [4];
		for (int i = 0; i < 4; i++) {
			GameObject bike = Make ("Bike" + i);
			bike.tag = "Player";
			bike.AddComponent<Rigidbody> ();
			bike.AddComponent<BikeControl> ().maxSpeed = 30f + 5f * i;
			bike.AddComponent<Collider> ();
			Make<Collider> ("PlayerBody", bike.transform, new Vector3 (0f, 1f, 0f)).tag = "PlayerBody";
			Engine.Prefab (bike);
			game.carPrefabs [i] = bike;
		}

		Traffic ();

		GameObject bulb = Make ("Bulb", null, new Vector3 (-10f, 4f, 0f));
		bulb.AddComponent<TagHolder> ().tags.Add (Tag.Powered);
		bulb.AddComponent<PoweredTag> ();
		Hidden ("Flash", bulb.transform).AddComponent<BulbFlash> ();
	}

	static GameObject Map (string name, float x, out Transform[] spawnPoints) {
		GameObject map = Make (name, null, new Vector3 (x, 0f, 0f));
		spawnPoints = new Transform [4];
		for (int i = 0; i < 4; i++)
			spawnPoints [i] = Make ("Spawn" + (i + 1), map.transform, new Vector3 (x, 0f, -4f * i)).transform;
		return map;
	}

	/// <summary>
	/// A path of three waypoints between two junctions, the second with its lights on, and a parked
	/// car marker. The path's gizmo pass names and links its waypoints, as the editor does when the
	/// scene is saved; the path's ends and the junctions are linked by hand.
	/// </summary>
	static void Traffic () {
		AIContoller traffic = Make<AIContoller> ("Traffic", null, new Vector3 (40f, 0f, 0f));
		traffic.AIVehicle.maxVehicles = 4;
		traffic.AIVehicle.AIVehiclePerfabs = new [] { AICar<CarController> ("Car"), AICar<AIVehicle> ("Van") };
		Transform root = traffic.transform;

		VehicleWays start = Make<VehicleWays> ("Junction1", root, new Vector3 (40f, 0f, -20f));
		GameObject path = Make ("Path", root);
		path.AddComponent<VehiclePath> ();
		for (int i = 0; i < 3; i++)
			Make ((i + 1).ToString (), path.transform, new Vector3 (40f, 0f, 60f * i));
		Engine.Send (path, "OnDrawGizmos");
		VehicleWays end = Make<VehicleWays> ("Junction2", root, new Vector3 (40f, 0f, 140f));

		VehicleWay first = path.transform.Find ("1").GetComponent<VehicleWay> ();
		VehicleWay last = path.transform.Find ("3").GetComponent<VehicleWay> ();
		first.way_before = start.transform;
		start.way1 = first.transform;
		last.way_next = end.transform;
		end.way1 = last.transform;
		end.traffic = true;
		end.TrafficTime = 5f;
		end.TrafficWays1 = new [] { last.transform };
		end.TrafficWays2 = new [] { path.transform.Find ("2") };

		Make<VehicleParked> ("Parked", root, new Vector3 (200f, 0f, 0f));
	}

	static GameObject AICar<T> (string name) where T : AIVehicle {
		GameObject car = Make (name);
		car.tag = "Vehicle";
		car.AddComponent<T> ();
		car.AddComponent<Collider> ().radius = 1.5f;
		Make<Collider> ("Body", car.transform).tag = "carcollider";
		Engine.Prefab (car);
		return car;
	}
}
