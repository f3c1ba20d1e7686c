/*
 * Tests of the main menu scene. Each starts it with Play.menu, presses buttons through Host.press,
 * which matches a label by its beginning, and checks the loaded scene, the drawn text, the screen
 * size, the stored settings or the quit flag.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void playLoadsTheFirstLevel()
	{
		Play.menu();
		Assert.True(Host.press("Play"));
		Assert.Equal(1, Application.loadedLevel);
		// Host.press runs the frame that loads the level and then one that draws it, so Click To
		// Begin should be the second control drawn.
		Assert.Contains("button: Click To Begin", Host.drawn[1]);
	}

	[Fact]
	public void highScoresListsTheSavedTable()
	{
		Play.menu();
		Assert.True(Host.press("High Scores"));
		// With nothing stored, the list shows its empty message.
		Assert.Contains("text: No High Scores Yet!\n", Host.drawn);
		Assert.True(Host.press("Return to Main"));
		PlayerPrefs.SetString("HighScores", "[{\"name\":\"Ann\",\"points\":300},{\"name\":\"Bob\",\"points\":100}]");
		Assert.True(Host.press("High Scores"));
		// Names and points are drawn as two text areas, one entry per line, in table order.
		Assert.Contains("text: Ann\nBob\n", Host.drawn);
		Assert.Contains("text: 300\n100\n", Host.drawn);
	}

	[Fact]
	public void optionsSetTheScreenResolution()
	{
		// The display is 480 wide; the menu is expected to choose 320 wide at start, and the
		// resolution buttons set heights 960 and 480.
		Play.menu(480);
		Assert.Equal(320, Screen.width);
		Assert.True(Host.press("Options"));
		Assert.True(Host.press("Screen Resolution"));
		Assert.True(Host.press("640x960"));
		Assert.Equal(960, Screen.height);
		Assert.True(Host.press("Options"));
		Assert.True(Host.press("Screen Resolution"));
		Assert.True(Host.press("320x480"));
		Assert.Equal(480, Screen.height);
	}

	[Fact]
	public void soundOptionsSwitchTheNextScenesAudio()
	{
		Play.menu();
		Assert.True(Host.press("Options"));
		Assert.True(Host.press("Sound"));
		// Toggle labels end with the current state, so each press names ON or OFF to hit the right
		// button.
		Assert.True(Host.press("Toggle Music:ON"));
		Assert.Contains("button: Toggle Music:OFF", Host.drawn);
		Assert.True(Host.press("Return to Main"));
		Assert.True(Host.press("Play"));
		// The sound options are expected to take effect in the next scene: music off, sound still
		// on.
		Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().enabled);
		Assert.True(GameObject.Find("Sound").GetComponent<AudioSource>().enabled);

		Play.menu();
		Host.press("Options");
		Host.press("Sound");
		Assert.True(Host.press("Toggle Sound:ON"));
		// Sound switched off is stored as -1 under soundEnabled.
		Assert.Equal(-1, PlayerPrefs.GetInt("soundEnabled"));
		Host.press("Toggle Music:ON");
		Assert.True(Host.press("Toggle Music:OFF"));
		Host.press("Return to Main");
		Host.press("Play");
		Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().enabled);
		// Music is back on, while sound stays off, as seen on the BombSound source.
		Assert.False(GameObject.Find("BombSound").GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void quitEndsTheProgram()
	{
		Play.menu();
		Assert.True(Host.press("Quit"));
		// Host.quit also stops Host.wait from running further frames.
		Assert.True(Host.quit);
	}
}
