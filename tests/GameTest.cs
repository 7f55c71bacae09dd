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
	readonly string m_Save = Path.Combine(Path.GetTempPath(), "df-test-" + Guid.NewGuid().ToString("N") + ".json");

	protected GameTest()
	{
		PlayerPrefs.FilePath = m_Save;
		Shell.Setup();
	}

	public void Dispose() { File.Delete(m_Save); }

	protected static void Start(string scene) { Shell.Start(scene); }
	protected static void Run(params string[] commands) { foreach (string c in commands) Shell.Run(c); }
	protected static void Wait(float seconds) { Shell.Frames((int)Math.Round(seconds / 0.02f)); }
	protected static T Get<T>(string objectName) where T : Component { return GameObject.Find(objectName).GetComponent<T>(); }
	protected static bool Shows(string image) { return GUI.Calls.Any(c => c.Image == image && c.Alpha > 0); }
	protected static GuiCall Find(string image) { return GUI.Calls.FirstOrDefault(c => c.Image == image); }
	protected static void Click(string button)
	{
		GuiCall b = Find(button);
		Assert.True(b != null, button + " is not on screen");
		Run("click " + (b.Rect.x + b.Rect.width / 2) + " " + (b.Rect.y + b.Rect.height / 2), "wait 1");
	}
}
