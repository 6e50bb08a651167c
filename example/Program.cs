// The host's part, as the Unity web player does it: builds the game's scene, runs frames at 30 a second,
// reads one command a line and prints what the camera sees after each. Argument: the PlayerPrefs file.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Program keeps the scene in the stub's static lists and its own playerCar field, so Build must
/// run before any Run, and a second Build clears the first scene through Engine.Reset.
/// </summary>
public static class Program
{
	/// <summary>
	/// The crash and coin commands send their messages straight to this object because no physics
	/// runs that could deliver them.
	/// </summary>
	static GameObject playerCar;

	public static void Main(string[] args)
	{
		// With no argument, PlayerPrefs.file stays null and every key reads its default 0, so
		// LocalDataManager sees nothing unlocked.
		Build(args.Length > 0 ? args[0] : null);
		for (string line; (line = Console.ReadLine()) != null;)
		{
			// Only argument, format and index errors are reported and the loop goes on. For
			// example, "key Foo" fails in Enum.Parse, "wait x" fails in float.Parse and "hold
			// UpArrow" with no seconds fails at Split(' ')[1]. Any other exception ends the
			// program.
			try { Run(line); }
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine(e.Message);
			}
			// The screen is printed after every line, including one whose command failed.
			Console.WriteLine("--- screen ---\n" + Engine.Screen());
		}
	}

	public static void Run(string line)
	{
		// The split has at most two parts, so everything after the first space stays one argument:
		// "type a b" types "a b", and "hold UpArrow 2" gives arg "UpArrow 2".
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "click":
				// Of the visible objects with that name, the one with the lowest z wins, as in
				// Raycast's nearest-first order. "More Games" sits on both the name screen (z -1)
				// and the menu (z 0), so the name screen's button is clicked.
				GameObject button = Engine.Visible().OrderBy(o => o.transform.position.z).FirstOrDefault(o => o.name == arg)
					?? throw new ArgumentException("no " + arg + " on the screen");
				// The world position is used as the mouse position because the stub's
				// ScreenPointToRay passes it through unchanged as the ray origin.
				Input.mousePosition = button.transform.position;
				// Pressing in one frame and releasing in the next makes GetMouseButtonDown true in
				// the first frame and GetMouseButtonUp true in the second, which is where the
				// screens act. EndFrame clears both flags after each frame.
				Input.SetMouse(true);
				Engine.Frame();
				Input.SetMouse(false);
				Engine.Frame();
				break;
			case "key":
				Input.SetKey(Enum.Parse<KeyCode>(arg), true);
				Engine.Frame();
				// The release happens without running a frame, so GetKey and GetKeyDown are true
				// for exactly one frame.
				Input.SetKey(Enum.Parse<KeyCode>(arg), false);
				break;
			case "hold":
				// The key stays held through every frame of the wait, but GetKeyDown is true only
				// in the first, because EndFrame clears it. "hold UpArrow 2" gives 60 frames with
				// UpArrow held.
				KeyCode key = Enum.Parse<KeyCode>(arg.Split(' ')[0]);
				Input.SetKey(key, true);
				Wait(float.Parse(arg.Split(' ')[1]));
				Input.SetKey(key, false);
				break;
			case "type":
				// The two characters \b become a backspace, which GUI.TextField treats as deleting
				// the last character: "type ab\b" leaves "a".
				Input.inputString = arg.Replace("\\b", "\b");
				Engine.Frame();
				break;
			case "wait":
				Wait(float.Parse(arg));
				break;
			case "crash":
				// No argument is passed, and PlayerCar's handler takes no parameters, so
				// Engine.Call invokes it with none.
				playerCar.SendMessage("OnCollisionEnter");
				break;
			case "coin":
				playerCar.SendMessage("OnTriggerEnter");
				break;
			default:
				throw new ArgumentException("commands: click NAME, key KEY, hold KEY SECONDS, type TEXT, wait SECONDS, crash, coin");
		}
	}

	static void Wait(float seconds)
	{
		// The frame count is seconds times 30, rounded: 0.5 gives 15 frames, and 0.01 rounds to 0,
		// so no frame runs.
		for (int i = 0; i < Math.Round(seconds * 30); i++) Engine.Frame();
	}

	// The scene. Art is missing: every Renderer is a blank; a button is an object with a Collider and a Renderer.
	public static void Build(string prefsFile)
	{
		// No frame runs during Build, so no Awake has run yet. Statics such as CarScreen.carScreen
		// are set only on the first Engine.Frame, on the first command.
		Engine.Reset();
		PlayerPrefs.file = prefsFile;
		// Camera.main must be set because every screen calls ScreenPointToRay on it, even though
		// Raycast ignores the camera.
		Camera.main = Make("Main Camera", null, 0, 0, -10).AddComponent<Camera>();

		GameObject managers = Make("Managers", null, 0, 0);
		managers.AddComponent<GameManager>();
		managers.AddComponent<LocalDataManager>();
		managers.AddComponent<AudioSource>();
		AudioManager audioManager = managers.AddComponent<AudioManager>();
		audioManager.menuMusic = new AudioClip { name = "Menu Music" };
		audioManager.gamePlayMusic = new AudioClip { name = "Game Music" };
		CarManager carManager = managers.AddComponent<CarManager>();
		// The track piece lives on the managers object and keeps its default lapLength of 400.
		carManager.currentTrack = managers.AddComponent<TrackPiece>();
		carManager.engineSound = new AudioClip { name = "Engine" };
		managers.AddComponent<InfiniteGameplayManager>();
		Make("Mini Map Camera", null, 0, 0).AddComponent<Camera>().gameObject.AddComponent<MiniMapCamera>();

		playerCar = Make("Player Car", null, 0, 0);
		playerCar.AddComponent<NavBase>();
		playerCar.AddComponent<AudioSource>().clip = carManager.engineSound;
		playerCar.AddComponent<PlayerCar>();

		// The menu sits in view at (0, 0). The other screens start at x 20 or y 15, outside
		// Visible's |x| < 10 and |y| < 7.5, until a MoveTo brings them to 0.
		GameObject menu = Shown("Menu", null, 0, 0, 0);
		MenuScreen menuScreen = menu.AddComponent<MenuScreen>();
		// Menu buttons go on layer 10, so a Raycast only hits them when bit 1 << 10 (1024) is in
		// its layer mask. Mute and UnMute share one spot.
		menuScreen.soundUI = new[] { Button("Mute", menu, 7, 5, 10), Button("UnMute", menu, 7, 5, 10) };
		Button("Race", menu, 0, 2, 10);
		Button("Time Trial", menu, 0, 0, 10);
		Button("Credits", menu, 0, -2, 10);
		Button("More Games", menu, 0, -4, 10);
		Button("Sponsor Logo", menu, -7, -5, 10);
		Button("Ixdetro Logo", menu, 7, -5, 10);
		menuScreen.thumb = Thumbs(menu);
		menuScreen.screenFade = Shown("Screen Fade", menu, 0, 0, -9).AddComponent<ScreenFade>();
		menuScreen.screenFade.renderer.enabled = false;

		// The name screen starts in view at z -1, in front of the menu at z 0, so clicks on shared
		// spots reach its buttons first.
		GameObject name = Shown("Name", null, 0, 0, -1);
		name.AddComponent<NameScreen>();
		Button("Next", name, 6, -5);
		Button("More Games", name, 0, -5);
		Button("Sponsor Logo", name, -6, -5);

		GameObject credits = Shown("Credits", null, 20, 0, -1);
		credits.AddComponent<CreditsScreen>();
		Button("Back", credits, 0, -5);

		GameObject garage = Shown("Car Screen", null, 20, 0, -2);
		CarScreen carScreen = garage.AddComponent<CarScreen>();
		carScreen.garageCamera = Make("Garage Camera", garage, 0, 0, -5).transform;
		carScreen.cars = new GarageCars[5];
		for (int i = 0; i < 5; i++)
		{
			// Cars are spaced 4 apart inside the garage, from x -8 (i = 0) to x 8 (i = 4).
			GameObject car = Shown("Car " + (i + 1), garage, i * 4 - 8, 1);
			Make("Car " + (i + 1) + " Light", car, 0, 2).AddComponent<Light>();
			carScreen.cars[i] = car.AddComponent<GarageCars>();
			carScreen.cars[i].cameraPos = Make("Camera Pos", car, 0, 0, -5).transform;
		}
		Button("Left", garage, -6, -4);
		Button("Play", garage, 0, -4);
		Button("Right", garage, 6, -4);
		Button("Back", garage, 0, -6);

		GameObject help = Shown("Help", null, 0, 15, -3);
		HelpLoadingScreen helpScreen = help.AddComponent<HelpLoadingScreen>();
		helpScreen.loadingBarGo = Shown("Loading Bar", help, 0, -4);
		helpScreen.loadingBar = helpScreen.loadingBarGo.AddComponent<UIProgressBar>();
		helpScreen.pressSpaceGo = Shown("Press Space", help, 0, -6);

		// The HUD, Race HUD and Time Trial HUD are made without a Renderer, so they never appear
		// on the screen list themselves; only their shown children do.
		GameObject hud = Make("HUD", null, 0, 15, -1);
		GameplayScreen gameplay = hud.AddComponent<GameplayScreen>();
		gameplay.raceSpecific = Make("Race HUD", hud, 0, 0);
		gameplay.timeTrialSpecific = Make("Time Trial HUD", hud, 0, 0);
		gameplay.LapTextbox = Text("Lap", gameplay.raceSpecific, -8, 6);
		gameplay.PosTextbox = Text("Position", gameplay.raceSpecific, -8, 5);
		gameplay.distTextBox = Text("Distance", gameplay.timeTrialSpecific, -8, 6);
		gameplay.LapTimerTextbox = Text("Timer", hud, 0, 6);
		gameplay.LapTimerTextbox.gameObject.AddComponent<SimpleBlinker>();
		gameplay.LapUpTimeTextBox = Text("Lap Time", hud, 0, 4);
		gameplay.speedometer = Text("Speed", hud, 8, -6);
		gameplay.nitroIcon = Shown("Nitro", hud, -8, -6);
		gameplay.weaponTutorial = Shown("Weapon Tutorial", hud, 0, -4).GetComponent<Renderer>();
		// The weapon tutorial is hidden until game code enables its renderer.
		gameplay.weaponTutorial.enabled = false;
		GameObject healthBorder = Shown("Health Border", hud, -3, -6);
		healthBorder.AddComponent<SimpleBlinker>();
		gameplay.healthBar = Shown("Health Bar", healthBorder, 0, 0).AddComponent<UIProgressBar>();
		gameplay.healthBar.gameObject.AddComponent<SimpleBlinker>();
		// The countdown text stays hidden until CountDown.ShowCount turns its renderer on.
		Text("Count Down", hud, 0, 0).gameObject.AddComponent<CountDown>().renderer.enabled = false;

		GameObject pause = Shown("Pause", null, 0, 15, -4);
		pause.AddComponent<PauseScreen>();
		Button("Resume", pause, 0, 0);

		// The returned texts are in the same order as the names, which is what the index
		// assignments below rely on.
		TextMesh[] texts = GameOver("Race Over", out GameOverSreen raceOver,
			"Placement Bonus", "Coins", "Coins Bonus", "Health Bonus", "Total");
		raceOver.placementBonus = texts[0];
		raceOver.coinsCollected = texts[1];
		raceOver.coinsBonus = texts[2];
		raceOver.healthBonus = texts[3];
		raceOver.totalScore = texts[4];
		// The screen object has no RandomThumb of its own, so the search finds the one on the
		// Thumbs child made inside GameOver.
		raceOver.thumbs = raceOver.GetComponentInChildren<RandomThumb>();
		texts = GameOver("Time Trial Over", out GameOverInfinite trialOver,
			"Distance", "Distance Bonus", "Coins", "Coins Bonus", "Health Bonus", "Total");
		trialOver.distCovered = texts[0];
		trialOver.distBonus = texts[1];
		trialOver.coinsCollected = texts[2];
		trialOver.coinsBonus = texts[3];
		trialOver.healthBonus = texts[4];
		trialOver.totalScore = texts[5];
		trialOver.thumbs = trialOver.GetComponentInChildren<RandomThumb>();
	}

	static GameObject Make(string name, GameObject parent, float x, float y, float z = 0)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// A Renderer is what Visible checks, so only objects made here can be listed on the screen.
	/// </summary>
	static GameObject Shown(string name, GameObject parent, float x, float y, float z = 0)
	{
		GameObject o = Make(name, parent, x, y, z);
		o.AddComponent<Renderer>();
		return o;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, int layer = 0)
	{
		// The Collider makes the object a Raycast target. With x scale 3, a button at x 0 catches
		// clicks from x -1.5 to 1.5 and y ±0.5.
		GameObject o = Shown(name, parent, x, y);
		o.AddComponent<Collider>();
		o.layer = layer;
		o.transform.localScale = new Vector3(3, 1, 1);
		return o;
	}

	static TextMesh Text(string name, GameObject parent, float x, float y) => Shown(name, parent, x, y).AddComponent<TextMesh>();

	static RandomThumb Thumbs(GameObject parent)
	{
		RandomThumb thumbs = Make("Thumbs", parent, -7, 4).AddComponent<RandomThumb>();
		// The two Thumb buttons overlap; RandomizeThumb leaves only one active.
		thumbs.thumbs = new[] { Button("Thumb", thumbs.gameObject, 0, 0), Button("Thumb", thumbs.gameObject, 0, 0) };
		return thumbs;
	}

	// A game-over screen: off screen until its iTweenEvent moves it to y 0.
	static TextMesh[] GameOver<T>(string name, out T screen, params string[] texts) where T : MonoBehaviour, new()
	{
		// z -5 puts the game-over screen in front of every other screen once it reaches y 0.
		GameObject o = Shown(name, null, 0, 15, -5);
		// After 0.5 s (15 frames) the tween sends OnInitTweenComplete to every behaviour on this
		// object.
		o.AddComponent<iTweenEvent>().values = new Hashtable { { "y", 0 }, { "time", 0.5f }, { "islocal", true }, { "oncomplete", "OnInitTweenComplete" } };
		screen = o.AddComponent<T>();
		Button("Next", o, 6, -4);
		Button("Play Again", o, 0, -4);
		Button("More Games", o, 0, -6);
		Button("Sponsor Logo", o, 6, -6);
		Thumbs(o);
		// Text rows step down by 1.5 from y 5: 5, 3.5, 2, 0.5, -1, -2.5.
		return texts.Select((text, i) => Text(text, o, 0, 5 - i * 1.5f)).ToArray();
	}
}
