// Stands in for the Unity player, which cannot run here: builds each scene's objects from the real
// scripts, wires their inspector fields and runs frames on commands typed one a line. Art is blank
// named placeholders; prefabs are inactive objects that only their clones bring to life.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player {

	public static void Main () {
		Start();
		Console.WriteLine(Status());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Console.WriteLine(Run(line));
		if (Engine.quit)
			Console.WriteLine("quit");
	}

	// Opens the main menu, as the player does when the game starts.
	public static void Start () {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Screen.width = 800;
		Screen.height = 480;
		Time.deltaTime = 1f / 30;
		Application.levelCount = 9;
		Engine.buildScene = Build;
		Application.LoadLevel(0);
		Engine.Frame();
	}

	// Runs one typed command: its frames, then one more so its effect shows; returns the status line.
	public static string Run (string line) {
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float a = w.Length > 1 ? float.Parse(w[1]) : 0;
		switch (w.Length > 0 ? w[0] : "") {
		case "tap":
			Input.mousePosition = new Vector3(a, float.Parse(w[2]), 0);
			Input.mouseDown = Input.mouseHeld = true;
			Engine.Frame();
			Input.mouseUp = true;
			Engine.Frame();
			break;
		case "drag":
			Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(a, 0), deltaTime = Time.deltaTime } };
			break;
		case "esc": Input.keyUp = KeyCode.Escape; break;
		case "wait":
			for (int i = 1; i < Math.Round(a / Time.deltaTime) && !Engine.quit; i++)
				Engine.Frame();
			break;
		case "load": Application.LoadLevel((int)a); break;
		// Zombies are not in this code: this sets the kill count they would reach.
		case "kills": SceneController.zombieCount = (int)a; break;
		default: return "commands: tap X Y, drag DX, esc, wait S, load N, kills N";
		}
		Engine.Frame();
		return Status();
	}

	// One line: scene, score, mute, menu skin, then each live object with its place, picture or
	// text, alpha below 1 and a sound playing unmuted; identical ones counted.
	static string Status () {
		var objects = Engine.live.Where(go => go.active).Select(go => {
			var r = (Renderer)go.GetComponent(typeof(Renderer));
			var g = (GUITexture)go.GetComponent(typeof(GUITexture));
			var t = (GUIText)go.GetComponent(typeof(GUIText));
			var s = (AudioSource)go.GetComponent(typeof(AudioSource));
			var p = go.transform.position;
			var pic = r != null ? r.material.mainTexture : g != null ? g.texture : null;
			var alpha = r != null ? r.material.color.a : g != null ? g.color.a : 1;
			return go.name + (p.x != 0 || p.y != 0 ? "@" + p.x.ToString("0.##") + "," + p.y.ToString("0.##") : "") + (pic != null ? "=" + pic.name : "")
				+ (t != null ? "=" + t.text : "") + (alpha < 1 ? "~" + alpha.ToString("0.##") : "") + (s != null && s.isPlaying && !s.mute ? "+sound" : "");
		});
		return "scene " + Application.loadedLevel + " score " + SceneController.score + " mute " + SceneController.isAudioMute
			+ (GUI.skin != null ? " " + GUI.skin.name : "") + " | "
			+ string.Join(" ", objects.GroupBy(o => o).Select(o => o.Count() > 1 ? o.Key + "x" + o.Count() : o.Key));
	}

	public static void Build (int scene) {
		if (scene == 0) {
			var m = Add<MainMenu>("MainMenu");
			Add<AudioSource>(m.gameObject).loop = true;
			m.loading = Add<GUITexture>("Loading");
			m.menuSkin = Skin("menu");
			m.levelSelectionSkin = Skin("levelSelect");
			m.soundTex = Pics("sound", 4);
			m.levels = Pics("card", 12);
			m.stars = Pics("stars", 4);
			m.loadTex = Pics("loading", 4);
			m.buttonbg = Pic("buttonbg");
		} else if (scene <= 6) {
			var cam = Add<Camera>("Camera");
			var controller = Add<SceneController>("SceneController");
			controller.level = scene;
			Add<GUIText>("Score");
			Add<CountdownTimer>(Add<GUIText>("Timer").gameObject);
			var gun = Add<Gun>(Sprite("Gun", 400, 60, 100, 120, Pic("gun")).gameObject);
			Add<AudioSource>(gun.gameObject);
			gun.cam = cam;
			gun.normal = Pic("gun");
			gun.muzzle = Pic("muzzle");
			var bat = Prefab(Add<GUITexture>("Bat"));
			Add<BatAnim>(bat.gameObject).bats = Pics("bat", 3);
			var bats = Add<BatSpawn>("BatSpawn");
			bats.bat = bat;
			bats.cam = cam;
			var spawn = Add<BossSpawn>("BossSpawn");
			spawn.boss = Enumerable.Range(0, 3).Select(i => {
				var ghost = Prefab(Sprite("Boss" + i, 0, 0, 120, 160, null));
				Add<AudioSource>(ghost.gameObject);
				var anim = Add<BlackGhostAnimation>(ghost.gameObject);
				anim.ghostTex = Pics("ghost", 12);
				anim.deadAnimTex = Pics("dead", 4);
				anim.bloodSpatterSmall = Blood("BloodSmall");
				anim.bloodSpatterLarge = Blood("BloodLarge");
				return ghost;
			}).ToArray();
			spawn.incomingBoss = Prefab(Picture("IncomingBoss", 0, 0));
			spawn.zombieSpawn = new GameObject("ZombieSpawner");
			spawn.sceneController = controller.gameObject;
			var buttons = Add<LevelButtons>("LevelButtons");
			buttons.soundTex = Pics("soundButton", 2);
			buttons.buttons = new[] { Picture("Restart", 650, 420), Picture("SoundButton", 730, 420) };
			buttons.buttons[1].texture = buttons.soundTex[0];
			var kumra = Sprite("Kumra", 600, 400, 80, 80, Pic("kumra")).gameObject;
			Add<Collider>(kumra);
			Add<KumraBehaviour>(kumra).cam = cam;
		} else if (scene == 7) {
			var notifier = Add<FullVersionNotifier>("FullVersionNotifier");
			notifier.loading = Add<GUITexture>("Loading");
			notifier.loadTex = Pic("loadingFull");
		} else
			Add<MyRevMob>("RevMob").cam = Add<Camera>("Camera");
	}

	static T Add<T> (GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }
	static T Add<T> (string name) where T : Component { return Add<T>(new GameObject(name)); }
	static Texture2D Pic (string name) { return new Texture2D { name = name }; }
	static Texture[] Pics (string name, int count) { return Enumerable.Range(0, count).Select(i => (Texture)Pic(name + i)).ToArray(); }
	static GUISkin Skin (string name) { return new GUISkin { name = name, customStyles = Enumerable.Range(0, 6).Select(i => new GUIStyle()).ToArray() }; }

	static Transform Prefab (Component part) {
		part.gameObject.SetActive(false);
		return part.transform;
	}

	static Renderer Sprite (string name, float x, float y, float width, float height, Texture pic) {
		var r = Add<Renderer>(name);
		r.transform.position = new Vector3(x, y, 5);
		r.bounds.size = new Vector3(width, height, 0);
		r.material.mainTexture = pic;
		return r;
	}

	// A screen picture of 60 by 50 pixels with its lower left corner at x, y.
	static GUITexture Picture (string name, float x, float y) {
		var g = Add<GUITexture>(name);
		g.pixelInset = new Rect(x, y, 60, 50);
		g.texture = Pic(name);
		return g;
	}

	static Transform Blood (string name) {
		var blood = Add<GUITexture>(name);
		blood.texture = Pic(name);
		Add<AudioSource>(blood.gameObject);
		Add<BloodSpatter>(blood.gameObject).sounds = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		return Prefab(blood);
	}
}
