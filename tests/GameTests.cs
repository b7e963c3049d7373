/*
 * Plays the game through Program.Command and through direct engine frames, and checks lanes,
 * score, spawns, time scale, countdown, menus and ads against the objects that Levels keeps in
 * static fields. A "wait S" runs round(S / 0.02) frames of 0.02 s, so pairs such as 9.9 and 0.2
 * put an event between two frame counts. Time.timeScale, Time.unscaledTime, the pool and the ad
 * state are statics, so they carry over from one test to the next.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// Each test loads a level of the example and plays it with the example's commands. One class,
// so the tests run one at a time on the one engine.
public class GameTests {
	// Level 1 with the spawners off, or with them on and the player out of their way.
	static void Road(bool touch = false, bool spawns = false) {
		Levels.Load(1, touch);
		// Loading a level leaves Time.timeScale as it was, and earlier tests end with it at 0 or
		// above 1.
		Time.timeScale = 1;
		// Send skips inactive objects, so the spawners' Start and Update never run while the
		// spawners are off.
		Levels.spawners.SetActive(spawns);
		Levels.player.GetComponent<Collider>().enabled = !spawns;
	}

	static void Run(params string[] commands) {
		foreach (var command in commands)
			Program.Command(command);
	}

	static float Z => Levels.player.transform.position.z;

	/// <summary>
	/// Takes a pooled copy from TrashMan and puts it at x on the middle lane, z 0, where the player
	/// starts.
	/// </summary>
	static GameObject Spawn(GameObject prefab, float x) => TrashMan.spawn(prefab, new Vector3(x, 0, 0), Quaternion.identity);

	[Fact]
	public void KeysChangeLane() {
		Road();
		Run("a", "wait 1");
		Assert.Equal(3, Z);
		Run("d", "wait 1");
		Assert.Equal(0, Z);
	}

	[Fact]
	public void KeyDoesNothingWhileMovingOrAtOuterLane() {
		Road();
		// "d" comes one frame after "a", while the player is still moving, so it is ignored. At z
		// 3 the next "a" would go past the outer lane, so z stays 3.
		Run("a", "d", "wait 1", "a", "wait 1");
		Assert.Equal(3, Z);
	}

	[Fact]
	public void SwipesChangeLane() {
		Road(touch: true);
		Run("swipe -100 0", "wait 1");
		Assert.Equal(3, Z);
		Run("swipe 100 0", "wait 1");
		Assert.Equal(0, Z);
		// Frames shorter than the fixed step, as at 100 frames a second.
		foreach (var (dx, z) in new[] { (-100f, 3f), (100f, 0f) }) {
			// At 0.01 s a frame, fixed time needs two frames to reach one 0.02 step, so some touch
			// phases fall in frames with no FixedUpdate.
			Program.Swipe(new Vector2(dx, 0), 0.01f);
			Run("wait 1");
			Assert.Equal(z, Z);
		}
	}

	[Fact]
	public void ShortAndVerticalSwipesDoNothing() {
		Road(touch: true);
		Run("swipe -40 30", "swipe 0 -100", "wait 1");
		Assert.Equal(0, Z);
	}

	[Fact]
	public void CoinsFlyToScoreAndCoinsOneAndFourteenSpeedUp() {
		Road();
		var prefab = Levels.spawners.GetComponent<CoinSpawner>().coinprefab;
		// Fourteen coins at x 2 to 15 on the player's lane reach the player one after another
		// within the 8 s.
		var coins = Enumerable.Range(0, 14).Select(n => Spawn(prefab, 2 + n)).ToList();
		Run("wait 8");
		Assert.Equal("Score: 14", Levels.score.text);
		Assert.Equal(1.8f, Time.timeScale, 3);
		Assert.Equal(14, Levels.player.GetComponent<AudioSource>().played.Count);
		// Collected coins go back to the pool, and a reused one scores again.
		Assert.True(coins.All(c => c != null && !c.activeSelf));
		// spawn reuses an inactive pooled instance, so it returns one of the fourteen coins and
		// makes no new object.
		Assert.Contains(Spawn(prefab, 2), coins);
		Run("wait 1");
		Assert.Equal("Score: 15", Levels.score.text);
	}

	[Fact]
	public void CarOrObstacleEndsGameThreeSecondsLater() {
		Road();
		Spawn(Levels.spawners.GetComponent<cargen>().carPrefab[3], 2);
		Spawn(Levels.spawners.GetComponent<obsgen>().obsPrefab[2], 2);
		Run("wait 3");
		// The car and the obstacle each hit once, so each gives its own trigger.
		Assert.Equal(new[] { "acci", "acci" }, Levels.player.GetComponent<Animator>().triggers);
		Assert.False(Levels.panel.activeSelf);
		Run("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Levels.panel.activeSelf);
	}

	[Fact]
	public void SpawnersSpawnOnTimeAndReuseDespawned() {
		Road(spawns: true);
		Run("wait 0.02");
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Program.Count("coin"), Program.Count("car"), Program.Count("obstacle"), Program.Count("background") });
		Run("wait 7");
		Assert.Equal(new[] { 4, 2, 2, 2 }, new[] { Program.Count("coin"), Program.Count("car"), Program.Count("obstacle"), Program.Count("background") });
		Run("wait 7.5");
		// Coins of 2 to 14 s are out; the one of 14 s is the one of 0 s again, beside the prefab.
		Assert.Equal(7, Program.Count("coin"));
		// Engine.objects also keeps inactive objects, so 8 is the 7 pooled coins plus the inactive
		// prefab. No eighth instance was made.
		Assert.Equal(8, Engine.objects.Count(o => o.tag == "coin"));
	}

	[Fact]
	public void LaterObstaclesReachAllThreeLanes() {
		Road(spawns: true);
		// Past the opening obstacle, and with no countdown to end the level.
		Levels.timeLeft.gameObject.SetActive(false);
		Run("wait 13.1");
		var lanes = new HashSet<float>();
		// At most 4000 frames, or 80 s. The lanes are random, so the loop stops as soon as all
		// three have been seen.
		for (int n = 0; n < 4000 && lanes.Count < 3; n++) {
			Engine.Frame(0.02f);
			lanes.UnionWith(GameObject.FindGameObjectsWithTag("obstacle").Select(o => o.transform.position.z));
		}
		Assert.Equal(3, lanes.Count);
	}

	[Fact]
	public void SpawnsTravelAndRoadScrollsFasterWithTimeScale() {
		Road(spawns: true);
		Run("wait 0.1");
		var car = GameObject.FindGameObjectWithTag("car").transform;
		var x = car.position.x;
		var offset = Levels.road.material.GetTextureOffset("_MainTex").x;
		Run("wait 1");
		// At time scale 1 the car moves 2 to the left and the road offset falls 0.05 in one
		// second. At scale 2 these become 4 and 0.10, so the totals are x - 6 and offset - 0.15.
		Assert.Equal(x - 2, car.position.x, 3);
		Assert.Equal(offset - 0.05f, Levels.road.material.GetTextureOffset("_MainTex").x, 3);
		Time.timeScale = 2;
		Run("wait 1");
		Assert.Equal(x - 6, car.position.x, 3);
		Assert.Equal(offset - 0.15f, Levels.road.material.GetTextureOffset("_MainTex").x, 3);
	}

	[Fact]
	public void TimeScaleGrowsEveryTwentySeconds() {
		Road();
		Run("wait 19.9");
		Assert.Equal(1, Time.timeScale);
		Run("wait 0.2");
		Assert.Equal(2, Time.timeScale);
		// At time scale 2, ten seconds of 0.02 s frames advance scaled time by twenty seconds.
		Run("wait 10");
		Assert.Equal(3, Time.timeScale);
	}

	[Fact]
	public void HintGoesAfterTenSeconds() {
		Road();
		Run("wait 9.9");
		Assert.True(Levels.hint != null);
		Run("wait 0.2");
		// Levels.hint still refers to the destroyed object, and the Object equality counts a
		// destroyed object as null.
		Assert.True(Levels.hint == null);
	}

	[Fact]
	public void CountdownLoadsMenuAfterZero() {
		Road();
		var text = Levels.timeLeft;
		Run("wait 1.1");
		Assert.Equal("Time Left: 60s", text.text);
		Run("wait 1");
		Assert.Equal("Time Left: 59s", text.text);
		Run("wait 40");
		// The local text keeps the old Text component, which still holds its last value.
		// Levels.timeLeft is set to null once the menu loads.
		Assert.Equal("Time Left: 0s", text.text);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void MenuButtonsLoadLevelsAndRestartAfterGameOver() {
		Levels.Load(0);
		// The level asked for loads at the EndOfFrame that Command runs after the command.
		Run("start");
		Assert.Equal(1, Application.loadedLevel);
		Run("wait 1.1", "a", "wait 1", "gover");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Levels.panel.activeSelf);
		Run("restart", "wait 1.1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Levels.panel.activeSelf);
		Assert.Equal(new[] { "Score: 0", "Time Left: 60s" }, new[] { Levels.score.text, Levels.timeLeft.text });
		Assert.Equal(0, Z);
		// Restart builds the level again, so the score, the countdown and the lane start over, and
		// the new spawners have already placed their first car.
		Assert.Equal(1, Program.Count("car"));
		Run("menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void AdPausesGameInItsPlacementAndNoneWhileShowing() {
		Road();
		Run("wait 0.1", "ad");
		Assert.Null(Advertisement.shownZone);
		Assert.Equal(0, Time.timeScale);
		// The ad runs on unscaled time, so it ends after 5 s even though the time scale is 0.
		// While it shows, "ad other" shows nothing, so the zone stays null.
		Run("ad other", "wait 4.8");
		Assert.Null(Advertisement.shownZone);
		Assert.Equal(0, Time.timeScale);
		Run("wait 0.2", "ad other");
		Assert.Equal("other", Advertisement.shownZone);
		Run("wait 5.1");
		Assert.Equal(1, Time.timeScale);
	}
}
