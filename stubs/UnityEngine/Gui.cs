// Stand-in for Unity's engine: the immediate-mode GUI. Each control records its text for the host;
// a button is true on the frame when the host presses a label that its text begins with.
namespace UnityEngine
{
	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static GUISkin skin;

		public static bool Button(Rect position, string text)
		{
			Host.drawn.Add("button: " + text);
			if (Host.pressed != null && text.StartsWith(Host.pressed))
			{
				Host.pressed = null;
				return true;
			}
			return false;
		}

		public static bool Button(Rect position, Texture image)
		{
			return Button(position, image.name);
		}

		public static void Box(Rect position, string text)
		{
			Host.drawn.Add("box: " + text);
		}

		public static string TextArea(Rect position, string text)
		{
			Host.drawn.Add("text: " + text);
			return text;
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			if (Host.typed != null)
			{
				text = Host.typed.Length > maxLength ? Host.typed.Substring(0, maxLength) : Host.typed;
				Host.typed = null;
			}
			Host.drawn.Add("field: " + text);
			return text;
		}
	}

	// a blank placeholder
	public class GUISkin : Object
	{
	}

	// a blank placeholder of the given size
	public class Texture : Object
	{
		public int width, height;

		public Texture(string name, int width, int height)
		{
			this.name = name;
			this.width = width;
			this.height = height;
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}
}
