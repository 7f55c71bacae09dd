/*
 * Plays the new lobby through its buttons: the stat, skill, tower and inventory panels, the
 * potion, cash-item and gold-pack popups, boosts and the tutorial. Each test starts a fresh save
 * with a named hero, clicks by image name, and then checks DF_DataBase's values, what was drawn
 * and the game's log. Values written straight into PlayerPrefs only take effect once a panel is
 * opened again.
 */
using System.Linq;
using DeNA.Web;
using UnityEngine;
using Xunit;

public class LobbyTests : GameTest
{
	/// <summary>A new hero named Arthur arrives in the lobby, the tutorial switched off unless asked for.</summary>
	static void Lobby(int gold = 5000, bool tutorial = false)
	{
		// The title scene creates the save and DF_DataBase. The name, gold and tutorial flag are
		// written before the lobby loads so that it reads them on start, and three frames let it
		// draw.
		Start("Start");
		DB.SetHeroName("Arthur");
		DB.SaveGold(gold);
		PlayerPrefs.SetInt("DF_Tutorial", tutorial ? 1 : 0);
		Application.LoadLevel("DF_New_Lobby");
		Run("wait 3");
	}

	static DF_Lobby_Main Main { get { return Get<DF_Lobby_Main>("Lobby_Main"); } }
	/// <summary>
	/// Panel 0 is stats, 1 skills, 2 towers and 3 inventory, as the asserts after each call show.
	/// </summary>
	static void Menu(int panel) { Click("DF_MainMenu.MainMenu[" + panel + "]"); }

	[Fact]
	public void MenuSwitchesPanelsAndTheLastOneSaves()
	{
		Lobby();
		Assert.True(Shows("DF_Lobby_Stat.StatFrame"));
		Click("DF_Lobby_Stat.btnPlus");
		Menu(1);
		Assert.True(Shows("DF_Lobby_Skill.SkillBG"));
		Assert.False(Shows("DF_Lobby_Stat.StatFrame"));
		// One plus click moved a stat point into power, and leaving the panel saved it, so 3
		// points became 2.
		Assert.Equal(1, DB.GetCurPower());
		Assert.Equal(2, DB.GetStatePoint());
		Menu(2);
		Assert.True(Shows("DF_Lobby_Tower.SelectBG"));
		Menu(3);
		Assert.True(Shows("DF_Lobby_Inventory.InventoryBG"));
		Click("DF_MainMenu.NextBtn");
		Assert.Equal("DF_SelectStage", Engine.LoadedScene);
	}

	[Fact]
	public void MenuPrevGoesToTheTitle()
	{
		Lobby();
		Click("DF_MainMenu.m_btnPrev");
		Assert.Equal("Start", Engine.LoadedScene);
	}

	[Fact]
	public void StatUpgradeLevelsTheHeroWithGold()
	{
		Lobby();
		Assert.Contains(GUI.Calls, c => c.Text == "Arthur");
		Click("DF_Lobby_Stat.btnUpgrade");
		Assert.Equal(2, DB.GetHeroLevel());
		// Upgrading from level 1 cost 1000 of the 5000 gold, raised stat points to 4 and added one
		// to MP.
		Assert.Equal(4000, DB.GetCurGold());
		Assert.Equal(4, DB.GetStatePoint());
		Assert.Equal(4, DB.GetCurMp());
		Assert.Contains(GUI.Calls, c => c.Text == "Level Up");
		Assert.NotNull(GameObject.Find("Eff_LevelUp(Clone)"));
		Assert.Contains("CodeLog: hero2", Log.ToString());
	}

	[Fact]
	public void StatUpgradeEveryTenthLevelGivesABoost()
	{
		Lobby(100000);
		// The level is set in the save behind the panel's back. Switching to skills and back makes
		// the stat panel read it, so one upgrade reaches level 10.
		PlayerPrefs.SetInt("DF_HeroLevel", 9);
		Menu(1);
		Menu(0);
		Click("DF_Lobby_Stat.btnUpgrade");
		Assert.Equal(10, DB.GetHeroLevel());
		Assert.Equal(1, DB.GetCurBoost());
		Assert.Contains(GUI.Calls, c => c.Text == "Level Up+Boost");
	}

	[Fact]
	public void StatUpgradeWithoutTheGoldOpensTheGoldPacks()
	{
		Lobby(500);
		Click("DF_Lobby_Stat.btnUpgrade");
		Assert.Equal(1, DB.GetHeroLevel());
		Assert.True(Shows("InAppPurchaes.BG"));
		// The tutorial pref is 0 here, yet the main flag reads true while the gold-pack popup is
		// open.
		Assert.True(Main.m_bTutorial);
	}

	[Fact]
	public void StatPointsMoveWithinTheirCostsAndNotBelowTheSave()
	{
		Lobby();
		Assert.False(Shows("DF_Lobby_Stat.btnMinus"));
		// Index 2 is the third plus button, which raises speed; three clicks spend all three
		// points and hide it.
		Click("DF_Lobby_Stat.btnPlus", 2);
		Click("DF_Lobby_Stat.btnPlus", 2);
		Click("DF_Lobby_Stat.btnPlus", 2);
		Assert.False(Shows("DF_Lobby_Stat.btnPlus"));
		Click("DF_Lobby_Stat.btnMinus");
		Menu(1);
		Assert.Equal(2, DB.GetCurSpeed());
		Assert.Equal(1, DB.GetStatePoint());
		Menu(0);
		// Saved points cannot be taken back, so once speed is saved at 2 the minus button stays
		// hidden.
		Assert.False(Shows("DF_Lobby_Stat.btnMinus"));
	}

	[Fact]
	public void SkillLearnSpendsAPointAndSaves()
	{
		Lobby();
		Menu(1);
		Assert.Contains(GUI.Calls, c => c.Text == "Wheelwind");
		Assert.Contains(GUI.Calls, c => c.Text == "Mana 30");
		Click("DF_Lobby_Skill.btnLearn");
		Assert.Equal(1, DB.GetCurSkill("Wheelwind"));
		// The new hero's only skill point goes to Wheelwind, so the passive skill then reports too
		// few points.
		Assert.Equal(0, DB.GetSkillPoint());
		Assert.NotNull(GameObject.Find("Eff_Power(Clone)"));
		Assert.Contains(GUI.Calls, c => c.Text == "Need hero level 4");
		Click("DF_Lobby_Skill.btnPassiveList[0]");
		Assert.Contains(GUI.Calls, c => c.Text == "Not enough skill points");
	}

	[Fact]
	public void SkillSaysWhatIsMissing()
	{
		Lobby();
		Menu(1);
		Click("DF_Lobby_Skill.btnEarthShake");
		Assert.Contains(GUI.Calls, c => c.Text == "Need hero level 10");
		// Hardblow is set to 7 in the save, and the panel is reopened to read it, which brings up
		// the max-level message.
		PlayerPrefs.SetInt("DF_Skill_Hardblow", 7);
		Menu(0);
		Menu(1);
		Click("DF_Lobby_Skill.btnHardBlow");
		Assert.Contains(GUI.Calls, c => c.Text == "Max level");
		Click("DF_Lobby_Skill.btnRightArrow");
		Click("DF_Lobby_Skill.btnLeftArrow");
		Click("DF_Lobby_Skill.btnPassiveList[0]");
		Assert.Contains(GUI.Calls, c => c.Text == "Aura");
	}

	[Fact]
	public void TowerUnlockSpendsGoldAndGrantsPoints()
	{
		Lobby();
		Menu(2);
		Click("DF_Lobby_Tower.BombTowerList[0]");
		Assert.NotNull(GameObject.Find("BombTower1(Clone)"));
		Click("DF_Lobby_Tower.btnUnlock");
		Assert.Equal(1, DB.GetTowerGrade("Bomb"));
		Assert.Equal(5, DB.GetTowerPoint("Bomb"));
		// Unlocking the bomb tower cost 3000 of the 5000 gold and gave 5 points; the two plus
		// clicks that follow are the first and second stat rows.
		Assert.Equal(2000, DB.GetCurGold());
		Assert.Contains("CodeLog: bomb1", Log.ToString());
		Assert.Contains(GUI.Calls, c => c.Text == "Energy: 60");
		Click("DF_Lobby_Tower.btnPlus");
		Click("DF_Lobby_Tower.btnPlus", 1);
		// Leaving the tower panel saves the spent points: damage 1, speed 1, and 5 - 2 = 3 points
		// left.
		Menu(0);
		Assert.Equal(1, DB.GetTowerStat("Bomb", "Damage"));
		Assert.Equal(1, DB.GetTowerStat("Bomb", "Speed"));
		Assert.Equal(3, DB.GetTowerPoint("Bomb"));
	}

	[Fact]
	public void TowerUpgradeNeedsTheLevelAndTheGold()
	{
		Lobby(1000);
		Menu(2);
		Assert.Contains(GUI.Calls, c => c.Text == "Upgrade at hero level 3");
		Click("DF_Lobby_Tower.ThunderTowerList[0]");
		Assert.Contains(GUI.Calls, c => c.Text == "Unlock at hero level 5");
		// At level 3 the upgrade can be tried, but 1000 gold is too little, so the arrow tower
		// stays at grade 1 and the gold packs open.
		PlayerPrefs.SetInt("DF_HeroLevel", 3);
		Click("DF_Lobby_Tower.ArrowTowerList[0]");
		Click("DF_Lobby_Tower.btnUpgrade");
		Assert.Equal(1, DB.GetTowerGrade("Arrow"));
		Assert.True(Shows("InAppPurchaes.BG"));
	}

	[Fact]
	public void TowerAddOnsAtGradeFive()
	{
		Lobby(30000);
		DB.SetTowerGrade("Arrow", 5);
		Menu(2);
		Click("DF_Lobby_Tower.ArrowAddOn[0]");
		Assert.Contains(GUI.Calls, c => c.Text == "Arrow add-on 0");
		Click("DF_AddOnPopup.BtnCancel");
		// Button index 0 maps to add-on number 1 in the save; cancel leaves it at 0.
		Assert.Equal(0, DB.GetAddonState("Arrow", 1));
		Click("DF_Lobby_Tower.ArrowAddOn[0]");
		Click("DF_AddOnPopup.BtnOk");
		Assert.Equal(1, DB.GetAddonState("Arrow", 1));
		// OK buys the add-on for 5000 of the 30000 gold.
		Assert.Equal(25000, DB.GetCurGold());
		Assert.True(Shows("DF_Lobby_Tower.OnArrowAddOn[0]"));
	}

	[Fact]
	public void InventoryEquipsAndSellsItems()
	{
		Lobby();
		PlayerPrefs.SetInt("DF_Hero_WSlot_1", 11023);
		// Slot 1 gets the code for item 1102 at grade 3 (number×10+grade), and its key entry is
		// the code XORed with a fixed number.
		PlayerPrefs.SetInt("DF_Hero_WSlot_Key_1", 11023 ^ 429012);
		Menu(3);
		Assert.True(Shows("DF_DataBase.ItemIconList[0]"));
		Click("DF_DataBase.ItemIconList[1]");
		Assert.Contains(GUI.Calls, c => c.Text == "Long Sword");
		Assert.Contains(GUI.Calls, c => c.Text == "Sell: 1800");
		Click("DF_Lobby_Inventory.btnEquip");
		Assert.Equal(11023, DB.GetHeroEquip("Weapon"));
		Assert.NotNull(GameObject.Find("Item1102(Clone)"));
		Click("DF_DataBase.ItemIconList[0]");
		Click("DF_Lobby_Inventory.btnSell");
		// The slot-0 item sells for 500, which takes gold from 5000 to 5500 and empties its slot.
		Assert.Equal(5500, DB.GetCurGold());
		Assert.Equal(0, PlayerPrefs.GetInt("DF_Hero_WSlot_0"));
		Assert.False(Shows("DF_DataBase.ItemIconList[0]"));
	}

	[Fact]
	public void PotionShopBuysPotionsWithGold()
	{
		Lobby(30000);
		Click("DF_Lobby_Main.btnPotion");
		Click("PotionPopup.btnPlus");
		Click("PotionPopup.btnPlus");
		Click("PotionPopup.btnMinus");
		Click("PotionPopup.btnBuy");
		// Plus, plus, minus leaves a quantity of 2 at 9900 each, and MP goes from 3 to 5.
		Assert.Equal(30000 - 2 * 9900, DB.GetCurGold());
		Assert.Equal(5, DB.GetCurMp());
		Assert.Contains("CodeLog: ManaPotion", Log.ToString());
		Assert.False(Main.m_bTutorial);
	}

	[Fact]
	public void PotionShopWithoutTheGoldOpensTheGoldPacks()
	{
		Lobby();
		Click("DF_Lobby_Main.btnPotion");
		Click("PotionPopup.btnBuy");
		// One potion costs 9900, more than the 5000 on hand, so nothing is spent.
		Assert.Equal(5000, DB.GetCurGold());
		Assert.True(Shows("InAppPurchaes.BG"));
	}

	[Fact]
	public void GoldPacksAreNotGrantedUnpaidAndGrantedPaid()
	{
		Lobby(500);
		Click("DF_Lobby_Stat.btnUpgrade");
		Click("InAppPurchaes.btnTear1");
		Assert.Equal(500, DB.GetCurGold());
		Assert.True(Shows("InAppPurchaes.BG"));
		MobageBilling.Paid = true;
		try { Click("InAppPurchaes.btnTear2"); }
		finally { MobageBilling.Paid = false; }
		Assert.Equal(85500, DB.GetCurGold());
		Assert.Contains("CashLog: GoldPack2", Log.ToString());
		Assert.False(Shows("InAppPurchaes.BG"));
		Assert.Contains(GUI.Calls, c => c.Text == "Thank you!");
	}

	[Fact]
	public void CashItemsBuyPotionsAndBoostsWhenPaid()
	{
		Lobby();
		Click("DF_Lobby_Main.btnCashItem");
		Click("CashItemPopup.btnPotionTear1");
		// Unpaid, the potion pack leaves MP at its starting 3.
		Assert.Equal(3, DB.GetCurMp());
		MobageBilling.Paid = true;
		try { Click("CashItemPopup.btnBoostTear1"); }
		finally { MobageBilling.Paid = false; }
		Assert.Equal(3, DB.GetCurBoost());
		Assert.Contains("CashLog: BoostPack1", Log.ToString());
		Assert.False(Main.m_bTutorial);
	}

	[Fact]
	public void BoostSwitchesOnlyWhileBoostsAreOwned()
	{
		Lobby();
		Assert.False(Shows("DF_Lobby_Main.btnBoost[0]"));
		DB.UpdateBoost(1);
		Run("wait 1");
		Click("DF_Lobby_Main.btnBoost[0]");
		Assert.Equal(1, PlayerPrefs.GetInt("DF_Boost_State"));
		Click("DF_Lobby_Main.btnBoost[1]");
		Assert.Equal(0, PlayerPrefs.GetInt("DF_Boost_State"));
	}

	[Fact]
	public void LobbyTutorialPagesAndIsSwitchedOff()
	{
		Lobby(tutorial: true);
		Assert.True(Main.m_bTutorial);
		Click("DF_LobbyTutorial.btnNext");
		Assert.True(Shows("DF_LobbyTutorial.TutorialContents[1]"));
		Click("DF_LobbyTutorial.btnPrev");
		Assert.True(Shows("DF_LobbyTutorial.TutorialContents[0]"));
		Click("DF_Lobby_Stat.btnUpgrade");
		// While the tutorial runs, the upgrade button does nothing, so the level stays 1.
		Assert.Equal(1, DB.GetHeroLevel());
		Click("DF_LobbyTutorial.btnCheck");
		Click("DF_LobbyTutorial.btnOK");
		// btnCheck then btnOK turn the tutorial pref off and hide the tutorial.
		Assert.Equal(0, PlayerPrefs.GetInt("DF_Tutorial"));
		Assert.False(Main.m_bTutorial);
		Assert.False(Shows("DF_LobbyTutorial.BG"));
	}
}
