/*
 * Builds the game's object graph in code so that the scripts' lookups by name and tag find what
 * they expect. Build has to run before the first scene load. Objects it makes then are registered
 * as assets: the three level prefabs, the bullet prefab and three particle prefabs. It then
 * registers four scenes in build order by name and builder callback. The Game builder wires the
 * UiManager canvas with its panels, buttons and texts, the ScManager with the level prefabs, the
 * first-person player with its weapons, and the service and effect handlers. Shared helpers make
 * named objects at a local position under a parent and attach components.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The game's prefabs and scenes, built in code as the scene files would hold them: the scripts find
// objects by these names.
public static class Scenes
{
	/// <summary>
	/// Host.Shoot instantiates this prefab for each hit; being made before any load, it stays an
	/// asset and is never part of the scene objects.
	/// </summary>
	public static GameObject Bullet;
	/// <summary>
	/// Given to ScManager.LevelsInstantiate by the Game builder; index 0 holds Level_1.
	/// </summary>
	static GameObject[] levels;
	static GameObject particleForBottles, particleForTargets, particlesForWinning;

	// Prefabs first: objects made before the first scene loads are assets.
	public static void Build()
	{
		// Arguments are level number, pass score, gray score, golden score, level time in seconds
		// and bullets: level 2 needs 15 to pass, 25 and 35 for the gray and golden marks, lasts 45
		// s and gives 6 bullets.
		levels = new[]
		{
			Level(1, 10, 20, 30, 60f, 5),
			Level(2, 15, 25, 35, 45f, 6),
			Level(3, 20, 30, 40, 40f, 7),
		};
		Bullet = BulletPrefab();
		particleForBottles = Add<ParticleSystem>(Obj("ParticleForBottles")).gameObject;
		particleForTargets = Add<ParticleSystem>(Obj("ParticleForTargets")).gameObject;
		particlesForWinning = Add<ParticleSystem>(Obj("ParticlesForWinning")).gameObject;
		// Added first, so this is build index 0, the scene Host.Start loads.
		Engine.AddScene("Loading", () => Add<RotateImage>(Obj("Spinner")).rotateSpeed = 5f);
		Engine.AddScene("Game", GameScene);
		// Scene names must match the strings given to SceneManager.LoadScene exactly; an unmatched
		// name logs an error and nothing loads.
		Engine.AddScene("GA FREE - Demo00", () =>
		{
			Add<GUIAnimSystemFREE>(Obj("GUIAnimSystem"));
			Label(Obj("Panel (Middle Center)", Obj("Canvas").transform), "Txt_Title", "GUI Animator FREE");
			Add<GA_FREE_Demo00>(Obj("GA_FREE_Demo00"));
		});
		// An empty builder: loading this scene only destroys the current scene's objects.
		Engine.AddScene("GA FREE - Demo01 (960x600px)", () => { });
	}

	/// <summary>
	/// Parenting comes before the position, so x, y and z are local to the parent, or world
	/// coordinates when there is none.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component, new()
	{
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Every target gets local z 10 and the tag that Host.Shoot requires, with its score on
	/// TargetCountScore.
	/// </summary>
	static GameObject Target(string name, Transform parent, int score, float x, float y)
	{
		GameObject go = Obj(name, parent, x, y, 10f);
		go.tag = "Target";
		Add<TargetCountScore>(go).Score = score;
		return go;
	}

	/// <summary>
	/// The collider sits on a Chunk child 0.2 m up, which Host.Shoot finds through
	/// GetComponentInChildren; FracturedChunk with the Rigidbody lets that chunk break away when
	/// struck.
	/// </summary>
	static void Bottle(GameObject bottle)
	{
		GameObject chunk = Obj("Chunk", bottle.transform, 0f, 0.2f, 0f);
		Add<Collider>(chunk);
		Add<FracturedChunk>(chunk);
		Add<Rigidbody>(chunk);
	}

	// Every level has the same targets, about 10 m in front of PlayerPos.
	static GameObject Level(int number, int pass, int gray, int golden, float time, int bullets)
	{
		LevelHandler level = Add<LevelHandler>(Obj("Level_" + number));
		level.LevelPassScore = pass;
		level.GrayPointScore = gray;
		level.GoldenPointsScore = golden;
		level.LevelTime = time;
		level.NumberOfBullets = bullets;
		level.Waves = Obj("Waves", level.transform);
		level.LevelDesign = Obj("LevelDesign", level.transform);
		WaveHandler wave = Add<WaveHandler>(Obj("Wave_1", level.Waves.transform));
		wave.PlayerPos = Obj("PlayerPos", wave.transform).transform;
		wave.EnemiesWave = Obj("EnemiesWave", wave.transform);
		Transform enemies = wave.EnemiesWave.transform;

		Add<Collider>(Target("Board_1", enemies, 5, -3f, 1.5f));
		Bottle(Target("Bottle_1", enemies, 10, -1.5f, 1.5f));
		// Target adds its own z 10 on top of the lift's z 10, so LiftBottle_1 ends 20 m ahead of
		// EnemiesWave and 1.5 m up, plus however far TestMoveUp has raised the lift.
		GameObject lift = Obj("Lift_1", enemies, 0f, 0.5f, 10f);
		Add<TestMoveUp>(lift);
		Bottle(Target("LiftBottle_1", lift.transform, 10, 0f, 1f));
		GameObject moving = Target("MovingBoard_1", enemies, 5, 1.5f, 1.5f);
		// Added disabled: the behaviour gets Awake but no OnEnable or Update until a script
		// enables it.
		Add<SplineAnimator>(moving).enabled = false;
		Add<TargetPosition>(moving);
		Add<Collider>(moving);
		GameObject rope = Target("String_1", enemies, 5, 3f, 2.5f);
		// Host.Shoot sets IsDamage on this StringDamage when the rope is hit.
		Add<StringDamage>(rope);
		Add<Collider>(rope);
		for (int i = 1; i <= 2; i++)
		{
			// The hanging targets have no collider in their hierarchy, so "shoot Hanging_1"
			// reports no target; they can only drop once their TargetMoveDown is enabled.
			GameObject hanging = Obj("Hanging_" + i, rope.transform, i == 1 ? -0.3f : 0.3f, -1f, 0f);
			hanging.tag = "Target";
			Add<TargetMoveDown>(hanging).enabled = false;
		}
		return level.gameObject;
	}

	static GameObject BulletPrefab()
	{
		GameObject bullet = Obj("Bullet");
		BulletHandler handler = Add<BulletHandler>(bullet);
		Add<Rigidbody>(bullet);
		GameObject mark = Obj("BulletHitMark", bullet.transform);
		mark.SetActive(false);
		Transform camera = Add<Camera>(Obj("BulletCamera", bullet.transform, 0f, 0.3f, -1f)).transform;
		Transform points = Obj("CameraPointsHolder", bullet.transform).transform;
		// One row per camera point, as local x, y, z: row 0 puts Point_1 at (0, 0.3, -2) behind
		// the bullet.
		float[,] at = { { 0f, 0.3f, -2f }, { 1f, 0.3f, -1f }, { 1f, 0.2f, 1f }, { 0.5f, 0.2f, 2f } };
		for (int i = 0; i < 4; i++)
		{
			BulletCameraPointHandler point = Add<BulletCameraPointHandler>(Obj("Point_" + (i + 1), points, at[i, 0], at[i, 1], at[i, 2]));
			Add<Camera>(point.gameObject);
			// Point_4 switches at 1 m, the other three at 2 m.
			point.MinDistToChange = i == 3 ? 1f : 2f;
		}
		// The hit mark starts inactive under the bullet; Host.Shoot unparents it and moves it to
		// the hit point.
		handler.BulletProperties = new BulletHandler.ClassBullet
		{
			BulletBody = Obj("BulletBody", bullet.transform),
			BulletHitMark = mark,
			IsActionBullet = true,
			IsPointBasedTimeScale = false,
		};
		handler.BulletCameraProperties = new BulletHandler.ClassBulletCamera
		{
			CameraObj = camera,
			CameraPointsHolder = points,
			CanFollowPoints = true,
			FocusOnTarget = true,
			TargetFocusOffset = new Vector3(0f, 0.2f, -1.5f),
		};
		return bullet;
	}

	static AudioSource Sound(GameObject go, string clip, bool playOnAwake = false)
	{
		AudioSource source = Add<AudioSource>(go);
		source.clip = new AudioClip { name = clip };
		source.playOnAwake = playOnAwake;
		return source;
	}

	static TMP_Text Tmp(Transform parent, string name, string text = "")
	{
		TMP_Text t = Add<TMP_Text>(Obj(name, parent));
		t.text = text;
		return t;
	}

	static Text Label(GameObject parent, string name, string text = "")
	{
		Text t = Add<Text>(Obj(name, parent.transform));
		t.text = text;
		return t;
	}

	static Transform Panel(Transform parent, string name)
	{
		return Obj(name, parent).transform;
	}

	/// <summary>
	/// The listener passes the button itself to the handler, and listeners run in the order they
	/// were added.
	/// </summary>
	static Button Btn(Transform parent, string name, Action<Button> onClick)
	{
		Button button = Add<Button>(Obj(name, parent));
		button.onClick.AddListener(() => onClick(button));
		return button;
	}

	static void GameScene()
	{
		GameObject canvas = Obj("UiManager");
		Add<Canvas>(canvas);
		Sound(canvas, "MenuMusic");
		Sound(canvas, "GlassBreak");
		Sound(canvas, "Wood");
		UiManager ui = Add<UiManager>(canvas);
		// Most buttons share this handler, which receives the pressed button.
		Action<Button> press = ui.FncBtnPress;
		Transform panels = Panel(canvas.transform, "Panels");

		Transform menu = Panel(panels, "Pnl_MainMenu");
		// The menu hides as the level list opens.
		Btn(menu, "Btn_Play", press).onClick.AddListener(() => menu.gameObject.SetActive(false));
		foreach (string name in new[] { "Btn_Exit", "Btn_MoreGame", "Btn_RateUs", "Btn_Facebook" })
		{
			Btn(menu, name, press);
		}

		Transform levelList = Panel(panels, "Pnl_SelectLevel");
		Btn(levelList, "Btn_MainMenu", press);
		Add<Scrollbar>(Obj("BtnScrollbarHorizontal", levelList));
		for (int i = 0; i < 3; i++)
		{
			// ButtonId is zero-based, so the button named Level_1 carries id 0.
			Button level = Btn(levelList, "Level_" + (i + 1), b => ui.FnLevelBtnPress(b.transform));
			Add<ButtonIdHandler>(level.gameObject).ButtonId = i;
		}

		Transform objective = Panel(panels, "Pnl_MissionObjective");
		ui.textlevel = Tmp(objective, "Txt_LevelNumber");
		ui.txtBrownNumber = Tmp(objective, "Txt_BrownTarget");
		ui.txtGaryNumber = Tmp(objective, "Txt_GrayTarget");
		ui.txtGoldenNumber = Tmp(objective, "Txt_GoldenTarget");
		ui.btn_SelectWeapon = Btn(objective, "Btn_SelectWeapon", press).gameObject;
		Btn(objective, "Btn_SelectMenu", press);
		// Nested in the objective panel, so hiding that panel hides the weapon list too.
		Transform weapons = Panel(objective, "Pnl_SelectWeapon");
		foreach (string name in new[] { "W1_M1911", "W2_M4", "W3_Shotgun", "W4_Ak47", "W5_Sniper", "Btn_GunNext", "Btn_GunBack", "Btn_StartGame" })
		{
			Btn(weapons, name, press);
		}
		Add<Scrollbar>(Obj("GunScrollbarHorizontal", weapons));

		Transform quit = Panel(panels, "Pnl_Quit");
		Btn(quit, "Btn_QuitYes", press);
		Btn(quit, "Btn_QuitNo", press);

		Transform pause = Panel(panels, "Pnl_Pause");
		foreach (string name in new[] { "Btn_Resume", "Btn_PRestart", "Btn_PMainMenu" })
		{
			Btn(pause, name, press);
		}

		Transform mission = Panel(panels, "Pnl_Mission");
		ui.txtMcScore = Label(Obj("Pnl_MCScore", mission), "Txt_McScore");
		ui.GoldenStarImage = Add<Image>(Obj("GoldenStar", mission));
		ui.GraystarImage = Add<Image>(Obj("GrayStar", mission));
		ui.BrownStarImage = Add<Image>(Obj("BrownStar", mission));
		// No star shows until a level ends.
		ui.GoldenStarImage.enabled = ui.GraystarImage.enabled = ui.BrownStarImage.enabled = false;
		ui.txtPointNumber = Tmp(mission, "Txt_Points");
		// The field is private, so it is set by reflection; if it is renamed, GetField returns
		// null and SetValue throws while the scene builds.
		typeof(UiManager).GetField("levelSlider", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(ui, Add<Slider>(Obj("LevelSlider", mission)));
		ui.txtShowRemaminglevels = Tmp(mission, "Txt_Levels");
		foreach (string name in new[] { "Btn_SelectLevel", "Btn_McRestart", "Btn_Menu" })
		{
			Btn(mission, name, press);
		}

		Transform gameOver = Panel(panels, "Pnl_GameOver");
		Btn(gameOver, "Btn_GORestart", press);
		Btn(gameOver, "Btn_GoMainMenu", press);

		Transform hud = Panel(panels, "Pnl_Hud");
		// Pause bypasses FncBtnPress and calls FnPasueMenu directly.
		Btn(hud, "Btn_Pause", b => ui.FnPasueMenu());
		ui.txtlevelNumber = Label(hud.gameObject, "Txt_LevelNo");
		ui.txtScore = Tmp(hud, "Txt_Score");
		ui.txtMissionTime = Tmp(Panel(hud, "Pnl_Timer"), "Txt_MissionTime");
		ui.pnl_ShowBullets = Panel(hud, "Pnl_ShowBullets").gameObject;
		ui.txtShowBullet = Tmp(ui.pnl_ShowBullets.transform, "Txt_Bullets");
		ui.pnl_ShowScore = Panel(hud, "Pnl_ShowScore").gameObject;
		ui.txtShowScore = Tmp(ui.pnl_ShowScore.transform, "Txt_ShowScore");
		ui.pnl_MissHit = Panel(hud, "Pnl_MissHit").gameObject;
		Label(ui.pnl_MissHit, "Txt_Miss", "Missed!");
		ui.GlassBrokenSound = new[] { new AudioClip { name = "GlassBreak1" }, new AudioClip { name = "GlassBreak2" } };
		ui.WoodSound = new AudioClip { name = "WoodHit" };

		ui.ControlFreakcanvas = Obj("ControlFreak");
		Add<Canvas>(ui.ControlFreakcanvas);

		GameObject manager = Obj("ScManager");
		ScManager sc = Add<ScManager>(manager);
		Sound(manager, "Win");
		Sound(manager, "Boo");
		Sound(manager, "Crowd");
		// This is the only source made with playOnAwake, so the game-play music is the one sound
		// that starts when its object wakes.
		Sound(Obj("GamePlayMusic", manager.transform), "GamePlayMusic", true);
		sc.winSound = new AudioClip { name = "Win" };
		sc.CrowdBoo = new AudioClip { name = "CrowdBoo" };
		sc.LevelsInstantiate = levels;

		GameObject player = Obj("FPSPlayer");
		Add<FPSPlayer>(player);
		Add<InputControl>(player);
		Add<UnityEngine.AI.NavMeshAgent>(player);
		Add<Rigidbody>(player);
		GameObject fpsCamera = Obj("FPS Camera", player.transform, 0f, 1.6f, 0f);
		Add<Camera>(fpsCamera);
		Add<SmoothMouseLook>(fpsCamera);
		Add<MovePlayerAndCamera>(fpsCamera);
		// The order of the children is the weapon index read by PlayerWeapons.GetChild: Fists is
		// 0, M1911 is 2 and Sniper is 7.
		GameObject weapon = Obj("FPSWeapon", fpsCamera.transform, 0.2f, -0.2f, 0.5f);
		Add<PlayerWeapons>(weapon);
		foreach (string name in new[] { "Fists", "Knife", "M1911", "Shotgun", "Mp5", "Ak47", "M4", "Sniper" })
		{
			GameObject w = Obj(name, weapon.transform);
			Add<WeaponBehavior>(w).otherfx = Sound(w, name + "Fx");
		}
		Obj("VisibleBody", player.transform);
		// UiManager and ScManager get the same player and weapon objects, so both see the same
		// ammo and weapon state.
		sc.FPSPlayer = ui.FPSPlayer = player;
		sc.FPSWeapon = ui.FPSWeapon = weapon;

		Add<HeyzapAdsHandler>(Obj("HeyzapAdsHandler"));
		FacebookIntegration facebook = Add<FacebookIntegration>(Obj("FacebookIntegration"));
		facebook.facebookTitle = "Target shooting";
		facebook.description = "Break the bottles, hit the boards, earn the stars.";
		facebook.iconURL = "https://example.com/icon.png";
		facebook.rateUsLink = "https://example.com/rate";
		facebook.coinData = "Coins";
		facebook.coinReward = 10;
		ParticlesHandler particles = Add<ParticlesHandler>(Obj("ParticlesHandler"));
		particles.ParticleForBottles = particleForBottles;
		particles.ParticleForTargets = particleForTargets;
		particles.ParticlesForWinnig = particlesForWinning;

		Add<ObjectRotate>(Obj("ObjectRotate"));
		Add<RotateFlareHolder>(Obj("FlareHolder"));
		Add<RotateScript>(Obj("RotateScript")).Speed = 1f;
	}
}
