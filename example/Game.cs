// 起动程序：替 Unity 做宿主的一份——在代码里搭出两个场景（如 Unity 场景所存、如 Inspector 所连），把玩家的输入交给它们，每条命令后打印一行画面
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The constructor hands Engine.Boot the two scene builders in the order the scene comments number
/// them: SelectMapScene for scene 0 and GameScene for scene 1.
/// </summary>
public class Game
{
	/// <summary>
	/// Line lists a name from here only when GameObject.Find returns an object for it, and prints
	/// the names in this order.
	/// </summary>
	static readonly string[] panels = { "MapPanel", "HelpPanel", "MenuPanel", "WinPanel", "LosePanel", "Hint", "UpgradeCanvas" };

	public Game () { Engine.Boot (SelectMapScene, GameScene); }

	public static void Main ()
	{
		var game = new Game ();
		string line;
		// Stops when game code sets Application.quit or when standard input ends, where ReadLine
		// returns null; every command read, even an unknown one, is followed by one printed line.
		while (!Application.quit && (line = System.Console.ReadLine ()) != null) {
			game.Do (line);
			System.Console.WriteLine (game.Line ());
		}
	}

	// 命令：click NAME、hover NAME、hold KEY SECONDS、turn DX DY、wait SECONDS
	public void Do (string command)
	{
		// RemoveEmptyEntries drops repeated spaces. A blank line leaves an empty array, so
		// FirstOrDefault gives null and no case matches, as with an unknown verb. A verb without
		// its argument throws IndexOutOfRangeException, and a bad number throws FormatException
		// from float.Parse.
		var w = command.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault ()) {
		case "click":
			Point (w[1]);
			// Pressing and then stepping once makes GetMouseButtonDown(0) true for that single
			// frame, because SetMouseButton marks down only when the button was not already held.
			// Releasing afterwards lets the next click press afresh.
			Input.SetMouseButton (0, true);
			Engine.Step ();
			Input.SetMouseButton (0, false);
			break;
		case "hover":
			Point (w[1]);
			Engine.Step ();
			break;
		case "hold":
			// Takes a KeyCode member name such as W, and an unknown name throws ArgumentException;
			// the key stays held for every frame that Wait steps.
			var key = System.Enum.Parse<KeyCode> (w[1]);
			Input.SetKey (key, true);
			Wait (float.Parse (w[2]));
			Input.SetKey (key, false);
			break;
		case "turn":
			// The right button and both axes apply to one step only, since Input.EndFrame clears
			// the axes, so each turn is one frame of mouse movement.
			Input.SetMouseButton (1, true);
			Input.SetAxis ("Mouse X", float.Parse (w[1]));
			Input.SetAxis ("Mouse Y", float.Parse (w[2]));
			Engine.Step ();
			Input.SetMouseButton (1, false);
			break;
		case "wait":
			Wait (float.Parse (w[1]));
			break;
		}
	}

	static void Wait (float seconds)
	{
		// Steps round(seconds / FrameTime) frames. Math.Round rounds halves to even, so 2.5
		// frames' worth gives 2 steps, 3.5 gives 4, and anything under half a frame gives none.
		// The loop also stops early once Application.quit is set.
		for (int i = 0; i < System.Math.Round (seconds / Engine.FrameTime) && !Application.quit; i++) Engine.Step ();
	}

	// 指针移到界面元素的矩形中心，或世界物体在屏幕上的点
	static void Point (string name)
	{
		// A name that is not found makes go null, and the next line then throws
		// NullReferenceException.
		var go = GameObject.Find (name);
		var graphic = go.GetComponentInChildren<Graphic> ();
		// A Graphic anywhere under the object wins: the Start button, with rect (355, 350, 90,
		// 50), puts the pointer at (400, 375). Otherwise the world position is projected through
		// Camera.main, so a main camera must exist.
		Input.mousePosition = graphic ? new Vector3 (graphic.rect.center.x, graphic.rect.center.y, 0) : Camera.main.WorldToScreenPoint (go.transform.position);
	}

	// 画面上的一行：时间、场景、打开的面板、文字、行走的敌人、炮塔、摄像机位置和正在播放的声音
	public string Line ()
	{
		var cam = Camera.main;
		// Every part is read fresh from the live scene. enemies counts TdEnemy and subclasses such
		// as Eenemy1, turrets pairs each occupied cube with its turret's name and curLevel, and
		// sounds names the clips of sources whose isPlaying is true.
		return $"t={Time.time:F2} scene={Engine.scene} panels=[{string.Join (" ", panels.Where (p => GameObject.Find (p)))}]"
			+ $" texts=[{string.Join (" | ", Object.FindObjectsOfType<Text> ().Select (t => t.text))}]"
			+ $" enemies={Object.FindObjectsOfType<TdEnemy> ().Length}"
			+ $" turrets=[{string.Join (" ", Object.FindObjectsOfType<MapCube> ().Where (c => c.myTurret).Select (c => $"{c.name}:{c.myTurret.name}/L{c.curLevel}"))}]"
			+ $" camera={(cam ? cam.transform.position.ToString () : "-")}"
			+ $" sounds=[{string.Join (" ", Object.FindObjectsOfType<AudioSource> ().Where (s => s.isPlaying).Select (s => s.clip.name))}]";
	}

	/// <summary>
	/// SetParent with worldPositionStays false keeps local values, and position is then set as
	/// localPosition, so it is relative to parent when one is given and a world position otherwise.
	/// </summary>
	static GameObject Obj (string name, Transform parent = null, Vector3 position = default)
	{
		var go = new GameObject (name);
		if (parent) go.transform.SetParent (parent, false);
		go.transform.localPosition = position;
		return go;
	}

	static GameObject Panel (string name, Transform parent)
	{
		var go = Obj (name, parent);
		// Created inactive, so a panel and all of its children start hidden until game code
		// activates it.
		go.SetActive (false);
		return go;
	}

	/// <summary>
	/// rect is the screen rectangle that pointer hits and Point use; width and height default to 90
	/// by 50.
	/// </summary>
	static T Graphic<T> (string name, Transform parent, float x, float y, float width = 90, float height = 50) where T : Graphic, new()
	{
		var graphic = Obj (name, parent).AddComponent<T> ();
		graphic.rect = new Rect (x, y, width, height);
		return graphic;
	}

	static Button Button (string name, Transform parent, float x, float y, UnityAction onClick)
	{
		// The Button sits on the Image's object, so its clickable area is the Image rect and
		// onClick runs the given scene method.
		var button = Graphic<Image> (name, parent, x, y).gameObject.AddComponent<Button> ();
		button.onClick.AddListener (onClick);
		return button;
	}

	/// <summary>
	/// The clip has one channel at 100 samples per second, so its length equals seconds: 0.3
	/// becomes 30 samples, and 30 / 100 = 0.3.
	/// </summary>
	static AudioClip Clip (string name, float seconds = 1) => AudioClip.Create (name, (int)(seconds * 100), 1, 100, false);

	// 场景 0：选关菜单
	static void SelectMapScene ()
	{
		var cam = Obj ("Main Camera");
		// Camera.main looks for the MainCamera tag, and Point and the mouse-over checks depend on
		// it.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		// Without an EventSystem in the scene, no button's onClick runs.
		Obj ("EventSystem").AddComponent<EventSystem> ();
		var select = Obj ("SelectMap").AddComponent<SelectMap> ();
		var canvas = Obj ("Canvas").transform;
		// The buttons step down by 60 units; at a height of 50 this leaves a 10-unit gap, so no
		// two rects overlap.
		Button ("Start", canvas, 355, 350, select.EnterGame);
		Button ("Map", canvas, 355, 290, select.EnterMap);
		Button ("Help", canvas, 355, 230, select.ShowHelp);
		Button ("Quit", canvas, 355, 170, select.QuitGame);
		select.map = Panel ("MapPanel", canvas);
		Button ("MapClose", select.map.transform, 700, 540, select.LeaveMap);
		select.help = Panel ("HelpPanel", canvas);
		Button ("HelpClose", select.help.transform, 700, 540, select.HideHelp);
	}

	// 场景 1：地图，敌人从 Start 走到 Destination
	static void GameScene ()
	{
		// Placed 70 units up over the middle of the map's x range and pitched 55 degrees about x,
		// so it looks down and along +z over the cubes.
		var cam = Obj ("Main Camera", null, new Vector3 (50, 70, 0));
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler (55, 0, 0);
		cam.AddComponent<Camera> ();
		cam.AddComponent<AudioSource> ();
		cam.AddComponent<CameraMove> ().speed = 10;
		Obj ("EventSystem").AddComponent<EventSystem> ();
		// An inactive holder for templates: the effect, number pop-ups, bullet, turret levels and
		// enemies are built under it and handed to the managers.
		var prefabs = Panel ("Prefabs", null).transform;
		var effect = Obj ("Effect", prefabs);

		var ui = Obj ("MainMenu").transform;
		var money = Graphic<Text> ("Money", ui, 10, 550);
		money.gameObject.AddComponent<Animator> ();
		var health = Graphic<Text> ("Health", ui, 110, 550);
		var hint = Graphic<Text> ("Hint", ui, 100, 480, 600);
		hint.text = "敌人将从起点走向终点：点选下方的炮塔，再点地图上的方块建造。";
		hint.gameObject.SetActive (false);

		var manager = Obj ("GameManager");
		manager.AddComponent<AudioSource> ();
		manager.AddComponent<AudioSource> ();
		var gm = manager.AddComponent<GameManager> ();
		manager.AddComponent<AudioManager> ();
		var bm = manager.AddComponent<BuildManager> ();
		var hm = manager.AddComponent<HealthManager> ();
		var spawn = manager.AddComponent<EnemySpawn> ();
		gm.gameBeginAudio = Clip ("begin", 3);
		gm.hintAudio = Clip ("hint", 2);
		gm.winAudio = Clip ("win", 3);
		gm.loseAudio = Clip ("lose", 3);
		gm.hint = hint.gameObject;

		Button ("Menu", ui, 600, 550, gm.ShowMenu);
		Button ("Help", ui, 700, 550, gm.ShowHelp);
		gm.menu = Panel ("MenuPanel", ui);
		Button ("Continue", gm.menu.transform, 355, 350, gm.Continue);
		gm.help = Panel ("HelpPanel", ui);
		Button ("HelpClose", gm.help.transform, 700, 480, gm.HideHelp);
		gm.win = Panel ("WinPanel", ui);
		gm.lose = Panel ("LosePanel", ui);
		// Each of the three panels gets its own Retry and Home buttons, at the same coordinates in
		// each panel.
		foreach (var panel in new[] { gm.menu, gm.win, gm.lose }) {
			Button ("Retry", panel.transform, 355, 290, gm.Retry);
			Button ("Home", panel.transform, 355, 230, gm.Home);
		}

		bm.moneyText = money;
		bm.moneyIncre = Graphic<Text> ("MoneyIncre", prefabs, 10, 500);
		hm.healthText = health;
		hm.healthIncre = Graphic<Text> ("HealthIncre", prefabs, 110, 500);
		hm.healthAudio = Clip ("health");

		var water = Obj ("Water", null, new Vector3 (50, -1, 80));
		water.AddComponent<PlanarReflection> ();
		water.AddComponent<WaterBase> ();
		Obj ("WaterTile", water.transform).AddComponent<Renderer> ().gameObject.AddComponent<WaterTile> ();

		// Start and Destination both lie on z = 50. The cube rows sit at z = 42 and 58 with scale
		// 6, so they span z 39 to 45 and 55 to 61, and the line between the two points passes
		// between the rows.
		Obj ("Start", null, new Vector3 (5, 0, 50));
		Obj ("Destination", null, new Vector3 (95, 0, 50));
		spawn.waveBeginAudio = Clip ("waveBegin");
		spawn.waveEndAudio = Clip ("waveEnd");
		spawn.enemySpawnAudio = Clip ("spawn", 0.5f);
		// The Enemy arguments are hp, armor, recover, speed and reward; there are two waves with a
		// count of 2 each.
		spawn.waves = new[] {
			new Wave { enemyPrefab = Enemy<TdEnemy> ("Enemy", prefabs, effect, 80, 0, 2, 6, 10), count = 2 },
			new Wave { enemyPrefab = Enemy<Eenemy1> ("Enemy1", prefabs, effect, 200, 20, 5, 6, 20), count = 2 },
		};

		// 地图方块：下排三块普通，上排依次是加速、增伤、增程基座
		string[] bases = { "Untagged", "Untagged", "Untagged", "speedBase", "attackBase", "rangeBase" };
		for (int i = 0; i < bases.Length; i++) {
			// i % 3 picks the column (x 25, 50 or 75) and i < 3 picks the row (z 42 or 58): i = 4
			// gives Cube5 at (50, 0, 58), tagged attackBase.
			var cube = Obj ("Cube" + (i + 1), null, new Vector3 (25 + i % 3 * 25, 0, i < 3 ? 42 : 58));
			cube.tag = bases[i];
			// NameToLayer gives the index whose bit a Physics.Raycast layer mask must include to
			// hit this cube.
			cube.layer = LayerMask.NameToLayer ("MapCube");
			// The 6 x 1 x 6 scale also sizes the BoxCollider, whose own size is 1.
			cube.transform.localScale = new Vector3 (6, 1, 6);
			cube.AddComponent<BoxCollider> ();
			cube.AddComponent<Renderer> ();
			var mapCube = cube.AddComponent<MapCube> ();
			// All three effects share the one Effect template.
			mapCube.normalBuildEffect = mapCube.upgradeEffect = mapCube.destroyEffect = effect;
			mapCube.buildAudio = Clip ("build");
			mapCube.upgradeAudio = Clip ("upgrade");
			mapCube.destroyAudio = Clip ("destroy");
			cube.AddComponent<SpecialTowerBase> ().myCube = mapCube;
		}

		// 炮塔的开关 T1 … T4：Background 下的 Checkmark 是被点中的图形
		for (int i = 1; i <= 4; i++) {
			var toggle = Obj ("T" + i, ui);
			toggle.tag = "toggle";
			// The Checkmark rects start at x = i * 90 - 80 with width 80, which puts T1 at 10, T2
			// at 100, T3 at 190 and T4 at 280, each 10 apart.
			Graphic<Image> ("Checkmark", Obj ("Background", toggle.transform).transform, i * 90 - 80, 5, 80);
		}
		// Created at top level rather than under MainMenu, and hidden.
		bm.upgradeCanvas = Panel ("UpgradeCanvas", null);
		bm.buttonUpgrade = Button ("Upgrade", bm.upgradeCanvas.transform, 600, 5, bm.OnUpgradeButtonDown);
		Button ("Destroy", bm.upgradeCanvas.transform, 700, 5, bm.OnDestroyButtonDown);

		var bullet = Obj ("Bullet", prefabs);
		var b = bullet.AddComponent<Bullet> ();
		b.boomEffect = effect;
		bullet.AddComponent<SphereCollider> ().isTrigger = true;
		bm.Turrets = new[] {
			Data (TurretType.Turret1, 100, level => Cannon (level, prefabs, bullet)),
			Data (TurretType.Turret2, 80, level => Halo<IceTurret> ("Ice", level, prefabs)),
			Data (TurretType.Turret3, 80, level => Halo<BloodTurret> ("Blood", level, prefabs)),
			Data (TurretType.Turret4, 80, level => Halo<ArmorTurret> ("Armor", level, prefabs)),
		};
	}

	/// <summary>
	/// Upgrade costs are fixed offsets from the build cost: Turret1 at 100 gives 120 and 150, and
	/// the others at 80 give 100 and 130. The factory is called three times, building separate
	/// templates for levels 1, 2 and 3.
	/// </summary>
	static TurretData Data (TurretType type, int cost, System.Func<int, GameObject> level) => new TurretData {
		type = type, buildCost = cost, firstUpdateCost = cost + 20, secondUpdateCost = cost + 50,
		turretPrefab = level (1), turretFirstUpdatePrefab = level (2), turretSecondUpdatePrefab = level (3)
	};

	// 加农炮：头部 Turret 转向敌人，firePostion 处射出子弹，触发器球是射程
	static GameObject Cannon (int level, Transform prefabs, GameObject bullet)
	{
		var go = Obj ("Cannon" + level, prefabs);
		var range = go.AddComponent<SphereCollider> ();
		range.isTrigger = true;
		range.radius = 10;
		var head = Obj ("Turret", go.transform, new Vector3 (0, 1, 0));
		var turret = go.AddComponent<Turret> ();
		// FirePosition sits 1 unit in front of the head, which is 1 unit above the root.
		turret.firePostion = Obj ("FirePosition", head.transform, new Vector3 (0, 0, 1)).transform;
		turret.bulletPrefab = bullet;
		turret.attackClip = Clip ("attack", 0.3f);
		// This gives 5, 10 and 15 for levels 1 to 3.
		turret.extraDamage = 5 * level;
		return go;
	}

	static GameObject Halo<T> (string name, int level, Transform prefabs) where T : HaloTurret, new()
	{
		var go = Obj (name + level, prefabs);
		// Unlike cannons, these carry the haloTurret tag and a larger range sphere, 12 against 10.
		go.tag = "haloTurret";
		var range = go.AddComponent<SphereCollider> ();
		range.isTrigger = true;
		range.radius = 12;
		go.AddComponent<T> ().Level = level;
		return go;
	}

	static GameObject Enemy<T> (string name, Transform prefabs, GameObject effect, float hp, float armor, float recover, float speed, int reward) where T : TdEnemy, new()
	{
		var go = Obj (name, prefabs);
		go.tag = "enemy";
		go.AddComponent<BoxCollider> ();
		var enemy = go.AddComponent<T> ();
		enemy.hp = hp;
		enemy.armor = armor;
		enemy.recover = recover;
		enemy.speed = speed;
		enemy.reward = reward;
		enemy.agent = go.AddComponent<NavMeshAgent> ();
		// The HpSlider floats 2 units above the enemy.
		enemy.hpSlider = Obj ("HpSlider", go.transform, new Vector3 (0, 2, 0)).AddComponent<Slider> ();
		enemy.explosionEffect = effect;
		enemy.deathClip = Clip ("death");
		return go;
	}
}
