/*
 * Checks the story and clear scenes, which either play on a timer or skip to the lobby, and
 * DF_DataBase's save rules for open stages, stars, boosts and items. Wait turns seconds into 0.02
 * s frames, so the timing thresholds here are really frame counts.
 */
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
	[Fact]
	public void NewGameStoryTurnsItsPagesThenGoesToTheLobby()
	{
		Start("DF_StoryView");
		Wait(10.1f);
		Assert.True(Shows("DF_FirstStory.btnPrev"));
		Click("DF_FirstStory.btnNext");
		Click("DF_FirstStory.btnPrev");
		Wait(2);
		Assert.True(Shows("DF_Story_Viewer.PictureList[1]"));
		Wait(45);
		// After 10.1 + 2 + 45 seconds the story is still showing, and three more seconds reach the
		// lobby.
		Assert.Equal("DF_StoryView", Engine.LoadedScene);
		Wait(3);
		Assert.Equal("DF_New_Lobby", Engine.LoadedScene);
	}

	[Fact]
	public void NewGameStorySkips()
	{
		Start("DF_StoryView");
		Click("DF_FirstStory.btnSkip");
		Assert.Equal("DF_New_Lobby", Engine.LoadedScene);
	}

	[Fact]
	public void ClearSceneShowsTheWorldThatWasCleared()
	{
		Start("Start");
		// Stage 215 is in world 2, so the second picture shows.
		DB.iStartStageNum = 215;
		Application.LoadLevel("DF_ClearScene");
		Run("wait 2");
		Assert.True(Shows("DF_ClearScene.PicList[1]"));
		Assert.False(Shows("DF_ClearScene.PicList[0]"));
		Wait(9.9f);
		Assert.Equal("DF_ClearScene", Engine.LoadedScene);
		Wait(0.1f);
		Assert.Equal("DF_New_Lobby", Engine.LoadedScene);
	}

	[Fact]
	public void ClearSceneSkips()
	{
		Start("DF_ClearScene");
		Click("DF_ClearScene.btnSkip");
		Assert.Equal("DF_New_Lobby", Engine.LoadedScene);
	}

	[Fact]
	public void ClearingAStageOpensTheNextOneOnlyForward()
	{
		Start("DF_ClearScene");
		Assert.Equal(101, DB.GetCurOpenStage());
		DB.ClearStage(101);
		Assert.Equal(102, DB.GetCurOpenStage());
		DB.ClearStage(101);
		Assert.Equal(102, DB.GetCurOpenStage());
		// Clearing a world's last stage, 115, opens the next world's first stage, 201. Clearing an
		// older stage never lowers the open stage, and 315 stays open after it is cleared.
		DB.ClearStage(115);
		Assert.Equal(201, DB.GetCurOpenStage());
		PlayerPrefs.SetInt("DF_OpenStage", 315);
		DB.ClearStage(315);
		Assert.Equal(315, DB.GetCurOpenStage());
	}

	[Fact]
	public void StarsKeepTheBestAndBoostStateEndsWithTheBoosts()
	{
		Start("DF_ClearScene");
		DB.SetStageClearStar(101, 2);
		DB.SetStageClearStar(101, 1);
		Assert.Equal(2, PlayerPrefs.GetInt("DF_Star_101"));

		DB.UpdateBoost(2);
		PlayerPrefs.SetInt("DF_Boost_State", 1);
		// The state stays on while one boost is left and switches off when the last one is used.
		DB.UpdateBoost(-1);
		Assert.Equal(1, PlayerPrefs.GetInt("DF_Boost_State"));
		DB.UpdateBoost(-1);
		Assert.Equal(0, PlayerPrefs.GetInt("DF_Boost_State"));
	}

	[Fact]
	public void ItemsComeFromTheTableAndUnequipNeedsTheSameItem()
	{
		Start("DF_ClearScene");
		DF_ItemIcon sword = DB.GetItem(1101).GetComponent<DF_ItemIcon>();
		Assert.Equal("Weapon", sword.Category);
		Assert.True(sword.iData02 > sword.iData01);
		Assert.NotNull(sword.MyObject);
		Assert.Equal("Shoes", DB.GetItem(2101).GetComponent<DF_ItemIcon>().Category);
		Assert.Equal("Ring", DB.GetItem(3105).GetComponent<DF_ItemIcon>().Category);
		Assert.Null(DB.GetItem(1199));

		// 11020 does not match the equipped 11010, so nothing changes. The plain number 1101 does
		// match 11010 (number×10+grade) and unequips it.
		DB.HeroUnEquip("Weapon", 11020);
		Assert.Equal(11010, DB.GetHeroEquip("Weapon"));
		DB.HeroUnEquip("Weapon", 1101);
		Assert.Equal(0, DB.GetHeroEquip("Weapon"));
	}
}
