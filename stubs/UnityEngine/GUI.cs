// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUISkin, Texture): nothing is drawn; every call of
// the frame is recorded (kind, rect on screen after GUI.matrix, text, texture or style name) so the host can
// print the screen. Scripts run back to front by GUI.depth; a button answers true on the frame the mouse is
// released inside it, once per click, in the top-most script that had a button there when it was pressed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		/// <summary>
		/// Every texture reports 64 by 64 unless built with a size, whereas in Unity width and
		/// height are the image's real size; rects sized from them differ.
		/// </summary>
		internal int m_Width = 64, m_Height = 64;
		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object { }

	/// <summary>The GUI event being handled: OnGUI runs once a frame here, as one repaint that also takes the input.</summary>
	public enum EventType { Repaint }

	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	/// <summary>One GUI call of the last frame, as the host prints it.</summary>
	public sealed class GuiCall
	{
		public string Kind, Text, Image;
		public Rect Rect;
		public int Depth;
		public float Alpha;
		internal MonoBehaviour Owner;
		public override string ToString()
		{
			return string.Format("{0,-9} [{1}] depth {2}{3}{4}{5}", Kind, Rect, Depth, Text == null ? "" : " \"" + Text + "\"",
				string.IsNullOrEmpty(Image) ? "" : " " + Image, Alpha < 1f ? string.Format(" alpha {0:0.00}", Alpha) : "");
		}
	}

	public class GUI
	{
		static List<GuiCall> s_Calls = new List<GuiCall>(), s_Previous = new List<GuiCall>();
		static bool s_ClickUsed, s_TypedUsed;
		internal static MonoBehaviour s_Owner, s_ClickOwner;

		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static Color color = Color.white;
		public static GUISkin skin;

		/// <summary>The GUI calls of the last frame, in the order they ran.</summary>
		public static IReadOnlyList<GuiCall> Calls { get { return s_Calls; } }

		internal static void Reset() { s_Calls.Clear(); s_Previous.Clear(); BeginScript(); }
		// Scripts draw back to front; a click goes to the top-most script that had a button under the mouse when it was pressed.
		internal static void BeginFrame()
		{
			s_Previous = s_Calls;
			s_Calls = new List<GuiCall>();
			s_ClickUsed = s_TypedUsed = false;
			GuiCall top = s_Previous.LastOrDefault(c => c.Kind == "Button" && c.Rect.Contains(Input.GuiMouse));
			s_ClickOwner = top == null ? null : top.Owner;
		}
		internal static void BeginScript() { matrix = Matrix4x4.identity; depth = 0; color = Color.white; skin = null; }

		static Rect Record(string kind, Rect r, string text, string image)
		{
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0)), b = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
			Rect screen = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
			s_Calls.Add(new GuiCall { Kind = kind, Rect = screen, Text = text, Image = image, Depth = depth, Alpha = color.a, Owner = s_Owner });
			return screen;
		}

		static string StyleName(GUIStyle style)
		{
			if (style == null) return skin == null ? null : "skin " + skin.name;
			if (style.name != "") return style.name;
			return style.normal.background == null ? null : style.normal.background.name;
		}

		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, null, image == null ? "(none)" : image.name); }
		public static void Label(Rect position, string text) { Label(position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, StyleName(style)); }
		public static void Box(Rect position, string text) { Record("Box", position, text, StyleName(null)); }
		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect screen = Record("Button", position, text, StyleName(style));
			if (s_ClickUsed || s_Owner != s_ClickOwner || !Input.GetKeyUp(KeyCode.Mouse0) || !screen.Contains(Input.GuiMouse)) return false;
			s_ClickUsed = true;
			return true;
		}
		public static string TextField(Rect position, string text, GUIStyle style) { return TextField(position, text, int.MaxValue, style); }

		/// <summary>Takes what the host typed; text past maxLength is not taken.</summary>
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			if (!s_TypedUsed) { text += Input.s_Typed; Input.s_Typed = ""; s_TypedUsed = true; }
			if (text.Length > maxLength) text = text.Substring(0, maxLength);
			Record("TextField", position, text, StyleName(style));
			return text;
		}
	}
}
