/*
 * Drives the game's Menu and Game scenes frame by frame through one shared engine, and checks what
 * the player sees and what is saved in PlayerPrefs. The constructor resets the shared statics and
 * sends Console output to a per-test writer before opening Menu, so each test starts from the same
 * state and can match logged ad, share and URL lines. Small helpers find objects by name in
 * Engine.objects. Tap runs an action, then its frame, then a second frame when that frame switched
 * scene. Tests then step or wait simulated time and compare UI text, active panels, prefs and
 * transforms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DestroyIt;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each part of the game run through the example's scenes as the program runs it: one engine,
/// shared, so the tests run one at a time, each from cleared prefs and a fresh Menu.
/// </summary>
public class GameTests {

	/// <summary>
	/// Collects everything the game writes to Console during one test. Tests match ad, share and
	/// Open URL lines against its accumulated text, often with EndsWith so that only the latest
	/// lines count.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	/// <summary>
	/// A static constructor runs once, before the first instance. xUnit creates a new instance for
	/// every test, so this keeps scene registration to a single run.
	/// </summary>
	static GameTests () {
		Scenes.Register ();
	}

	/// <summary>
	/// This is the per-test reset. Prefs are cleared, ad loads succeed, videos finish, the
	/// accelerometer has no sideways tilt and the quit flag is off. Console is redirected before
	/// Menu opens, so the banner line logged at startup lands in this test's writer.
	/// </summary>
	public GameTests () {
		PlayerPrefs.DeleteAll ();
		AdRequest.failLoads = false;
		Advertisement.result = ShowResult.Finished;
		Input.acceleration = new Vector3 (0f, 0f, -1f);
		Engine.quit = false;
		Console.SetOut (output);
		Scenes.Open ("Menu");
	}

	/// <summary>
	/// First throws if no object has that name, so a wrong or destroyed name fails at the lookup.
	/// With duplicates the first match in Engine.objects wins, which Get&lt;AIVehicle&gt;("AICar")
	/// relies on.
	/// </summary>
	static GameObject Obj (string name) => Engine.objects.First (g => g.name == name);
	static T Get<T> (string name) => Obj (name).GetComponent<T> ();
	static string Text (string name) => Get<Text> (name).text;
	static bool Active (string name) => Obj (name).activeInHierarchy;
	/// <summary>
	/// Lists every active object whose name ends in Panel, leaving out RatePanel so the rate prompt
	/// does not count. Tests compare the result with a one-element array to prove exactly one panel
	/// is shown.
	/// </summary>
	static string[] ActivePanels () => Engine.objects.Where (g => g.activeInHierarchy && g.name.EndsWith ("Panel") && g.name != "RatePanel").Select (g => g.name).ToArray ();
	static MenuManager Menu => Get<MenuManager> ("MenuManager");
	static GameManager Game => Get<GameManager> ("GameManager");
	static CanvasController Canvas => Game.canvasController;
	/// <summary>
	/// Looks the bike up by tag on each use, because the Game scene spawns whichever bike was
	/// chosen. Outside a ride FindGameObjectWithTag finds nothing, and reading .transform then
	/// fails.
	/// </summary>
	static Transform Bike => GameObject.FindGameObjectWithTag ("Player").transform;
	/// <summary>
	/// Waypoints are children of Path named by their number, so Waypoint(2) is the child called
	/// "2".
	/// </summary>
	static Transform Waypoint (int n) => Obj ("Path").transform.Find (n.ToString ());

	/// <summary>
	/// A UI event, then its frame, and the first frame of a scene that it loads.
	/// </summary>
	static void Tap (Action action) {
		action ();
		// Step returns true when the frame it ran loaded a scene, as the summary above describes.
		// A second Step then runs that scene's first frame; without it, assertions would see the
		// load but not the new scene's startup.
		if (Engine.Step ())
			Engine.Step ();
	}

	/// <summary>
	/// Selecting map 0 starts a ride on the first map. Tap covers the Menu frame and also the Game
	/// scene's first frame.
	/// </summary>
	static void StartRide () => Tap (() => Menu.SelectMap (0));

	/// <summary>
	/// True if any spawn point lies within a thousandth of a unit of the bike.
	/// </summary>
	static bool AtSpawnPoint (Transform[] spawnPoints) => spawnPoints.Any (p => Vector3.Distance (p.position, Bike.position) < 0.001f);

	// Menu scene

	[Fact]
	public void MenuShowsOnePanelAtATimeAndEscapeGoesBackThenToExit () {
		// ChangeStatus(i) shows panels[i]: 0 main, 1 settings, 2 bike select, 3 map select, 4
		// loading. The loop variable is captured safely because Tap runs the lambda at once.
		string[] panels = { "MainPanel", "SettingsPanel", "BikeSelectPanel", "MapSelectPanel", "LoadingPanel" };
		for (int i = 0; i < panels.Length; i++) {
			Tap (() => Menu.ChangeStatus (i));
			Assert.Equal (new [] { panels [i] }, ActivePanels ());
		}
		// Escape from the loading panel returns to the main panel. A second Escape on the main
		// panel opens the exit prompt rather than quitting, and ExitGame then sets Engine.quit.
		Input.PressKey (KeyCode.Escape);
		Engine.Step ();
		Assert.Equal (new [] { "MainPanel" }, ActivePanels ());
		Input.PressKey (KeyCode.Escape);
		Engine.Step ();
		Assert.True (Active ("ExitPanel"));
		Tap (Menu.ExitGame);
		Assert.True (Engine.quit);
	}

	[Fact]
	public void SettingsAreSavedAppliedAndShownAgain () {
		Tap (() => Menu.Sound (false));
		Tap (() => Menu.QualityToggle (2));
		Tap (Menu.SelectControl2);
		Tap (() => Menu.AutoGas (true));
		Assert.Equal (0f, AudioListener.volume);
		Assert.Equal (2, QualitySettings.GetQualityLevel ());
		// Quality toggle 2 is stored as 3 while QualitySettings gets level 2, so the pref is one
		// above the toggle index. Sound off stores 0, control 2 stores 2, and auto gas stores 1.
		Assert.Equal ((0, 3, 2, 1), (PlayerPrefs.GetInt ("Sound"), PlayerPrefs.GetInt ("Quality"), PlayerPrefs.GetInt ("Control"), PlayerPrefs.GetInt ("AutoGas")));

		// Reopening Menu shows the saved prefs applied again at startup, with the volume still 0.
		// They are also shown back on the settings toggles: the third quality toggle is on and
		// Control2 is selected.
		Scenes.Open ("Menu");
		Assert.Equal (0f, AudioListener.volume);
		Tap (() => Menu.ChangeStatus (1));
		Assert.False (Get<Toggle> ("SoundToggle").isOn);
		Assert.Equal (new [] { false, false, true, false }, Menu.settingsPanel.qualityToggles.Select (t => t.isOn));
		Assert.Equal ((false, true), (Get<Toggle> ("Control1").isOn, Get<Toggle> ("Control2").isOn));
	}

	[Fact]
	public void BikeSelectShowsProgressToEachLockAndSavesTheBike () {
		// 30000 is past Bike1's 25000 threshold but short of Bike2's 50000. So Bike1 reads Open,
		// and Bike2 shows its progress, keeps its lock and is not interactable. Menu is reopened
		// so that it starts from the new distance.
		PlayerPrefs.SetInt ("Distance", 30000);
		Scenes.Open ("Menu");
		Tap (() => Menu.ChangeStatus (2));
		Assert.Equal ("Open", Text ("Bike1LockText"));
		Assert.Equal ("30000 /  50000", Text ("Bike2LockText"));
		Assert.True (Active ("Bike2Lock"));
		Assert.False (Get<Button> ("Bike2").interactable);

		// SelectCar saves the index and moves straight on to map selection.
		Tap (() => Menu.SelectCar (1));
		Assert.Equal (1, PlayerPrefs.GetInt ("Car"));
		Assert.Equal (new [] { "MapSelectPanel" }, ActivePanels ());
	}

	/// <summary>
	/// Each threshold is tested at the value and one below it. 25000, 50000 and 75000 unlock Bike1,
	/// Bike2 and Bike3, and 100000 unlocks Map2, so each comparison includes the threshold itself.
	/// </summary>
	[Theory]
	[InlineData (24999, false, false, false, false)]
	[InlineData (25000, true, false, false, false)]
	[InlineData (49999, true, false, false, false)]
	[InlineData (50000, true, true, false, false)]
	[InlineData (74999, true, true, false, false)]
	[InlineData (75000, true, true, true, false)]
	[InlineData (99999, true, true, true, false)]
	[InlineData (100000, true, true, true, true)]
	public void EachUnlockStartsAtItsDistance (int distance, bool bike1, bool bike2, bool bike3, bool map2) {
		PlayerPrefs.SetInt ("Distance", distance);
		Scenes.Open ("Menu");
		Tap (() => Menu.ChangeStatus (2));
		Tap (() => Menu.ChangeStatus (3));
		Assert.Equal (new [] { bike1, bike2, bike3, map2 }, new [] { "Bike1", "Bike2", "Bike3", "Map2" }.Select (b => Get<Button> (b).interactable));
		// While Map2 is locked, its text pairs the raw distance with the threshold, e.g. 24999
		// gives "24999 / 100000".
		Assert.Equal (map2 ? "Open" : distance + " / 100000", Text ("Map2LockText"));
	}

	[Fact]
	public void MapSelectShowsLoadingAndAnAdThenStartsTheRideOnThatMap () {
		Tap (() => Menu.ChangeStatus (3));
		// SelectMap is called without Tap so the loading panel can be checked before any frame
		// runs. Two frames later the interstitial has been logged and map 1 is saved. Map1 is
		// hidden and the bike stands on a second-map spawn point.
		Menu.SelectMap (1);
		Assert.True (Active ("LoadingPanel"));
		Engine.Step ();
		Engine.Step ();
		Assert.Contains ("[ad] interstitial shown", output.ToString ());
		Assert.Equal (1, PlayerPrefs.GetInt ("Map"));
		Assert.False (Obj ("Map1").activeSelf);
		Assert.True (AtSpawnPoint (Game.secondMap.spawnPoints));
	}

	[Fact]
	public void ResetDeletesEveryPrefAndReloadsTheMenu () {
		PlayerPrefs.SetInt ("Distance", 80000);
		Tap (() => Menu.ChangeStatus (2));
		// After the reset the distance reads 0, RateNumber reads 1 and only the main panel is
		// shown.
		Tap (Menu.ResetGame);
		Assert.Equal (0, PlayerPrefs.GetInt ("Distance"));
		Assert.Equal (1, PlayerPrefs.GetInt ("RateNumber"));
		Assert.Equal (new [] { "MainPanel" }, ActivePanels ());
	}

	[Fact]
	public void RatePromptShowsFromTheSecondLaunchAndLinksToTheStore () {
		// The constructor's Menu open is the first launch and shows no prompt; the next open shows
		// RatePanel. Share, MoreGames and ClickYes each log one line, and ClickYes also closes the
		// prompt.
		Assert.False (Active ("RatePanel"));
		Scenes.Open ("Menu");
		Assert.True (Active ("RatePanel"));
		RateDialog rate = Get<RateDialog> ("RateDialog");
		Tap (rate.Share);
		Tap (rate.MoreGames);
		Tap (rate.ClickYes);
		Assert.False (Active ("RatePanel"));
		Assert.Contains ("[share] Download this FREE game: \nhttps://play.google.com/store/apps/details?id=com.example.bikeride", output.ToString ());
		Assert.Contains ("Open URL: market://search?q=pub:Example Studio", output.ToString ());
		Assert.Contains ("Open URL: market://details?id=com.example.bikeride", output.ToString ());
	}

	[Theory]
	[InlineData ("ClickNo", 8)]
	[InlineData ("ClickRemindMeLater", 2)]
	[InlineData ("ClickYes", 0)]
	public void RatePromptReturnsAfterEachAnswerAtItsCount (string answer, int launchesUntilShown) {
		Scenes.Open ("Menu");
		RateDialog rate = Get<RateDialog> ("RateDialog");
		// Calls the answer by method name through reflection, so one theory covers all three
		// buttons. The loop then reopens Menu until the prompt returns or 12 launches pass.
		Tap (() => typeof (RateDialog).GetMethod (answer).Invoke (rate, null));
		int launches = 0;
		do {
			Scenes.Open ("Menu");
			launches++;
		} while (!Active ("RatePanel") && launches < 12);
		// A prompt that does not return within 12 launches counts as 0, which is what ClickYes
		// expects. ClickNo waits 8 launches and ClickRemindMeLater 2. When the prompt returns,
		// RateNumber reads 1 and RateDialog 0.
		Assert.Equal (launchesUntilShown, Active ("RatePanel") ? launches : 0);
		if (launchesUntilShown > 0)
			Assert.Equal ((1, 0), (PlayerPrefs.GetInt ("RateNumber"), PlayerPrefs.GetInt ("RateDialog")));
	}

	[Fact]
	public void AdsStayOneInstanceAndShowBannerInterstitialAndVideo () {
		// The instance fetched before reopening Menu is the same one fetched after it, and only
		// one object named Ads exists.
		Ads ads = Ads.GetInstance ();
		Scenes.Open ("Menu");
		Assert.Same (ads, Ads.GetInstance ());
		Assert.Single (Engine.objects, g => g.name == "Ads");
		Assert.Contains ("[ad] banner shown", output.ToString ());

		Tap (ads.HideBanner);
		Tap (ads.ShowVideoFirst);
		Tap (ads.ShowInterstitialFirst);
		Assert.EndsWith ("[ad] banner hidden\n[ad] video shown: video\n[ad] interstitial shown\n", output.ToString ());

		// With loads failing, the banner stays hidden and the spent interstitial falls back to video.
		AdRequest.failLoads = true;
		Tap (ads.ShowInterstitialFirst);
		// Changing position destroys the current banner before requesting another. With loads
		// failing, "destroyed" is therefore followed by "hidden".
		Tap (() => ads.ChangeBannerPosition (1));
		Assert.EndsWith ("[ad] interstitial shown\n[ad] banner destroyed\n[ad] banner hidden\n", output.ToString ());
		Tap (ads.ShowInterstitialFirst);
		Assert.EndsWith ("[ad] video shown: video\n", output.ToString ());
	}

	[Theory]
	[InlineData (0, "Bottom")]
	[InlineData (1, "Top")]
	[InlineData (2, "Top")]
	public void BannerPositionIsKeptWhenAdsReload (int position, string shown) {
		// Position 0 shows the banner at the bottom, while 1 and 2 both show it at the top. The
		// saved position survives the Menu reload, which destroys the old banner and shows a new
		// one there.
		Tap (() => Ads.GetInstance ().ChangeBannerPosition (position));
		Scenes.Open ("Menu");
		Assert.EndsWith ("[ad] banner destroyed\n[ad] banner shown at the " + shown + "\n", output.ToString ());
	}

	[Fact]
	public void ColorChangerTintsTheButtonAndItsIcon () {
		Tap (() => Menu.ChangeStatus (1));
		// ChangeColor(true) sets both the button's Image and its IconImage to changeColor; false
		// puts originalColor back on both.
		ColorChanger tint = Get<ColorChanger> ("SoundButton");
		Tap (() => tint.ChangeColor (true));
		Assert.Equal ((tint.changeColor, tint.changeColor), (Get<Image> ("SoundButton").color, Get<Image> ("IconImage").color));
		Tap (() => tint.ChangeColor (false));
		Assert.Equal ((tint.originalColor, tint.originalColor), (Get<Image> ("SoundButton").color, Get<Image> ("IconImage").color));
	}

	// Game scene

	[Fact]
	public void RideSpawnsTheChosenBikeFrozenBehindTapToStart () {
		// Bike index 2 spawns the object named Bike2 at a first-map spawn point, and the camera
		// follows it. The ride waits at timeScale 0 behind TapToStartPanel until Resume.
		Tap (() => Menu.SelectCar (2));
		StartRide ();
		Assert.Equal ("Bike2", Bike.name);
		Assert.True (AtSpawnPoint (Game.firstMap.spawnPoints));
		Assert.Same (Bike, Camera.main.GetComponent<BikeCamera> ().target);
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Active ("TapToStartPanel"));
		Tap (Game.Resume);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Active ("TapToStartPanel"));
	}

	[Theory]
	[InlineData (1, 0, "ArrowPanel")]
	[InlineData (1, 1, "ArrowAutoGasPanel")]
	[InlineData (2, 0, "TiltPanel")]
	[InlineData (2, 1, "TiltAutoGasPanel")]
	public void ControlPrefsPickOneOfFourLayouts (int control, int autoGas, string layout) {
		// Control 1 means arrows and 2 means tilt, and AutoGas 1 picks the auto-gas variant.
		// Exactly one of the four layouts is active.
		PlayerPrefs.SetInt ("Control", control);
		PlayerPrefs.SetInt ("AutoGas", autoGas);
		StartRide ();
		Assert.Equal (new [] { layout }, new [] { "ArrowPanel", "ArrowAutoGasPanel", "TiltPanel", "TiltAutoGasPanel" }.Where (Active));
	}

	[Fact]
	public void AutoGasTiltAndBackRideTheBikeAndTheScreenShowsIt () {
		PlayerPrefs.SetInt ("Control", 2);
		PlayerPrefs.SetInt ("AutoGas", 1);
		PlayerPrefs.SetInt ("Distance", 500);
		StartRide ();
		Tap (Game.Resume);
		// After 2 seconds of auto gas the gear is 3. The Speed text is the bike's speed cut to an
		// int, and the distance has grown from 500 to between 515 and 517.
		Engine.Wait (2f);
		Assert.Equal ("Gear No: 3", Text ("Gear"));
		Assert.Equal ((int) Bike.GetComponent<BikeControl> ().speed + " km/h", Text ("Speed"));
		Assert.InRange (int.Parse (Text ("Distance").Replace (" M", "")), 515, 517);
		Assert.Equal (0f, Bike.rotation.eulerAngles.y);

		// An x tilt of 0.5 held for one second turns the bike to about 60 degrees of yaw.
		Input.acceleration.x = 0.5f;
		Engine.Wait (1f);
		Assert.InRange (Bike.rotation.eulerAngles.y, 59f, 61f);

		Input.acceleration.x = 0f;
		// Holding reverse for 6 seconds shows gear R and a speed of 18 km/h.
		Tap (Canvas.MoveBackOn);
		Engine.Wait (6f);
		Assert.Equal ("Gear No: R", Text ("Gear"));
		Assert.Equal ("18 km/h", Text ("Speed"));
	}

	[Fact]
	public void FuelRunsOutAfter150SecondsAndRefuelResumesTheRide () {
		StartRide ();
		Tap (Game.Resume);
		Tap (Canvas.MoveForwardOn);
		Engine.Wait (1f);
		Tap (Canvas.MoveForwardOff);
		// One second plus 146.5 seconds leaves about 2.5 seconds of fuel, so the countdown reads
		// between 2 and 3. Three more seconds empty the tank: the game pauses, the controls hide
		// and the distance is saved.
		Engine.Wait (146.5f);
		Assert.InRange (float.Parse (Text ("CountDown")), 2f, 3f);
		Engine.Wait (3f);
		Assert.True (Active ("OutOfFuelPanel"));
		Assert.False (Active ("ControlPanel"));
		Assert.Equal (0f, Time.timeScale);
		Assert.InRange (PlayerPrefs.GetInt ("Distance"), 4, 25);

		// Refuel logs an interstitial and opens the tank panel alone. After Resume the slider
		// reads 149 and the countdown text is empty.
		Tap (Game.Refuel);
		Assert.EndsWith ("[ad] interstitial shown\n", output.ToString ());
		Assert.Equal (new [] { "TankPanel" }, ActivePanels ());
		Tap (Game.Resume);
		Assert.Equal (149f, Get<Slider> ("Fuel").value);
		Assert.Equal ("", Text ("CountDown"));
	}

	[Theory]
	[InlineData ("Refuel", ShowResult.Finished, 289f)]
	[InlineData ("DoubleFuel", ShowResult.Finished, 389f)]
	[InlineData ("DoubleFuel", ShowResult.Skipped, 289f)]
	public void RefuelAddsToWhatIsLeft (string refuel, ShowResult video, float fuel) {
		Advertisement.result = video;
		StartRide ();
		Tap (Game.Resume);
		Engine.Wait (10f);
		// From what 10 seconds of riding left, Refuel brings the slider to 289 and a finished
		// DoubleFuel video to 389. A skipped video gives only the Refuel amount.
		Tap (() => typeof (GameManager).GetMethod (refuel).Invoke (Game, null));
		Assert.Equal (fuel, Get<Slider> ("Fuel").value);
		Assert.True (Active ("TankPanel"));
	}

	[Fact]
	public void PauseFreezesMutesAndSavesResumeRestoresBackToMenuLoadsIt () {
		StartRide ();
		Tap (Game.Resume);
		Tap (Canvas.MoveForwardOn);
		Engine.Wait (1f);
		// Pause sets both timeScale and volume to 0 and saves the distance so far, 3 to 5 after
		// about a second of throttle. Waiting another second then leaves the bike exactly where it
		// was.
		Tap (Game.PauseGame);
		Assert.True (Active ("PausePanel"));
		Assert.Equal ((0f, 0f), (Time.timeScale, AudioListener.volume));
		Assert.InRange (PlayerPrefs.GetInt ("Distance"), 3, 5);
		Vector3 at = Bike.position;
		Engine.Wait (1f);
		Assert.Equal (at, Bike.position);

		Tap (Game.Resume);
		Assert.Equal ((1f, 1f), (Time.timeScale, AudioListener.volume));
		// BackToMenu is called without Tap so LoadingPanel can be seen before the Menu load runs
		// on the next step.
		Game.BackToMenu ();
		Assert.True (Active ("LoadingPanel"));
		Engine.Step ();
		Assert.NotNull (GameObject.Find ("MenuManager"));
	}

	[Fact]
	public void RespawnFadesAndStopsTheBikeAtASpawnPointAndRepairRightsIt () {
		StartRide ();
		Tap (Game.Resume);
		Tap (Canvas.MoveForwardOn);
		Engine.Wait (2f);
		Tap (Canvas.MoveForwardOff);
		// Respawn puts the bike on a first-map spawn point with zero velocity and sets
		// respawnEnabled on the fade animator. FadeAnim shows FadePanel, which is hidden again
		// within a second.
		Tap (Game.Respawn);
		Assert.True (AtSpawnPoint (Game.firstMap.spawnPoints));
		Assert.Equal (Vector3.zero, Bike.GetComponent<Rigidbody> ().velocity);
		Assert.True (Get<Animator> ("FadePanel").GetBool ("respawnEnabled"));
		Tap (Game.FadeAnim);
		Assert.True (Active ("FadePanel"));
		Engine.Wait (1f);
		Assert.False (Active ("FadePanel"));

		// The bike faces 90 degrees and is rolled 40 degrees. Repair lifts it 1.6 units and clears
		// the roll but keeps the heading.
		Bike.rotation = Quaternion.Euler (0f, 90f, 40f);
		float y = Bike.position.y;
		Tap (Game.Repair);
		Assert.Equal (1.6f, Bike.position.y - y, 3);
		Assert.Equal (90f, Bike.localEulerAngles.y, 3);
		Assert.Equal (0f, Bike.localEulerAngles.z, 3);
	}

	[Fact]
	public void CameraFollowsBehindTheBikeAndSwitchesToTheCloseView () {
		StartRide ();
		Transform camera = Camera.main.transform;
		float chase = Vector3.Distance (camera.position, Bike.position);
		// ChangeCamera switches to a closer view. That distance holds while riding, and the camera
		// stays at a lower z than the bike.
		Tap (Game.ChangeCamera);
		float close = Vector3.Distance (camera.position, Bike.position);
		Assert.True (close < chase);
		Tap (Game.Resume);
		Tap (Canvas.MoveForwardOn);
		Engine.Wait (1f);
		Assert.Equal (close, Vector3.Distance (camera.position, Bike.position), 3);
		Assert.True (camera.position.z < Bike.position.z);
	}

	[Fact]
	public void GameSharesAndOpensTheStorePages () {
		StartRide ();
		Tap (Game.Share);
		Tap (Game.MoreGames);
		Tap (Game.RateUs);
		// In the Game scene, Share, MoreGames and RateUs log the same three lines as the rate
		// prompt's buttons, in call order.
		Assert.EndsWith ("[share] Download this FREE game: \nhttps://play.google.com/store/apps/details?id=com.example.bikeride\n"
			+ "Open URL: market://search?q=pub:Example Studio\nOpen URL: market://details?id=com.example.bikeride\n", output.ToString ());
	}

	[Fact]
	public void ObstacleStaysFrozenUntilTheBikeHitsIt () {
		StartRide ();
		Tap (Game.Resume);
		Rigidbody obstacle = Get<Rigidbody> ("Laci");
		// Laci starts with every constraint frozen. It is released to None once the bike has
		// ridden into it within 4 seconds.
		Assert.Equal (RigidbodyConstraints.FreezeAll, obstacle.constraints);
		Tap (Canvas.MoveForwardOn);
		Engine.Wait (4f);
		Assert.Equal (RigidbodyConstraints.None, obstacle.constraints);
	}

	[Fact]
	public void WaterFadesTheScreenWhenTheBikeBodyEntersIt () {
		StartRide ();
		Tap (Game.Resume);
		// With Laci moved onto the water, the fade still waits for the bike, so the fade is tied
		// to the bike and not to any body entering. It comes between 3 and 6 seconds of throttle
		// and also mutes audio.
		Obj ("Laci").transform.position = Obj ("Water").transform.position;
		Engine.Step ();
		Assert.False (Active ("FadePanel"));
		Tap (Canvas.MoveForwardOn);
		Engine.Wait (3f);
		Assert.False (Active ("FadePanel"));
		Engine.Wait (3f);
		Assert.True (Active ("FadePanel"));
		Assert.Equal (0f, AudioListener.volume);
	}

	[Fact]
	public void TrafficLinksWaypointsSpawnsCarsAndDrivesThemWaypointToWaypoint () {
		StartRide ();
		Tap (Game.Resume);
		// Waypoints are linked both ways, 1 forward to 2 and 2 back to 1, and all three use mode
		// 1. Three AICar objects and one AICarPark exist, while numVehicles reads 4.
		Assert.Equal ((Waypoint (2), Waypoint (1)), (Waypoint (1).GetComponent<VehicleWay> ().way_next, Waypoint (2).GetComponent<VehicleWay> ().way_before));
		Assert.All (new [] { 1, 2, 3 }, n => Assert.Equal (1, Waypoint (n).GetComponent<VehicleWay> ().mode));
		Assert.Equal (3, Engine.objects.Count (g => g.name == "AICar"));
		Assert.Single (Engine.objects, g => g.name == "AICarPark");
		Assert.Equal (4, Get<AIContoller> ("Traffic").numVehicles);

		AIVehicle car = Get<AIVehicle> ("AICar");
		// A car heading for waypoint 1 that reaches it moves on: waypoint 1 becomes its current
		// point and Junction1 its next.
		car.currentPoint = Waypoint (2);
		car.next_point = Waypoint (1);
		car.transform.position = Waypoint (1).position;
		Engine.Step ();
		Assert.Equal ((Waypoint (1), Obj ("Junction1").transform), (car.currentPoint, car.next_point));

		// 20 units out, with waypoint 1 set to stop, the car does not move for a second. Once
		// released it covers 8 units in the next second.
		car.transform.position = Waypoint (1).position + new Vector3 (0f, 0f, 20f);
		car.next_point = Waypoint (1);
		Waypoint (1).GetComponent<VehicleWay> ().stop = true;
		Vector3 at = car.transform.position;
		Engine.Wait (1f);
		Assert.Equal (at, car.transform.position);
		Waypoint (1).GetComponent<VehicleWay> ().stop = false;
		Engine.Wait (1f);
		Assert.Equal (8f, Vector3.Distance (at, car.transform.position), 2);
	}

	[Theory]
	[InlineData (10, 2)]
	[InlineData (4, 1)]
	[InlineData (3, 0)]
	public void WaypointsSpawnAwayFromOtherCarsAndUpToTheLimit (int maxVehicles, int spawned) {
		StartRide ();
		AIVehicle[] cars = Engine.objects.Where (g => g.name == "AICar").Select (g => g.GetComponent<AIVehicle> ()).ToArray ();
		foreach (AIVehicle other in cars.Skip (1))
			UnityEngine.Object.Destroy (other.gameObject);
		// The car left waits 49 units beside the middle waypoint; with the parked car, two are alive.
		cars [0].next_point = null;
		cars [0].transform.position = Waypoint (2).position + new Vector3 (49f, 0f, 0f);
		// With two cars alive, a limit of 4 lets one more spawn and 3 lets none. A limit of 10
		// yields 2 within 2.1 seconds. No car may appear within 10 units of the middle waypoint.
		Get<AIContoller> ("Traffic").AIVehicle.maxVehicles = maxVehicles;
		Tap (Game.Resume);
		Engine.Wait (2.1f);
		// Subtracting 1 leaves out the surviving original AICar.
		Assert.Equal (spawned, Engine.objects.Count (g => g.name == "AICar") - 1);
		Assert.DoesNotContain (Engine.objects, g => g.name == "AICar" && Vector3.Distance (g.transform.position, Waypoint (2).position) < 10f);
	}

	[Theory]
	[InlineData (false, new [] { 1, 2, 1, 2 })]
	[InlineData (true, new [] { 1, 2, 3, 1 })]
	public void TrafficLightsReleaseOneGroupAtATimeInOrder (bool thirdGroup, int[] order) {
		StartRide ();
		VehicleWays junction = Get<VehicleWays> ("Junction2");
		if (thirdGroup)
			junction.TrafficWays3 = new [] { Waypoint (1) };
		Tap (Game.Resume);
		List<int> seen = new List<int> ();
		// The first sample comes at 2.5 seconds, then one every 5 seconds. Group 1 clears waypoint
		// 3's stop and group 2 clears waypoint 2's. A third group turns the cycle 1,2 into 1,2,3.
		for (float wait = 2.5f; seen.Count < order.Length; wait = 5f) {
			Engine.Wait (wait);
			seen.Add (junction.TrafficNumber);
			Assert.Equal (junction.TrafficNumber != 1, Waypoint (3).GetComponent<VehicleWay> ().stop);
			Assert.Equal (junction.TrafficNumber != 2, Waypoint (2).GetComponent<VehicleWay> ().stop);
		}
		Assert.Equal (order, seen);
	}

	[Fact]
	public void BulbFlashRemovesItsParentsPowerOneFrameLater () {
		StartRide ();
		GameObject bulb = Obj ("Bulb");
		// With Flash active, the bulb keeps Powered until the next frame. That frame removes both
		// the tag and its PoweredTag component.
		Obj ("Flash").SetActive (true);
		Assert.Contains (Tag.Powered, bulb.GetComponent<TagHolder> ().tags);
		Engine.Step ();
		Assert.DoesNotContain (Tag.Powered, bulb.GetComponent<TagHolder> ().tags);
		Assert.Null (bulb.GetComponent<PoweredTag> ());
	}
}
