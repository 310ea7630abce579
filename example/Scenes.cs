// The scenes of the build, made the way the engine would load them: only the objects, tags,
// components and inspector links the scripts read, named after the field that links them. Art is
// left blank: sprites have no texture and clips are silent, with a length.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each builder is registered under its scene name; Host.Load runs the builder to make a fresh
/// scene, while prefabs survive between loads.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Prefabs are kept by name, so each one is built once per Start even when several builders ask
	/// for it.
	/// </summary>
	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	public static void Start (int width, int height) {
		Host.Reset(width, height);
		// Pools and cached prefabs are emptied after the host reset, so a second Start doesn't
		// re-use objects from an earlier run.
		PoolManager.Pools.Clear();
		prefabs.Clear();
		Host.AddScene("Splash", Splash);
		Host.AddScene("Headphones", Headphones);
		Host.AddScene("MainMenu", MainMenu);
		Host.AddScene("Tutorial", Tutorial);
		// These two scenes hold only a camera.
		Host.AddScene("LevSelect", () => Camera());
		Host.AddScene("Credits", () => Camera());
		Host.AddScene("Store", Store);
		// Both levels share one builder; only the second sets isAct1L4.
		Host.AddScene("Act 1 1", () => Level(false));
		Host.AddScene("Act 1 2", () => Level(true));
		Host.AddScene("EndScreen", EndScreen);
		// Splash loads only after every name is registered, so later loads by name can find their
		// scenes.
		Host.Load("Splash");
	}

	/// <summary>
	/// With no parent, localPosition is the world position.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged") {
		var g = new GameObject(name);
		g.tag = tag;
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>A tappable object: a one-unit box in front of the scene.</summary>
	static Collider Button (string name, Transform parent, float x, float y, string tag = "Untagged") {
		// A loose button gets z -15, between the camera at -20 and scene content such as the cage
		// at 3.45. The ray starts on the camera plane and goes along +z, and the nearest box wins,
		// so these buttons are hit first. A parented button sits at its parent's point, and the
		// parents are placed at -15 themselves.
		GameObject g = Make(name, parent, x, y, parent ? 0 : -15, tag);
		return g.AddComponent<BoxCollider>();
	}

	/// <summary>
	/// Alpha 0 makes colour filters and the play button invisible until a script raises it.
	/// </summary>
	static tk2dSprite Sprite (string name, Transform parent, float alpha = 1) {
		tk2dSprite s = Make(name, parent).AddComponent<tk2dSprite>();
		s.color = new Color(1, 1, 1, alpha);
		return s;
	}

	static TextMesh Text (string name, Transform parent, float x = 0, float y = 0) {
		GameObject g = Make(name, parent, x, y);
		g.AddComponent<MeshRenderer>();
		return g.AddComponent<TextMesh>();
	}

	static ParticleSystem Particles (string name, Transform parent) {
		return Make(name, parent).AddComponent<ParticleSystem>();
	}

	static Camera Camera () {
		// The MainCamera tag is what Camera.main looks for. With orthographicSize 3 the view is 6
		// units tall, and at 640 by 960 it is 3 × 640/960 × 2 = 4 units wide, spanning x -2..2 and
		// y -3..3.
		GameObject g = Make("Main Camera", null, 0, 0, -20, "MainCamera");
		g.AddComponent<AudioSource>();
		Camera cam = g.AddComponent<Camera>();
		cam.orthographicSize = 3;
		return cam;
	}

	/// <summary>A prefab: made once, inactive, and kept across loads, so pools re-use its copies.</summary>
	static Transform Prefab (string name, Action<Transform> build) {
		GameObject g;
		// "!g" also catches a cached prefab that has been destroyed, so it is rebuilt.
		if (!prefabs.TryGetValue(name, out g) || !g) {
			g = Make(name);
			build(g.transform);
			// The prefab is deactivated only after its parts are built, so it never acts in the
			// scene itself; the copies a pool spawns are activated there.
			g.SetActive(false);
			UnityEngine.Object.DontDestroyOnLoad(g);
			prefabs[name] = g;
		}
		return g.transform;
	}

	/// <summary>Gives every unset clip field a silent clip named after the field.</summary>
	static void Clips (Component c) {
		// Only public fields of type AudioClip that are still null get a clip, so clips set
		// earlier are kept; each new clip lasts 0.5 s.
		foreach (FieldInfo f in c.GetType().GetFields()) {
			if (f.FieldType == typeof(AudioClip) && f.GetValue(c) == null) {
				f.SetValue(c, new AudioClip(f.Name, 0.5f));
			}
		}
	}

	static void Set (object target, string field, object value) {
		// A field name with no match gives null from GetField, and the call then throws.
		target.GetType().GetField(field).SetValue(target, value);
	}

	/// <summary>The pop-up both the store and the social shares spawn.</summary>
	static Transform Alert () {
		return Prefab("alert", t => {
			// Each part's tag matches its name, so scripts can find the parts by tag.
			Text("guiT", t).tag = "guiT";
			Button("theGUI", t, 0, -1, "theGUI");
			Make("theGUIOn", t, 0, -1, 0, "theGUIOn");
			Text("guiTC", t, 0, -1).tag = "guiTC";
		});
	}

	static void Splash () {
		Camera().gameObject.AddComponent<global::Splash>().loadBlocker = Sprite("loadBlocker", null);
	}

	static void Headphones () {
		Camera cam = Camera();
		TransitionScreen screen = cam.gameObject.AddComponent<TransitionScreen>();
		screen.beginPanel = Make("beginPanel").transform;
		screen.beginCollider = Button("beginCollider", null, 0, 0);
		screen.loadBlocker = Sprite("loadBlocker", null);
		screen.colorFilter = Sprite("colorFilter", null, 0);
		screen.nextLevel = "MainMenu";

		// GS holds what must outlive scene loads: DontDestroy keeps it, and its pool is named
		// "GameStuff", the pool splats despawn into.
		GameObject gs = Make("GS", null, 0, 0, 0, "GS");
		gs.AddComponent<DontDestroy>();
		gs.AddComponent<SpawnPool>().poolName = "GameStuff";
		AudioSource music = Make("bgm", gs.transform, 0, 0, 0, "bgm").AddComponent<AudioSource>();
		music.loop = true;
		// A looping clip counts as playing until it is stopped, so the 60 s length only matters if
		// loop is cleared.
		music.clip = new AudioClip("music", 60);
		music.gameObject.AddComponent<BGM>();
		AudioSource ambience = Make("bgmC", gs.transform, 0, 0, 0, "bgmC").AddComponent<AudioSource>();
		ambience.loop = true;
		ambience.clip = new AudioClip("ambience", 60);
		Make("FBP", gs.transform, 0, 0, 0, "FBP").AddComponent<SocialMediaPersistent>().guiScreen = Alert();
	}

	static void MainMenu () {
		Camera cam = Camera();
		global::MainMenu menu = cam.gameObject.AddComponent<global::MainMenu>();
		cam.gameObject.AddComponent<RateAppCheck>().isMenu = true;
		// Clips runs first, while the menu's clip fields are still unset.
		Clips(menu);
		menu.loadblocker = Sprite("loadblocker", null);
		menu.blink = Make("blink").AddComponent<tk2dAnimatedSprite>();
		menu.bat = Make("bat", null, 0, 2.5f).transform;
		menu.play = Button("play", null, 0, 1.5f, "p").transform;
		menu.tut = Button("tut", null, 0, 0.5f, "sP").transform;
		// Each of these panels sits at z -15 with its collider as a child at local 0, so tapping
		// the panel's point hits that collider.
		menu.music = Make("music", null, -1, -0.5f, -15).transform;
		menu.gameMusic = Button("gameMusic", menu.music, 0, 0);
		menu.musicText = Text("musicText", menu.music);
		menu.credits = Make("credits", null, 1, -0.5f, -15).transform;
		menu.creditsCol = Button("creditsCol", menu.credits, 0, 0);
		menu.store = Make("store", null, -1, -1.5f, -15).transform;
		menu.storeCol = Button("storeCol", menu.store, 0, 0);
		menu.quit = Make("quit", null, 1, -1.5f, -15).transform;
		menu.quitCol = Button("quitCol", menu.quit, 0, 0);
		menu.logout = Make("logout", null, 0, -2.5f, -15).transform;
		menu.logoutCol = Button("logoutCol", menu.logout, 0, 0);
		menu.moreGames = Button("moreGames", null, -1.5f, 2.5f);
		menu.getSoundtrackCol = Button("getSoundtrackCol", null, 1.5f, 2.5f);
		// Two bodies tagged "g", each with a box and a Rigidbody, at x -0.5 and 0.5.
		for (int i = 1; i <= 2; i++) {
			GameObject body = Make("body" + i, null, i - 1.5f, -1, 5, "g");
			body.AddComponent<BoxCollider>();
			body.AddComponent<Rigidbody>();
		}
	}

	/// <summary>
	/// Large splats are animated and carry a "drip" child; small ones are still sprites that fade
	/// through FadeSplats.
	/// </summary>
	static Transform Splat (string name, bool large) {
		return Prefab(name, t => {
			if (large) {
				t.gameObject.AddComponent<tk2dAnimatedSprite>();
				Make("drip", t).AddComponent<tk2dAnimatedSprite>();
			} else {
				t.gameObject.AddComponent<tk2dSprite>();
				t.gameObject.AddComponent<FadeSplats>();
			}
		});
	}

	static Transform SmokePuff () {
		return Prefab("smokePuff", t => Particles("smoke", t));
	}

	/// <summary>The creature, "b", with everything Lurch links.</summary>
	static Lurch Ball (Transform parent, Tutorial tutorial) {
		GameObject b = Make("b", parent, 0, 0.5f, 0, "b");
		b.AddComponent<CapsuleCollider>();
		// The creature is kinematic, so explosion forces leave its velocity unchanged in this
		// host.
		b.AddComponent<Rigidbody>().isKinematic = true;
		b.AddComponent<tk2dSprite>();
		b.AddComponent<AudioSource>();
		Lurch lurch = b.AddComponent<Lurch>();
		Clips(lurch);
		lurch.spikes = Sprite("spikes", b.transform).transform;
		GameObject eyes = Make("eyes", b.transform);
		eyes.AddComponent<tk2dAnimatedSprite>();
		lurch.eyes = eyes.AddComponent<Rigidbody>();
		lurch.woodSpray = Particles("woodSpray", b.transform);
		lurch.childAud = Make("childAud", b.transform).AddComponent<AudioSource>();
		lurch.whirAud = Make("whirAud", b.transform).AddComponent<AudioSource>();
		lurch.smokePuff = SmokePuff();
		lurch.woodParts = Prefab("woodParts", t => Particles("chips", t)).gameObject;
		// i % 2 + 1 alternates the fields: s1 gets splat2, s2 gets splat1, and so on, so only two
		// small-splat prefabs are ever built.
		for (int i = 1; i <= 28; i++) {
			Set(lurch, "s" + i, Splat("splat" + (i % 2 + 1), false).gameObject);
		}
		lurch.lS1 = Splat("largeSplat1", true).gameObject;
		lurch.lS2 = Splat("largeSplat2", true).gameObject;
		lurch.isTutorial = tutorial;
		// Only in the tutorial does the creature get the tutorial script and tutMode 2; in levels
		// the tutorial reference is null.
		if (tutorial) {
			lurch.tutorialScript = tutorial;
			lurch.tutMode = 2;
		}
		return lurch;
	}

	static Portal Portal (Transform parent, float x, float y, Tutorial tutorial) {
		GameObject g = Make("portal", parent, x, y);
		g.AddComponent<BoxCollider>().isTrigger = true;
		g.AddComponent<AudioSource>();
		Portal portal = g.AddComponent<global::Portal>();
		Clips(portal);
		portal.swirl = Sprite("swirl", g.transform).transform;
		portal.swirl2 = Sprite("swirl2", g.transform).transform;
		portal.swirl3 = Sprite("swirl3", g.transform).transform;
		portal.smokePuff = SmokePuff();
		portal.part = Particles("part", g.transform);
		// childPart is nested under part rather than under the portal.
		portal.childPart = Particles("childPart", portal.part.transform);
		portal.isTutorial = tutorial;
		portal.tutorialScript = tutorial;
		// All three tutorial fields come from the same reference, so in levels, where it is null,
		// each is unset.
		portal.tutStopTime = tutorial;
		return portal;
	}

	static void Saw (Transform parent, float x, float y) {
		GameObject saw = Make("bl", parent, x, y, 0, "bl");
		saw.AddComponent<BoxCollider>();
		saw.AddComponent<AudioSource>();
	}

	static void Monster () {
		// The monster sits below the cage at z 3, with the trigger "e2" just above it.
		GameObject g = Make("g", null, 0, -2, 3, "g");
		g.AddComponent<tk2dAnimatedSprite>();
		g.AddComponent<AudioSource>().clip = new AudioClip("eat", 1);
		g.AddComponent<global::Monster>();
		Make("e2", null, 0, -1.5f, 3, "e2").AddComponent<BoxCollider>().isTrigger = true;
	}

	static void Tutorial () {
		Camera cam = Camera();
		Tutorial tutorial = cam.gameObject.AddComponent<global::Tutorial>();
		Make("LevelPool").AddComponent<SpawnPool>().poolName = "LevelPool";
		Monster();
		// Both arrays hold two entries, and entry i of each belongs to the same page, because
		// Tutorial turns cages[page] while showing pages[page].
		tutorial.pages = new GameObject[2];
		tutorial.cages = new Transform[2];
		for (int i = 0; i < 2; i++) {
			GameObject page = Make("page" + (i + 1), null, 0, 0, 3.45f);
			Transform cage = Make("cage" + (i + 1), page.transform).transform;
			// The portal's glob is the rigidbody of the creature in the same cage.
			Portal(cage, 1, -1, tutorial).glob = Ball(cage, tutorial).rigidbody;
			Saw(cage, -1, -1);
			tutorial.pages[i] = page;
			tutorial.cages[i] = cage;
		}
	}

	static void Store () {
		Camera cam = Camera();
		StorePage store = cam.gameObject.AddComponent<StorePage>();
		store._3Skip = Button("_3Skip", null, -1, 1);
		store._10Skip = Button("_10Skip", null, 0, 1);
		store._20Skip = Button("_20Skip", null, 1, 1);
		store._restoreTransactions = Button("_restoreTransactions", null, 0, -0.5f);
		store._menuPanel = Make("_menuPanel", null, 0, -2, -15).transform;
		store._menu = Button("_menu", store._menuPanel, 0, 0);
		store._loadBlocker = Sprite("_loadBlocker", null);
		store._alert = Alert();
		store._skipsLeftIndicator = Text("_skipsLeftIndicator", null, 0, 2);
	}

	/// <summary>The end-of-level menus; the lose one has no next button.</summary>
	static Transform Menu (bool lose) {
		return Prefab(lose ? "loseMenu" : "winMenu", t => {
			WinLoseMenu menu = t.gameObject.AddComponent<WinLoseMenu>();
			menu.isLose = lose;
			// score and scoreField are the same TextMesh.
			menu.score = menu.scoreField = Text("score", t, 0, -1.5f);
			menu.scoreT = menu.score.transform;
			menu.quit = Text("quit", t, -1.2f, -3);
			menu.retry = Text("retry", t, 0, -3);
			// The text buttons get boxes so they can be tapped.
			foreach (TextMesh button in new[] { menu.quit, menu.retry }) {
				button.gameObject.AddComponent<BoxCollider>();
			}
			menu.quitT = menu.quit.transform;
			menu.retryT = menu.retry.transform;
			if (lose) {
				// The lose menu still gets an empty nextT, with no text or collider.
				menu.nextT = Make("nextT", t).transform;
				menu.skipPanel = Button("skipPanel", t, -0.6f, -4.2f).transform;
				menu._skipCol = menu.skipPanel.collider;
				menu.skipText = Text("skipText", menu.skipPanel);
				menu.skipTextTop = Text("skipTextTop", menu.skipPanel);
				menu.skipNextText = Text("skipNextText", menu.skipPanel);
				menu.storePanel = Button("storePanel", t, 0.6f, -4.2f).transform;
				menu._storeCol = menu.storePanel.collider;
			} else {
				menu.next = Text("next", t, 1.2f, -3);
				menu.next.gameObject.AddComponent<BoxCollider>();
				menu.nextT = menu.next.transform;
				menu.fb = Button("fb", t, -0.6f, -4.2f).transform;
				menu.tw = Button("tw", t, 0.6f, -4.2f).transform;
				menu.star1 = Sprite("star1", t);
				menu.star2 = Sprite("star2", t);
				menu.star3 = Sprite("star3", t);
			}
		});
	}

	static void Level (bool lastInAct) {
		Camera cam = Camera();
		Control control = cam.gameObject.AddComponent<Control>();
		Clips(control);
		control.isAct1L4 = lastInAct;
		Make("LevelPool").AddComponent<SpawnPool>().poolName = "LevelPool";
		// The cage is placed at y 1.76 and z 3.45; the walls, block, saw, spring and portal are
		// placed relative to it.
		GameObject cage = Make("cage", null, 0, 1.76f, 3.45f);
		cage.AddComponent<MeshRenderer>();
		cage.AddComponent<AudioSource>();
		control.cage = cage;
		control.lWall = Make("lWall", cage.transform, -1.95f, 0);
		control.rWall = Make("rWall", cage.transform, 2, 0);
		control.tWall = Make("tWall", cage.transform, 0, 2.98f);
		control.ball = Ball(cage.transform, null).rigidbody;
		GameObject block = Make("block", cage.transform, 0, -0.5f);
		Make("c", block.transform, 0, 0, 0, "c").AddComponent<BoxCollider>();
		// GetChild(0) is "c", the block's only child, so Wood sits on the tagged box.
		block.transform.GetChild(0).gameObject.AddComponent<Wood>();
		Saw(cage.transform, -1, -1);
		GameObject spring = Make("spring", cage.transform, 1, 0.5f);
		spring.AddComponent<BoxCollider>().isTrigger = true;
		spring.AddComponent<AudioSource>();
		Spring springScript = spring.AddComponent<Spring>();
		Clips(springScript);
		springScript.point = Make("point", spring.transform, 0, 0.3f);
		springScript.burst = Make("burst", spring.transform).AddComponent<tk2dAnimatedSprite>();
		springScript.anim = Make("anim", spring.transform).AddComponent<tk2dAnimatedSprite>();
		GameObject suck = Make("suck", cage.transform, -1, 0.5f);
		suck.AddComponent<BoxCollider>().isTrigger = true;
		suck.AddComponent<ParticleSystem>();
		suck.AddComponent<Suck>();
		// The level portal gets a null tutorial.
		Portal(cage.transform, 1, -1, null);
		Make("cM", cage.transform, 0, -1.5f, 0, "cM").AddComponent<BoxCollider>();
		Make("bS", cage.transform, -1, 1.5f, 0, "bS").AddComponent<BoxCollider>().isTrigger = true;
		Monster();
		// "cl" and "wl" are empty markers with only a position and a tag.
		Make("cl", null, 0, -0.5f, 4, "cl");
		Make("wl", null, 0, 0, 0, "wl");
		control.winMenu = Menu(false).gameObject;
		control.loseMenu = Menu(true).gameObject;
		control.pauseMenu = Make("pauseMenu", null, 2, -1.4f, -15);
		// "m" sits inside the pause menu panel; "r" and "p" sit loose at the top of the view.
		Button("m", control.pauseMenu.transform, 0, 0, "m");
		Button("r", null, 1.3f, 2.4f, "r");
		Collider pause = Button("p", null, 0.3f, 2.4f, "p");
		Sprite("playButton", pause.transform, 0);
		control.paBu = Sprite("paBu", null);
		control.loadBlocker = Sprite("loadBlocker", null);
		control.colorFilter = Sprite("colorFilter", null, 0);
		control.scoreIndicator = Text("scoreIndicator", Make("scorePanel", null, -1.2f, 3.4f, -15).transform);
	}

	static void EndScreen () {
		Camera();
		GameObject g = Make("endScreen");
		global::EndScreen end = g.AddComponent<global::EndScreen>();
		end.panel = Make("panel", g.transform).transform;
		// RateAppCheck must share the object with EndScreen, since WobbleExpand finds it there
		// with GetComponent.
		g.AddComponent<RateAppCheck>();
		GameObject lurk = Make("lurk", null, -0.5f, 0, 0);
		lurk.AddComponent<BoxCollider>();
		lurk.AddComponent<AudioSource>().clip = new AudioClip("squeal", 0.5f);
		LurkEndScreen reunion = lurk.AddComponent<LurkEndScreen>();
		reunion._hearts = Particles("hearts", lurk.transform);
		// The reunion script gets the end screen so it can start its expansion.
		reunion._endScreen = end;
		GameObject partner = Make("partner", null, 0.5f, 0, 0);
		partner.AddComponent<BoxCollider>();
		reunion._lurkBitch = partner.transform;
	}
}
