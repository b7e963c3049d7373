// The start: does the host's part, building the two levels in code as the scenes would and
// running the engine's frames on commands read from standard input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

// The level objects as the scenes hold them.
public static class Levels {
	public static bool touch;
	public static GameObject player, panel, hint, spawners;
	public static Text score, timeLeft;
	public static Renderer road;
	public static MenuController menu;
	public static AdManager ads;

	// Registers level 0, the main menu, and level 1, the road, then loads one.
	public static void Load(int level, bool touchInput = false) {
		touch = touchInput;
		Application.levels.Clear();
		Application.levels.Add(("demoMain", Menu));
		Application.levels.Add(("road", Road));
		Application.LoadLevel(level);
		Engine.EndOfFrame();
	}

	static void Menu() {
		player = panel = hint = spawners = null;
		score = timeLeft = null;
		road = null;
		var menuObject = new GameObject("Menu");
		menu = menuObject.AddComponent<MenuController>();
		ads = Ads(menuObject);
	}

	static void Road() {
		var scoreObject = Make("Score", -20, 0);
		score = scoreObject.AddComponent<Text>();
		score.text = "Score: 0";
		panel = Make("GameOver", 0, 0);
		panel.tag = "gameover";
		menu = panel.AddComponent<MenuController>();
		panel.AddComponent<HideOnStart>();

		player = Make("Player", 0, 0);
		player.AddComponent<Collider>();
		player.AddComponent<Rigidbody>();
		var runner = player.AddComponent<NewBehaviourScript>();
		runner.score = score;
		runner.coinsound = player.AddComponent<AudioSource>();
		runner.coin = new AudioClip();
		runner.anim = player.AddComponent<Animator>();
		runner.GMEOVER = panel;
		Set(runner, "m_ScoreText", scoreObject.transform);
		if (touch) {
			var swipe = player.AddComponent<SwipeMovement>();
			swipe.movespeed = 10;
			swipe.maxPositionICanMove = 3;
		} else {
			var keys = player.AddComponent<PCCOntroller>();
			keys.Speed = 10;
			keys.maxPositionICanMove = 3;
		}

		var clock = Make("TimeLeft", 0, 0);
		timeLeft = clock.AddComponent<Text>();
		clock.AddComponent<TimerLeft>();
		Make("SpeedUp", 0, 0).AddComponent<timer>();
		var roadObject = Make("Road", 0, 0);
		road = roadObject.AddComponent<Renderer>();
		Set(roadObject.AddComponent<RoadTileMover>(), "m_Speed", 1f);

		// One spawn point in each lane, ahead of the player.
		var lanes = new[] { 3f, 0f, -3f }.Select(z => Make("SpawnPoint", 15, z).transform).ToArray();
		spawners = Make("Spawners", 0, 0);
		var coins = spawners.AddComponent<CoinSpawner>();
		coins.coinprefab = Prefabs(1, "coin")[0];
		coins.spawnPoints = lanes;
		var cars = spawners.AddComponent<cargen>();
		cars.carPrefab = Prefabs(4, "car");
		cars.spawnPoints = lanes;
		var obstacles = spawners.AddComponent<obsgen>();
		obstacles.obsPrefab = Prefabs(3, "obstacle");
		obstacles.spawnPoints = lanes;
		var backgrounds = spawners.AddComponent<bggen>();
		backgrounds.bgPrefab = Prefabs(3, "background");
		backgrounds.spawnPoint = Make("BackgroundPoint", 15, 6);

		hint = Make("Hint", 0, 0);
		hint.AddComponent<slot1>();
		ads = Ads(Make("Ads", 0, 0));
	}

	static GameObject Make(string name, float x, float z) {
		var obj = new GameObject(name);
		obj.transform.position = new Vector3(x, 0, z);
		return obj;
	}

	// Inactive prefabs that travel toward the player; backgrounds beside the road have no collider.
	static GameObject[] Prefabs(int count, string tag) => Enumerable.Range(0, count).Select(n => {
		var prefab = Make(tag + n, 0, 0);
		prefab.tag = tag;
		prefab.AddComponent<Rigidbody>();
		if (tag != "background")
			prefab.AddComponent<Collider>();
		prefab.AddComponent<movebg>().speed = 2;
		prefab.SetActive(false);
		return prefab;
	}).ToArray();

	static AdManager Ads(GameObject obj) {
		var ads = obj.AddComponent<AdManager>();
		Set(ads, "gameID", "road-runner-example");
		return ads;
	}

	// Sets a private [SerializeField] field as the scene would.
	static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
}

// The scene keeps the game-over panel hidden for play, after MenuController.Start has found it.
public class HideOnStart : MonoBehaviour {
	void Start() {
		gameObject.SetActive(false);
	}
}

public static class Program {
	const string Commands = "commands: a, d, swipe DX DY, wait S, start, exit, gover, menu, restart, ad [ZONE]";

	public static void Main(string[] args) {
		Levels.Load(0, args.Contains("--touch"));
		for (string line; (line = Console.ReadLine()) != null;)
			Command(line);
	}

	// Runs one command and prints the status line.
	public static void Command(string line) {
		var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
		try {
			switch (word[0]) {
				case "a": Input.keys.Add(KeyCode.A); Frame(); break;
				case "d": Input.keys.Add(KeyCode.D); Frame(); break;
				case "swipe": Swipe(new Vector2(float.Parse(word[1]), float.Parse(word[2]))); break;
				case "wait":
					for (var n = Math.Round(double.Parse(word[1]) / 0.02); n > 0; n--)
						Frame();
					break;
				case "start": Levels.menu.start(); break;
				case "exit": Levels.menu.exit(); break;
				case "gover": Levels.menu.GOVER(); break;
				case "menu": Levels.menu.LoadMainMenu(); break;
				case "restart": Levels.menu.restart(); break;
				case "ad": Levels.ads.ShowAd(word[1]); break;
				default: Console.WriteLine(Commands); return;
			}
			Engine.EndOfFrame();
		} catch (Exception e) {
			Console.WriteLine(e.GetBaseException().Message);
		}
		Console.WriteLine(Status());
	}

	// One touch: began, moved by that much, ended, a frame each.
	public static void Swipe(Vector2 moved, float deltaTime = 0.02f) {
		Touch(TouchPhase.Began, new Vector2(), deltaTime);
		Touch(TouchPhase.Moved, moved, deltaTime);
		Touch(TouchPhase.Ended, moved, deltaTime);
	}

	static void Touch(TouchPhase phase, Vector2 position, float deltaTime) {
		Input.touches = new[] { new Touch { phase = phase, position = position } };
		Frame(deltaTime);
	}

	// One frame, of 0.02 s unless given; keys and touches last that frame.
	static void Frame(float deltaTime = 0.02f) {
		Engine.Frame(deltaTime);
		Input.keys.Clear();
		Input.touches = new Touch[0];
	}

	public static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

	static string Status() =>
		$"level {Application.loadedLevel} | z {Levels.player?.transform.position.z} | {Levels.score?.text} | {Levels.timeLeft?.text} | timeScale {Time.timeScale}"
		+ $" | gameover {Levels.panel?.activeSelf} | coins {Count("coin")} cars {Count("car")} obstacles {Count("obstacle")} backgrounds {Count("background")}"
		+ $" | road {Levels.road?.material.GetTextureOffset("_MainTex").x} | hint {Levels.hint != null} | ad {Advertisement.isShowing}";
}
