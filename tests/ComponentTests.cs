/*
 * Unit tests for single game components. Each test starts from the main menu scene through
 * Play.menu, adds the objects it needs, and then drives them with Host.frame, Host.wait and
 * Host.tap. It then checks positions, flags, matches or the GUI text drawn in the latest frame.
 */
using UnityEngine;
using Xunit;

public class ComponentTests
{
	[Fact]
	public void showTextShowsANoteForItsSeconds()
	{
		Play.menu();
		Notifications notes = new GameObject("Notifications").AddComponent<Notifications>();
		// Host.frame sends Awake and Start to behaviours that have not had them yet, so the note
		// component is running before showText is called.
		Host.frame();
		notes.showText("Bombs away", 1);
		// Host.drawn is cleared and refilled by OnGUI in every frame, so it only holds what this
		// frame drew.
		Host.frame();
		Assert.Contains("text: Bombs away", Host.drawn);
		// At 0.05 s per frame, Host.wait(1) runs 20 frames, after which a one-second note should
		// no longer be drawn.
		Host.wait(1);
		Assert.DoesNotContain("text: Bombs away", Host.drawn);
	}

	[Fact]
	public void aGoslingFliesToAPointAndAfterAPieceUntilItIsGone()
	{
		Play.menu();
		Gosling gosling = new GameObject("Factory").AddComponent<PieceFactory>().addGosling(Vector3.zero, Color.red);
		gosling.flyTo(new Vector3(2, 0, 0));
		// The test expects the gosling to have reached the point exactly and stopped flying within
		// 2.1 s.
		Host.wait(2.1f);
		Assert.Equal(new Vector3(2, 0, 0), gosling.transform.position);
		Assert.False(gosling.flying);

		Egg egg = Game.piece<Egg>("Egg");
		// With gravity off, the egg keeps still, so only the test's own moves change the gosling's
		// target.
		egg.rigidbody2D.gravityScale = 0;
		egg.transform.position = new Vector3(2, 3, 0);
		gosling.flyTo(egg);
		Host.wait(0.95f);
		// After 0.95 s of following the egg placed at (2, 3, 0), the gosling is expected at y = 1,
		// to three decimal places.
		Assert.Equal(1, gosling.transform.position.y, 3);
		// Moving the egg mid-flight checks that the gosling follows where its target is now, not
		// where it was when flyTo was called.
		egg.transform.position = new Vector3(5, 1, 0);
		Host.wait(1);
		Assert.Equal(3, gosling.transform.position.x, 3);
		// Once the egg is destroyed, the gosling is expected to stop flying and stay where it
		// stopped.
		Object.Destroy(egg.gameObject);
		Host.wait(0.1f);
		Assert.False(gosling.flying);
		Vector3 stopped = gosling.transform.position;
		Host.wait(0.5f);
		Assert.Equal(stopped, gosling.transform.position);
	}

	[Fact]
	public void aPatrollerGoesBackAndForthOverItsRange()
	{
		Play.menu();
		Patroller patroller = new GameObject("Patroller").AddComponent<Patroller>();
		patroller.movementRange = 2;
		patroller.speed = 1;
		// With range 2 and speed 1, one second takes it from 0 to x = 1, where it turns; two more
		// seconds take it to x = -1, where it turns back.
		Host.wait(1);
		Assert.Equal(new Vector3(1, 0, 0), patroller.transform.position);
		Assert.False(patroller.forward);
		Host.wait(2);
		Assert.Equal(new Vector3(-1, 0, 0), patroller.transform.position);
		Assert.True(patroller.forward);
	}

	[Fact]
	public void aTappedControlPointerRunsItsAction()
	{
		Play.menu();
		bool ran = false;
		new GameObject("Pointer").AddComponent<ControlPointer>().myAction = () => ran = true;
		// tap looks the object up by name and runs a frame that sends OnMouseDown to its
		// behaviours after Start and before Update.
		Assert.True(Host.tap("Pointer"));
		Assert.True(ran);
	}

	[Fact]
	public void aSnakeMatchesEggsOfItsColour()
	{
		Play.menu();
		new GameObject("Sound").AddComponent<AudioSource>();
		MatchFinder finder = new GameObject("MatchFinder").AddComponent<MatchFinder>();
		finder.matchThreshold = 3;
		Snake snake = Game.piece<Snake>("Snake");
		snake.initialize(Color.green);
		// Eggs at x = -1 and x = 1 join the snake, making three green pieces, which meets the
		// threshold of 3.
		for (int x = -1; x <= 1; x += 2)
		{
			Egg egg = Game.piece<Egg>("Egg");
			egg.transform.position = new Vector3(x, 0, 0);
			egg.initialize(Color.green);
		}
		// Gravity is turned off on every body so the pieces stay where they were placed while the
		// next frame wakes them.
		foreach (Rigidbody2D body in Play.find<Rigidbody2D>())
		{
			body.gravityScale = 0;
		}
		Host.frame();
		finder.createNeighborGraph();
		Match match = Assert.Single(finder.getAllMatches());
		Assert.Equal(3, match.list.Count);
		Assert.Contains(snake, match.list);
	}

	[Fact]
	public void randomButNotNeverGivesBackItsColour()
	{
		// 200 draws give any chance of randomButNot returning its own colour many opportunities to
		// show.
		for (int i = 0; i < 200; i++)
		{
			Assert.NotEqual(Color.blue, ColorManager.randomButNot(Color.blue));
			Assert.Contains(ColorManager.random(), ColorManager.colors);
		}
	}
}
