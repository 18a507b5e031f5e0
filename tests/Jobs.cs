using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, typed as a user would, through the example's scenes and the engine's frame.
public class Jobs {

	public Jobs () {
		PlayerPrefs.DeleteAll();
		SceneController.isAudioMute = false;
		Application.isEditor = true;
		Player.Start();
		Engine.quit = false;
	}

	static string Run (string line) { return Player.Run(line); }
	static GameObject Find (string name) { return GameObject.Find(name); }
	static T Get<T> (string name) where T : Component { return (T)Find(name).GetComponent(typeof(T)); }
	static string Picture (string name) { return Get<Renderer>(name).material.mainTexture.name; }
	static int Count (string name) { return Engine.live.Count(go => go.active && go.name == name); }

	[Fact]
	public void J1_MainMenu () {
		var output = new StringWriter();
		Console.SetOut(output);
		MainMenu.showVdo = true;
		Player.Start();
		Run("load 0");
		Assert.Single(output.ToString().Split("movie intro.mp4").Skip(1));
		var music = Get<AudioSource>("MainMenu");
		Run("wait 0.9");
		Assert.False(music.isPlaying);
		Run("wait 0.2");
		Assert.True(music.isPlaying);
		Run("tap 400 130");
		Assert.True(SceneController.isAudioMute && music.mute);
		Run("tap 400 130");
		Assert.False(SceneController.isAudioMute || music.mute);
		Assert.Contains("levelSelect", Run("tap 400 180"));
	}

	[Fact]
	public void J2_LevelSelect () {
		var menu = Get<MainMenu>("MainMenu");
		Run("tap 400 180");
		Run("tap 400 240");
		Run("wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Null(menu.loading.texture);
		PlayerPrefs.SetInt("unlocklevel2", 1);
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(-300, 0) } };
		Input.mousePosition = new Vector3(400, 240, 0);
		Input.mouseUp = true;
		Run("wait 1.1");
		Assert.Equal(300, menu.scrollPosition.x);
		Assert.Null(menu.loading.texture);
		Assert.True(menu.audio.isPlaying);
		Assert.Contains("loading1", Run("tap 100 240"));
		Assert.False(menu.audio.isPlaying);
		Run("wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void J3_EscapeInMenu () {
		Run("tap 400 180");
		Assert.Contains("scene 0 score 0 mute False menu", Run("esc"));
		Run("wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Run("esc");
		Run("wait 0.1");
		Assert.Equal(8, Application.loadedLevel);
	}

	[Fact]
	public void J4_ClosingAdvert () {
		Run("load 8");
		Run("wait 9.9");
		Assert.False(Engine.quit);
		Run("wait 0.2");
		Assert.True(Engine.quit);
		Engine.quit = false;
		Run("load 8");
		var ad = Find("RevMob");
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
	public void J5_FullVersionNotice () {
		Run("load 7");
		Assert.Contains("Loading=loadingFull", Run("tap 10 10"));
		Run("wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void J6_LevelButtons () {
		Run("load 3");
		var gun = Find("Gun");
		Run("tap 660 440");
		Assert.Equal(3, Application.loadedLevel);
		Assert.NotSame(gun, Find("Gun"));
		Assert.Contains("mute True", Run("tap 740 440"));
		Assert.Equal("soundButton1", Get<GUITexture>("SoundButton").texture.name);
		Run("tap 740 440");
		Assert.Equal("soundButton0", Get<GUITexture>("SoundButton").texture.name);
	}

	[Fact]
	public void J7_Gun () {
		Run("load 1");
		var gun = Get<Gun>("Gun");
		Input.mousePosition = new Vector3(200, 300, 0);
		Input.mouseDown = Input.mouseHeld = true;
		Engine.Frame();
		Assert.Equal(250, gun.transform.position.x);
		Assert.Equal("muzzle", Picture("Gun"));
		Assert.False(gun.audio.isPlaying);
		Input.mouseUp = true;
		Engine.Frame();
		Assert.Equal("gun", Picture("Gun"));
		Assert.True(gun.audio.isPlaying);
		gun.audio.Stop();
		Run("tap 720 450");
		Assert.Equal(250, gun.transform.position.x);
		Assert.False(gun.audio.isPlaying);
		Application.isEditor = false;
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(500, 200) } };
		Engine.Frame();
		Assert.Equal(550, gun.transform.position.x);
		Assert.True(gun.audio.isPlaying);
		Assert.Equal("muzzle", Picture("Gun"));
	}

	static GameObject Boss (int level, int kills, int index) {
		Run("load " + level);
		Run("kills " + kills);
		Run("wait 1.1");
		return Find("Boss" + index);
	}

	[Fact]
	public void J8_GhostBoss () {
		var ghost = Boss(2, 50, 0);
		for (int i = 1; i <= 20; i++) {
			Assert.Equal(0, SceneController.score);
			var p = ghost.transform.position;
			Run("tap " + p.x + " " + p.y);
		}
		Assert.Equal("50", Get<GUIText>("Score").text);
		Assert.True(Get<AudioSource>("Boss0").isPlaying);
		Assert.Equal((1, 1), (Count("BloodSmall"), Count("BloodLarge")));
		Assert.True(Get<SceneController>("SceneController").levelCompleted);
		Run("wait 1");
		Assert.Equal("dead3", Picture("Boss0"));
		ghost = Boss(2, 50, 0);
		ghost.transform.position = new Vector3(-1, 100, 8);
		Run("wait 0.1");
		Assert.Null(Find("Boss0"));
	}

	[Fact]
	public void J9_BloodSpatter () {
		Run("load 2");
		var prefab = ((BlackGhostAnimation)Get<BossSpawn>("BossSpawn").boss[0].GetComponent(typeof(BlackGhostAnimation))).bloodSpatterLarge;
		var blood = (Transform)UnityEngine.Object.Instantiate(prefab, new Vector3(0.5f, 0.5f, 0), prefab.rotation);
		Run("wait 0.1");
		Assert.Equal(0.97f, ((GUITexture)blood.GetComponent(typeof(GUITexture))).color.a, 3);
		Assert.True(blood.audio.isPlaying);
		Run("wait 4.8");
		Assert.Contains(blood.gameObject, Engine.live);
		Run("wait 0.3");
		Assert.DoesNotContain(blood.gameObject, Engine.live);
	}

	[Fact]
	public void J10_Bats () {
		Run("load 1");
		Run("wait 1.9");
		Assert.Null(Find("Bat"));
		Run("wait 2.2");
		var bat = Find("Bat").transform;
		Assert.InRange(bat.position.y, 0.6f, 0.8f);
		Assert.InRange(bat.position.x, 0, 0.4f);
		var x = bat.position.x;
		Assert.StartsWith("bat", ((GUITexture)bat.GetComponent(typeof(GUITexture))).texture.name);
		Run("wait 1");
		Assert.True(bat.position.x > x);
		bat.position = new Vector3(0.995f, 0.7f, 1);
		Run("wait 0.2");
		Assert.DoesNotContain(bat.gameObject, Engine.live);
	}

	[Fact]
	public void J11_BossSpawn () {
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
	public void J12_Countdown () {
		Assert.Contains("Timer=0:20", Run("load 1"));
		Assert.Contains("Timer=0:15", Run("wait 5"));
		Run("wait 16");
		Assert.Contains("Timer=0:0 ", Run("wait 1"));
	}

	[Fact]
	public void J13_Kumra () {
		Run("load 1");
		SceneController.kumraCount = 3;
		var kumra = Find("Kumra");
		Run("wait 1");
		Assert.Equal(400, kumra.transform.position.y);
		kumra.SendMessage("OnTriggerEnter", kumra.GetComponent(typeof(Collider)));
		Run("wait 0.1");
		Assert.True(kumra.transform.position.y > 400 && Get<Renderer>("Kumra").material.color.a < 1);
		Run("wait 4");
		Assert.Null(Find("Kumra"));
		Assert.Equal(2, SceneController.kumraCount);
	}

	[Fact]
	public void J14_WipeSaves () {
		PlayerPrefs.SetInt("unlocklevel2", 1);
		new GameObject("Wipe").AddComponent(typeof(DeletePlayerPref));
		Engine.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("unlocklevel2"));
	}

	[Fact]
	public void J15_LevelState () {
		SceneController.score = 70;
		SceneController.zombieCount = 40;
		Run("load 3");
		Assert.Equal(0, SceneController.score + SceneController.zombieCount);
		Assert.Equal(0, PlayerPrefs.GetInt("unlocklevel4"));
		Get<SceneController>("SceneController").levelCompleted = true;
		Run("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("unlocklevel4"));
	}
}
