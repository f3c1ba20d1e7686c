// The example's console: reads the player's commands, one a line, and prints what the player sees and hears.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The order matters: setup must register the scene builders before load(0) calls one, and the
	/// first frame runs Start and OnGUI so the first screen already lists the drawn controls.
	/// </summary>
	public static void Main()
	{
		Host.log = Console.Error;
		PlayerPrefs.open("PlayerPrefs.json");
		Game.setup();
		Host.load(0);
		Host.frame();
		Console.Write(show());
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			// A split of at most two parts keeps spaces in the argument, so "press Play now" gives
			// the command "press" and the argument "Play now".
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			float seconds;
			switch (words[0])
			{
				case "press":
					if (!Host.press(arg))
					{
						Console.WriteLine("no button begins with \"" + arg + "\"");
					}
					break;
				case "type":
					Host.type(arg);
					break;
				case "tap":
					if (!Host.tap(arg))
					{
						Console.WriteLine("nothing is named \"" + arg + "\"");
					}
					break;
				// At 0.05 s a frame, "wait 1.5" runs 30 frames; an argument that does not parse as
				// a number drops to the unknown-command message.
				case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
					Host.wait(seconds);
					break;
				case "quit":
					return;
				default:
					Console.WriteLine("unknown command: " + line + " (press <label>, type <text>, tap <name>, wait <seconds>, quit)");
					// Nothing ran, so the screen is not printed again.
					continue;
			}
			// When the game itself quits during the command, no last screen is printed.
			if (!Host.quit)
			{
				Console.Write(show());
			}
		}
	}

	// the level and screen, the GUI, the HUD, the board (each piece's colour letter and number), the goslings, the sounds
	static string show()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("== level " + Application.loadedLevel + ", screen " + Screen.width + "x" + Screen.height);
		foreach (string control in Host.drawn)
		{
			s.AppendLine(control.TrimEnd('\n').Replace("\n", " / "));
		}
		GameObject[] all = Host.objects();
		foreach (GUIText text in all.Select(g => g.GetComponent<GUIText>()).Where(t => t != null && t.text != ""))
		{
			s.AppendLine(text.text.Replace("\n", " "));
		}
		Dictionary<(int, int), string> cells = new Dictionary<(int, int), string>();
		foreach (Matchable m in all.Select(g => g.GetComponent<Matchable>()).Where(m => m != null && m.collider2D.enabled))
		{
			char letter = ColorManager.colorNames.TryGetValue(m.color, out string name) ? name[0] : '?';
			// x -3 to 3 maps to columns 0 to 6 and y -8 to row 0; bombs get a lower-case letter,
			// and a piece landing in a cell already filled overwrites that cell.
			cells[((int)Math.Round(m.transform.position.x) + 3, (int)Math.Round(m.transform.position.y) + 8)] = (m is Bomb ? char.ToLower(letter) : letter) + m.id.ToString();
		}
		// Rows print from the highest filled row down to 0; with no pieces the start is -1, so no
		// row is printed.
		for (int row = cells.Keys.Select(c => c.Item2).DefaultIfEmpty(-1).Max(); row >= 0; row--)
		{
			s.Append("  ");
			for (int column = 0; column < 7; column++)
			{
				s.Append((cells.TryGetValue((column, row), out string c) ? c : ".").PadRight(5));
			}
			s.AppendLine();
		}
		Gosling[] goslings = Gosling.all();
		if (goslings.Length > 0)
		{
			s.AppendLine("goslings: " + string.Join(", ", goslings.Select(g => g.name + " " + ColorManager.colorNames[g.color])));
		}
		if (Host.played.Count > 0)
		{
			s.AppendLine("played: " + string.Join(", ", Host.played));
			// Clearing after printing makes each clip appear in only one screen.
			Host.played.Clear();
		}
		foreach (string name in new[] { "Music", "Sound" }.Where(n => GameObject.Find(n) != null))
		{
			s.AppendLine(name.ToLower() + " " + (GameObject.Find(name).GetComponent<AudioSource>().enabled ? "on" : "off"));
		}
		return s.ToString();
	}
}
