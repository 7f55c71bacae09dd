// Scene "DF_New_Lobby": the lobby main, the menu with its four panels (Stat, Skill, Tower, Inventory),
// and the lobby's popups and shops.
using System;
using System.Linq;
using UnityEngine;

namespace DFHost
{
	static partial class Scenes
	{
		/// <summary>Gives the named array fields new arrays of that length (their art is filled later).</summary>
		static void Sized(object c, int length, params string[] fields)
		{
			// Each name must be a public array field of c's type. For any other name, GetField
			// gives null and the next step fails. The new arrays hold only nulls. When the
			// enclosing Scene or Asset build returns, Art.Fill puts placeholders named
			// Class.field[i] into texture, sound, material and GUIStyle entries; entries of other
			// element types stay null.
			foreach (string field in fields)
			{
				System.Reflection.FieldInfo f = c.GetType().GetField(field);
				// The length is the count the screen indexes. Sized(stat, 10, "NumList") gives
				// entries 0 to 9.
				f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), length));
			}
		}

		/// <summary>
		/// Returns count values starting at first and rising by step. Steps(5, 1, 2) gives 1, 3, 5,
		/// 7, 9.
		/// </summary>
		static int[] Steps(int count, int first, int step) { return Enumerable.Range(0, count).Select(i => first + i * step).ToArray(); }
		/// <summary>
		/// Texts("Bomb add-on ", 3) gives "Bomb add-on 0", "Bomb add-on 1" and "Bomb add-on 2".
		/// </summary>
		static string[] Texts(string prefix, int count) { return Enumerable.Range(0, count).Select(i => prefix + i).ToArray(); }

		static GameObject PopupBoxPrefab() { return Asset(() => Add<DF_PopupBox>("PopupBox").gameObject); }

		static GameObject LobbyTutorialPrefab()
		{
			return Asset(() =>
			{
				DF_LobbyTutorial tutorial = Add<DF_LobbyTutorial>("LobbyTutorial");
				// Four null slots, which become placeholders named
				// DF_LobbyTutorial.TutorialContents[0] to [3] when Asset fills the tree.
				tutorial.TutorialContents = new Texture2D[4];
				return tutorial.gameObject;
			});
		}

		/// <summary>The lobby hero model a panel shows, with the weapon dummy and its effects.</summary>
		static DF_HeroCostume LobbyHero(GameObject panel)
		{
			// The hero starts as a root and is then parented under the panel, so the panel asset's
			// fill covers it too. The weapon dummy sits one level lower, under the hero.
			DF_HeroCostume hero = Add<DF_HeroCostume>("Hero");
			hero.transform.parent = panel.transform;
			hero.m_MyDummy = new GameObject("WeaponDummy").transform;
			hero.m_MyDummy.parent = hero.transform;
			// Each of the four effect fields gets its own blank asset, named after the field.
			Blanks(hero, "Eff_Power", "Eff_Agility", "Eff_Speed", "Eff_LevelUp");
			return hero;
		}

		static GameObject StatPanel(GameObject tutorial)
		{
			return Asset(() =>
			{
				DF_Lobby_Stat stat = Add<DF_Lobby_Stat>("Lobby_Stat");
				// The tutorial passed in is the one LobbyTutorial asset that NewLobby gives to all
				// four panels.
				stat.MyHero = LobbyHero(stat.gameObject);
				stat.Tutoral = tutorial;
				stat.strNotEnough = "Not enough gold";
				stat.strLvupTitle = "Level Up";
				stat.strLvupContents = "Stat and skill points +1, MP +1";
				Sized(stat, 10, "GoldNumList", "NumList", "StatNumList", "StatNumList2");
				Sized(stat, 2, "Lamp");
				// 99 gold costs, starting at 1000 and rising by 500: 1000, 1500 … 50000.
				stat.NeedLevelUpGoldList = Steps(99, 1000, 500);
				stat.NeedStatPoint = new[] { 1, 1, 1, 2, 2, 2, 3, 3, 3, 4 };
				return stat.gameObject;
			});
		}

		static GameObject SkillPanel(GameObject tutorial)
		{
			return Asset(() =>
			{
				DF_Lobby_Skill skill = Add<DF_Lobby_Skill>("Lobby_Skill");
				skill.MyHero = LobbyHero(skill.gameObject);
				skill.Tutoral = tutorial;
				skill.strNotEnough = new[] { "Need hero level ", "Max level", "Not enough skill points" };
				skill.strNeedMana = new[] { "Mana 30", "Mana 20", "Mana 40", "Mana 35" };
				skill.SkillTitle = new[] { "Wheelwind", "Hardblow", "Battlecry", "Earthshake", "Aura", "Morale", "Tech", "MaxEnergy",
					"AttackSpeed", "Damage", "Critical", "MaxMana", "MoveSpeed", "Greed", "Drop" };
				// One description per title, in the same order, for example "Aura: what it does".
				skill.SkillContents = skill.SkillTitle.Select(t => t + ": what it does").ToArray();
				// 15 active icon slots, one per SkillTitle entry.
				Sized(skill, 15, "SelectedActiveIcon");
				Sized(skill, 10, "NumList1");
				Sized(skill, 11, "btnPassiveList", "m_PassiveSkillLevelList");
				// Seven levels per skill, which is why every Need_*_Herolevel list has seven
				// entries.
				skill.Need_SkillPoint = new[] { 1, 1, 1, 1, 1, 1, 1 };
				// The first skills open to a new hero, the later ones with levels.
				skill.Need_WH_Herolevel = Steps(7, 1, 3);
				// This skill and the next two rise by 3 like Wheelwind's 1, 4 … 19. The passives
				// from Aura on rise by 2 from their first value, so Drop runs 20, 22 … 32.
				skill.Need_HB_Herolevel = Steps(7, 3, 3);
				skill.Need_BC_Herolevel = Steps(7, 5, 3);
				skill.Need_ES_Herolevel = Steps(7, 10, 3);
				skill.Need_Aura_Herolevel = Steps(7, 1, 2);
				skill.Need_Morale_Herolevel = Steps(7, 2, 2);
				skill.Need_Tech_Herolevel = Steps(7, 4, 2);
				skill.Need_MaxEnergy_Herolevel = Steps(7, 6, 2);
				skill.Need_AttackSpeed_Herolevel = Steps(7, 8, 2);
				skill.Need_Damage_Herolevel = Steps(7, 10, 2);
				skill.Need_Critical_Herolevel = Steps(7, 12, 2);
				skill.Need_MaxMana_Herolevel = Steps(7, 14, 2);
				skill.Need_MoveSpeed_Herolevel = Steps(7, 16, 2);
				skill.Need_Greed_Herolevel = Steps(7, 18, 2);
				skill.Need_Drop_Herolevel = Steps(7, 20, 2);
				return skill.gameObject;
			});
		}

		static GameObject AddOnPopupPrefab()
		{
			return Asset(() =>
			{
				DF_AddOnPopup popup = Add<DF_AddOnPopup>("AddOnPopup");
				// Ten slots in GoldNumlist, filled as placeholders when the popup asset's tree is
				// filled.
				Sized(popup, 10, "GoldNumlist");
				return popup.gameObject;
			});
		}

		static GameObject TowerPanel(GameObject tutorial)
		{
			return Asset(() =>
			{
				DF_Lobby_Tower tower = Add<DF_Lobby_Tower>("Lobby_Tower");
				tower.Tutoral = tutorial;
				tower.AddOnPopup = AddOnPopupPrefab();
				tower.strArrowType = " (single)";
				tower.strBombType = " (area)";
				tower.strIceType = " (slow)";
				tower.strThunderType = " (chain)";
				tower.strNeedUnlockLevel = "Unlock at hero level ";
				tower.strNeedHeroLevel = "Upgrade at hero level ";
				tower.strTitle = "Energy: ";
				Sized(tower, 10, "GoldNumlist", "Numlist1", "Numlist2");
				Sized(tower, 2, "Lamp");
				Sized(tower, 4, "TowerNameList1", "TowerNameList2");
				Sized(tower, 5, "ArrowTowerList", "BombTowerList", "IceTowerList", "ThunderTowerList");
				// Three slots per tower for the add-on lists, matching the three prices and three
				// texts set below.
				Sized(tower, 3, "ArrowAddonList", "IceAddonList", "BombAddonList", "ThunderAddonList",
					"ArrowAddOn", "BombAddOn", "IceAddOn", "ThunderAddOn", "OnArrowAddOn", "OnBombAddOn", "OnIceAddOn", "OnThunderAddOn");
				string[] towers = { "Arrow", "Bomb", "Ice", "Thunder" };
				// Twenty blanks in the order Arrow, Bomb, Ice, Thunder, each with grades 1 to 5.
				// ArrowTower1 is at index 0, BombTower1 at 5 and ThunderTower5 at 19.
				tower.TowerList = towers.SelectMany(t => Enumerable.Range(1, 5).Select(g => Blank(t + "Tower" + g))).ToArray();
				// A chained assignment stores one array reference in all four fields. Changing an
				// entry for one tower changes it for every tower; the same holds for the add-on
				// prices.
				tower.Arrow_Upgrade_NeedPoint = tower.Bomb_Upgrade_NeedPoint = tower.Ice_Upgrade_NeedPoint = tower.Thunder_Upgrade_NeedPoint = Steps(10, 1, 1);
				// Each tower's first cost is also its step: Arrow runs 2000 to 10000, Thunder 4000
				// to 20000.
				tower.Arrow_Upgrade_NeedGold = Steps(5, 2000, 2000);
				tower.Bomb_Upgrade_NeedGold = Steps(5, 3000, 3000);
				tower.Ice_Upgrade_NeedGold = Steps(5, 3000, 3000);
				tower.Thunder_Upgrade_NeedGold = Steps(5, 4000, 4000);
				// Arrow's levels are 1, 3, 5, 7, 9; Bomb's 1, 4 … 13; Ice's 3 … 15; Thunder's 5 …
				// 17.
				tower.Arrow_Upgrade_NeedHerolevel = Steps(5, 1, 2);
				tower.Bomb_Upgrade_NeedHerolevel = Steps(5, 1, 3);
				tower.Ice_Upgrade_NeedHerolevel = Steps(5, 3, 3);
				tower.Thunder_Upgrade_NeedHerolevel = Steps(5, 5, 3);
				tower.ArrowAddOnPrice = tower.BombAddOnPrice = tower.IceAddOnPrice = tower.ThunderAddOnPrice = new[] { 5000, 10000, 20000 };
				tower.ArrowAddOnContents = Texts("Arrow add-on ", 3);
				tower.BombAddOnContents = Texts("Bomb add-on ", 3);
				tower.IceAddOnContents = Texts("Ice add-on ", 3);
				tower.ThunderAddOnContents = Texts("Thunder add-on ", 3);
				return tower.gameObject;
			});
		}

		static GameObject InventoryPanel(GameObject tutorial)
		{
			return Asset(() =>
			{
				DF_Lobby_Inventory inventory = Add<DF_Lobby_Inventory>("Lobby_Inventory");
				// The inventory component and the manager point at each other, both on the panel's
				// object.
				DF_HeroInventory items = inventory.gameObject.AddComponent<DF_HeroInventory>();
				items.m_MyMng = inventory;
				inventory.m_MyInventory = items;
				inventory.Tutoral = tutorial;
				inventory.m_MyHeroCostume = LobbyHero(inventory.gameObject);
				// ItemList and EquipList are plain children of the panel, so the panel asset's
				// fill covers them.
				inventory.ItemList = new GameObject("ItemList");
				inventory.ItemList.transform.parent = inventory.transform;
				inventory.EquipList = new GameObject("EquipList");
				inventory.EquipList.transform.parent = inventory.transform;
				inventory.OptionContents = new[] { "Critical +", "Critical damage +", "Mana +", "Mana regen +", "Mana regen speed +", "Energy +",
					"Energy regen +", "Energy regen speed +", "Attack speed +", "Damage +", "Gold +", "Drop +" };
				Sized(inventory, 11, "NumList");
				Sized(inventory, 10, "NumList2");
				Sized(inventory, 12, "WeaponList", "ShoesList", "RingList");
				return inventory.gameObject;
			});
		}

		static void NewLobby()
		{
			// MySnd and its AudioSource share the main object. With playOnAwake off, the source
			// stays silent until a script plays it.
			SceneCamera();
			DF_Lobby_Main main = Add<DF_Lobby_Main>("Lobby_Main");
			main.MySnd = main.gameObject.AddComponent<DF_Lobby_SoundManager>();
			main.MySnd.MySndSource = main.gameObject.AddComponent<AudioSource>();
			main.MySnd.MySndSource.playOnAwake = false;
			Sized(main.MySnd, 1, "BGM_List");
			Sized(main, 2, "btnBoost");
			main.PopupBox = PopupBoxPrefab();
			main.InAppPurchaes = Asset(() => Add<InAppPurchaes>("InAppPurchaes").gameObject);
			main.PotionPopup = Asset(() => { PotionPopup potion = Add<PotionPopup>("PotionPopup"); Sized(potion, 10, "NumList"); return potion.gameObject; });
			main.CashItemPopup = Asset(() => Add<CashItemPopup>("CashItemPopup").gameObject);
			// This runs after Asset has returned both prefabs. The art fill leaves string fields
			// alone, so setting the message late loses nothing.
			main.InAppPurchaes.GetComponent<InAppPurchaes>().SuccessMsg = main.CashItemPopup.GetComponent<CashItemPopup>().SuccessMsg = "Thank you!";

			DF_MainMenu menu = Add<DF_MainMenu>("MainMenu");
			menu.Loading = LoadingPrefab();
			GameObject tutorial = LobbyTutorialPrefab();
			// The four panels, all sharing one tutorial asset. MainMenu, MainMenuSelList and
			// MainMenuSize each get four entries, the same count as this list.
			menu.SceneList = new[] { StatPanel(tutorial), SkillPanel(tutorial), TowerPanel(tutorial), InventoryPanel(tutorial) };
			Sized(menu, 4, "MainMenu", "MainMenuSelList");
			// Four equal 120×70 sizes; Enumerable.Repeat copies the struct value into each entry.
			menu.MainMenuSize = Enumerable.Repeat(new Vector2(120, 70), 4).ToArray();
			Sized(menu, 36, "MainMenuSelBoxBall");
			menu.MySndSource = menu.gameObject.AddComponent<AudioSource>();
			menu.MySndSource.playOnAwake = false;
			Add<DF_LobbyBG>("LobbyBG");
		}
	}
}
