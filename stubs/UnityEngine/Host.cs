// Stand-in for Unity's engine: what the host program does. It registers prefabs and scenes, runs the
// player loop one frame at a time, presses buttons, types, taps objects, and keeps what was drawn and played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> live = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		internal static List<(string name, Action build)> levels = new List<(string, Action)>();
		internal static int level = -1;
		internal static int? next;
		internal static string pressed, typed;
		static GameObject tapped;

		public static TextWriter log = TextWriter.Null;
		public static float frameTime = 0.05f;
		// the camera's view, for Renderer.isVisible
		public static Rect view = new Rect(-1000, -1000, 2000, 2000);
		public static bool quit;
		// the text of each GUI control drawn in the last frame
		public static readonly List<string> drawn = new List<string>();
		// the clips played since the host last cleared the list
		public static readonly List<string> played = new List<string>();

		public static void prefab(string path, GameObject original)
		{
			live.Remove(original);
			prefabs[path] = original;
		}

		public static void scene(int index, string name, Action build)
		{
			while (levels.Count <= index)
			{
				levels.Add((null, null));
			}
			levels[index] = (name, build);
		}

		// every live object goes and the level is built; its objects wake
		public static void load(int index)
		{
			foreach (GameObject g in live.ToList())
			{
				kill(g);
			}
			routines.Clear();
			level = index;
			levels[index].build();
			foreach (GameObject g in live.ToList())
			{
				wake(g);
			}
		}

		internal static void wake(GameObject g)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.woken).ToList())
			{
				b.woken = true;
				b.send("Awake");
			}
		}

		static List<MonoBehaviour> behaviours()
		{
			return live.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}

		public static void frame()
		{
			Time.deltaTime = frameTime;
			Time.time += frameTime;
			Time.frameCount++;
			foreach (GameObject g in live.ToList())
			{
				wake(g);
			}
			foreach (MonoBehaviour b in behaviours().Where(b => b.enabled && !b.started))
			{
				b.started = true;
				b.send("Start");
			}
			// input comes after Start, as in Unity
			if (tapped != null)
			{
				foreach (MonoBehaviour b in tapped.components.OfType<MonoBehaviour>().ToList())
				{
					b.send("OnMouseDown");
				}
				tapped = null;
			}
			foreach (MonoBehaviour b in behaviours().Where(b => b.enabled && b.started))
			{
				b.send("Update");
			}
			foreach (Coroutine c in routines.ToList())
			{
				c.resume();
			}
			routines.RemoveAll(c => c.done);
			Physics2D.step(frameTime);
			drawn.Clear();
			foreach (MonoBehaviour b in behaviours().Where(b => b.enabled))
			{
				b.send("OnGUI");
			}
			foreach (Object o in doomed.ToList())
			{
				if (o is GameObject)
				{
					kill((GameObject)o);
				}
				else if (o is Component)
				{
					o.gone = true;
					((Component)o).owner.components.Remove((Component)o);
				}
			}
			doomed.Clear();
			if (next != null)
			{
				int index = next.Value;
				next = null;
				load(index);
			}
		}

		// a destroyed object takes its components and its children with it
		static void kill(GameObject g)
		{
			g.gone = true;
			live.Remove(g);
			foreach (Component c in g.components)
			{
				c.gone = true;
			}
			foreach (GameObject child in live.Where(o => (object)o.place.parent == g.place).ToList())
			{
				kill(child);
			}
		}

		public static void wait(float seconds)
		{
			for (float t = frameTime; t <= seconds + 0.0001f && !quit; t += frameTime)
			{
				frame();
			}
		}

		// a click on the GUI button whose text begins with the label, then a frame that draws
		// what it changed; false when no such button was drawn
		public static bool press(string label)
		{
			pressed = label;
			frame();
			bool hit = pressed == null;
			pressed = null;
			if (hit)
			{
				frame();
			}
			return hit;
		}

		// what the player types into the GUI text field
		public static void type(string text)
		{
			typed = text;
			frame();
		}

		// a mouse click on the object of that name; false when there is none
		public static bool tap(string name)
		{
			tapped = GameObject.Find(name);
			if (tapped == null)
			{
				return false;
			}
			frame();
			return true;
		}

		public static GameObject[] objects()
		{
			return live.ToArray();
		}

		internal static void report(Exception e)
		{
			log.WriteLine(e);
		}
	}
}
