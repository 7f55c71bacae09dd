/*
 * Keeps the player's save in PlayerPrefs and holds the game's balance tables. Awake keeps the
 * object across scene loads and writes a new save through InitDB when DF_Init is unset, so the
 * getters read filled keys afterwards. The getters and the Set/Update methods wrap named keys;
 * each Update method reads the current value and writes back the sum, and only the boost counter
 * is clamped. GetItem builds a new GameObject with a DF_ItemIcon from the static item table. Equip
 * slots hold codes (number * 10 + grade), and ItemCode and IsItem convert between codes and bare
 * numbers.
 */
using UnityEngine;

// 저장 데이터와 게임 테이블. DF_SceneCheck 가 없으면 Resources "DF_DataBase" 로 만든다.
public class DF_DataBase : MonoBehaviour
{
	public int iStartStageNum = 0;

	public GameObject Eff_ItemDrop01;
	public GameObject Eff_ItemDrop02;
	public GameObject Eff_Res1;
	public GameObject Eff_Res2;
	public GameObject Eff_Speedy;
	public GameObject Eff_Split;
	public GameObject Eff_Sturn;
	public GameObject Eff_Warp1;
	public GameObject Eff_Warp2;

	// item art: an icon and a model per item of the table
	public Texture[] ItemIconList;
	/// <summary>
	/// GetItem reads both arrays at the entry's index in s_ItemList, not by key, so they must
	/// follow the table's order. An array shorter than the table leaves Icon or MyObject unset.
	/// </summary>
	public GameObject[] ItemModelList;

	// skill level 0..7
	public float[] AttackSpeedLevelData = { 0f, 0.04f, 0.08f, 0.12f, 0.16f, 0.2f, 0.24f, 0.28f };
	public float[] CriticalLevelData = { 0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f };
	public float[] DamageLevelData = { 0f, 0.05f, 0.1f, 0.15f, 0.2f, 0.25f, 0.3f, 0.35f };
	public float[] DropLevelData = { 0f, 1f, 2f, 3f, 4f, 5f, 6f, 7f };
	public float[] GreedLevelData = { 0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f };
	public float[] SpeedLevelData = { 0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f };
	public float[] MaxEnergyLevelData = { 0f, 0.05f, 0.1f, 0.15f, 0.2f, 0.25f, 0.3f, 0.35f };
	public float[] MaxManaLevelData = { 0f, 0.05f, 0.1f, 0.15f, 0.2f, 0.25f, 0.3f, 0.35f };
	public float[] MoraleLevelData = { 0f, 0.05f, 0.1f, 0.15f, 0.2f, 0.25f, 0.3f, 0.35f };
	public float[] TechLevelData = { 0f, 0.05f, 0.1f, 0.15f, 0.2f, 0.25f, 0.3f, 0.35f };

	// skill level 1..7 (index level - 1)
	public float[] Delay_Wheelwind = { 20f, 19f, 18f, 17f, 16f, 15f, 14f };
	public float[] Delay_Hardblow = { 15f, 14f, 13f, 12f, 11f, 10f, 9f };
	public float[] Delay_Battlecry = { 30f, 28f, 26f, 24f, 22f, 20f, 18f };
	public float[] Delay_Earthshake = { 25f, 24f, 23f, 22f, 21f, 20f, 19f };
	public float[] Keep_Battlecry = { 3f, 3.5f, 4f, 4.5f, 5f, 5.5f, 6f };
	public float[] NeedMana_Wheelwind = { 30f, 32f, 34f, 36f, 38f, 40f, 42f };
	public float[] NeedMana_Hardblow = { 20f, 22f, 24f, 26f, 28f, 30f, 32f };
	public float[] NeedMana_Battlecry = { 40f, 42f, 44f, 46f, 48f, 50f, 52f };
	public float[] NeedMana_Earthshake = { 35f, 37f, 39f, 41f, 43f, 45f, 47f };

	// hero stat 0..10
	public Vector2[] Hero_Power_List = { new Vector2(0, 0), new Vector2(1, 2), new Vector2(2, 4), new Vector2(3, 6), new Vector2(4, 8), new Vector2(5, 10),
		new Vector2(6, 12), new Vector2(7, 14), new Vector2(8, 16), new Vector2(9, 18), new Vector2(10, 20) };
	/// <summary>
	/// Eleven entries each, for stat 0..10. Agility falls from 1.5 to 1.0 while speed rises from
	/// 2.5 to 3.5.
	/// </summary>
	public float[] Hero_Agility_List = { 1.5f, 1.45f, 1.4f, 1.35f, 1.3f, 1.25f, 1.2f, 1.15f, 1.1f, 1.05f, 1f };
	public float[] Hero_Speed_List = { 2.5f, 2.6f, 2.7f, 2.8f, 2.9f, 3f, 3.1f, 3.2f, 3.3f, 3.4f, 3.5f };

	// item grade 0..10
	public int[] GradeSellPrice = { 5, 5, 5, 6, 6, 6, 7, 7, 8, 9, 10 };

	// tower stat 0..10
	public int[] TowerArrowDamageList = { 10, 12, 14, 16, 18, 20, 23, 26, 29, 32, 35 };
	public int[] TowerArrowEnergyList = { 40, 45, 50, 55, 60, 65, 70, 75, 80, 85, 90 };
	public int[] TowerArrowRangeList = { 30, 32, 34, 36, 38, 40, 42, 44, 46, 48, 50 };
	public int[] TowerArrowSpeedList = { 30, 32, 34, 36, 38, 40, 42, 44, 46, 48, 50 };
	public int[] TowerBombDamageList = { 20, 23, 26, 29, 32, 35, 39, 43, 47, 51, 55 };
	public int[] TowerBombEnergyList = { 60, 66, 72, 78, 84, 90, 96, 102, 108, 114, 120 };
	public int[] TowerBombRangeList = { 28, 30, 32, 34, 36, 38, 40, 42, 44, 46, 48 };
	public int[] TowerBombSpeedList = { 20, 22, 24, 26, 28, 30, 32, 34, 36, 38, 40 };
	public int[] TowerIceDamageList = { 8, 9, 10, 11, 12, 13, 15, 17, 19, 21, 23 };
	public int[] TowerIceEnergyList = { 50, 55, 60, 65, 70, 75, 80, 85, 90, 95, 100 };
	public int[] TowerIceRangeList = { 30, 32, 34, 36, 38, 40, 42, 44, 46, 48, 50 };
	public int[] TowerIceSpeedList = { 25, 27, 29, 31, 33, 35, 37, 39, 41, 43, 45 };
	public int[] TowerThunderDamageList = { 15, 17, 19, 21, 23, 25, 28, 31, 34, 37, 40 };
	public int[] TowerThunderEnergyList = { 70, 77, 84, 91, 98, 105, 112, 119, 126, 133, 140 };
	public int[] TowerThunderRangeList = { 32, 34, 36, 38, 40, 42, 44, 46, 48, 50, 52 };
	public int[] TowerThunderSpeedList = { 30, 32, 34, 36, 38, 40, 42, 44, 46, 48, 50 };
	/// <summary>
	/// Only Thunder has a Count table, yet InitDB writes a Count stat key for every tower, because
	/// s_TowerStatList is crossed with all towers.
	/// </summary>
	public int[] TowerThunderCountList = { 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 5 };

	/// <summary>
	/// One row of the item table. Keys below 2000 are weapons, keys below 3000 are shoes, and the
	/// rest are rings. Rows that set no option keep -1 in Option1 and Option2, and rows without
	/// Effect keep an empty string.
	/// </summary>
	class ItemData
	{
		public int Key, Price, Min, Max, Option1 = -1, Option2 = -1;
		public float Data, Option1Value, Option2Value;
		public string Name, Effect = string.Empty;
	}

	// Data: weapon special chance (%), shoes move speed. Options: DF_HeroCtrl.SetItemOption's index and value.
	static readonly ItemData[] s_ItemList = {
		new ItemData { Key = 1101, Name = "Short Sword", Price = 1000, Min = 4, Max = 7, Data = 5f },
		new ItemData { Key = 1102, Name = "Long Sword", Price = 3000, Min = 7, Max = 11, Data = 6f, Option1 = 0, Option1Value = 2f },
		new ItemData { Key = 1103, Name = "Knight Sword", Price = 8000, Min = 11, Max = 16, Data = 7f, Option1 = 9, Option1Value = 5f },
		new ItemData { Key = 1104, Name = "Rune Sword", Price = 20000, Min = 16, Max = 22, Data = 8f, Option1 = 0, Option1Value = 4f, Option2 = 8, Option2Value = 5f },
		new ItemData { Key = 1105, Name = "Holy Sword", Price = 50000, Min = 22, Max = 30, Data = 10f, Option1 = 9, Option1Value = 10f, Option2 = 1, Option2Value = 20f },
		new ItemData { Key = 1201, Name = "Broad Sword", Price = 1500, Min = 6, Max = 10, Data = 4f },
		new ItemData { Key = 1202, Name = "Claymore", Price = 4000, Min = 10, Max = 15, Data = 5f, Option1 = 9, Option1Value = 3f },
		new ItemData { Key = 1203, Name = "Zweihander", Price = 10000, Min = 15, Max = 21, Data = 6f, Option1 = 1, Option1Value = 10f },
		new ItemData { Key = 1204, Name = "Flamberge", Price = 25000, Min = 21, Max = 28, Data = 7f, Option1 = 9, Option1Value = 6f, Option2 = 0, Option2Value = 3f },
		new ItemData { Key = 1205, Name = "Dragon Slayer", Price = 60000, Min = 28, Max = 38, Data = 8f, Option1 = 9, Option1Value = 12f, Option2 = 1, Option2Value = 25f },
		new ItemData { Key = 1301, Name = "Falchion", Price = 1200, Min = 5, Max = 9, Data = 6f },
		new ItemData { Key = 1302, Name = "Scimitar", Price = 3500, Min = 8, Max = 13, Data = 7f, Option1 = 8, Option1Value = 4f },
		new ItemData { Key = 1303, Name = "Katana", Price = 9000, Min = 12, Max = 18, Data = 8f, Option1 = 0, Option1Value = 3f },
		new ItemData { Key = 1304, Name = "Nodachi", Price = 22000, Min = 18, Max = 25, Data = 9f, Option1 = 8, Option1Value = 6f, Option2 = 9, Option2Value = 5f },
		new ItemData { Key = 1305, Name = "Muramasa", Price = 55000, Min = 25, Max = 34, Data = 11f, Option1 = 0, Option1Value = 6f, Option2 = 8, Option2Value = 10f },
		new ItemData { Key = 2101, Name = "Leather Boots", Price = 800, Data = 0.1f },
		new ItemData { Key = 2102, Name = "Iron Boots", Price = 2500, Data = 0.2f, Option1 = 5, Option1Value = 10f },
		new ItemData { Key = 2103, Name = "Swift Boots", Price = 7000, Data = 0.3f, Option1 = 7, Option1Value = 10f },
		new ItemData { Key = 2104, Name = "Wind Boots", Price = 18000, Data = 0.4f, Option1 = 6, Option1Value = 20f, Option2 = 5, Option2Value = 20f },
		new ItemData { Key = 2105, Name = "Hermes Boots", Price = 45000, Data = 0.5f, Option1 = 7, Option1Value = 20f, Option2 = 11, Option2Value = 10f },
		new ItemData { Key = 3101, Name = "Copper Ring", Price = 1000, Option1 = 10, Option1Value = 10f, Effect = "Gold +10%" },
		new ItemData { Key = 3102, Name = "Silver Ring", Price = 3000, Option1 = 2, Option1Value = 20f, Effect = "Mana +20" },
		new ItemData { Key = 3103, Name = "Gold Ring", Price = 8000, Option1 = 3, Option1Value = 20f, Effect = "Mana regen +20%" },
		new ItemData { Key = 3104, Name = "Ruby Ring", Price = 20000, Option1 = 0, Option1Value = 5f, Option2 = 1, Option2Value = 20f, Effect = "Critical +5, critical damage +20%" },
		new ItemData { Key = 3105, Name = "Diamond Ring", Price = 50000, Option1 = 11, Option1Value = 20f, Option2 = 10, Option2Value = 20f, Effect = "Drop +20%, gold +20%" },
	};

	/// <summary>
	/// InitDB zeroes one DF_Skill_&lt;name&gt; key per entry. GetCurSkill and UpdateSkill take the
	/// same names.
	/// </summary>
	private static readonly string[] s_SkillList = { "Wheelwind", "Hardblow", "Battlecry", "Earthshake", "Aura", "Morale", "Tech", "MaxEnergy",
		"AttackSpeed", "Damage", "Critical", "MaxMana", "MoveSpeed", "Greed", "Drop" };
	private static readonly string[] s_TowerList = { "Arrow", "Ice", "Bomb", "Thunder" };
	/// <summary>
	/// Crossed with s_TowerList to form keys such as DF_Tower_Arrow_Damage.
	/// </summary>
	private static readonly string[] s_TowerStatList = { "Damage", "Speed", "Range", "Energy", "Count" };
	/// <summary>
	/// Prefixes of the inventory keys DF_Hero_&lt;W|S|R&gt;Slot_&lt;i&gt;.
	/// </summary>
	private static readonly string[] s_SlotList = { "W", "S", "R" };

	void Awake()
	{
		// Other scripts reach this object with GameObject.Find("DF_DataBase"), so it must keep
		// that name and survive scene changes.
		DontDestroyOnLoad(gameObject);

		// GetInt returns 0 for a missing key, so a first run or a cleared save triggers InitDB.
		if (PlayerPrefs.GetInt("DF_Init") == 0)
		{
			InitDB();
		}
	}

	// 새 게임 값
	public void InitDB()
	{
		// Overwrites every key listed below, so calling this on an existing save resets progress,
		// gold, towers and inventory.
		PlayerPrefs.SetInt("DF_Init", 1);
		PlayerPrefs.SetInt("DF_Music", 1);
		PlayerPrefs.SetInt("DF_Sound", 1);
		PlayerPrefs.SetInt("DF_Tutorial", 1);
		PlayerPrefs.SetInt("DF_Boost_State", 0);

		PlayerPrefs.SetInt("DF_HeroLevel", 1);
		PlayerPrefs.SetInt("DF_HeroExp", 0);
		PlayerPrefs.SetInt("DF_StatPoint", 3);
		PlayerPrefs.SetInt("DF_Power", 0);
		PlayerPrefs.SetInt("DF_Dex", 0);
		PlayerPrefs.SetInt("DF_Speed", 0);
		PlayerPrefs.SetInt("DF_SkillPoint", 1);
		foreach (string strSkill in s_SkillList)
		{
			PlayerPrefs.SetInt("DF_Skill_" + strSkill, 0);
		}

		SaveGold(5000);
		PlayerPrefs.SetInt("DF_MP", 3);
		PlayerPrefs.SetInt("DF_Boost", 0);
		PlayerPrefs.SetInt("DF_OpenStage", 101);
		PlayerPrefs.SetInt("DF_Mode", 0);

		foreach (string strTower in s_TowerList)
		{
			// Arrow starts at grade 1 and the other towers start at 0.
			SetTowerGrade(strTower, strTower == "Arrow" ? 1 : 0);
			SetTowerPoint(strTower, 0);
			foreach (string strStat in s_TowerStatList)
			{
				SetTowerStat(strTower, strStat, 0);
			}
			// Addons are numbered 1..3, the same indices GetAddonState reads.
			for (int i = 1; i <= 3; i++)
			{
				SetAddonState(strTower, i, 0);
			}
		}

		// 인벤토리: 시작 무기 하나 (DF_HeroInventory 의 슬롯)
		foreach (string strSlot in s_SlotList)
		{
			// Clears 12 slots for each of the 3 prefixes, 36 keys in all.
			for (int i = 0; i < 12; i++)
			{
				PlayerPrefs.SetInt("DF_Hero_" + strSlot + "Slot_" + i, 0);
			}
		}
		// 11010 is item 1101 (Short Sword) at grade 0, since 1101 * 10 + 0 = 11010. The paired
		// _Key_ entry holds that code XORed with a fixed constant.
		PlayerPrefs.SetInt("DF_Hero_WSlot_0", 11010);
		PlayerPrefs.SetInt("DF_Hero_WSlot_Key_0", 11010 ^ 429012);
		// Already at least 10000, so ItemCode stores 11010 unchanged.
		SetHeroEquip("Weapon", 11010);
		SetHeroEquip("Shoes", 0);
		SetHeroEquip("Ring", 0);
	}

	public void ResetLog()
	{
		// With the name empty, GetFirstJoin reports 1 again.
		PlayerPrefs.SetString("DF_HeroName", string.Empty);
	}

	public int GetFirstJoin()
	{
		// A missing key reads as an empty string, so a new save counts as a first join.
		if (GetHeroName() == string.Empty)
			return 1;
		return 0;
	}

	public void JoinLog(string strLog)
	{
		// JoinLog, CashLog and CodeLog only write a tagged line to the Unity console.
		Debug.Log("DF_DataBase JoinLog: " + strLog);
	}

	public void CashLog(string strLog)
	{
		Debug.Log("DF_DataBase CashLog: " + strLog);
	}

	public void CodeLog(string strLog)
	{
		Debug.Log("DF_DataBase CodeLog: " + strLog);
	}

	// Hero
	public string GetHeroName()
	{
		return PlayerPrefs.GetString("DF_HeroName");
	}

	public void SetHeroName(string strName)
	{
		PlayerPrefs.SetString("DF_HeroName", strName);
	}

	public int GetHeroLevel()
	{
		return PlayerPrefs.GetInt("DF_HeroLevel");
	}

	public int GetHeroExp()
	{
		return PlayerPrefs.GetInt("DF_HeroExp");
	}

	// 그 레벨을 넘기 위한 누적 경험치
	public int GetLevelUpExp(int iLevel)
	{
		// Example: level 1 needs 100, level 2 needs 300 and level 5 needs 1500. In int arithmetic
		// the product passes int.MaxValue near level 6553.
		return 50 * iLevel * (iLevel + 1);
	}

	public void SaveCurExp(int iExp)
	{
		// Only overwrites the stored exp; leveling happens separately through OnHeroLevelUp.
		PlayerPrefs.SetInt("DF_HeroExp", iExp);
	}

	public void OnHeroLevelUp()
	{
		// Each level grants one stat point and one skill point.
		PlayerPrefs.SetInt("DF_HeroLevel", GetHeroLevel() + 1);
		UpdateStatePoint(1);
		UpdateSkillPoint(1);
	}

	public int GetCurPower()
	{
		return PlayerPrefs.GetInt("DF_Power");
	}

	public int GetCurDex()
	{
		return PlayerPrefs.GetInt("DF_Dex");
	}

	public int GetCurSpeed()
	{
		return PlayerPrefs.GetInt("DF_Speed");
	}

	public void UpdatePower(int iValue)
	{
		// Adds iValue to the stored value. Negative values subtract, and nothing clamps the
		// result; the same holds for the other Update methods except UpdateBoost.
		PlayerPrefs.SetInt("DF_Power", GetCurPower() + iValue);
	}

	public void UpdateDex(int iValue)
	{
		PlayerPrefs.SetInt("DF_Dex", GetCurDex() + iValue);
	}

	public void UpdateSpeed(int iValue)
	{
		PlayerPrefs.SetInt("DF_Speed", GetCurSpeed() + iValue);
	}

	public int GetStatePoint()
	{
		return PlayerPrefs.GetInt("DF_StatPoint");
	}

	public void UpdateStatePoint(int iValue)
	{
		PlayerPrefs.SetInt("DF_StatPoint", GetStatePoint() + iValue);
	}

	public int GetSkillPoint()
	{
		return PlayerPrefs.GetInt("DF_SkillPoint");
	}

	public void UpdateSkillPoint(int iValue)
	{
		PlayerPrefs.SetInt("DF_SkillPoint", GetSkillPoint() + iValue);
	}

	public int GetCurSkill(string strSkill)
	{
		return PlayerPrefs.GetInt("DF_Skill_" + strSkill);
	}

	public void UpdateSkill(string strSkill, int iValue)
	{
		// An unknown name reads as 0, and this call creates a new DF_Skill_ key for it.
		PlayerPrefs.SetInt("DF_Skill_" + strSkill, GetCurSkill(strSkill) + iValue);
	}

	// Gold, mana potion, boost
	public int GetCurGold()
	{
		return PlayerPrefs.GetInt("DF_Gold");
	}

	public void SaveGold(int iGold)
	{
		// Sets gold outright. UpdateGold adds a delta on top of the stored value.
		PlayerPrefs.SetInt("DF_Gold", iGold);
	}

	public void UpdateGold(int iValue)
	{
		SaveGold(GetCurGold() + iValue);
	}

	public int GetCurMp()
	{
		return PlayerPrefs.GetInt("DF_MP");
	}

	public void UpdateMp(int iValue)
	{
		PlayerPrefs.SetInt("DF_MP", GetCurMp() + iValue);
	}

	public int GetCurBoost()
	{
		return PlayerPrefs.GetInt("DF_Boost");
	}

	public void UpdateBoost(int iValue)
	{
		PlayerPrefs.SetInt("DF_Boost", GetCurBoost() + iValue);

		// Boost is floored at 0, and running out also switches DF_Boost_State off. Example: with 1
		// boost, UpdateBoost(-1) leaves 0 boosts and state 0, and UpdateBoost(-5) also ends at 0.
		if (GetCurBoost() <= 0)
		{
			PlayerPrefs.SetInt("DF_Boost", 0);
			PlayerPrefs.SetInt("DF_Boost_State", 0);
		}
	}

	// Item: an item number, or the new lobby's code (number * 10 + grade) that the older screens pass on as it is
	public GameObject GetItem(int iKey)
	{
		int iGrade = 0;
		// Codes of 10000 or more split into grade and number: 11053 gives item 1105 at grade 3.
		// Smaller keys are bare numbers at grade 0.
		if (iKey >= 10000)
		{
			iGrade = iKey % 10;
			iKey /= 10;
		}

		// Linear search by Key. An unknown number, or 0, returns null.
		for (int i = 0; i < s_ItemList.Length; i++)
		{
			ItemData data = s_ItemList[i];
			if (data.Key != iKey)
				continue;

			// Each call creates a new scene object. The caller owns it and destroys it, as the
			// lobby scripts do.
			GameObject goItem = new GameObject(data.Name);
			DF_ItemIcon icon = goItem.AddComponent<DF_ItemIcon>();
			icon.Key = data.Key;
			icon.Grade = iGrade;
			icon.Name = data.Name;
			icon.Category = iKey < 2000 ? "Weapon" : (iKey < 3000 ? "Shoes" : "Ring");
			icon.Price = data.Price;
			icon.iData01 = data.Min;
			icon.iData02 = data.Max;
			icon.fData01 = data.Data;
			icon.Data01 = data.Effect;
			icon.iOption1 = data.Option1;
			icon.fOption1 = data.Option1Value;
			icon.iOption2 = data.Option2;
			icon.fOption2 = data.Option2Value;
			// Art is matched by table index i, so an array shorter than the table leaves the field
			// null.
			if (i < ItemIconList.Length)
				icon.Icon = ItemIconList[i];
			if (i < ItemModelList.Length)
				icon.MyObject = ItemModelList[i];
			return goItem;
		}
		return null;
	}

	public int GetHeroEquip(string strCategory)
	{
		// Returns the stored code, or 0 when the slot is empty or was never set.
		return PlayerPrefs.GetInt("DF_Equip_" + strCategory);
	}

	// 예전 화면은 아이템 번호(1102)를 넘긴다: 스테이지가 읽는 코드(번호*10+등급)로 저장
	public static int ItemCode(int iItem)
	{
		// 1102 becomes 11020. 0 stays 0, and values of 10000 or more pass through unchanged.
		return (iItem > 0 && iItem < 10000) ? iItem * 10 : iItem;
	}

	// 저장된 코드 또는 번호가 그 아이템인가
	public static bool IsItem(int iSaved, int iItem)
	{
		// Accepts either form: a saved 11020 matches 1102 through the division by 10, and it also
		// matches 11020 itself.
		return iSaved == iItem || iSaved / 10 == iItem;
	}

	public void SetHeroEquip(string strCategory, int iItem)
	{
		PlayerPrefs.SetInt("DF_Equip_" + strCategory, ItemCode(iItem));
	}

	public void HeroUnEquip(string strCategory, int iItem)
	{
		// Clears the slot only when the given item is the one equipped; any other item leaves the
		// slot alone.
		if (IsItem(GetHeroEquip(strCategory), iItem))
		{
			SetHeroEquip(strCategory, 0);
		}
	}

	// Stage: 101-115, 201-215, 301-315
	public int GetCurMode()
	{
		return PlayerPrefs.GetInt("DF_Mode");
	}

	public int GetCurOpenStage()
	{
		return PlayerPrefs.GetInt("DF_OpenStage");
	}

	public void ClearStage(int iStage)
	{
		// Example: 207 opens 208. 115 opens 201, the next hundred's first stage. 315 gives 401,
		// which the 315 cap rejects.
		int iNext = iStage + 1;
		if (iStage % 100 == 15)
		{
			iNext = (iStage / 100 + 1) * 100 + 1;
		}

		// The open stage only moves forward, so replaying an earlier stage changes nothing.
		if (iNext > GetCurOpenStage() && iNext <= 315)
		{
			PlayerPrefs.SetInt("DF_OpenStage", iNext);
		}
	}

	public void SetStageClearStar(int iStage, int iStar)
	{
		// Keeps the best result. A missing key reads 0, so any positive first clear is stored, and
		// an equal or lower star count is ignored.
		if (iStar > PlayerPrefs.GetInt("DF_Star_" + iStage))
		{
			PlayerPrefs.SetInt("DF_Star_" + iStage, iStar);
		}
	}

	// Tower: Arrow, Ice, Bomb, Thunder
	public int GetTowerGrade(string strTower)
	{
		return PlayerPrefs.GetInt("DF_Tower_" + strTower + "_Grade");
	}

	public void SetTowerGrade(string strTower, int iGrade)
	{
		PlayerPrefs.SetInt("DF_Tower_" + strTower + "_Grade", iGrade);
	}

	public int GetTowerPoint(string strTower)
	{
		return PlayerPrefs.GetInt("DF_Tower_" + strTower + "_Point");
	}

	public void SetTowerPoint(string strTower, int iPoint)
	{
		PlayerPrefs.SetInt("DF_Tower_" + strTower + "_Point", iPoint);
	}

	public int GetTowerStat(string strTower, string strStat)
	{
		// Stat names come from s_TowerStatList, for example DF_Tower_Ice_Speed.
		return PlayerPrefs.GetInt("DF_Tower_" + strTower + "_" + strStat);
	}

	public void SetTowerStat(string strTower, string strStat, int iValue)
	{
		PlayerPrefs.SetInt("DF_Tower_" + strTower + "_" + strStat, iValue);
	}

	public int GetAddonState(string strTower, int iAddon)
	{
		// Addon index is 1-based (1..3), as InitDB writes it.
		return PlayerPrefs.GetInt("DF_Tower_" + strTower + "_Addon" + iAddon);
	}

	public void SetAddonState(string strTower, int iAddon, int iState)
	{
		PlayerPrefs.SetInt("DF_Tower_" + strTower + "_Addon" + iAddon, iState);
	}
}
