// The example plays Unity's part on the engine stand-in (stubs/UnityEngine): it registers the prefabs
// and builds the scenes that the Unity editor would hold, with their public fields wired.
using UnityEngine;

public static class Game
{
	// each level's spawners drop faster than the one before
	static readonly float[] spawnTimers = { 0, 8f, 5f, 1.5f };

	public static void setup()
	{
		Host.view = new Rect(-6, -10, 12, 14);
		Screen.currentResolution = new Resolution { width = 1080, height = 1920 };
		// Each template is built like a scene object and then handed to Host.prefab, which takes
		// it out of the live list, so it never wakes, updates or draws; only the copies that
		// Instantiate makes from Resources.Load join the scene.
		Host.prefab("Prefabs/Egg", piece<Egg>("Egg").gameObject);
		Host.prefab("Prefabs/EggBlock", piece<Egg>("EggBlock").gameObject);
		// One explosion object is registered as its own prefab and is also the explosionVfx of all
		// three bomb prefabs below.
		GameObject explosion = new GameObject("Explosion");
		explosion.AddComponent<ParticleSystem>();
		explosion.AddComponent<ParticleAutoDestroy>();
		Host.prefab("Prefabs/Explosion", explosion);
		// The big bomb reaches more than twice as far (2.5 against 1.2) with twice the strength;
		// all three prefabs come out of the same bomb helper.
		bomb("Prefabs/Bomb", 1.2f, 1f, explosion);
		bomb("Prefabs/BombBlock", 1.2f, 1f, explosion);
		bomb("Prefabs/BigBomb", 2.5f, 2f, explosion);
		gosling<Gosling>("Prefabs/Gosling");
		gosling<BombGosling>("Prefabs/BombGosling");
		GameObject star = new GameObject("match");
		star.AddComponent<SpriteRenderer>();
		Host.prefab("Prefabs/match", star);
		GameObject box = new GameObject("selectBox");
		box.AddComponent<SpriteRenderer>();
		Host.prefab("Prefabs/selectBox", box);
		Host.scene(0, "mainMenu", mainMenu);
		// Scene 0 is the menu and scenes 1 to 3 are the levels, so spawnTimers[0] is never read by
		// build.
		for (int n = 1; n <= 3; n++)
		{
			// A C# for loop has one variable for all its passes, so capturing n directly would
			// make every lambda see 4 after the loop; the copy gives each scene its own level.
			int level = n;
			Host.scene(n, "level" + n, () => build(level));
		}
	}

	// a board piece: tag Matchable on BoardLayer, a one-unit box that falls and stacks
	public static T piece<T>(string name) where T : Matchable, new()
	{
		GameObject g = new GameObject(name);
		g.tag = "Matchable";
		// The layer number depends on the order in which names are first asked for, so the floor
		// and the pieces meet on the same layer only because both ask for "BoardLayer".
		g.layer = LayerMask.NameToLayer("BoardLayer");
		g.AddComponent<SpriteRenderer>();
		g.AddComponent<BoxCollider2D>();
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<GridBody>();
		g.AddComponent<Animator>();
		// The script component is returned so callers can set its fields, and they reach the
		// object itself through its gameObject.
		return g.AddComponent<T>();
	}

	static void bomb(string path, float radius, float strength, GameObject explosion)
	{
		// Whatever the prefab path, the object is named "Bomb", so each copy made from any of the
		// three bomb prefabs carries that name.
		Bomb b = piece<Bomb>("Bomb");
		b.detonationRadius = radius;
		b.bombStrength = strength;
		// Each bomb gets its own clip named "explosion", and that name is what AudioSource.Play
		// records in Host.played.
		b.explosion = new AudioClip("explosion");
		b.explosionVfx = explosion;
		Host.prefab(path, b.gameObject);
	}

	static void gosling<T>(string path) where T : Gosling, new()
	{
		// Both gosling kinds share the name and the tag "Gosling" and differ only in the script
		// added as T.
		GameObject g = new GameObject("Gosling");
		g.tag = "Gosling";
		g.AddComponent<SpriteRenderer>();
		g.AddComponent<Animator>();
		g.AddComponent<BoxCollider2D>();
		g.AddComponent<T>();
		g.AddComponent<GoslingPower>();
		Host.prefab(path, g);
	}

	static GameObject at(string name, float x, float y)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static AudioSource sound(string name)
	{
		// Program.show finds "Music" and "Sound" by name to print whether each is on, so these
		// names matter.
		GameObject g = new GameObject(name);
		g.AddComponent<Sound>();
		return g.AddComponent<AudioSource>();
	}

	static void mainMenu()
	{
		MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
		// GUI.Button with a texture reports the texture's name, which is what a "press Play" or
		// "press Quit" command matches.
		menu.playImg = new Texture("Play", 100, 40);
		menu.quitImg = new Texture("Quit", 100, 40);
		menu.skin = new GUISkin();
		new GameObject("Music").AddComponent<Music>().gameObject.AddComponent<AudioSource>();
		new GameObject("DeviceInfo").AddComponent<DeviceInfo>();
	}

	// the level: a board of seven columns on a floor, the goose on its bottom row
	static void build(int level)
	{
		// The "Sound" source becomes the game loop's audioSource below; the "BombSound" object is
		// given no reference here.
		AudioSource chimes = sound("Sound");
		sound("BombSound");
		new GameObject("Music").AddComponent<Music>().gameObject.AddComponent<AudioSource>();
		// Every manager sits on one "Game" object, so GetComponent from any of them reaches the
		// others.
		GameObject game = new GameObject("Game");
		GridView grid = game.AddComponent<GridView>();
		GameLoop loop = game.AddComponent<GameLoop>();
		SelectionManager selection = game.AddComponent<SelectionManager>();
		MatchFinder finder = game.AddComponent<MatchFinder>();
		PieceFactory factory = game.AddComponent<PieceFactory>();
		MatchBattery battery = game.AddComponent<MatchBattery>();
		GameGui gui = game.AddComponent<GameGui>();
		Notifications notes = game.AddComponent<Notifications>();
		GameObject clock = new GameObject("Timer");
		clock.AddComponent<GUIText>();
		Timer timer = clock.AddComponent<Timer>();
		GameObject hud = new GameObject("MatchStat");
		hud.AddComponent<GUIText>();
		MatchStat stat = hud.AddComponent<MatchStat>();

		grid.gameTime = 30;
		grid.gameLoop = loop;
		grid.selectionMgr = selection;
		grid.timer = timer;
		grid.notifications = notes;
		grid.matchStat = stat;
		grid.chime = new AudioClip("chime");
		grid.explosion = new AudioClip("explosion");
		grid.click = new AudioClip("click");
		loop.gridView = grid;
		loop.timer = timer;
		loop.selectionMgr = selection;
		loop.audioSource = chimes;
		loop.matchStat = stat;
		loop.matchFinder = finder;
		loop.pFactory = factory;
		loop.matchBattery = battery;
		loop.indicateDelay = 0.5f;
		loop.chainDelay = 0.3f;
		selection.pFactory = factory;
		selection.gridView = grid;
		finder.matchThreshold = 3;
		factory.bombChance = 5;
		gui.gridView = grid;
		gui.matchStat = stat;
		gui.skin = new GUISkin();
		stat.gridView = grid;
		stat.timer = timer;
		stat.matchBattery = battery;

		// The box is centred at y -9 and is 7 wide and 1 high, so its top edge at -8.5 meets the
		// bottom of the row-0 eggs, and it spans x -3.5 to 3.5 under columns -3 to 3.
		GameObject floor = at("Floor", 0, -9);
		floor.layer = LayerMask.NameToLayer("BoardLayer");
		floor.AddComponent<BoxCollider2D>().size = new Vector2(7, 1);
		// Seven columns by four rows gives 28 eggs at y -8 to -5; Program prints them as columns 0
		// to 6 and rows 0 to 3.
		for (int x = -3; x <= 3; x++)
		{
			for (int y = -8; y <= -5; y++)
			{
				Egg egg = piece<Egg>("Egg");
				egg.transform.position = new Vector3(x, y, 0);
				egg.initializeInEditor(ColorManager.random());
			}
		}
		// Every spawner gets this y -2 marker as its containerHeight.
		GameObject top = at("ContainerHeight", 0, -2);
		// the block spawner updates before the egg spawner below it and drops between that one's drops,
		// so that neither's ray meets the other's new piece while it falls past the threshold
		spawner(at("BlockSpawner", 3, 2).AddComponent<BlockSpawner>(), top, grid, factory, 3.5f * spawnTimers[level]);
		// One egg spawner per column, each dropping every spawnTimers[level] seconds (5 on level
		// 2), while the block spawner above uses 3.5 times that (17.5).
		for (int x = -3; x <= 3; x++)
		{
			spawner(at("EggSpawner", x, 1).AddComponent<EggSpawner>(), top, grid, factory, spawnTimers[level]);
		}
		// The gosling spawner's 10-second interval is the same on every level.
		spawner(at("GoslingSpawner", -5, -3).AddComponent<GoslingSpawner>(), top, grid, factory, 10);

		// The goose starts at x -4, one column left of the board, on the bottom row; its right
		// boundary at 3.5 is the right edge of column 3.
		Goose goose = at("Goose", -4, -8).AddComponent<Goose>();
		goose.rightBoundry = at("RightBoundry", 3.5f, -8);
		goose.rightBoundry.layer = LayerMask.NameToLayer("Boundry");
		goose.goslingSpawn = at("GoslingSpawn", -5, -5);
		goose.pFactory = factory;
		grid.goose = goose;

		// The two powers sit on either side of the board and both draw on the same battery, each
		// needing 5 charges.
		BigBombPower bigBomb = at("BigBombPower", -5, 0).AddComponent<BigBombPower>();
		bigBomb.gameObject.AddComponent<Animator>();
		bigBomb.matchBattery = battery;
		bigBomb.pFactory = factory;
		bigBomb.chargesRequired = 5;
		RandomizePower randomize = at("RandomizePower", 5, 0).AddComponent<RandomizePower>();
		randomize.gameObject.AddComponent<Animator>();
		randomize.matchBattery = battery;
		randomize.chargesRequired = 5;
	}

	static void spawner(Spawner s, GameObject top, GridView grid, PieceFactory factory, float timer)
	{
		s.containerHeight = top;
		s.gridView = grid;
		s.pFactory = factory;
		s.spawnTimer = timer;
	}
}
