// Starts the example's game on the engine stand-in as its console does, settings kept in memory.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static void menu(int displayWidth = 1080)
	{
		// Fresh in-memory settings, a cleared quit flag and an empty sound log on every start;
		// with tests sharing this static state, they run one at a time.
		PlayerPrefs.open(null);
		Host.quit = false;
		Host.played.Clear();
		Game.setup();
		Screen.currentResolution = new Resolution { width = displayWidth };
		Host.load(0);
		Host.frame();
	}

	// level 1 from the main menu, calm
	public static GridView level(float speed = 2)
	{
		menu();
		PlayerPrefs.SetFloat("gameSpeed", speed);
		Assert.True(Host.press("Play"));
		return calm();
	}

	// stops the level's spawners and paints its board so that nothing matches
	public static GridView calm()
	{
		foreach (Spawner s in find<Spawner>())
		{
			s.enabled = false;
		}
		foreach (Egg e in find<Egg>())
		{
			e.initialize(pattern(column(e), row(e)));
		}
		return one<GridView>();
	}

	// five colours, none touching itself; red is left for the tests' own pieces
	public static Color pattern(int column, int row)
	{
		// Index 0 is never picked. Side neighbours differ by 1 and vertical ones by 2 modulo 5, so
		// no two touching cells share a colour: (0,0) gives 1, (1,0) gives 2, (0,1) gives 3.
		return ColorManager.colors[1 + (column + 2 * row) % 5];
	}

	public static void begin()
	{
		Assert.True(Host.press("Click To Begin"));
	}

	public static T[] find<T>() where T : Component
	{
		return Host.objects().Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
	}

	public static T one<T>() where T : Component
	{
		// Throws when no such component exists.
		return find<T>()[0];
	}

	public static Matchable at(int column, int row)
	{
		// Pieces whose collider is off are passed over.
		return find<Matchable>().First(m => Play.column(m) == column && Play.row(m) == row && m.collider2D.enabled);
	}

	public static void paint(Color color, params (int column, int row)[] cells)
	{
		foreach ((int column, int row) c in cells)
		{
			((Egg)at(c.column, c.row)).initialize(color);
		}
	}

	public static int column(Component c)
	{
		// x = -3 is column 0, and y = -8 below is row 0.
		return (int)Math.Round(c.transform.position.x) + 3;
	}

	public static int row(Component c)
	{
		return (int)Math.Round(c.transform.position.y) + 8;
	}
}
