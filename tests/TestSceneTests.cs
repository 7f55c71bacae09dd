/*
 * Covers the developer test scenes and the platform stubs that the game uses. The tests inspect
 * recorded GUI calls, the scene hierarchy, the static DB and the log, rather than only the loaded
 * scene. The Mobage stubs are checked through the lines they write to the log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TestSceneTests : GameTest
{
	[Fact]
	public void TestStartOpensTheTestScenes()
	{
		Start("TestStart");
		Click("Test01");
		Assert.Equal("Test", Engine.LoadedScene);
		Start("TestStart");
		Click("Test02");
		Assert.Equal("TestPlay", Engine.LoadedScene);
	}

	[Fact]
	public void TestSceneCountsItsObjectsNeverBelowZero()
	{
		Start("Test");
		Wait(2.1f);
		// After just over two seconds, the same readout is drawn once as a label and once as a
		// box.
		Assert.Contains(GUI.Calls, c => c.Kind == "Label" && c.Text == "50.00");
		Assert.Contains(GUI.Calls, c => c.Kind == "Box" && c.Text == "50.00");
		Click("+");
		Click("+");
		// Going by the counts asserted below, the two plain clicks add units and the indexed click
		// adds a tower.
		Click("+", 2);
		// Only objects under UnitList are counted, so the tower does not raise this number.
		Assert.Equal(2, GameObject.Find("UnitList").GetComponentsInChildren<TestObject>().Length);
		Assert.Contains(GUI.Calls, c => c.Text == "Unit: 2");
		Assert.Contains(GUI.Calls, c => c.Text == "Tower: 1");
		Click("-");
		Assert.Equal(1, GameObject.Find("UnitList").GetComponentsInChildren<TestObject>().Length);
		Click("-", 1);
		// Two decrements on the counter at index 1 still end at Effect: 0, not a negative count.
		Click("-", 1);
		Assert.Contains(GUI.Calls, c => c.Text == "Effect: 0");
	}

	[Fact]
	public void TestPlayPlaysTheTestStageWhenNoneIsChosen()
	{
		Start("TestPlay");
		// With no stage chosen beforehand, TestPlay falls back to stage 101, both in the scene and
		// in DB.
		Run("wait 3");
		Assert.NotNull(GameObject.Find("Stage101"));
		Assert.Equal(101, DB.iStartStageNum);
	}

	[Fact]
	public void SceneManagerSwapsItsScenes()
	{
		Start("SceneManager");
		Assert.NotNull(GameObject.Find("MapSelect"));
		Click("Test map 02");
		// The map-select object is gone as soon as the click happens, but the new map only exists
		// after a wait.
		Assert.Null(GameObject.Find("MapSelect"));
		Run("wait 1");
		Assert.NotNull(GameObject.Find("TestMap02"));
		// The lobby swap is triggered by calling the component directly, not through the GUI.
		Get<SceneManager>("SceneManager").LoadLobbyScene();
		Run("wait 1");
		Assert.Null(GameObject.Find("StartScene"));
		Assert.NotNull(GameObject.Find("Lobby"));
	}

	[Fact]
	public void BalanceButtonOpensTheBankWithTheCustomSkin()
	{
		Start("BalanceButton");
		Assert.Equal("skin BalanceButton.customSkin", GUI.Calls.First(c => c.Text == "Balance").Image);
		// This clicks by screen coordinates rather than by name.
		Run("click 100 30");
		Assert.Contains("Mobage: bank UI opened", Log.ToString());
	}

	[Fact]
	public void DummyDataIsHandedToTheCallbackOrReportedMissing()
	{
		Start("dummydataForIDEEditor");
		Assert.Contains("MobageCallback.OnGetUserCompleteSuccess: {\"id\":\"1\"", Log.ToString());
		Assert.Contains("MobageCallback.JPOnGetBalanceCompleteSuccess: {\"balance\":0}", Log.ToString());
		// Both stubbed callbacks run at start, and a missing raw text file is logged rather than
		// thrown.
		Assert.Contains("Dummytext; fail to load raw data:", Log.ToString());
		// The entries callback only runs when this static method is called.
		dummydataForIDEEditor.TextDataGetEntries();
		Assert.Contains("MobageCallback.OnTextDataGetEntriesCompleteSuccess", Log.ToString());
	}
}
