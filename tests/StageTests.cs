/*
 * Plays the stage select and the stage scene: worlds opened from the save, intro and HUD, wave
 * timing, invader abilities, the princess and castle, lives, game over, clearing and stars, pause,
 * options and mana potions. Wait counts seconds as 0.02 s frames, so most tests count from about
 * 11.2 s, when the first wave starts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : StageTest
{
	static void KillAll() { foreach (DF_Monster m in Invaders) m.OnDamage(100000, false, false); Run("wait 1"); }
	/// <summary>Through the intro (6 s) and the 5 s before the first wave, and its four invaders.</summary>
	static void FirstWave() { Wait(11.2f); Wait(6.2f); }

	[Fact]
	public void StageSelectOpensWorldsByTheSave()
	{
		Start("Start");
		DB.SetHeroName("Arthur");
		PlayerPrefs.SetInt("DF_OpenStage", 203);
		Application.LoadLevel("DF_SelectStage");
		Run("wait 2");
		Assert.True(Shows("DF_SelectStageMain.LockIconList[2]"));
		Assert.True(Shows("MapView2-3"));
		UIScrollList list = Get<UIScrollList>("Maplist");
		// With 203 open, world 2 lists 201 to 203 and then -1 for its locked stages.
		Assert.Equal(new object[] { 201, 202, 203, -1 }, list.Items.Take(4).Select(i => i.Data).ToArray());
		Click("DF_SelectStageMain.IconList[0]");
		Assert.Equal(101, list.Items[0].Data);
		Assert.Equal(115, list.Items[14].Data);
		Run("pick Maplist 4");
		Assert.Equal(105, DB.iStartStageNum);
		Assert.True(Shows("MapView1-5"));
		Click("DF_SelectStageMain.btnStart");
		Assert.Equal("Stage", Engine.LoadedScene);
		Assert.NotNull(GameObject.Find("Stage105"));
	}

	[Fact]
	public void StageSelectPrevGoesToTheLobby()
	{
		Start("Start");
		Application.LoadLevel("DF_SelectStage");
		Run("wait 2");
		Run("pick Maplist 1");
		// Picking entry 1 leaves the start stage at 101.
		Assert.Equal(101, DB.iStartStageNum);
		Click("DF_SelectStageMain.btnPrev");
		Assert.Equal("DF_New_Lobby", Engine.LoadedScene);
	}

	[Fact]
	public void StageStartsWithTheIntroAndTheHud()
	{
		Play(203);
		Assert.True(Shows("DF_StageIntro.StageIntro[0]"));
		Assert.Contains(GUI.Calls, c => c.Text == "Arthur");
		Assert.True(Shows("TestPlayUI.m_tWaveNumList[0]") && Shows("TestPlayUI.m_tWaveNumList[2]"));
		Assert.Equal(5, GUI.Calls.Count(c => c.Image == "TestPlayUI.m_tLife"));
		Assert.True(Shows("DF_MapManager.MiniMap") && Shows("DF_MinimapPos.m_tMini"));
		// Only the two level-number images sit at y 180.
		Assert.Equal(new[] { "TestPlayUI.m_tLevelNumList[2]", "TestPlayUI.m_tLevelNumList[3]" },
			GUI.Calls.Where(c => c.Rect.y == 180).Select(c => c.Image).ToArray());
		Wait(3);
		Assert.True(Shows("DF_StageIntro.StageIntro[1]"));
		Wait(3.1f);
		Assert.False(Shows("DF_StageIntro.StageIntro[1]"));
		Wait(4.8f);
		// After 3 + 3.1 + 4.8 seconds the intro is over and no invader has come yet.
		Assert.Empty(Invaders);
	}

	[Fact]
	public void WavesSpawnWalkAndFollowEachOther()
	{
		Play();
		Wait(11.2f);
		Assert.Contains(GUI.Calls, c => c.Text == "Wave Start!");
		Wait(1.6f);
		Assert.Single(Invaders);
		float x = Invaders[0].transform.position.x;
		Wait(4.6f);
		Assert.Equal("Right", Invaders[0].GetComponentInChildren<PackedSprite>().PlayingAnim);
		Assert.Equal(4, Invaders.Length);
		// By 12.8 + 4.6 s all four invaders have come, and the first has moved more than 5 units
		// along x.
		Assert.True(Invaders[0].transform.position.x > x + 5);
		KillAll();
		// Killing the first wave's four invaders earns 40 over the starting 5000.
		Assert.Equal(40, UI.m_iMyGold - 5000);
		Run("wait 3");
		Assert.Contains(GUI.Calls, c => c.Text == "Wave Clear!");
		Wait(5.1f);
		Assert.Equal(2, Get<DF_MonsterManager>("WaveManager").m_iCurWave);
		Wait(1.6f);
		Assert.Equal(72, Invaders[0].m_iHealth);
	}

	[Fact]
	public void InvadersWithAbilitiesComeFromAWorldsSixthStage()
	{
		System.Func<DF_Monster, bool> ability = m => m.m_bCrouching || m.m_bResurrection || m.m_bSpeedy || m.m_bWarp || m.m_bSplit;
		Play(205);
		HeroAside();
		Wait(11.2f + 6.2f);
		Assert.Equal(4, Invaders.Length);
		Assert.DoesNotContain(Invaders, m => ability(m));
		Play(206);
		HeroAside();
		Wait(11.2f + 7.7f);
		// Stage 205 still sends plain invaders; stage 206 has five with an ability on the path by
		// 18.9 s.
		Assert.Equal(5, Invaders.Count(m => ability(m)));
	}

	[Fact]
	public void AnInvaderAtTheCastleTakesThePrincessBack()
	{
		Play();
		Wait(11.2f + 1.6f);
		DF_Monster first = Invaders[0];
		Wait(14);
		// 14 s after the first invader comes, it has turned back (move direction -1) with the
		// princess taken, and no life is lost yet.
		Assert.Equal(-1, first.GetMoveDir());
		Assert.Equal("Help", GameObject.Find("Princess").GetComponent<PackedSprite>().PlayingAnim);
		Assert.Equal("DF_SoundManager.HijackingPrincess", Get<AudioSource>("SoundManager").clip.name);
		Assert.True(UI.m_bPrincessHijacking);
		Assert.Equal(5, UI.m_iLife);
		Wait(16);
		Assert.True(UI.m_bGameOver);
		Assert.True(Shows("TestPlayUI.FailedBG"));
	}

	[Fact]
	public void AnInvaderBackAtTheStartCostsALifeAndGoes()
	{
		Play();
		// With the princess marked absent, an invader walking back to the start costs a life and
		// leaves, so three remain.
		Get<DF_Castle>("Castle").PrincessState(false);
		Wait(41.8f);
		Assert.Equal(4, UI.m_iLife);
		Assert.Equal(3, Invaders.Length);
		Assert.False(UI.m_bGameOver);
	}

	[Fact]
	public void LosingMoreLivesThanAreLeftEndsTheGame()
	{
		Play();
		UI.m_iLife = 1;
		// The life count goes to -1, and the game is still over on the next frame.
		UI.m_iLife -= 2;
		Run("wait 1");
		Assert.True(UI.m_bGameOver);
	}

	[Fact]
	public void HardModeCostsALifeWhenThePrincessIsTaken()
	{
		Start("Start");
		PlayerPrefs.SetInt("DF_Mode", 1);
		DB.iStartStageNum = 101;
		Application.LoadLevel("Stage");
		Wait(11.2f + 1.6f + 14);
		Assert.Equal(4, UI.m_iLife);
	}

	[Fact]
	public void GameOverSavesTheGoldAndUsesABoost()
	{
		Play();
		DB.UpdateBoost(2);
		PlayerPrefs.SetInt("DF_Boost_State", 1);
		UI.m_iMyGold += 70;
		UI.m_iLife = 0;
		// Five seconds after the lives run out, the game returns to the lobby, having saved the
		// extra 70 gold and spent one of the two boosts.
		Wait(5.1f);
		Assert.Equal("DF_New_Lobby", Engine.LoadedScene);
		Assert.Equal(5070, DB.GetCurGold());
		Assert.Equal(1, DB.GetCurBoost());
	}

	[Fact]
	public void ClearingTheLastWaveOpensTheNextStageWithStars()
	{
		Play();
		FirstWave();
		KillAll();
		// Stage 101 has two waves, so killing the second one clears the stage.
		Wait(5.1f + 6.2f);
		KillAll();
		Wait(5.1f);
		Assert.Equal(102, DB.GetCurOpenStage());
		Assert.Equal(3, GUI.Calls.Count(c => c.Image.StartsWith("TestPlayUI.ClearStar")));
		// The star key uses the stage's number within its world, so 101 saves as DF_Star_1.
		Assert.Equal(3, PlayerPrefs.GetInt("DF_Star_1"));
		Wait(5.1f);
		Assert.Contains("CodeLog: stage1clear", Log.ToString());
		Assert.Equal("DF_New_Lobby", Engine.LoadedScene);
	}

	[Fact]
	public void ClearingAWorldsLastStageShowsTheClearScene()
	{
		Play(115);
		UI.m_iLife = 4;
		// A test that never matches makes KillUntil kill every invader until the stage is cleared;
		// with 4 lives the stage earns 2 stars.
		KillUntil(m => false);
		Wait(10.2f);
		Assert.Equal(2, PlayerPrefs.GetInt("DF_Star_15"));
		Assert.Equal(201, DB.GetCurOpenStage());
		Assert.Equal("DF_ClearScene", Engine.LoadedScene);
	}

	[Fact]
	public void ClearingTheLastWorldsLastStageLeavesTheStageSelectOnIt()
	{
		// The open stage is set before the stage loads, so 315 is cleared as the last world's last
		// stage.
		Play(315, () => PlayerPrefs.SetInt("DF_OpenStage", 315));
		KillUntil(m => false);
		Wait(10.2f);
		Assert.Equal("DF_ClearScene", Engine.LoadedScene);
		Assert.Equal(315, DB.GetCurOpenStage());
		Application.LoadLevel("DF_SelectStage");
		Run("wait 2");
		Assert.Equal(315, Get<UIScrollList>("Maplist").Items[14].Data);
		Assert.True(Shows("DF_SelectStageMain.btnStart"));
	}

	[Fact]
	public void PauseAndOptions()
	{
		Play();
		Wait(6.2f);
		Click("TestPlayUI.m_btnPlay[0]");
		// Pause sets the time scale to 0, and the second play button sets it back to 1.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shows("TestPlayUI.PauseBG"));
		Click("TestPlayUI.m_btnPlay[1]");
		Assert.Equal(1, Time.timeScale);
		Click("TestPlayUI.m_btnOption");
		Assert.Equal(0, Time.timeScale);
		Click("TestPlayUI.m_btnMusic[1]");
		Assert.Equal(0, PlayerPrefs.GetInt("DF_Music"));
		Assert.False(Get<AudioSource>("SoundManager").isPlaying);
		Click("TestPlayUI.m_btnMusic[0]");
		Assert.True(Get<AudioSource>("SoundManager").isPlaying);
		Click("TestPlayUI.m_btnOK");
		Assert.Equal(1, Time.timeScale);
		Click("TestPlayUI.m_btnOption");
		Click("TestPlayUI.m_btnRestart");
		Assert.Equal("Stage", Engine.LoadedScene);
		Assert.Equal(1, Time.timeScale);
		Wait(6.2f);
		Click("TestPlayUI.m_btnOption");
		Click("TestPlayUI.m_btnLobby");
		Assert.Equal("DF_New_Lobby", Engine.LoadedScene);
	}

	[Fact]
	public void ManaPotionsAndTheShopWhenNoneAreLeft()
	{
		Play();
		Click("TestPlayUI.m_btnMana");
		// The first press, before the mana is lowered, leaves MP at 3.
		Assert.Equal(3, DB.GetCurMp());
		UI.m_fMyMana = 10;
		Run("wait 2");
		Assert.True(Shows("TestPlayUI.MP_Tutorial"));
		Click("TestPlayUI.m_btnMana");
		Assert.Equal(2, DB.GetCurMp());
		// Once mana is low, a potion refills it to the maximum and the save records that a potion
		// was used.
		Assert.Equal(UI.m_fMyMaxMana, UI.m_fMyMana);
		Assert.Equal(1, PlayerPrefs.GetInt("DF_UsedMP"));
		DB.UpdateMp(-2);
		Run("wait 10");
		Click("TestPlayUI.m_btnMana");
		// With no potions left, the button opens the cash-item popup and pauses the game.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shows("CashItemPopup.BG"));
		Click("CashItemPopup.btnOK");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shows("CashItemPopup.BG"));
	}
}
