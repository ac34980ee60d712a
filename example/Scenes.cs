// The host's side of the start: the scene list in build order and the builders of the scenes the start
// plays, holding the objects those scenes would hold. The game's art isn't here: blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Registers every scene name with Host and a builder that turns scene names into objects, then
/// builds the level and the loading screen from bare GameObjects carrying the game's components
/// plus placeholder clips, meshes and materials. Host.Builder, set by Install, is the only link
/// here from a scene name to Level or Loader. Make is the common constructor that names, tags,
/// parents and places each object. Swipe feeds Host one scripted finger gesture, frame by frame.
/// </summary>
public static class Scenes
{
	/// <summary>Sets the scene list and the builder of Level_N and level_loader_screen.</summary>
	public static void Install()
	{
		// The order gives 130 names: the four menus at indices 0 to 3, Level_1 to Level_125 at 4
		// to 128 (so Level_n sits at index n + 3), and level_loader_screen last at 129.
		Host.Scenes = new[] { "Splash", "MainScreen", "SelectLevel", "HowScreen" }
			.Concat(Enumerable.Range(1, 125).Select(n => "Level_" + n))
			.Append("level_loader_screen").ToList();
		Host.Builder = scene =>
		{
			// Every name starting with Level_ builds the same layout, so Level_1 and Level_125 are
			// identical, while Splash, MainScreen, SelectLevel and HowScreen build nothing.
			if (scene.StartsWith("Level_")) Level();
			if (scene == "level_loader_screen") Loader();
		};
	}

	public static GameObject Make(string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		// The parent is set before localPosition on purpose: the parent setter keeps the world
		// position and so leaves an offset, which the next line replaces, making position relative
		// to the parent.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>
	/// Always finger 0, so only one finger is ever simulated, and the z of the screen point is
	/// dropped.
	/// </summary>
	static Touch At(Vector3 screen, TouchPhase phase) =>
		new Touch { fingerId = 0, position = new Vector2(screen.x, screen.y), phase = phase };

	/// <summary>A finger that touches the screen at from, moves to to over three frames and lifts there.</summary>
	public static void Swipe(Vector3 from, Vector3 to)
	{
		Host.Touches(At(from, TouchPhase.Began));
		Host.Frame();
		// For a swipe from (0,0) to (100,0) this gives Moved at 25, 50 and 75 and then Ended at
		// 100, five frames in all counting the Began frame.
		for (int i = 1; i <= 4; i++)
		{
			Host.Touches(At(Vector3.Lerp(from, to, i / 4f), i < 4 ? TouchPhase.Moved : TouchPhase.Ended));
			Host.Frame();
		}
	}

	public static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>
	/// Returns the GameObject rather than the tk2dButton, placed at x along its parent.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x = 0) =>
		Make(name, new Vector3(x, 0, 0), parent).AddComponent<tk2dButton>().gameObject;

	static GameObject Barrel(string name, Vector3 position)
	{
		// Both kinds of barrel share the ObjectCan tag and the same collider, body, renderer and
		// mesh set.
		GameObject barrel = Make(name, position, null, "ObjectCan");
		barrel.AddComponent<SphereCollider>();
		barrel.AddComponent<Rigidbody>();
		barrel.AddComponent<Renderer>();
		barrel.AddComponent<MeshFilter>().mesh = new Mesh { name = "barrel" };
		return barrel;
	}

	/// <summary>
	/// A level: two balls at a spawn point on the left, an explosive barrel with a normal one just beside
	/// it, and an out-of-bounds zone above them, with the game's logic, UI and touch input.
	/// </summary>
	public static void Level()
	{
		GameObject camera = Make("Main Camera", new Vector3(0, 0, -13), null, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
		camera.AddComponent<AudioSource>();
		Make("UICamera", new Vector3(0, -50, 0)).AddComponent<Camera>();
		Button("btnPAUSE", null);
		Make("EasyTouch", Vector3.zero).AddComponent<EasyTouch>();

		// The ball is a Host prefab, not a scene object, and GameLogic receives it through
		// obj_ball_prefab, so every ball spawned from it carries the components and values set
		// below.
		GameObject ball = Host.Prefab("Ball");
		ball.tag = "Ball";
		ball.AddComponent<SphereCollider>();
		Rigidbody body = ball.AddComponent<Rigidbody>();
		body.mass = 100;
		body.constraints = RigidbodyConstraints.FreezeAll;
		ball.AddComponent<Renderer>();
		DragBall drag = ball.AddComponent<DragBall>();
		// Electric is a child of the prefab, so when the prefab is instantiated the copied field
		// points at the copy's own child, while the other prefabs held here stay shared.
		drag.obj_electric = Make("Electric", Vector3.zero, ball);
		drag.obj_electric_ground = Host.Prefab("ElectricGround");
		drag.obj_electric_flash = Host.Prefab("ElectricFlash");
		drag.power_material = new Material { name = "power" };
		drag.ac_drag = Clip("drag");
		drag.ac_power_shot = Clip("power_shot");

		// The explosive barrel at x 2 and the normal one at x 3.2 are 1.2 apart, well inside the
		// blast radius of 3 set below.
		Explosive explosive = Barrel("ExplosiveBarrel", new Vector3(2, -2, 0)).AddComponent<Explosive>();
		Make("BarrelCollider", Vector3.zero, explosive.gameObject).AddComponent<MeshCollider>();
		explosive.audio_explotion = Clip("explosion");
		explosive.f_exp_force = 3000;
		explosive.f_exp_radius = 3;
		explosive.f_time_destroy = 1;
		explosive.obj_particles_prefab = Host.Prefab("ExplosionParticles");
		explosive.obj_destroy_prefab = Host.Prefab("BarrelPieces");
		NormalBarril normal = Barrel("NormalBarrel", new Vector3(3.2f, -2, 0)).AddComponent<NormalBarril>();
		normal.audio_hit = Clip("hit");
		normal.obj_particles_prefab = Host.Prefab("HitParticles");
		normal.m_barril_destroy = new Mesh { name = "dented" };
		GameObject outside = Make("OutOfBounds", new Vector3(6, 6, 0));
		// The out-of-bounds sphere is centred at (6,6) with radius 2, so it spans x and y from 4
		// to 8, above and to the right of both barrels.
		outside.AddComponent<SphereCollider>().radius = 2;
		outside.AddComponent<DestroyOut>();

		GameLogic logic = Make("GameLogic", Vector3.zero).AddComponent<GameLogic>();
		logic.i_balls_count = 2;
		// The spawn point at (-3,-2) is on the barrels' row, 5 units left of the explosive barrel.
		logic.v_spawn_point = Make("SpawnPoint", new Vector3(-3, -2, 0)).transform;
		// Add runs on the list without creating it because AddComponent gives a null public List
		// field an empty list.
		logic.obj_ball_prefab.Add(ball);

		UIManager ui = Make("UIManager", Vector3.zero).AddComponent<UIManager>();
		ui.win_music = Clip("win_music");
		ui.lose_music = Clip("lose_music");
		GameObject win = Host.Prefab("WinPanel");
		// Each end panel gets its own BackMenu button, so the win and lose panels hold separate
		// objects of the same name.
		Button("BackMenu", win);
		Button("NextLevel", win);
		PanelTween stars = win.AddComponent<PanelTween>();
		stars.obj_star_1 = Make("Star1", new Vector3(-1, 1, 0), win);
		stars.obj_star_2 = Make("Star2", new Vector3(0, 1, 0), win);
		stars.obj_star_3 = Make("Star3", new Vector3(1, 1, 0), win);
		stars.f_time = 0.5f;
		stars.i_offset_z = -1;
		stars.v3_scale = new Vector3(0.1f, 0.1f, 0.1f);
		ui.obj_finalWinPanel = win;
		GameObject lose = Host.Prefab("LosePanel");
		Button("BackMenu", lose);
		Button("RetryLevel", lose);
		lose.AddComponent<LosePanel>();
		ui.obj_finalLosePanel = lose;
		ui.obj_pausePanel = PausePanel();

		Make("TouchController", Vector3.zero).AddComponent<TouchController>();
	}

	static GameObject PausePanel()
	{
		GameObject pause = Host.Prefab("PausePanel");
		// The buttons and background hang under this Panel child, not directly under the pause
		// prefab that carries PanelPause.
		GameObject panel = Make("Panel", Vector3.zero, pause);
		PanelPause script = pause.AddComponent<PanelPause>();
		script.obj_background = Make("Background", Vector3.zero, panel);
		script.obj_Title = Make("Title", new Vector3(0, 2, 0), panel);
		// The x offsets -1.5, -0.5, 0.5 and 1.5 space the four buttons one unit apart around the
		// centre.
		script.obj_btnOne = Button("btnplay", panel, -1.5f);
		script.obj_btnTwo = Button("btnreplay", panel, -0.5f);
		script.obj_btnThree = Button("btnmenu", panel, 0.5f);
		script.obj_btnFour = Button("btnsound", panel, 1.5f);
		script.obj_btnFour.AddComponent<tk2dSprite>();
		script.f_offset_y = 5;
		script.f_time_back = 0.5f;
		script.f_time = 0.5f;
		return pause;
	}

	/// <summary>The loading screen: loads the stored level after a second.</summary>
	public static void Loader()
	{
		Make("Loader", Vector3.zero).AddComponent<TLevelLoader>().simulated_delay = 1;
	}
}
