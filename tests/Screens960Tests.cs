/*
 * Drives the stat-and-skill, inventory, shop and tower screens. Open starts a save with a named
 * hero and two weapons in slots 0 and 1, equips weapon 1101, then loads the scene and runs three
 * frames. These screens write their changes to the save when the scene is left or reloaded, so the
 * tests quit or reload before reading PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Screens960Tests : GameTest
{
	/// <summary>Arthur's save with two weapons in the code form, number×10+grade.</summary>
	static void Open(string scene)
	{
		Start("Start");
		DB.SetHeroName("Arthur");
		// Each slot gets a code and a key entry that is the code XORed with a fixed number; 11010
		// is item 1101 at grade 0.
		PlayerPrefs.SetInt("DF_Hero_WSlot_0", 11010);
		PlayerPrefs.SetInt("DF_Hero_WSlot_Key_0", 11010 ^ 429012);
		PlayerPrefs.SetInt("DF_Hero_WSlot_1", 12020);
		PlayerPrefs.SetInt("DF_Hero_WSlot_Key_1", 12020 ^ 429012);
		DB.SetHeroEquip("Weapon", 1101);
		Application.LoadLevel(scene);
		Run("wait 3");
	}

	[Fact]
	public void StatSceneMovesPointsAndSavesWhenLeft()
	{
		Open("DF_StatScene");
		Click("DF_StatScene.m_btnPlus");
		Click("DF_StatScene.m_btnPlus");
		// Plus, plus, minus on row 0 leaves power at 1, and row 1 clicked twice gives 2, spending
		// all three points.
		Click("DF_StatScene.m_btnMinus");
		Click("DF_StatScene.m_btnPlus", 1);
		Click("DF_StatScene.m_btnPlus", 1);
		Assert.False(Shows("DF_StatScene.m_btnPlus"));
		Click("DF_StatScene.m_SkillLockIconList[3]");
		Assert.Contains(GUI.Calls, c => c.Text == "Wheelwind");
		Click("DF_StatScene.m_btnLearn");
		Assert.True(Shows("DF_StatScene.m_SkillIconList[3]"));
		Assert.True(Shows("DF_StatScene.m_btnReset"));
		// Quitting writes the scene's changes to the save, which the asserts below then read.
		Run("quit");
		Assert.Equal(1, PlayerPrefs.GetInt("DF_Power"));
		Assert.Equal(2, PlayerPrefs.GetInt("DF_Dex"));
		Assert.Equal(0, PlayerPrefs.GetInt("DF_StatPoint"));
		Assert.Equal(1, PlayerPrefs.GetInt("DF_Skill_Wheelwind"));
		Assert.Equal(0, PlayerPrefs.GetInt("DF_SkillPoint"));
	}

	[Fact]
	public void StatSceneSkillsStopAtFiveAndReset()
	{
		Start("Start");
		PlayerPrefs.SetInt("DF_StatPoint", 0);
		PlayerPrefs.SetInt("DF_SkillPoint", 6);
		Application.LoadLevel("DF_StatScene");
		Run("wait 3");
		Click("DF_StatScene.m_SkillLockIconList[0]");
		Click("DF_StatScene.m_btnLearn");
		// Learning Aura spends one of six points. Plus then raises it only to the cap of 5, so
		// four more points are spent and one remains.
		for (int i = 0; i < 6; i++) Click("DF_StatScene.m_btnPlus", 0);
		Application.LoadLevel("DF_StatScene");
		Run("wait 3");
		Assert.Equal(5, DB.GetCurSkill("Aura"));
		Assert.Equal(1, DB.GetSkillPoint());
		Click("DF_StatScene.m_SkillLockIconList[1]");
		Click("DF_StatScene.m_btnLearn");
		// Reset takes back the unsaved Morale level, so its lock icon shows again and its point
		// returns.
		Click("DF_StatScene.m_btnReset");
		Assert.True(Shows("DF_StatScene.m_SkillLockIconList[1]"));
		Application.LoadLevel("DF_StatScene");
		Run("wait 3");
		Assert.Equal(0, DB.GetCurSkill("Morale"));
		Assert.Equal(1, DB.GetSkillPoint());
	}

	[Fact]
	public void StatSceneResetIsOnATallerScreen()
	{
		// The screen size is shared by every test, so finally puts it back to 960×640.
		Screen.SetResolution(960, 720, true);
		try
		{
			Start("Start");
			PlayerPrefs.SetInt("DF_SkillPoint", 1);
			Application.LoadLevel("DF_StatScene");
			Run("wait 3");
			Click("DF_StatScene.m_SkillLockIconList[0]");
			Click("DF_StatScene.m_btnLearn");
			// On a 720-high screen the reset button's top lies at least 46 pixels above the
			// bottom.
			Assert.InRange(Find("DF_StatScene.m_btnReset").Rect.y, 0, 720 - 46);
			Click("DF_StatScene.m_btnReset");
			Assert.True(Shows("DF_StatScene.m_SkillLockIconList[0]"));
		}
		finally { Screen.SetResolution(960, 640, true); }
	}

	[Fact]
	public void EquipmentScreenEquipsAndUnequips()
	{
		Open("DF_InventoryScene");
		Assert.True(Shows("DF_DataBase.ItemIconList[6]"));
		Click("DF_DataBase.ItemIconList[6]", 0);
		Assert.Contains(GUI.Calls, c => c.Text == "Name: Claymore");
		Assert.Contains(GUI.Calls, c => c.Text == "Damage: 10 - 15");
		Click("DF_ItemInfo.m_MyEquipBtn");
		Assert.Equal(12020, DB.GetHeroEquip("Weapon"));
		// An equipped item is drawn as a button at x 80.
		Assert.Contains(GUI.Calls, c => c.Image == "DF_DataBase.ItemIconList[6]" && c.Rect.x == 80 && c.Kind == "Button");
		Click("DF_DataBase.ItemIconList[6]", 0);
		Click("DF_ItemInfo.m_MyCancelBtn");
		Assert.Equal(0, DB.GetHeroEquip("Weapon"));
		Assert.DoesNotContain(GUI.Calls, c => c.Image == "DF_DataBase.ItemIconList[6]" && c.Rect.x == 80 && c.Kind == "Button");
		Click("DF_Inventory.m_RingBtn");
		// This save has no rings, so slot icon 0 is hidden on the ring tab.
		Assert.False(Shows("DF_DataBase.ItemIconList[0]"));
	}

	[Fact]
	public void ShopScreenBuysWhenTheGoldIsEnough()
	{
		Open("DF_ShopManager");
		Click("DF_ShopManager.BtnList[2]");
		Assert.Equal(new object[] { 3101, 3102, 3103, 3104, 3105 }, Get<UIScrollList>("ShopList").Items.Select(i => i.Data).ToArray());
		Run("pick ShopList 0");
		Assert.Contains(GUI.Calls, c => c.Text == "Price: 1000");
		Click("DF_ItemInfo.m_MyBuyBtn");
		// Buying 3101 writes its code 31010 into the first ring slot and takes 1000 of the 5000
		// gold.
		Assert.Equal(31010, PlayerPrefs.GetInt("DF_Hero_RSlot_0"));
		Assert.Equal(4000, DB.GetCurGold());
		Run("pick ShopList 4");
		Click("DF_ItemInfo.m_MyBuyBtn");
		// The fifth ring is not bought: its slot stays empty and the gold is unchanged.
		Assert.Equal(0, PlayerPrefs.GetInt("DF_Hero_RSlot_1"));
		Assert.Equal(4000, DB.GetCurGold());
	}

	[Fact]
	public void ShopSceneInventoryEquips()
	{
		Open("DF_ShopScene");
		Click("DF_DataBase.ItemIconList[6]");
		Click("DF_ItemInfo.m_MyEquipBtn");
		Assert.Equal(12020, DB.GetHeroEquip("Weapon"));
		Assert.Contains(GUI.Calls, c => c.Image == "DF_DataBase.ItemIconList[6]" && c.Rect.x == 80 && c.Kind == "Button");
	}

	[Fact]
	public void TowerScreenUpgradesAndUnlocks()
	{
		Open("DF_TowerScene");
		Click("DF_TowerScene.MyArrowBtn");
		Assert.Contains(GUI.Calls, c => c.Text == "Damage: 10");
		Click("DF_TowerScene.PlusBtn");
		Assert.Equal(1, DB.GetTowerStat("Arrow", "Damage"));
		// One damage point for the arrow tower costs 500.
		Assert.Equal(4500, DB.GetCurGold());
		Click("DF_TowerScene.MyLockIceBtn");
		Click("DF_TowerScene.UnlockBtn");
		Assert.Equal(1, DB.GetTowerGrade("Ice"));
		Assert.Equal(1500, DB.GetCurGold());
		Assert.True(Shows("DF_TowerScene.SelectBoxList[2]"));
		Click("DF_TowerScene.MyLockThunderBtn");
		Click("DF_TowerScene.UnlockBtn");
		// With 1500 gold left, thunder stays locked.
		Assert.Equal(0, DB.GetTowerGrade("Thunder"));
	}
}
