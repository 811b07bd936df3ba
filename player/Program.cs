/*
 * Runs the game from the console without a Unity editor. Start registers the menu, shop,
 * level-select and fifteen level builders with Engine, loads scene 0 and runs one frame. Main then
 * passes each input line to Command until input ends or Engine.quit is set. Each builder starts
 * from Scene, which resets the button bindings and grid counter and adds the tagged main camera,
 * then attaches the game's scripts and fills their fields with objects from Thing, Hidden, Text,
 * Box and Button. Button records an optional action that Press calls on a click, and commands
 * advance time only through Engine.Frame in 0.02-second steps.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does Unity's part. Builds each scene's objects in code, binds the on-screen buttons
/// that Unity binds in a scene, runs frames and takes typed commands.
/// </summary>
public static class Program {

	/// <summary>
	/// Actions keyed by button name, cleared with every scene so an action from the last scene
	/// cannot fire; binding a name twice keeps the last action.
	/// </summary>
	static Dictionary<string, Action> bindings = new Dictionary<string, Action>();
	/// <summary>
	/// Count of buttons placed in the current scene; Button uses it to pick the next grid cell.
	/// </summary>
	static int buttons;

	public static void Main () {
		Start();
		string line;
		// Stops when ReadLine gives null at the end of input, or when a command or a script sets
		// Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	/// <summary>
	/// Also resets a run: it rebuilds the scene list and clears quit, time scale and tilt. It then
	/// loads scene 0 and runs its first frame, so Awake and Start have run before the first
	/// command.
	/// </summary>
	public static void Start () {
		Engine.scenes.Clear();
		Engine.scenes.Add(("mainmenu", Menu));
		Engine.scenes.Add(("selection", Shop));
		Engine.scenes.Add(("levels", Levels));
		for (int i = 1; i <= 15; i++) {
			// Scene indexes 3 to 17 hold level1 to level15. The i == 15 test comes first, so
			// level15 is the timed level although 15 is odd. Other odd levels are car levels and
			// even ones dumper levels, e.g. level7 gives CarLevel and level8 DumperLevel.
			Engine.scenes.Add(("level" + i, i == 15 ? Timed : i % 2 == 1 ? CarLevel : DumperLevel));
		}
		Engine.quit = false;
		Time.timeScale = 1;
		Input.acceleration = Vector3.zero;
		// Index 0 is mainmenu, the first entry added above.
		Engine.Load(0);
		Engine.Frame();
	}

	/// <summary>click NAME, hold NAME SECONDS, key escape, tilt X, wait SECONDS, show, quit.</summary>
	public static void Command (string line) {
		// Any run of spaces separates words; a blank line gives no words and is ignored.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		if (w[0] == "click" && w.Length == 2) {
			// Holding for one step's time makes Press run exactly one frame before the release.
			Press(w[1], Engine.step, true);
		} else if (w[0] == "hold" && w.Length == 3) {
			// With click false no binding is called; scripts see only the mouse held across the
			// frames.
			Press(w[1], Number(w[2]), false);
		} else if (w[0] == "key" && w.Length == 2 && w[1] == "escape") {
			// The key counts as down for one frame, then a second frame runs with no key, so
			// GetKeyDown cannot fire twice.
			Input.keyDown = KeyCode.Escape;
			Engine.Frame();
			Input.keyDown = KeyCode.None;
			Engine.Frame();
		} else if (w[0] == "tilt" && w.Length == 2) {
			// Only x is set, which Rotation turns by; the tilt stays until the next tilt command.
			Input.acceleration = new Vector3(Number(w[1]), 0, 0);
		} else if (w[0] == "wait" && w.Length == 2) {
			Run(Number(w[1]));
		} else if (w[0] == "show") {
			Show();
		} else if (w[0] == "quit") {
			Engine.quit = true;
		} else {
			Console.WriteLine("unknown command: " + line);
		}
	}

	/// <summary>
	/// A malformed number throws; nothing here catches it, so it ends the program. The invariant
	/// culture makes "0.5" parse the same under any system locale.
	/// </summary>
	static float Number (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Run (float seconds) {
		// Frames = seconds / 0.02, rounded: wait 1 runs 50 frames and wait 0.1 runs 5. The count
		// ignores Time.timeScale, so a paused game still gets the frames.
		for (int i = 0; i < (int)Math.Round(seconds / Engine.step); i++) {
			Engine.Frame();
		}
	}

	/// <summary>The mouse onto the active object, pressed for the time (a click: one frame, and
	/// its binding called), then released for a tenth of a second.</summary>
	static void Press (string name, float seconds, bool click) {
		GameObject o = GameObject.Find(name);
		// Unity's GameObject.Find returns only active objects, so a hidden dialog's button cannot
		// be pressed.
		if (!o) {
			Console.WriteLine("no active object " + name);
			return;
		}
		// The pointer is put on the object's position, which the scripts' raycasts then test
		// against the boxes.
		Input.mousePosition = o.transform.position;
		// mouseDown holds only for the first frame and is cleared after it; mouseHeld lasts the
		// whole press.
		Input.mouseDown = Input.mouseHeld = true;
		Action bound;
		// The binding runs before any frame, so the first frame's Update already sees its effects.
		if (click && bindings.TryGetValue(name, out bound)) bound();
		// At least one frame runs even for hold 0; hold race 1 runs 50 frames with the mouse held.
		for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Engine.step)); i++) {
			Engine.Frame();
			Input.mouseDown = false;
		}
		Input.mouseHeld = false;
		// Five more frames let the scripts see the release before the next command.
		Run(0.1f);
	}

	static void Show () {
		Console.WriteLine("scene " + Application.loadedLevel + " " + Engine.scenes[Application.loadedLevel].name);
		// Lists active objects only, with a TextMesh's text in quotes and the position of any
		// object that has a Rigidbody.
		foreach (GameObject o in Engine.objects) {
			if (!o.activeSelf) continue;
			TextMesh text = o.GetComponent<TextMesh>();
			Console.WriteLine("  " + o.name + (text ? " \"" + text.text + "\"" : "") + (o.rigidbody ? " at " + o.transform.position : ""));
		}
	}

	// Scene parts. On-screen buttons sit on an 800x480 layout scaled to the screen, above the
	// world's boxes, so a ray along +z through a button meets only the button.

	static GameObject Scene () {
		bindings.Clear();
		buttons = 0;
		// The MainCamera tag is what Camera.main looks up, and CarController casts its rays from
		// that camera.
		GameObject cam = Thing("MainCamera", Vector3.zero);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		return cam;
	}

	static GameObject Thing (string name, Vector3 position) {
		GameObject o = new GameObject(name);
		o.transform.position = position;
		return o;
	}

	static GameObject Hidden (string name) {
		GameObject o = new GameObject(name);
		// Made inactive at once: dialogs and markers that the scripts show later.
		o.SetActive(false);
		return o;
	}

	static TextMesh Text (string name) { return Thing(name, Vector3.zero).AddComponent<TextMesh>(); }

	static GameObject Box (string name, Vector3 position, Vector3 size, bool trigger) {
		GameObject o = Thing(name, position);
		BoxCollider c = o.AddComponent<BoxCollider>();
		c.size = size;
		// A trigger box reports OnTriggerEnter and OnTriggerExit when a rigidbody box overlaps it.
		// A solid one reports OnCollisionEnter.
		c.isTrigger = trigger;
		return o;
	}

	static GameObject Button (string name, Action click = null) {
		// Eleven buttons per row, 70 layout units apart from x 40, with rows 40 apart from y 100.
		// The 12th button (buttons = 11) goes to (40, 140) before Utils.getX and getY scale it.
		GameObject b = Box(name, new Vector3(Utils.getX(40 + 70 * (buttons % 11)), Utils.getY(100 + 40 * (buttons / 11)), 0), Vector3.one, false);
		buttons++;
		b.AddComponent<SpriteRenderer>();
		// A button without an action is only a raycast target that the scripts read themselves,
		// such as race and brake.
		if (click != null) bindings[name] = click;
		return b;
	}

	static Texture[] Textures () {
		// Builds new textures on each call, indexed 0 to 3.
		return new[] { new Texture { name = "truck1" }, new Texture { name = "truck2" }, new Texture { name = "truck3" }, new Texture { name = "truck4" } };
	}

	static void Menu () {
		mainmenu m = Scene().AddComponent<mainmenu>();
		m.play = Button("play");
		m.moreapps = Button("moreapps");
		m.fb = Button("feedback");
		m.exit = Button("exit");
		m.miniadicon = Button("miniadicon");
		m.dialogexit = Hidden("dialogexit");
		m.yes = Button("yes");
		m.no = Button("no");
		m.mintext = Text("mintext");
	}

	static void Shop () {
		excavatorselectionscript s = Scene().AddComponent<excavatorselectionscript>();
		s.price = Text("price");
		s.cash = Text("cash");
		s.carMaterial = new Material();
		Texture[] t = Textures();
		s.texture1 = t[0];
		s.texture2 = t[1];
		s.texture3 = t[2];
		s.texture4 = t[3];
		s.leftSelectButton = Button("left");
		s.rightSelectButton = Button("right");
		s.buy = Button("buy");
		s.add1 = Button("add1");
		s.cashdialog = Hidden("cashdialog");
		s.Okbutton = Button("okbutton");
		// add1 is both its own field and an entry here; back and select exist only in this array.
		s.buttons = new[] { Button("back"), s.add1, Button("select") };
		s.truck = Thing("truck", Vector3.zero).transform;
		s.truck.gameObject.AddComponent<rotationexcavator>();
	}

	static void Levels () {
		LevelSelection l = Scene().AddComponent<LevelSelection>();
		l.levels = new GameObject[15];
		for (int i = 0; i < 15; i++) {
			// Locked: no collider, the lock sprite shown, until LevelSelection opens it.
			l.levels[i] = Button("level" + (i + 1));
			l.levels[i].GetComponent<BoxCollider>().enabled = false;
		}
		l.backBtn = Button("back");
		l.add1 = Button("add1");
		l.loading = Hidden("loading");
	}

	/// <summary>The controls camera with its mission statement.</summary>
	static GameObject Controls (string statement) {
		GameObject c = Thing("controlsCamera", Vector3.zero);
		// The tag keeps this spelling, so any lookup by tag must match it exactly.
		c.tag = "controllsCamera";
		c.AddComponent<Camera>();
		Missions m = c.AddComponent<Missions>();
		// Added disabled, so it neither types nor watches the play button until it is enabled.
		m.enabled = false;
		m.statement = statement;
		m.missionText = Text("missionText");
		return c;
	}

	static SmoothFollow Follow (GameObject cam, Transform[] targets) {
		SmoothFollow f = cam.AddComponent<SmoothFollow>();
		f.targets = targets;
		// Starts on the first target, so targets needs at least one entry.
		f.target = targets[0];
		f.targetss = new Transform[7];
		for (int i = 0; i < 7; i++) {
			// Seven fixed views on a row 2 up and 4 behind, 2 apart: view1 is at (-6, 2, -4) and
			// view7 at (6, 2, -4).
			f.targetss[i] = Thing("view" + (i + 1), new Vector3(2 * i - 6, 2, -4)).transform;
		}
		f.headLights = Thing("headLights", Vector3.zero);
		return f;
	}

	static GameObject Vehicle (string name, string tag, Vector3 position, Vector3 size) {
		// Every vehicle gets a solid box, the drive, the steering, a body and the falling script;
		// builders disable the drive where it should not respond.
		GameObject v = Box(name, position, size, false);
		v.tag = tag;
		v.AddComponent<CarController>();
		v.AddComponent<Rotation>();
		v.AddComponent<Rigidbody>();
		v.AddComponent<ObjectFalling>();
		return v;
	}

	/// <summary>What a car and a dumper level share: GameSetup with its dialogs, texts and buttons,
	/// the follow camera and the low ground.</summary>
	static GameSetup Level (GameObject cam, Transform[] targets, string statement) {
		// GameSetup and SmoothFollow both sit on the main camera. cars starts empty, and CarLevel
		// fills it afterwards.
		GameSetup g = cam.AddComponent<GameSetup>();
		SmoothFollow f = Follow(cam, targets);
		g.sm = f;
		g.maxTime = 90;
		g.cars = new GameObject[0];
		g.CameraExcavtorControls = Controls(statement);
		g.truckTextures = Textures();
		g.truckMaterial = new Material();
		g.missionStatementDialogue = Hidden("missionStatementDialogue");
		g.levelDialogue = Hidden("levelDialogue");
		g.pauseDialogue = Hidden("pauseDialogue");
		g.successDialogue = Hidden("successDialogue");
		g.timeUpDialogue = Hidden("timeUpDialogue");
		g.crashDialogue = Hidden("crashDialogue");
		g.gameOverDialogue = Hidden("gameOverDialogue");
		g.timeBar = Thing("timeBar", Vector3.zero);
		g.timeText = Text("timeText");
		g.cashText = Text("cashText");
		g.levelText = Text("levelText");
		g.gameOvercashText = Text("gameOvercashText");
		g.timeUpcashText = Text("timeUpcashText");
		g.successcashText = Text("successcashText");
		// Handlers are method groups of this GameSetup, so a click calls them on this scene's
		// instance.
		Button("btn_Play", g.btn_Play);
		g.pauseButton = Button("btn_Pause", g.btn_Pause);
		Button("btn_Resume", g.btn_Resume);
		Button("btn_restart", g.btn_restart);
		Button("btn_next", g.btn_next);
		Button("btn_next_last", g.btn_next_last);
		Button("btn_main", g.btn_main);
		g.race = Button("race");
		g.brake = Button("brake");
		g.gear = Button("gear");
		g.position_camera = Button("Change_Camera_Angles", g.Change_Camera_Angles);
		g.lightButton = Button("LightSwitch", f.LightSwitch);
		g.cameraSwitchBtn = Button("SwitchCamera", f.SwitchCamera);
		// A solid box 20 wide, 8 behind the origin; scripts recognise it by its tag.
		Box("lowground", new Vector3(0, 0.5f, -8), new Vector3(20, 1, 2), false).tag = "lowground";
		return g;
	}

	static void CarLevel () {
		GameObject cam = Scene();
		GameObject[] cars = {
			Vehicle("car1", "car", new Vector3(0, 0.5f, 0), new Vector3(1, 1, 2)),
			Vehicle("car2", "car", new Vector3(4, 0.5f, 0), new Vector3(1, 1, 2)) };
		GameSetup g = Level(cam, new[] { cars[0].transform, cars[1].transform }, "Drive both cars onto the transporter");
		CarGamePlay play = cam.AddComponent<CarGamePlay>();
		g.cars = cars;
		// The same CarGamePlay goes to GameSetup and SmoothFollow, so Level must run first to set
		// g.sm.
		g.carPlayScript = g.sm.carPlayScript = play;
		g.carRestartBtn = Button("CarReset", play.CarReset);
		play.car = cars;
		play.destination = new[] { Hidden("destination1"), Hidden("destination2") };
		play.arrow = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// The destinations at x -2 and 2, z 12, match the deck's two parking points.
			play.destination[i].transform.position = new Vector3(4 * i - 2, 0.5f, 12);
			// Each arrow starts 2 above its car.
			play.arrow[i] = Thing("arrow" + (i + 1), cars[i].transform.position + new Vector3(0, 2, 0));
			play.arrow[i].AddComponent<TargetPod>().arrowTarget = play.destination[i];
		}

		// The ramp trigger is centred at z 5, between the cars at z 0 and the deck at z 12, so a
		// car driven forward reaches it.
		rampOpenScript r = Box("rampTrigger", new Vector3(0, 0.5f, 5), new Vector3(2, 2, 2), true).AddComponent<rampOpenScript>();
		r.ramp = Thing("ramp", new Vector3(0, 0.5f, 7));
		// The open_ramp clip is given a length of one second.
		r.ramp.AddComponent<Animation>()["open_ramp"].length = 1;
		r.longRamp = Hidden("longRamp");
		r.truckUpperRamp = Hidden("truckUpperRamp");
		r.openUpperRampCount = 1;
		r.firstCar = cars[0];
		r.rampHandle = Button("OpenRamp", r.OpenRamp);

		// A trigger box 10 wide centred on the parking points; CarDetection on it sees cars
		// arrive.
		GameObject deck = Box("deck", new Vector3(0, 0.5f, 12), new Vector3(10, 2, 4), true);
		deck.AddComponent<MeshRenderer>();
		CarDetection d = deck.AddComponent<CarDetection>();
		d.carPlayScript = play;
		d.parkingPoints = new[] { Thing("parking1", new Vector3(-2, 0.5f, 12)), Thing("parking2", new Vector3(2, 0.5f, 12)) };
		d.popUp = Thing("popUp", Vector3.zero);
		d.popUp.AddComponent<Animation>();
		Thing("pointer", new Vector3(0, 4, 12)).AddComponent<LookAtTarget>().target = cars[0].transform;
	}

	/// <summary>The excavators, the joystick and the dumper, with VehicleController on the camera.</summary>
	static VehicleController Dig (GameObject cam) {
		VehicleController v = cam.AddComponent<VehicleController>();
		cam.AddComponent<AudioListener>();
		v.dumper = Vehicle("dumper", "truck", new Vector3(0, 1, 0), new Vector3(2, 2, 4));
		// The dumper's drive starts disabled, unlike the cars'.
		v.dumper.GetComponent<CarController>().enabled = false;
		GameObject joystick = Button("joystick"), arrow = Hidden("dumperArrow"), sand = Hidden("sandindumper"), inSand = Hidden("excavatorinsand");
		GameObject fillAgain = Text("fillAgain").gameObject;
		fillAgain.SetActive(false);
		v.exc = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// The excavators stand at x -6 and z 0, 3, 6 and 9.
			GameObject e = v.exc[i] = Thing("excavator" + (i + 1), new Vector3(-6, 1, 3 * i));
			e.AddComponent<Animation>()["Take 001"].length = 2;
			// The excavator's own drive, parked; it receives VehicleController's ApplyBreaks.
			e.AddComponent<CarController>().enabled = false;
			excavatormovement m = e.AddComponent<excavatormovement>();
			m.dumperArrow = arrow;
			m.hcamera = cam.GetComponent<Camera>();
			m.excavatorinsand = inSand;
			m.sandindumper = sand;
			m.excavatorbody = e;
			m.joystick = joystick;
			m.fillAgainTextMesh = fillAgain;
			m.joyForward = new Sprite();
			m.joyReverse = new Sprite();
		}
		v.excavator1 = v.exc[0];
		v.excavator2 = v.exc[1];
		// A lambda, because ApplyBreaks takes an argument; the button always passes true.
		Button("ApplyBreaks", () => v.ApplyBreaks(true));
		return v;
	}

	static void DumperLevel () {
		GameObject cam = Scene();
		VehicleController v = Dig(cam);
		// Both follow targets are the dumper. The view is then switched to the first excavator
		// below.
		GameSetup g = Level(cam, new[] { v.dumper.transform, v.dumper.transform }, "Load the dumper and park it");
		g.transport = v.dumper;
		g.sm.target = v.exc[0].transform;
		g.sm.dashboard = Hidden("dashboard");
		Button("change_dash_cam_angle", g.change_dash_cam_angle);

		GameObject trailer = Thing("trailer", new Vector3(0, 1, -3));
		trailer.AddComponent<Rigidbody>();
		// The parking trigger is centred at z 20; backParkingPoint lies 3 nearer the start.
		TruckDetection t = Box("parking", new Vector3(0, 1, 20), new Vector3(4, 2, 4), true).AddComponent<TruckDetection>();
		t.parkingPoint = Thing("parkingPoint", new Vector3(0, 1, 20));
		t.backParkingPoint = Thing("backParkingPoint", new Vector3(0, 1, 17));
		t.backTruck = trailer;
	}

	/// <summary>
	/// Has no GameSetup and skips Level: TimeController, GameDialogs, the follow camera and the
	/// controls camera are set up here by hand.
	/// </summary>
	static void Timed () {
		GameObject cam = Scene();
		VehicleController v = Dig(cam);
		TimeController t = cam.AddComponent<TimeController>();
		GameDialogs d = cam.AddComponent<GameDialogs>();
		SmoothFollow f = Follow(cam, new[] { v.dumper.transform, v.dumper.transform });
		f.target = v.exc[0].transform;
		f.dashboard = Hidden("dashboard");
		GameObject controls = Controls("Load the dumper before the time runs out");
		spritRender s = controls.AddComponent<spritRender>();
		s.missions = Hidden("missions");
		// One pause button serves as both spritRender's controls and TimeController's pause
		// button.
		s.controls = t.buttonPaused = Button("pause");
		controls.GetComponent<Missions>().playButton = Button("play");
		// TimeController gets the controls camera, not the main one.
		t.cam = controls.GetComponent<Camera>();
		t.timeTM = Text("timeTM");
		t.excavator1 = v.exc[0];
		t.dumper = v.dumper;
		d.pausedDialog = Hidden("pausedDialog");
		d.timesUpDialog = Hidden("timesUpDialog");
		// Dia_Paused(false) clears the pause flag and sets the time scale back to 1.
		Button("resume", () => d.Dia_Paused(false));
	}
}
