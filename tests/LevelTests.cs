/*
 * Scenario tests of a whole level. Most enter level 1 through Play.level, which opens the menu,
 * stores the game speed, presses Play and calms the board so nothing matches. A test then builds a
 * situation and plays it with button presses, taps and waits. Cells are (column, row) from an
 * object's rounded position, column = x + 3 and row = y + 8. The pattern never uses red, so red
 * pieces painted by a test match only each other.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Ten entries of 99999 make a full table where a test needs time-up to skip the name prompt.
	/// </summary>
	static readonly string fullTable = "[" + string.Join(",", Enumerable.Repeat("{\"name\":\"Ann\",\"points\":99999}", 10)) + "]";

	/// <summary>
	/// Replaces the egg in a cell with a bomb of the given colour at the egg's position.
	/// </summary>
	static Bomb bomb(int column, int row, Color color)
	{
		Matchable egg = Play.at(column, row);
		Object.Destroy(egg.gameObject);
		return Play.one<PieceFactory>().addBomb(egg.transform.position, color);
	}

	[Fact]
	public void clickToBeginStartsTheTimerAndTheLoopAtTheConfiguredSpeed()
	{
		// The speed 1.5 is stored before Play is pressed; the test expects it to reach the game
		// loop once the level begins.
		GridView grid = Play.level(1.5f);
		Assert.Equal(GameState.START, grid.state);
		Play.begin();
		Assert.Equal(GameState.RUNNING, grid.state);
		Assert.True(grid.timer.timerRunning);
		Assert.Equal(1.5f, grid.gameLoop.gameSpeed);
		Assert.Equal(GridView.GridState.MATCHING, grid.gridState);
	}

	[Fact]
	public void spawnersDropEggsBombsBlocksAndGoslingsThatStack()
	{
		GridView grid = Play.level();
		// With the loop paused and every spawner on at bombChance 100, 33 s of waiting before the
		// level begins should still leave no bomb.
		grid.pauseGameLoop = true;
		Play.one<PieceFactory>().bombChance = 100;
		foreach (Spawner s in Play.find<Spawner>())
		{
			s.enabled = true;
		}
		Host.wait(33);
		Assert.Empty(Play.find<Bomb>());
		Play.begin();
		Host.wait(1.5f);
		// Seven bombs are expected on row 4, with an egg above them at column 6, row 5, and a
		// single gosling.
		Assert.Equal(7, Play.find<Bomb>().Count(b => Play.row(b) == 4));
		Assert.IsType<Egg>(Play.at(6, 5));
		Assert.Single(Gosling.all());
	}

	[Fact]
	public void touchingPiecesOfOneColourMatchScoreAndGo()
	{
		GridView grid = Play.level();
		Matchable[] three = { Play.at(0, 1), Play.at(1, 1), Play.at(2, 1) };
		Matchable[] four = { Play.at(3, 3), Play.at(4, 3), Play.at(5, 3), Play.at(6, 3) };
		// A row of three at row 1 and a row of four at row 3, neither touching other red.
		Play.paint(Color.red, (0, 1), (1, 1), (2, 1), (3, 3), (4, 3), (5, 3), (6, 3));
		Matchable above = Play.at(0, 2);
		Play.begin();
		// The test expects 600 points, one battery charge and one chime for each of the two
		// matches.
		Assert.Equal(600, grid.matchStat.score);
		Assert.Equal(2, Play.one<MatchBattery>().charges);
		Assert.Equal(new[] { "chime", "chime" }, Host.played);
		Assert.All(three, m => Assert.NotNull(m.matchStar));
		Host.wait(1.5f);
		// Destroyed pieces are expected to compare equal to null while these variables still hold
		// them.
		Assert.All(three.Concat(four), m => Assert.True(m == null));
		// The egg above the three-match should drop from row 2 to row 1 once the match is gone.
		Assert.Equal(1, Play.row(above));
	}

	[Fact]
	public void aMatchOfFiveLeavesABombWhereItsMiddleWas()
	{
		GridView grid = Play.level();
		// Five reds along row 1, columns 0 to 4; the test expects a score of 300 and the bomb at
		// the middle cell, column 2.
		Play.paint(Color.red, (0, 1), (1, 1), (2, 1), (3, 1), (4, 1));
		Play.begin();
		Assert.Equal(300, grid.matchStat.score);
		Host.wait(1.5f);
		Bomb bomb = Assert.Single(Play.find<Bomb>());
		Assert.Equal(Color.red, bomb.color);
		Assert.Equal((2, 1), (Play.column(bomb), Play.row(bomb)));
	}

	[Fact]
	public void aMatchOfFiveLeavesABombWhereThePieceLastRecolouredWas()
	{
		Play.level();
		Play.paint(Color.red, (0, 1), (1, 1), (2, 1), (3, 1));
		// The gosling starts off the board at (-5, -5), and the frame wakes it before it is
		// tapped.
		Gosling gosling = Play.one<PieceFactory>().addGosling(new Vector3(-5, -5, 0), Color.red);
		Host.frame();
		Host.tap(gosling.name);
		// Tapping the gosling, then the egg at (4, 1), makes that egg the fifth red and the last
		// one recoloured, so the bomb should appear there rather than at the middle.
		Host.tap(Play.at(4, 1).name);
		Play.begin();
		Host.wait(1.5f);
		Bomb bomb = Assert.Single(Play.find<Bomb>());
		Assert.Equal((4, 1), (Play.column(bomb), Play.row(bomb)));
	}

	[Fact]
	public void aBombInAMatchDetonatesTheBombsNearItAndBlowsEggsAway()
	{
		GridView grid = Play.level();
		Bomb red = bomb(1, 1, Color.red);
		// This bomb sits diagonally next to the red one and takes its cell's pattern colour, so it
		// is in no match and can only be set off by the red bomb nearby.
		Bomb near = bomb(0, 2, Play.pattern(0, 2));
		Play.paint(Color.red, (2, 1), (3, 1));
		Matchable beside = Play.at(2, 2);
		// The frame lets the replaced eggs go and the new bombs wake before the level begins.
		Host.frame();
		Play.begin();
		Host.wait(1.2f);
		Assert.True(red == null && near == null);
		Assert.Equal(new[] { "explosion", "explosion" }, Host.played);
		Assert.True(beside.gridBody.exploding);
		Assert.NotEmpty(Play.find<ParticleAutoDestroy>());
		Assert.True(grid.matchStat.score > 300);
		// Three more seconds give the blown eggs and the particle effects time to finish and be
		// destroyed.
		Host.wait(3);
		Assert.True(beside == null);
		Assert.Empty(Play.find<ParticleAutoDestroy>());
	}

	[Fact]
	public void theGooseTurnsTheEggsInFrontOfItIntoGoslingsAndGoesBackToItsSpawn()
	{
		// Speed 0.52 with waits of 0.6 s. The test expects the goose to take column 0's egg and
		// then column 1's bomb, reach x = 3 after five more waits, and be back at its spawn one
		// wait later.
		Play.level(0.52f);
		Goose goose = Play.one<Goose>();
		Matchable egg = Play.at(0, 0);
		Bomb red = bomb(1, 0, Color.red);
		Play.begin();
		Host.wait(0.6f);
		Assert.True(egg == null);
		Gosling gosling = Assert.Single(Gosling.all());
		// egg still holds the destroyed piece, so its colour can be compared with the gosling's.
		Assert.Equal(egg.color, gosling.color);
		Assert.Equal(goose.goslingSpawn.transform.position, gosling.transform.position);
		Host.wait(0.6f);
		Assert.Equal(Color.red, Assert.Single(BombGosling.all, g => g != null).color);
		Assert.True(red == null);
		Host.wait(0.6f * 5);
		Assert.Equal(3, goose.transform.position.x);
		Host.wait(0.6f);
		Assert.Equal(goose.spawn, goose.transform.position);
	}

	[Fact]
	public void aGoslingRecoloursTheEggTappedAfterIt()
	{
		Play.level();
		Matchable egg = Play.at(3, 2);
		Color before = egg.color;
		Assert.True(Host.tap(egg.name));
		// Tapping an egg with no gosling chosen first leaves its colour unchanged.
		Assert.Equal(before, egg.color);
		Gosling gosling = Play.one<PieceFactory>().addGosling(new Vector3(-5, -5, 0), Color.red);
		Host.frame();
		Assert.True(Host.tap(gosling.name));
		Assert.True(Host.tap(egg.name));
		Assert.Equal(Color.red, egg.color);
		// Both the egg's colour and its renderer's own material copy are expected to turn red.
		Assert.Equal(Color.red, egg.renderer.material.color);
	}

	[Fact]
	public void theBigBombPowerSpendsItsChargesOnABigBomb()
	{
		Play.level();
		MatchBattery battery = Play.one<MatchBattery>();
		// Four charges are not enough; five should all be spent on one bomb of radius 2.5 that
		// settles at column 3, row 4.
		battery.charges = 4;
		Host.tap("BigBombPower");
		Assert.Empty(Play.find<Bomb>());
		battery.charges = 5;
		Host.frame();
		Host.tap("BigBombPower");
		Assert.Equal(0, battery.charges);
		Bomb big = Assert.Single(Play.find<Bomb>());
		Assert.Equal(2.5f, big.detonationRadius);
		Host.wait(1.5f);
		Assert.Equal((3, 4), (Play.column(big), Play.row(big)));
	}

	[Fact]
	public void theRandomizePowerSpendsItsChargesRecolouringEveryPiece()
	{
		Play.level();
		MatchBattery battery = Play.one<MatchBattery>();
		Egg[] eggs = Play.find<Egg>();
		foreach (Egg egg in eggs)
		{
			egg.initialize(Color.red);
		}
		battery.charges = 4;
		Host.tap("RandomizePower");
		Assert.All(eggs, e => Assert.Equal(Color.red, e.color));
		battery.charges = 5;
		Host.frame();
		Host.tap("RandomizePower");
		Assert.Equal(0, battery.charges);
		// Recolouring is random, so the test asks only that some egg is no longer red and that
		// each renderer's material matches its egg.
		Assert.Contains(eggs, e => e.color != Color.red);
		Assert.All(eggs, e => Assert.Equal(e.color, e.renderer.material.color));
	}

	[Fact]
	public void theHudShowsScoreSpeedChargesAndTime()
	{
		Play.level();
		Play.paint(Color.red, (0, 1), (1, 1), (2, 1));
		Play.begin();
		Host.wait(1);
		// After one second, the HUD should show one three-match as score 100, the stored speed 2
		// and one charge; the timer text after its first five characters should parse to about 1.
		Assert.Equal("Score:100\nSpeed:2\nCharges:1", GameObject.Find("MatchStat").GetComponent<GUIText>().text);
		Assert.Equal(1, float.Parse(GameObject.Find("Timer").GetComponent<GUIText>().text.Substring(5)), 1);
	}

	[Fact]
	public void timeUpAsksForANameWhenTheScoreMakesTheTable()
	{
		GridView grid = Play.level();
		// The test expects even 0 points to make the table here, so time-up after one second of
		// game time asks for a name.
		grid.gameTime = 1;
		Play.begin();
		Host.wait(1.5f);
		Assert.Equal(GameState.NEW_HIGHSCORE, grid.state);
		Host.type("Annabelle Lee");
		// The field keeps only the first ten characters, so "Annabelle Lee" becomes "Annabelle "
		// with its trailing space.
		Assert.Contains("field: Annabelle ", Host.drawn);
		Assert.True(Host.press("Submit"));
		Assert.Equal(GameState.TIMEUP, grid.state);
		Assert.Equal("[{\"name\":\"Annabelle \",\"points\":0}]", PlayerPrefs.GetString("HighScores"));

		// A full table of 99999 entries makes the next time-up go straight to TIMEUP.
		PlayerPrefs.SetString("HighScores", fullTable);
		Assert.True(Host.press("Restart"));
		// Restart reloads the level, so the new board is calmed and its GridView fetched again.
		grid = Play.calm();
		grid.gameTime = 1;
		Play.begin();
		Host.wait(1.5f);
		Assert.Equal(GameState.TIMEUP, grid.state);
	}

	/// <summary>
	/// Checks which level is loaded, calms it and runs half a second of game time to the TIMEUP
	/// screen; the caller stores the full table first so no name is asked for.
	/// </summary>
	static void timeUp(int level)
	{
		Assert.Equal(level, Application.loadedLevel);
		GridView grid = Play.calm();
		grid.gameTime = 0.5f;
		Play.begin();
		Host.wait(1);
		Assert.Equal(GameState.TIMEUP, grid.state);
	}

	[Fact]
	public void timesUpChangesTheSpeedRestartsOrGoesOn()
	{
		Play.level();
		PlayerPrefs.SetString("HighScores", fullTable);
		timeUp(1);
		Assert.True(Host.press("Faster"));
		// Faster lowers the stored speed from 2 to 1.9 and Slower raises it back; the test expects
		// the game loop to read the new value after the next level load.
		Assert.Equal(1.9f, PlayerPrefs.GetFloat("gameSpeed"), 4);
		timeUp(1);
		Assert.Equal(1.9f, Play.one<GridView>().gameLoop.gameSpeed, 4);
		Assert.True(Host.press("Slower"));
		Assert.Equal(2f, PlayerPrefs.GetFloat("gameSpeed"), 4);
		timeUp(1);
		Assert.True(Host.press("Restart"));
		timeUp(1);
		// Next Level is expected to go from level 1 to 2 to 3, and from level 3 back to scene 0.
		Assert.True(Host.press("Next Level"));
		timeUp(2);
		Assert.True(Host.press("Next Level"));
		timeUp(3);
		Assert.True(Host.press("Next Level"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void theMenuButtonPausesForMainMenuResumeOrRestart()
	{
		GridView grid = Play.level();
		Play.begin();
		Assert.True(Host.press("Menu"));
		Assert.Equal(GameState.MENU, grid.state);
		Assert.True(Host.press("Resume"));
		Assert.Equal(GameState.RUNNING, grid.state);
		Host.press("Menu");
		Assert.True(Host.press("Restart"));
		// Restart loads a fresh level, so its GridView is looked up again.
		Assert.Equal(GameState.START, Play.one<GridView>().state);
		Host.press("Menu");
		Assert.True(Host.press("Main Menu"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void aColumnPastTheThresholdLosesTheGame()
	{
		GridView grid = Play.level();
		Play.begin();
		for (int row = 4; row <= 8; row++)
		{
			// Five eggs are stacked at x = -3, rows 4 to 8, in pattern colours; that column's
			// spawner is then turned on, and within 8.5 s the level should be lost.
			Play.one<PieceFactory>().addEgg(new Vector3(-3, row - 8, 0)).initialize(Play.pattern(0, row));
		}
		Play.find<EggSpawner>().First(s => s.transform.position.x == -3).enabled = true;
		Host.wait(8.5f);
		Assert.Equal(GameState.LOST, grid.state);
		Assert.True(Host.press("You Lost!"));
		// Pressing the loss button is expected to reload the level into its START state.
		Assert.Equal(GameState.START, Play.one<GridView>().state);
	}
}
