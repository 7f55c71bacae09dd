/*
 * Drives the title scene: creating a hero, continuing a saved one, the options and reset dialogs,
 * quitting, and the buttons that leave for other scenes. State passes between steps through
 * PlayerPrefs, DB and the log, and some tests call Start again to simulate a fresh visit or a
 * restart. NewHero assumes the title scene is already running with New visible.
 */
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	/// <summary>
	/// Creates a hero by clicking New, typing the name and pressing OK. The title scene must
	/// already be started, since every step goes through its buttons.
	/// </summary>
	static void NewHero(string name)
	{
		Click("DF_StartScene.m_btnNew");
		Run("type " + name);
		Click("DF_StartScene.m_btnOK");
	}

	[Fact]
	public void FirstRunCreatesAHeroAndGoesToTheNewGameStory()
	{
		Start("Start");
		Assert.Contains("Mobage: signed in as", Log.ToString());
		Assert.False(Shows("DF_StartScene.m_btnContinue"));
		Click("DF_StartScene.m_btnNew");
		// Pressing OK with an empty name leaves the scene on Start and shows the name field
		// instead of creating a hero.
		Click("DF_StartScene.m_btnOK");
		Assert.Equal("Start", Engine.LoadedScene);
		Assert.True(Shows("DF_StartScene.m_NameField"));

		Run("type Arthur");
		Click("DF_StartScene.m_btnOK");
		Assert.Equal("Arthur", PlayerPrefs.GetString("DF_HeroName"));
		Assert.Contains("JoinLog: new", Log.ToString());
		// A new hero is logged as "new" and goes to the story view, not the lobby.
		Assert.Equal("DF_StoryView", Engine.LoadedScene);
	}

	[Fact]
	public void ALongNameStopsAtItsLimitAndStaysInTheField()
	{
		Start("Start");
		Click("DF_StartScene.m_btnNew");
		// Twenty-one letters are typed, but the field keeps only the first seventeen, A through Q.
		// The field stays open after a second.
		Run("type ABCDEFGHIJKLMNOPQRSTU", "wait 1");
		Assert.True(Shows("DF_StartScene.m_NameField"));
		Click("DF_StartScene.m_btnOK");
		Assert.Equal("ABCDEFGHIJKLMNOPQ", PlayerPrefs.GetString("DF_HeroName"));
	}

	[Fact]
	public void AHeroSurvivesARestartAndContinueGoesToTheLobby()
	{
		Start("Start");
		NewHero("Arthur");
		DB.SaveGold(1234);
		// This quits and starts Start again, to check that the name and the gold saved through DB
		// outlive the restart.
		Run("quit");

		Start("Start");
		Assert.True(Shows("DF_StartScene.m_btnContinue"));
		Assert.Equal(1234, DB.GetCurGold());
		Click("DF_StartScene.m_btnContinue");
		// Continuing is logged as "continue" and goes to the lobby.
		Assert.Contains("JoinLog: continue", Log.ToString());
		Assert.Equal("DF_New_Lobby", Engine.LoadedScene);
	}

	[Fact]
	public void StoryAndCreditButtonsGoThroughTheLoadingScreen()
	{
		Start("Start");
		Click("DF_StartScene.m_btnStory");
		// The loading screen has already finished by the time of this check, so the assert sees
		// the final scene.
		Assert.Equal("DF_Story", Engine.LoadedScene);
		Start("Start");
		Click("DF_StartScene.m_btnCredit");
		Assert.Equal("DF_Credit", Engine.LoadedScene);
	}

	[Fact]
	public void OptionsSaveMusicSoundAndTutorial()
	{
		Start("Start");
		AudioSource music = Get<AudioSource>("Main Camera");
		Click("DF_StartScene.m_btnOption");
		// Index 1 is the off button. It stores 0 and stops the title music at once, and index 0
		// resumes it.
		Click("DF_StartScene.m_btnSound[1]");
		Assert.Equal(0, PlayerPrefs.GetInt("DF_Music"));
		Assert.False(music.isPlaying);
		Click("DF_StartScene.m_btnSound[0]");
		Assert.True(music.isPlaying);
		Click("DF_StartScene.m_btnEffect[1]");
		Assert.Equal(0, PlayerPrefs.GetInt("DF_Sound"));
		Click("DF_StartScene.m_btnCheck");
		Assert.Equal(0, PlayerPrefs.GetInt("DF_Tutorial"));
		Click("DF_StartScene.m_btnOK");
		Assert.False(Shows("DF_StartScene.OptionBG"));
	}

	[Fact]
	public void ANewHeroKeepsTheOptionsChosenBeforeIt()
	{
		Start("Start");
		Click("DF_StartScene.m_btnOption");
		Click("DF_StartScene.m_btnSound[1]");
		Click("DF_StartScene.m_btnCheck");
		Click("DF_StartScene.m_btnOK");
		NewHero("Arthur");
		// Creating a hero afterwards keeps the music-off and tutorial-off settings rather than
		// resetting them.
		Assert.Equal(0, PlayerPrefs.GetInt("DF_Music"));
		Assert.Equal(0, PlayerPrefs.GetInt("DF_Tutorial"));
	}

	[Fact]
	public void ResetForgetsTheHero()
	{
		Start("Start");
		NewHero("Arthur");
		Start("Start");
		Click("DF_StartScene.m_btnOption");
		Click("DF_StartScene.m_btnReset");
		Assert.True(Shows("DF_StartScene.ResetBG"));
		// The indexed OK confirms the reset dialog shown in ResetBG.
		Click("DF_StartScene.m_btnOK", 1);
		Run("wait 1");
		// After a second the hero name is empty and New is offered again.
		Assert.Equal("", PlayerPrefs.GetString("DF_HeroName"));
		Assert.True(Shows("DF_StartScene.m_btnNew"));
	}

	[Fact]
	public void EscapeAsksBeforeQuitting()
	{
		Start("Start");
		Run("key Escape");
		Assert.True(Shows("DF_StartScene.CloseBG"));
		Click("DF_StartScene.m_btnCancel");
		Assert.False(Shows("DF_StartScene.CloseBG"));
		Run("key Escape");
		// Quitting takes a second Escape plus OK. Cancel only closes the dialog.
		Click("DF_StartScene.m_btnOK");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void QuestionsOpenTheMobageDocument()
	{
		Start("Start");
		Click("DF_StartScene.m_btnQnA");
		// The questions button opens document 4 through the stub, which shows up only in the log.
		Assert.Contains("Mobage: document 4 opened", Log.ToString());
	}
}
