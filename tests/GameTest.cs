// Drives the game as the host joins it: load a scene, type the host's commands, read the screen record
// and the save data. The engine is one static world, so tests run one at a time.
using System;
using System.IO;
using System.Linq;
using DFHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Each test gets its own save file in the temp folder, so saves never carry over from one test
	/// to the next.
	/// </summary>
	readonly string m_Save = Path.Combine(Path.GetTempPath(), "df-test-" + Guid.NewGuid().ToString("N") + ".json");
	readonly TextWriter m_Out = Console.Out;
	/// <summary>What the game printed (Debug.Log).</summary>
	protected readonly StringWriter Log = new StringWriter();

	protected GameTest()
	{
		// Set before the shell starts, so the game's first read of the save data already uses this
		// file.
		PlayerPrefs.FilePath = m_Save;
		Console.SetOut(Log);
		Shell.Setup();
	}

	/// <summary>
	/// The error check comes last, so the console is restored and the file is deleted even when the
	/// check fails.
	/// </summary>
	public void Dispose() { Console.SetOut(m_Out); File.Delete(m_Save); NoErrors(); }

	/// <summary>A script that threw or logged an error fails the test.</summary>
	static void NoErrors() { string errors = string.Join("\n", Engine.Errors); Engine.Errors.Clear(); Assert.True(errors == "", errors); }
	protected static DF_DataBase DB { get { return Get<DF_DataBase>("DF_DataBase"); } }

	/// <summary>Loads the scene on a fresh world; chance runs the same way in every test.</summary>
	protected static void Start(string scene) { NoErrors(); UnityEngine.Random.seed = 1; Shell.Start(scene); }
	protected static void Run(params string[] commands) { foreach (string c in commands) Shell.Run(c); }
	/// <summary>
	/// Rounds to whole 0.02 s frames. For example, 1.2 s gives 60 frames.
	/// </summary>
	protected static void Wait(float seconds) { Shell.Frames((int)Math.Round(seconds / 0.02f)); }
	/// <summary>
	/// Throws NullReferenceException when no object has that name, because GameObject.Find then
	/// returns null.
	/// </summary>
	protected static T Get<T>(string objectName) where T : Component { return GameObject.Find(objectName).GetComponent<T>(); }
	protected static bool Shows(string image) { return GUI.Calls.Any(c => c.Image == image && c.Alpha > 0); }
	/// <summary>
	/// &amp;&amp; binds tighter than ||, so a match on text applies only to buttons that have no
	/// image.
	/// </summary>
	protected static GuiCall Find(string image, int index = 0) { return GUI.Calls.Where(c => c.Image == image || c.Image == null && c.Kind == "Button" && c.Text == image).ElementAtOrDefault(index); }
	/// <summary>Clicks the middle of the button (the index-th of that look, or of that text when it has no look), then runs a frame so the screen shows the result.</summary>
	protected static void Click(string button, int index = 0)
	{
		GuiCall b = Find(button, index);
		Assert.True(b != null, button + " is not on screen");
		Run("click " + (b.Rect.x + b.Rect.width / 2) + " " + (b.Rect.y + b.Rect.height / 2), "wait 1");
	}
}
