// The host's commands: each one advances at least one frame (but show, objects and quit); coordinates are
// screen pixels from the top left. Tests drive the game through the same commands.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace DFHost
{
	public static class Shell
	{
		/// <summary>
		/// Frames run since the last Start. Show prints this count.
		/// </summary>
		public static int FrameCount { get; private set; }

		/// <summary>Registers every scene and prefab; the screen size comes from the setting DF_SCREEN (WIDTHxHEIGHT).</summary>
		public static void Setup()
		{
			// Expects WIDTHxHEIGHT, for example 1280x720. A malformed value throws here, because
			// Setup catches nothing.
			string screen = Environment.GetEnvironmentVariable("DF_SCREEN");
			if (screen != null)
			{
				string[] wh = screen.Split('x');
				Screen.SetResolution(int.Parse(wh[0]), int.Parse(wh[1]), true);
			}
			Scenes.Register();
			// The Excel ODBC stand-in's odbcinst.ini, beside the program when it was built (ODBCSYSINI).
			if (Environment.GetEnvironmentVariable("ODBCSYSINI") == null && System.IO.File.Exists(AppContext.BaseDirectory + "odbcinst.ini"))
				setenv("ODBCSYSINI", AppContext.BaseDirectory, 1);
		}

		/// <summary>
		/// Sets the variable in the C library's environment. An overwrite argument of 1 replaces
		/// any existing value.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("libc")]
		static extern int setenv(string name, string value, int overwrite);

		/// <summary>Forgets the world, loads the scene and runs its first frame.</summary>
		public static void Start(string scene)
		{
			Engine.Reset();
			FrameCount = 0;
			Engine.LoadScene(scene);
			// An unknown scene leaves LoadedScene null, so the registered names are printed in
			// sorted order; the first frame still runs.
			if (Engine.LoadedScene == null) Console.WriteLine("scenes: " + string.Join(" ", Engine.SceneNames.OrderBy(n => n)));
			Frames(1);
		}

		public static void Frames(int count)
		{
			// Stops early once quit is requested, so FrameCount counts only the frames that
			// actually ran.
			for (int i = 0; i < count && !Engine.QuitRequested; i++) { Engine.Frame(); FrameCount++; }
		}

		static float Arg(string[] w, int i) { return float.Parse(w[i], CultureInfo.InvariantCulture); }

		public static string Run(string line)
		{
			// Splits on whitespace into at most 3 parts, and the third keeps any remaining text.
			// For example, "click 100 200" gives click, 100 and 200.
			string[] w = line.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return "";
			try
			{
				switch (w[0])
				{
					// Runs two frames: the button is held during the first and released before the
					// second.
					case "click": Input.MoveMouse(Arg(w, 1), Arg(w, 2)); Input.Press(KeyCode.Mouse0); Frames(1); Input.Release(KeyCode.Mouse0); Frames(1); break;
					case "down": Input.MoveMouse(Arg(w, 1), Arg(w, 2)); Input.Press(KeyCode.Mouse0); Frames(1); break;
					case "move": Input.MoveMouse(Arg(w, 1), Arg(w, 2)); Frames(1); break;
					case "up": Input.Release(KeyCode.Mouse0); Frames(1); break;
					case "key":
						KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
						Input.Press(key); Frames(1); Input.Release(key); Frames(1); break;
					// Uses the trimmed line after the 4-letter word, so spaces inside the text
					// survive the 3-part split.
					case "type": Input.TypeText(line.Trim().Substring(4).TrimStart()); Frames(1); break;
					// With no count, one frame runs; "wait 0" runs none.
					case "wait": Frames(w.Length > 1 ? int.Parse(w[1]) : 1); break;
					case "pick": Pick(w[1], int.Parse(w[2])); Frames(1); break;
					// show and objects only report and advance no frame.
					case "show": return Show();
					case "objects": return ObjectList();
					case "quit": Application.Quit(); Engine.Shutdown(); break;
					default: return "unknown command: " + w[0] + " (click X Y, down X Y, move X Y, up, key NAME, type TEXT, wait N, pick LIST INDEX, show, objects, quit)\n";
				}
			}
			catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException || e is ArgumentException || e is ArgumentOutOfRangeException)
			{
				// Parse, index and argument errors become a message instead of ending the input
				// loop; other exceptions propagate.
				return "bad command: " + line + " (" + e.Message + ")\n";
			}
			return "";
		}

		static void Pick(string listName, int index)
		{
			GameObject go = GameObject.Find(listName);
			UIScrollList list = go == null ? null : go.GetComponent<UIScrollList>();
			if (list == null) throw new ArgumentException("no list named " + listName);
			// An exception wrapped in TargetInvocationException is unwrapped and logged instead of
			// failing the command, and the frame after it still runs.
			try { list.Select(index); }
			catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		/// <summary>The last frame's GUI calls, the lists' items and the sounds playing.</summary>
		public static string Show()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("== frame " + FrameCount + ", scene " + Engine.LoadedScene + ", screen " + Screen.width + "x" + Screen.height);
			foreach (GuiCall call in GUI.Calls) sb.AppendLine(call.ToString());
			// Only active objects appear. Each list line gives items with their index, any data
			// and a selected marker, followed by any playing audio clip.
			foreach (GameObject go in Engine.Objects.Where(g => g.activeInHierarchy))
			{
				UIScrollList list = go.GetComponent<UIScrollList>();
				if (list != null)
					sb.AppendLine("list " + go.name + ": " + string.Join(", ", list.Items.Select((item, i) =>
						"[" + i + "] " + item.name + (item.Data == null ? "" : " data=" + item.Data) + (item == list.SelectedItem ? " (selected)" : ""))));
				AudioSource audio = go.GetComponent<AudioSource>();
				if (audio != null && audio.isPlaying)
					sb.AppendLine("audio " + go.name + ": " + audio.clip.name + (audio.loop ? " (loop)" : ""));
			}
			return sb.ToString();
		}

		public static string ObjectList()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in Engine.Objects.Where(g => g.activeInHierarchy))
				sb.AppendLine(go.name + " " + go.transform.position);
			return sb.ToString();
		}
	}
}
