/*
 * Walks the menu scenes that follow the title. It covers stats and skills in the lobby, buying,
 * equipping and selling in the shop, upgrades and unlocks in the tower shop, and map selection,
 * and checks the scene each button leads to. Open loads the title scene, names the hero, applies
 * an optional save change and loads the scene under check. Lists are read through the Data of
 * their scroll list items, and choices are made with pick commands and Click. Results come from
 * DB, PlayerPrefs, GUI.Calls and Engine.LoadedScene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Flow480Tests : StageTest
{
	/// <summary>
	/// The save change runs after the hero is named but before the scene loads, so the scene reads
	/// it when it starts.
	/// </summary>
	static void Open(string scene, System.Action save = null)
	{
		Start("Start");
		DB.SetHeroName("Arthur");
		if (save != null) save();
		Application.LoadLevel(scene);
		Run("wait 3");
	}

	/// <summary>
	/// The Data of each item in the named scroll list, in list order.
	/// </summary>
	static object[] Data(string list) { return Get<UIScrollList>(list).Items.Select(i => i.Data).ToArray(); }
	/// <summary>
	/// Counts the last frame's draws of the lit lamp texture.
	/// </summary>
	static int Lamps { get { return GUI.Calls.Count(c => c.Image == "DF_Lobby.m_tLampOn"); } }

	[Fact]
	public void LobbyMovesStatPointsAndSkillsAndSavesOnNext()
	{
		Open("DF_Lobby");
		Assert.Contains(GUI.Calls, c => c.Text == "Arthur (Level 1 Knight)");
		// Two pluses on stat 1 and one minus leave one lamp lit. Two pluses on stat 2 and a reset
		// then leave none, and four Rock labels are drawn.
		Click("DF_Lobby.m_btnPlus", 1);
		Click("DF_Lobby.m_btnPlus", 1);
		Click("DF_Lobby.m_btnMinus");
		Assert.Equal(1, Lamps);
		Click("DF_Lobby.m_btnPlus", 2);
		Click("DF_Lobby.m_btnPlus", 2);
		Click("DF_Lobby.m_btnReset");
		Assert.Equal(0, Lamps);
		Assert.Equal(4, GUI.Calls.Count(c => c.Text == "Rock"));
		// Learning skill 0 shows Lev 1. One more plus on stat 1, then Next, saves the lobby and
		// moves to the shop: Aura at 1, Dex at 1 and no skill points left.
		Click("DF_Lobby.m_SkillLockIconList[0]");
		Click("DF_Lobby.m_btnLearn");
		Assert.Contains(GUI.Calls, c => c.Text == "Lev 1");
		Click("DF_Lobby.m_btnPlus", 1);
		Click("DF_Lobby.m_btnNext");
		Assert.Equal("DF_Shop", Engine.LoadedScene);
		Assert.Equal(1, DB.GetCurSkill("Aura"));
		Assert.Equal(1, DB.GetCurDex());
		Assert.Equal(0, DB.GetSkillPoint());
	}

	[Fact]
	public void LobbyPrevGoesToTheTitle()
	{
		Open("DF_Lobby");
		Click("DF_Lobby.m_btnPrev");
		Assert.Equal("Start", Engine.LoadedScene);
	}

	[Fact]
	public void ShopBuysWithEnoughGoldOnly()
	{
		Open("DF_Shop");
		Assert.Equal(15, Data("ShopList").Length);
		Assert.Equal(new object[] { 1101 }, Data("InventoryList"));
		// Buying shop entry 1 must add item 1102 beside the starting 1101, leave 2000 gold and
		// store 11020 in weapon slot 1. Entry 4, picked twice, is not bought, and gold stays at
		// 2000.
		Run("pick ShopList 1");
		Click("B U Y");
		Assert.Equal(new object[] { 1101, 1102 }, Data("InventoryList"));
		Assert.Equal(2000, DB.GetCurGold());
		Assert.Equal(11020, PlayerPrefs.GetInt("DF_Hero_WSlot_1"));
		Run("pick ShopList 4", "pick ShopList 4");
		Click("B U Y");
		Assert.Equal(2, Data("InventoryList").Length);
		Assert.Equal(2000, DB.GetCurGold());
	}

	[Fact]
	public void ShopInventoryEquipsAndSells()
	{
		// Both weapon slot 1 and its key entry, made from the item id by XOR, are written before
		// the shop loads.
		Open("DF_Shop", () => { PlayerPrefs.SetInt("DF_Hero_WSlot_1", 1103); PlayerPrefs.SetInt("DF_Hero_WSlot_Key_1", 1103 ^ 429012); });
		Run("pick InventoryList 1");
		// Equipping inventory entry 1 must set the weapon to 11030 and show item icon 2. Picking
		// it twice and selling must unequip it, bring gold to 5800 and clear slot 1.
		Click("EQUIP");
		Assert.Equal(11030, DB.GetHeroEquip("Weapon"));
		Assert.True(Shows("DF_DataBase.ItemIconList[2]"));
		Run("pick InventoryList 1", "pick InventoryList 1");
		Click("S E L");
		Assert.Equal(0, DB.GetHeroEquip("Weapon"));
		Assert.Equal(5800, DB.GetCurGold());
		Assert.Equal(new object[] { 1101 }, Data("InventoryList"));
		Assert.Equal(0, PlayerPrefs.GetInt("DF_Hero_WSlot_1"));
	}

	[Fact]
	public void SellingTheNewGamesSwordKeepsItSold()
	{
		Open("DF_Shop");
		// The sale of the starting sword must last after the shop is loaded again: the inventory
		// is empty and gold is 5100.
		Run("pick InventoryList 0");
		Click("S E L");
		Application.LoadLevel("DF_Shop");
		Run("wait 3");
		Assert.Empty(Data("InventoryList"));
		Assert.Equal(5100, DB.GetCurGold());
	}

	[Fact]
	public void AnItemBoughtInTheShopIsInTheNewLobby()
	{
		// DF_Tutorial is set to 0 in the save. In the new lobby, menu 3 and item icon 1 must then
		// show the Long Sword bought here.
		Open("DF_Shop", () => PlayerPrefs.SetInt("DF_Tutorial", 0));
		Run("pick ShopList 1");
		Click("B U Y");
		Application.LoadLevel("DF_New_Lobby");
		Run("wait 3");
		Click("DF_MainMenu.MainMenu[3]");
		Click("DF_DataBase.ItemIconList[1]");
		Assert.Contains(GUI.Calls, c => c.Text == "Long Sword");
	}

	[Fact]
	public void AWeaponEquippedInTheShopArmsTheHeroOnTheMap()
	{
		// Item 1102 is equipped, then the first map is started. The item model must hang on the
		// knight's dummy, max damage must be 11, and the hero must hurt an invader.
		Open("DF_Shop", () => { PlayerPrefs.SetInt("DF_Hero_WSlot_1", 1102); PlayerPrefs.SetInt("DF_Hero_WSlot_Key_1", 1102 ^ 429012); });
		Run("pick InventoryList 1");
		Click("EQUIP");
		Application.LoadLevel("DF_MapSelect");
		Run("wait 3", "pick FirstMaplist 0", "wait 1");
		Click("DF_MapSelectMain.m_btnStart");
		Run("wait 4");
		DF_Knight knight = Get<DF_Knight>("Knight");
		Assert.Same(knight.m_MyDummy, GameObject.Find("Item1102(Clone)").transform.parent);
		Assert.Equal(11, knight.iMaxDamage);
		Hero.SetPosition(new Vector3(-5, 0, -0.5f));
		DF_Monster invader = Spawn(2);
		Wait(6.5f);
		Assert.True(invader.m_iHealth < 120);
	}

	[Fact]
	public void ShopTabsSwitchTheListsAndLeave()
	{
		Open("DF_Shop");
		// The Ring tab lists items 3101 to 3105, and the Shoes tab shows an empty inventory. Next
		// leads to the tower shop, and Prev, from a freshly loaded shop, to the lobby.
		Click("Ring", 1);
		Assert.Equal(new object[] { 3101, 3102, 3103, 3104, 3105 }, Data("ShopList"));
		Click("Shoes");
		Assert.Empty(Data("InventoryList"));
		Click("DF_ShopInventory.m_btnNext");
		Assert.Equal("DF_TowerShop", Engine.LoadedScene);
		Application.LoadLevel("DF_Shop");
		Run("wait 3");
		Click("DF_ShopInventory.m_btnPrev");
		Assert.Equal("DF_Lobby", Engine.LoadedScene);
	}

	[Fact]
	public void TowerShopUpgradesAndUnlocksWithGold()
	{
		Open("DF_TowerShop");
		// Only the arrow tower starts unlocked; the other three entries show a lock icon.
		Assert.Equal(new[] { "ArrowIcon1(Clone)", "TowerLock(Clone)", "TowerLock(Clone)", "TowerLock(Clone)" },
			Get<UIScrollList>("TowerList").Items.Select(i => i.name).ToArray());
		Run("pick TowerList 0");
		Assert.Contains(GUI.Calls, c => c.Text == "10");
		// One + on the arrow must raise its damage stat to 1 and the shown value from 10 to 12,
		// leaving 4500 gold. Unlocking ice for 3000 leaves 1500 (4500 - 3000), while thunder,
		// entry 3, stays at grade 0.
		Click("+");
		Assert.Equal(1, DB.GetTowerStat("Arrow", "Damage"));
		Assert.Equal(4500, DB.GetCurGold());
		Assert.Contains(GUI.Calls, c => c.Text == "12");
		Run("pick TowerList 1");
		Assert.Contains(GUI.Calls, c => c.Text == "Need 3000 Gold");
		Click("UnLock");
		Assert.Equal(1, DB.GetTowerGrade("Ice"));
		Assert.Equal(1500, DB.GetCurGold());
		Assert.Equal("IceIcon1(Clone)", Get<UIScrollList>("TowerList").Items[1].name);
		Run("pick TowerList 3");
		Click("UnLock");
		Assert.Equal(0, DB.GetTowerGrade("Thunder"));
		Click("DF_TowerShop.m_btnNext");
		Assert.Equal("DF_MapSelect", Engine.LoadedScene);
	}

	[Fact]
	public void MapSelectShowsOpenStagesAndStarts()
	{
		// With stage 203 open, the second list must hold 201, 202, 203 and then -1 for the next
		// entry, and every third-list entry is -1. Picking a -1 entry shows Select Stage, picking
		// 203 shows Map : 2-3, and Start loads Stage with 203 as the start stage.
		Open("DF_MapSelect", () => PlayerPrefs.SetInt("DF_OpenStage", 203));
		Assert.Equal(new object[] { 101, 102 }, Data("FirstMaplist").Take(2).ToArray());
		Assert.Equal(new object[] { 201, 202, 203, -1 }, Data("SecondMaplist").Take(4).ToArray());
		Assert.All(Data("ThirdMaplist"), d => Assert.Equal(-1, d));
		Run("pick SecondMaplist 3");
		Assert.Contains(GUI.Calls, c => c.Text == "Select Stage");
		Run("pick SecondMaplist 2");
		Assert.Contains(GUI.Calls, c => c.Text == "Map : 2-3");
		Click("DF_MapSelectMain.m_btnStart");
		Assert.Equal("Stage", Engine.LoadedScene);
		Assert.Equal(203, DB.iStartStageNum);
	}

	[Fact]
	public void MapSelectPrevGoesToTheTowerShop()
	{
		Open("DF_MapSelect");
		Click("DF_MapSelectMain.m_btnPrev");
		Assert.Equal("DF_TowerShop", Engine.LoadedScene);
	}
}
