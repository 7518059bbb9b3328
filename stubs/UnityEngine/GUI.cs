// Stand-in for the Unity engine: immediate-mode GUI that records each pass, takes the host's button presses
// and typed fields, and the GUIText and GUITexture elements.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static Color color = Color.white;
		// The host's input for the next pass: a button's label, and text for the n-th field.
		public static string press;
		public static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
		public static List<string> lastPass = new List<string>();
		static List<string> pass = new List<string>();
		static int fields;

		internal static void Begin()
		{
			pass = new List<string>();
			fields = 0;
		}

		internal static void End()
		{
			if (press != null) Host.Print($"no button {press}");
			press = null;
			typed.Clear();
			lastPass = pass;
		}

		internal static void Record(string line) => pass.Add(line);

		internal static bool Pressed(string text)
		{
			Record($"button {text}");
			if (text != press) return false;
			press = null;
			return true;
		}

		internal static string Field(string text, int maxLength)
		{
			int n = fields++;
			if (typed.TryGetValue(n, out string t)) text = t.Length > maxLength ? t.Substring(0, maxLength) : t;
			Record($"field {n} \"{text}\"");
			return text;
		}

		/// <summary>
		/// True only when the label equals the host's pressed text, whereas Unity reports a mouse
		/// click inside position, which is ignored here.
		/// </summary>
		public static bool Button(Rect position, string text) => Pressed(text);
		public static string TextField(Rect position, string text, int maxLength) => Field(text, maxLength);
		public static void Label(Rect position, string text) => Record($"label \"{text}\"");
		public static void DrawTexture(Rect position, Texture image) => Record($"texture {position} alpha {color.a:0.00}");

		public static void Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Record($"window {text}");
			func(id);
		}
	}

	public static class GUILayout
	{
		/// <summary>
		/// The layout groups do nothing here, while Unity arranges the controls placed inside them.
		/// </summary>
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void FlexibleSpace() { }
		public static void Label(string text) => GUI.Label(new Rect(), text);
		public static void Label(string text, GUIStyle style) => GUI.Record($"label \"{text}\" width {style.fixedWidth:0.##}");
		public static string TextField(string text, int maxLength) => GUI.Field(text, maxLength);
		public static bool Button(string text) => GUI.Pressed(text);
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public float fixedWidth, lineHeight;
		public Font font;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public class Texture : Object { }

	public enum TextureFormat { ARGB32 }

	public class Texture2D : Texture
	{
		readonly Color[] pixels;
		readonly int width;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			pixels = new Color[width * height];
		}
		public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
		// There is no graphics card to upload the pixels to.
		public void Apply() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
		public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color c) ? c : Color.white;
	}

	public class Font : Object
	{
		public Material material;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public enum TextAlignment { Left, Center }

	// Placed at its transform's position, read as a viewport point, plus its pixel inset.
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Font font;
		public Material material;
		public TextAlignment alignment;
	}
}
