/*
 * Drives the game as a player would: Begin seeds PlayerPrefs and calls Program.Start, then Play
 * hands text commands to Program.Command in order. The assertions read back object state, found by
 * name in Engine.objects, or lines written to the console. Each test instance redirects
 * Console.Out into its own StringWriter, so logged OpenURL lines can be checked and Dispose can
 * fail a test whose output contains Error. Tests run one at a time because PlayerPrefs,
 * Engine.objects, Console.Out, Input.keyDown and the loaded level are static and shared.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing a player does, through the player's scenes and commands, then the rules
/// that play rests on. Nothing may log an error on good input.
/// </summary>
public class JobTests : IDisposable {

	/// <summary>
	/// xUnit builds a new instance for each test, so each test collects only its own output.
	/// </summary>
	StringWriter output = new StringWriter();

	public JobTests () { Console.SetOut(output); }

	/// <summary>
	/// xUnit calls this after each test, including one that failed, and the check is a plain
	/// substring search over everything written.
	/// </summary>
	public void Dispose () { Assert.DoesNotContain("Error", output.ToString()); }

	/// <summary>
	/// The prefs are written before Program.Start so that the first scene reads them. One
	/// trucksOwned value goes to all three truck keys, so Begin(trucksOwned: 1) owns every truck
	/// and the default owns none.
	/// </summary>
	static void Begin (int cash = 0, int levelOpen = 1, int trucksOwned = 0) {
		PlayerPrefs.SetInt("Cash", cash);
		PlayerPrefs.SetInt("LevelOpen", levelOpen);
		PlayerPrefs.SetInt("redtruckstatus", trucksOwned);
		PlayerPrefs.SetInt("backtruckstatus", trucksOwned);
		PlayerPrefs.SetInt("whitetruckstatus", trucksOwned);
		Program.Start();
	}

	/// <summary>
	/// Commands used here: click name, key escape, hold name seconds, wait seconds and tilt value.
	/// </summary>
	static void Play (params string[] commands) {
		foreach (string c in commands) Program.Command(c);
	}

	/// <summary>
	/// Searches every object, active or not, unlike GameObject.Find, so hidden dialogs can be
	/// checked. A missing name gives null, and then Active and Text throw.
	/// </summary>
	static GameObject Object (string name) { return Engine.objects.Find(o => o.name == name); }
	static bool Active (string name) { return Object(name).activeSelf; }
	static string Text (string name) { return Object(name).GetComponent<TextMesh>().text; }
	/// <summary>
	/// Finds the camera by the object's name, not by the MainCamera tag that Camera.main uses.
	/// </summary>
	static T Camera<T> () where T : Component { return Object("MainCamera").GetComponent<T>(); }

	[Fact]
	public void MainMenu () {
		Begin();
		Assert.True(TenlogixAds.tenlogixAdsSdk_initialized);
		Assert.Equal("AD", Text("mintext"));
		Play("click moreapps", "click feedback", "click miniadicon");
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=TheSolsario!", output.ToString());
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.solsario.car.transporter.truck.sim2016&hl=en", output.ToString());
		Assert.Contains("OpenURL " + Environment.NewLine, output.ToString());
		Play("click exit");
		Assert.True(Active("dialogexit"));
		Assert.False(Active("play"));
		// After no closes the dialog, the back key opens it again.
		Play("click no", "key escape");
		Assert.True(Active("dialogexit"));
		Play("click no");
		Assert.False(Active("dialogexit"));
		Play("click yes");
		Assert.True(Engine.quit);
		// Begin starts over after the quit so that the play button can be tried.
		Begin();
		Play("click play");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void TruckShop () {
		Begin(cash: 600);
		Play("click play", "key escape");
		Assert.Equal(0, Application.loadedLevel);
		Play("click play");
		Assert.False(Active("right"));
		Play("click left");
		Assert.Equal("$ 500", Text("price"));
		Assert.Equal("truck2", Camera<excavatorselectionscript>().carMaterial.mainTexture.name);
		// 600 cash minus the 500 price leaves 100, and the red truck is marked owned.
		Play("click buy");
		Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(1, PlayerPrefs.GetInt("redtruckstatus"));
		Assert.False(Active("buy"));
		Play("click left", "click left");
		Assert.Equal("$ 1000", Text("price"));
		// The third truck, at 1000, is the last one to the left.
		Assert.False(Active("left"));
		Play("click add1", "wait 1");
		Assert.Contains("OpenURL ", output.ToString());
		// After a second, the truck's yaw (read in 0 to 360) no longer rounds to 222.7, which is
		// −137.3 + 360, at one decimal.
		Assert.NotEqual(-137.3f + 360, Object("truck").transform.eulerAngles.y, 1);
		// Two rights go back to the truck just bought, so select is taken and loads scene 2.
		Play("click right", "click right", "click select");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelection () {
		Begin(levelOpen: 2);
		Play("click play", "click select");
		// Only open levels have their collider on, so level 3 takes no click.
		Assert.True(Object("level2").GetComponent<BoxCollider>().enabled);
		Assert.False(Object("level3").GetComponent<BoxCollider>().enabled);
		Play("click back");
		Assert.Equal(1, Application.loadedLevel);
		Play("click select", "click level2");
		// Level 2 loads scene 4, as level 1 loads scene 3 below.
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void LevelFlow () {
		Begin(trucksOwned: 1);
		// With every truck owned, the second truck can be picked, and its texture reaches the
		// level.
		Play("click play", "click left", "click select", "click level1");
		Assert.Equal("truck2", Camera<GameSetup>().truckMaterial.mainTexture.name);
		Assert.True(Active("missionStatementDialogue"));
		Play("click btn_Play");
		Assert.True(Active("levelDialogue"));
		// Level 1 gives 90 seconds, so the wait of 91 below runs the clock out.
		Assert.Equal("090/090", Text("timeText"));
		Assert.Equal("LEVEL 1", Text("levelText"));
		Assert.Equal("$ 0", Text("cashText"));
		Play("click btn_Pause");
		Assert.True(Active("pauseDialogue"));
		Play("click btn_Resume", "key escape");
		Assert.True(Active("pauseDialogue"));
		Play("click btn_Resume", "wait 91");
		Assert.True(Active("timeUpDialogue"));
		Play("click btn_restart");
		Assert.Equal(3, Application.loadedLevel);
		Play("click btn_next");
		Assert.Equal(4, Application.loadedLevel);
		Play("click btn_main");
		Assert.Equal(0, Application.loadedLevel);
		Begin(levelOpen: 15);
		// From level 13, btn_next_last loads scene 3, the scene of level 1.
		Play("click play", "click select", "click level13", "click btn_next_last");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void CarTransport () {
		Begin();
		Play("click play", "click select", "click level1", "click btn_Play");
		Assert.True(Object("car1").GetComponent<CarController>().enabled);
		Assert.False(Object("car2").GetComponent<CarController>().enabled);
		Assert.False(Active("arrow2"));
		Vector3 toDestination = Object("destination1").transform.position - Object("arrow1").transform.position;
		// The arrow's yaw is the bearing atan2(x, z) to destination1 in degrees. Adding 360
		// matches only a negative bearing, because eulerAngles lies in 0 to 360.
		Assert.Equal(Math.Atan2(toDestination.x, toDestination.z) * 180 / Math.PI + 360, Object("arrow1").transform.eulerAngles.y, 2);
		Play("hold race 1", "wait 4");
		Assert.True(Active("longRamp"));
		// One second of throttle and four of waiting leave car 1 here and pay 50 for it.
		Assert.Equal(new Vector3(-2, 0.5f, 12), Object("car1").transform.position);
		Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
		Play("wait 2");
		Assert.True(Active("arrow2"));
		Assert.True(Active("truckUpperRamp"));
		Play("hold race 0.5", "hold brake 0.1", "click CarReset");
		// CarReset returns car 2 to its start, the same point Driving checks as untouched.
		Assert.Equal(new Vector3(4, 0.5f, 0), Object("car2").transform.position);
		Play("hold race 1", "wait 5");
		Assert.True(Active("successDialogue"));
		Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
		// The second car brings the cash to 100 and opens level 2.
		Assert.Equal(2, PlayerPrefs.GetInt("LevelOpen"));
		// A ramp with no first car freezes the car that arrives while it opens.
		Begin();
		Engine.Load(3);
		// Loading scene 3 directly lets firstCar be cleared before btn_Play starts the level.
		Object("rampTrigger").GetComponent<rampOpenScript>().firstCar = null;
		Play("wait 0.1", "click btn_Play", "hold race 1");
		Assert.True(Object("car1").GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void Dumper () {
		Begin(levelOpen: 2, trucksOwned: 1);
		// Every truck is owned, so the third truck, two lefts away, can be selected.
		Play("click play", "click left", "click left", "click select", "click level2", "click btn_Play");
		Assert.False(Active("excavator1"));
		Assert.True(Active("excavator3"));
		// Three seconds after the joystick click, the sand is in the dumper, the joystick is
		// hidden and the camera follows the dumper.
		Play("click joystick", "wait 3");
		Assert.True(Active("sandindumper"));
		Assert.True(Active("dumperArrow"));
		Assert.False(Active("joystick"));
		Assert.Same(Object("dumper").transform, Camera<SmoothFollow>().target);
		Play("hold race 1", "click ApplyBreaks");
		// The click sets speed to 0 at once, with no wait in between.
		Assert.Equal(0, Object("dumper").GetComponent<CarController>().speed);
		Play("hold race 2", "wait 4");
		Assert.Equal(new Vector3(0, 1, 20), Object("dumper").transform.position);
		Assert.True(Active("successDialogue"));
		Assert.Equal(3, PlayerPrefs.GetInt("LevelOpen"));
	}

	[Fact]
	public void Falling () {
		Begin();
		// With gear clicked first, two seconds of driving end in the game-over dialog, and time
		// stops at timeScale 0.
		Play("click play", "click select", "click level1", "click btn_Play", "click gear", "hold race 1", "wait 2");
		Assert.True(Active("gameOverDialogue"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Driving () {
		Begin();
		Play("click play", "click select", "click level1", "click btn_Play", "tilt 1", "hold race 1", "tilt 0", "hold brake 0.1");
		Vector3 stopped = Object("car1").transform.position;
		Play("wait 1");
		// The brake fully stops the car, since a second later it has not moved.
		Assert.Equal(stopped, Object("car1").transform.position);
		Assert.True(stopped.z > 2);
		Assert.InRange(Object("car1").transform.eulerAngles.y, 50, 70);
		Assert.Equal(new Vector3(4, 0.5f, 0), Object("car2").transform.position);
	}

	[Fact]
	public void CameraViews () {
		Begin(levelOpen: 2);
		Play("click play", "click select", "click level2", "click btn_Play", "click Change_Camera_Angles");
		SmoothFollow follow = Camera<SmoothFollow>();
		Assert.Same(Object("view1").transform, follow.target);
		// The view camera sits 5 units behind its target along z.
		Assert.Equal(follow.target.position.z - 5, follow.transform.position.z, 2);
		// Seven more clicks, eight in all, bring the view back to view1.
		for (int i = 2; i <= 8; i++) Play("click Change_Camera_Angles");
		Assert.Same(Object("view1").transform, follow.target);
		Play("click change_dash_cam_angle");
		Assert.True(Active("dashboard"));
		Play("click change_dash_cam_angle", "click LightSwitch");
		Assert.False(Active("dashboard"));
		Assert.False(Active("headLights"));
		Play("click SwitchCamera");
		Assert.True(follow.cameraSwitch);
	}

	[Fact]
	public void TimedLevel () {
		Begin(levelOpen: 15);
		Play("click play", "click select", "click level15");
		Assert.True(Active("missions"));
		Assert.False(Active("pause"));
		// Level 15 uses its own dialogs and counter, which already reads one second down before
		// play.
		Assert.Equal("119/120", Text("timeTM"));
		Play("click play", "wait 10");
		Assert.False(Active("missions"));
		Assert.Equal("Load the dumper before the time runs out", Text("missionText"));
		Assert.Equal("109/120", Text("timeTM"));
		Play("click pause", "wait 5");
		Assert.True(Active("pausedDialog"));
		// The counter stays at 109 through five paused seconds.
		Assert.Equal("109/120", Text("timeTM"));
		// 110 more seconds pass the remaining 109, so the time-up dialog replaces the game.
		Play("click resume", "wait 110");
		Assert.False(Active("pausedDialog"));
		Assert.True(Active("timesUpDialog"));
		Object("timesUpDialog").SetActive(false);
		Play("wait 1");
		// Once hidden, the time-up dialog is not shown again a second later.
		Assert.False(Active("timesUpDialog"));
	}

	[Fact]
	public void UtilsScaling () {
		// getX and percX scale by 1.6, and getY and percY by 1.5, so 400 gives 640 and 240 gives
		// 360.
		Assert.Equal(640, Utils.getX(400), 3);
		Assert.Equal(360, Utils.getY(240), 3);
		Assert.Equal(1280, Utils.percX(800), 3);
		Assert.Equal(720, Utils.percY(480), 3);
		Input.keyDown = KeyCode.Escape;
		Assert.True(new Utils().isBackKeyPressed());
		// Input.keyDown is static, so it is reset for the tests that follow.
		Input.keyDown = KeyCode.None;
	}

	[Fact]
	public void BuyingWithTooLittleCashOpensTheCashDialog () {
		Begin(cash: 400);
		Play("click play", "click left", "click buy");
		// 400 is under the 500 price, so the cash dialog opens, back and select are blocked, and
		// nothing is charged or owned.
		Assert.True(Active("cashdialog"));
		Assert.False(Active("back"));
		Assert.False(Object("select").GetComponent<BoxCollider>().enabled);
		Assert.Equal(400, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(0, PlayerPrefs.GetInt("redtruckstatus"));
		Play("click okbutton");
		Assert.False(Active("cashdialog"));
		Assert.True(Active("back"));
		Assert.True(Object("select").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void LockedTruckAndLockedLevelTakeNoClick () {
		Begin(levelOpen: 2);
		Play("click play", "click left", "click select");
		// The second truck is not owned, so select leaves scene 1 loaded.
		Assert.Equal(1, Application.loadedLevel);
		Play("click right", "click select", "click level3");
		// Level 3 is closed with levelOpen 2, so its click leaves scene 2 loaded.
		Assert.Equal(2, Application.loadedLevel);
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(16, 15)]
	public void LevelOpenIsKeptBetweenOneAndFifteen (int stored, int read) {
		Begin(levelOpen: stored);
		Play("click play", "click select");
		// A stored value is kept within 1 to 15, written back to the prefs and given to
		// LevelSelection, so 0 reads as 1 and 16 as 15.
		Assert.Equal(read, PlayerPrefs.GetInt("LevelOpen"));
		Assert.Equal(read, Camera<LevelSelection>().levelOpen);
	}
}
