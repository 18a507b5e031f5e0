/*
 * Drives the game end to end through Player.Run commands plus direct Input and PlayerPrefs
 * settings, then checks the returned status line, the live objects and the static scores. Every
 * test shares the engine's static state (live objects, input, saved ints, quit flag), so parallel
 * runs are turned off and the constructor resets that state and reopens the main menu. A "wait S"
 * runs Math.Round(S * 30) frames in all, so 0.03 is one frame and 1.1 is 33.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game does, typed as a user would, through the example's scenes and the engine's frame.
public class GameTests {

	public GameTests () {
		PlayerPrefs.DeleteAll();
		SceneController.isAudioMute = false;
		Application.isEditor = true;
		Player.Start();
		// The quit flag is static and survives from earlier tests, such as those that end by
		// quitting.
		Engine.quit = false;
	}

	static string Run (string line) { return Player.Run(line); }
	static GameObject Find (string name) { return GameObject.Find(name); }
	static T Get<T> (string name) where T : Component { return (T)Find(name).GetComponent(typeof(T)); }
	static int Count (string name) { return Engine.live.Count(go => go.active && go.name == name); }

	[Fact]
	public void MainMenuIntroMusicAndSound () {
		var output = new StringWriter();
		// Console output is captured so the stub's movie line can be counted: splitting on it and
		// skipping the first piece leaves one piece per occurrence, and Single demands exactly one
		// across Player.Start and the reload.
		Console.SetOut(output);
		MainMenu.showVdo = true;
		Player.Start();
		Run("load 0");
		Assert.Single(output.ToString().Split("movie intro.mp4").Skip(1));
		// After 27 frames there must be no sound yet; the next 6 frames pass 1.1 s, by which the
		// MainMenu source must be playing.
		Assert.DoesNotContain("+sound", Run("wait 0.9"));
		Assert.EndsWith("mute False menu | MainMenu+sound Loading", Run("wait 0.2"));
		// GUI rectangles count y from the top, so a tap at y 130 lands at GUI y 350 on the
		// 480-pixel screen; the second tap must undo the first.
		Assert.EndsWith("mute True menu | MainMenu Loading", Run("tap 400 130"));
		Assert.EndsWith("mute False menu | MainMenu+sound Loading", Run("tap 400 130"));
		Assert.Contains("levelSelect", Run("tap 400 180"));
	}

	[Fact]
	public void LevelSelectLoadsUnlockedLevels () {
		var menu = Get<MainMenu>("MainMenu");
		Run("tap 400 180");
		Assert.DoesNotContain("loading", Run("tap 400 240"));
		PlayerPrefs.SetInt("unlocklevel2", 1);
		// Engine.Frame clears touches and mouseUp after one frame, so this drag and release act on
		// the first of the 33 frames only.
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(-300, 0) } };
		Input.mousePosition = new Vector3(400, 240, 0);
		Input.mouseUp = true;
		Run("wait 1.1");
		Assert.Equal(300, menu.scrollPosition.x);
		Assert.EndsWith("MainMenu+sound Loading", Run("wait 0.1"));
		Assert.Contains("MainMenu Loading=loading1", Run("tap 100 240"));
		Assert.Contains("scene 2", Run("wait 0.1"));
	}

	[Fact]
	public void EscapeInMenu () {
		Run("tap 400 180");
		Assert.Contains("menu", Run("esc"));
		Assert.Contains("scene 0", Run("wait 0.1"));
		Run("esc");
		Assert.Contains("scene 8", Run("wait 0.1"));
	}

	[Fact]
	public void ClosingAdvertQuits () {
		Run("load 8");
		// The load takes one frame and 9.9 s adds 297, about 9.93 s; the next 0.2 s (6 frames)
		// reaches about 10.13 s, so the quit must fall in between.
		Run("wait 9.9");
		Assert.False(Engine.quit);
		Run("wait 0.2");
		Assert.True(Engine.quit);
		Engine.quit = false;
		Run("load 8");
		var ad = Find("RevMob");
		// SendMessage calls the script method at once, outside any frame.
		ad.SendMessage("AdDisplayed", null);
		Run("wait 11");
		Assert.False(Engine.quit);
		foreach (var message in new[] { "AdDidFail", "UserClickedInTheAd", "UserClosedTheAd" }) {
			Engine.quit = false;
			ad.SendMessage(message, null);
			Assert.True(Engine.quit);
		}
		Engine.quit = false;
		Run("esc");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void FullVersionNoticeLoadsMenu () {
		Run("load 7");
		Assert.Contains("Loading=loadingFull", Run("tap 10 10"));
		Assert.Contains("scene 0", Run("wait 0.1"));
	}

	[Fact]
	public void LevelButtonsRestartAndMute () {
		Run("load 3");
		var gun = Find("Gun");
		// The Restart picture covers 650 to 710 across and 420 to 470 up while its object sits at
		// the origin, so 660,440 is inside it; 740,440 likewise falls in the sound button from
		// 730.
		Assert.Contains("scene 3", Run("tap 660 440"));
		Assert.NotSame(gun, Find("Gun"));
		Assert.Matches("mute True .*SoundButton=soundButton1", Run("tap 740 440"));
		Assert.Matches("mute False .*SoundButton=soundButton0", Run("tap 740 440"));
	}

	[Fact]
	public void GunShootsAtTap () {
		Run("load 1");
		Input.mousePosition = new Vector3(200, 300, 0);
		Input.mouseDown = Input.mouseHeld = true;
		Assert.Contains("Gun@250,60=muzzle ", Run("wait 0.03"));
		Input.mouseUp = true;
		Assert.Contains("Gun@250,60=gun+sound", Run("wait 0.03"));
		Get<AudioSource>("Gun").Stop();
		Assert.Contains("Gun@250,60=gun ", Run("tap 720 450"));
		Application.isEditor = false;
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(500, 200) } };
		Assert.Contains("Gun@550,60=muzzle+sound", Run("wait 0.03"));
	}

	static GameObject Boss (int level, int kills, int index) {
		Run("load " + level);
		Run("kills " + kills);
		Run("wait 1.1");
		return Find("Boss" + index);
	}

	[Fact]
	public void GhostBossDiesAfterTwentyTaps () {
		var ghost = Boss(2, 50, 0);
		// The score is read before each tap, so it must stay 0 through the first 20 taps and show
		// 50 only before the 21st, that is after the 20th.
		for (int i = 1; i <= 21; i++) {
			Assert.Equal(i > 20 ? 50 : 0, SceneController.score);
			var p = ghost.transform.position;
			Run("tap " + p.x + " " + p.y);
		}
		Assert.Equal((1, 1), (Count("BloodSmall"), Count("BloodLarge")));
		Assert.True(Get<SceneController>("SceneController").levelCompleted);
		Assert.Matches("score 50 .*Score=50 .*Boss0@[0-9.,]+=dead3\\+sound", Run("wait 1"));
		ghost = Boss(2, 50, 0);
		// An x of -1 is past the left screen edge, where the ghost must be gone within 3 frames.
		ghost.transform.position = new Vector3(-1, 100, 8);
		Run("wait 0.1");
		Assert.Null(Find("Boss0"));
	}

	[Fact]
	public void BloodSpatterFadesAndGoes () {
		Run("load 2");
		var prefab = ((BlackGhostAnimation)Get<BossSpawn>("BossSpawn").boss[0].GetComponent(typeof(BlackGhostAnimation))).bloodSpatterLarge;
		// The prefab is inactive, but the stub creates its clone active, so the clone runs from
		// the next frame.
		UnityEngine.Object.Instantiate(prefab, new Vector3(0.5f, 0.5f, 0), prefab.rotation);
		Assert.Contains("BloodLarge@0.5,0.5=BloodLarge~0.97+sound", Run("wait 0.1"));
		Assert.Contains("BloodLarge@", Run("wait 4.8"));
		Assert.DoesNotContain("BloodLarge@", Run("wait 0.3"));
	}

	[Fact]
	public void BatsFlyRight () {
		Run("load 1");
		Assert.DoesNotContain("Bat@", Run("wait 1.9"));
		Assert.Matches(@"Bat@0(\.[0-3]\d*)?,0\.[678]", Run("wait 2.2"));
		var bat = Find("Bat").transform;
		var x = bat.position.x;
		Assert.Matches(@"Bat@[\d.]+,0\.[678]\d*=bat", Run("wait 1"));
		Assert.True(bat.position.x > x);
		// Bat coordinates run from 0 to 1 across the screen in these checks, so 0.995 is at the
		// right edge.
		bat.position = new Vector3(0.995f, 0.7f, 1);
		Run("wait 0.2");
		Assert.DoesNotContain(bat.gameObject, Engine.live);
	}

	[Fact]
	public void BossSpawnsOnceAfterKills () {
		foreach (var (level, kills, index) in new[] { (2, 50, 0), (4, 90, 1), (6, 120, 2) }) {
			Boss(level, kills - 1, index);
			Assert.NotNull(Find("ZombieSpawner"));
			Assert.Equal(0, Count("IncomingBoss") + Count("Boss" + index));
			Run("kills " + kills);
			Assert.Null(Find("ZombieSpawner"));
			Assert.NotNull(Find("IncomingBoss"));
			Assert.Equal(0, Count("Boss" + index));
			Run("wait 1.1");
			Assert.Equal(800, Find("Boss" + index).transform.position.x);
			Run("wait 2");
			Assert.Equal(1, Count("Boss" + index));
		}
		Boss(1, 200, 0);
		Assert.NotNull(Find("ZombieSpawner"));
		Assert.Null(Find("IncomingBoss"));
	}

	[Fact]
	public void CountdownStopsAtZero () {
		Assert.Contains("Timer=0:20", Run("load 1"));
		Assert.Contains("Timer=0:15", Run("wait 5"));
		Run("wait 16");
		Assert.Contains("Timer=0:0 ", Run("wait 1"));
	}

	[Fact]
	public void KumraRisesAndFades () {
		Run("load 1");
		SceneController.kumraCount = 3;
		var kumra = Find("Kumra");
		Assert.Contains("Kumra@600,400=kumra", Run("wait 1"));
		kumra.SendMessage("OnTriggerEnter", kumra.GetComponent(typeof(Collider)));
		Assert.Contains("Kumra@600,402.1=kumra~0.97", Run("wait 0.1"));
		Assert.DoesNotContain("Kumra", Run("wait 4"));
		Assert.Equal(2, SceneController.kumraCount);
	}

	[Fact]
	public void WipeSaves () {
		PlayerPrefs.SetInt("unlocklevel2", 1);
		new GameObject("Wipe").AddComponent(typeof(DeletePlayerPref));
		Engine.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("unlocklevel2"));
	}

	[Fact]
	public void LevelStateClearsAndUnlocks () {
		SceneController.score = 70;
		SceneController.zombieCount = 40;
		Run("load 3");
		Assert.Equal(0, SceneController.score + SceneController.zombieCount);
		Assert.Equal(0, PlayerPrefs.GetInt("unlocklevel4"));
		// SceneController.Update then writes unlocklevel for level + 1, here 4, each frame while
		// the flag stays set.
		Get<SceneController>("SceneController").levelCompleted = true;
		Run("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("unlocklevel4"));
	}
}
