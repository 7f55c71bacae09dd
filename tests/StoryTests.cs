/*
 * Drives the loading, story and credit scenes through the shared test harness. Each test starts
 * one scene, acts through clicks and timed waits, and then checks which scene loaded, what is
 * visible, the current music clip or stored preferences. The loading tests show that the loading
 * scene reads a scene name from preferences and clears it afterwards.
 */
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
	[Fact]
	public void LoadingScreenLoadsTheSceneItIsToldAndForgetsIt()
	{
		PlayerPrefs.SetString("LoadScene", "DF_Credit");
		Start("DF_Loading");
		Assert.Equal("DF_Credit", Engine.LoadedScene);
		// The name is cleared after use, so a later visit to the loading screen with nothing set
		// falls back to the title, as the next test shows.
		Assert.Equal("", PlayerPrefs.GetString("LoadScene"));
	}

	[Fact]
	public void LoadingScreenWithNoSceneNamedLoadsTheTitle()
	{
		Start("DF_Loading");
		Assert.Equal("Start", Engine.LoadedScene);
	}

	[Fact]
	public void StoryPagesTurnWithNextAndPrevAndTheTuneFollows()
	{
		// This turns music on before the story starts.
		PlayerPrefs.SetInt("DF_Music", 1);
		Start("DF_Story");
		AudioSource music = Get<AudioSource>("Story");
		Assert.False(Shows("DF_Story_Menu.btnPrev"));
		Assert.Equal("DF_StorySound.BGM[0]", music.clip.name);

		Click("DF_Story_Menu.btnNext");
		// Right after Next both pictures are visible. Two seconds later the old one is hidden, so
		// a page change is a timed transition rather than an instant swap.
		Assert.True(Shows("DF_Story_Viewer.PictureList[0]") && Shows("DF_Story_Viewer.PictureList[1]"));
		Wait(2);
		Assert.False(Shows("DF_Story_Viewer.PictureList[0]"));
		Click("DF_Story_Menu.btnNext");
		// The tune changes on the second page turn, not the first.
		Assert.Equal("DF_StorySound.BGM[1]", music.clip.name);
		Click("DF_Story_Menu.btnPrev");
		Click("DF_Story_Menu.btnPrev");
		Wait(2);
		Assert.True(Shows("DF_Story_Viewer.PictureList[0]"));
		Assert.Equal("DF_StorySound.BGM[0]", music.clip.name);
		Assert.False(Shows("DF_Story_Menu.btnPrev"));
	}

	[Fact]
	public void StoryNextHidesOnTheLastPageAndTitleLeaves()
	{
		Start("DF_Story");
		// Five clicks from the first page reach the last one, where Next is hidden.
		for (int i = 0; i < 5; i++) Click("DF_Story_Menu.btnNext");
		Assert.False(Shows("DF_Story_Menu.btnNext"));
		Click("DF_Story_Menu.btnTitle");
		Assert.Equal("Start", Engine.LoadedScene);
	}

	[Fact]
	public void CreditsScrollThenReturnToTheTitle()
	{
		Start("DF_Credit");
		Wait(10);
		// This checks how far the list has scrolled after ten seconds. The window of five units
		// allows for frame timing.
		Assert.InRange(Find("DF_Credit.CreditList[1]").Rect.y - 640, -1005, -1000);
		Wait(70);
		Assert.True(Shows("DF_Credit.CreditList[12]"));
		// The last entry is already visible while the credits scene is still loaded. The return to
		// the title comes within the next six seconds.
		Assert.Equal("DF_Credit", Engine.LoadedScene);
		Wait(6);
		Assert.Equal("Start", Engine.LoadedScene);
	}

	[Fact]
	public void CreditsTitleButtonLeavesAtOnce()
	{
		Start("DF_Credit");
		Click("DF_Credit.m_btnTitle");
		Assert.Equal("Start", Engine.LoadedScene);
	}
}
