// The 480×320 flow: scenes "DF_Lobby", "DF_Shop", "DF_TowerShop" and "DF_MapSelect". Their EZ GUI lists stand
// in front of the camera, so an item's screen position (where the sub-menus open) is on the screen.
using System.Linq;
using UnityEngine;

namespace DFHost
{
	static partial class Scenes
	{
		/// <summary>
		/// Each builder goes through Scene, so the objects it creates get their art filled once it
		/// returns.
		/// </summary>
		static void RegisterFlow480()
		{
			Scene("DF_Lobby", Lobby480);
			Scene("DF_Shop", Shop480);
			Scene("DF_TowerShop", TowerShop480);
			Scene("DF_MapSelect", MapSelect480);
		}

		/// <summary>
		/// Creates the list as a child of parent at a world position and stores the script and
		/// method name to invoke on selection. Only the string is stored, so it must match a method
		/// on that script.
		/// </summary>
		static UIScrollList List(GameObject parent, string name, MonoBehaviour script, string method, Vector3 position)
		{
			UIScrollList list = Child<UIScrollList>(parent, name);
			list.transform.position = position;
			list.scriptWithMethodToInvoke = script;
			list.methodToInvokeOnSelect = method;
			return list;
		}

		/// <summary>A shop's item: the icon of an item number of the DF_DataBase table.</summary>
		static GameObject ShopItem(int key)
		{
			// The key is the item number: ShopItem(1102) makes an icon named Item1102 with Key
			// 1102.
			return Asset(() => { DF_ItemIcon icon = Add<DF_ItemIcon>("Item" + key); icon.Key = key; return icon.gameObject; });
		}

		/// <summary>
		/// Gives five keys per type, from type*100+1 to type*100+5. ShopItems(21) yields 2101 to
		/// 2105.
		/// </summary>
		static GameObject[] ShopItems(int type) { return Enumerable.Range(1, 5).Select(n => ShopItem(type * 100 + n)).ToArray(); }

		/// <summary>
		/// Uses the same tables as StatScene: seven skill icon slots beside seven level limits, and
		/// ten m_tNumList slots beside ten stat point costs.
		/// </summary>
		static void Lobby480()
		{
			SceneCamera();
			DF_Lobby lobby = Add<DF_Lobby>("Lobby");
			lobby.Loading = LoadingPrefab();
			Sized(lobby, 7, "m_SkillIconList", "m_SkillLockIconList");
			Sized(lobby, 10, "m_tNumList");
			lobby.m_SkilLevelLimitList = new[] { 1, 1, 3, 1, 5, 10, 15 };
			lobby.NeedStatPoint = new[] { 1, 1, 1, 2, 2, 2, 3, 3, 3, 4 };
		}

		static void Shop480()
		{
			SceneCamera();
			DF_ShopInventory shop = Add<DF_ShopInventory>("Shop");
			shop.Loading = LoadingPrefab();
			DF_InventoryManager inventory = Add<DF_InventoryManager>("Inventory");
			// The inventory list sits below the shop list (y -1.5 against 1.5), both at z 10 in
			// front of the camera.
			inventory.list = List(inventory.gameObject, "InventoryList", inventory, "ItemClick", new Vector3(-4, -1.5f, 10));
			inventory.m_MySceneMng = shop;
			// DF_HeroInventory goes on the manager's own object and points back through m_MyMng.
			// The three item counts of 12 match the 12-slot arrays that Sized creates.
			inventory.m_MyInventory = inventory.gameObject.AddComponent<DF_HeroInventory>();
			inventory.m_MyInventory.m_MyMng = inventory;
			Sized(inventory, 12, "WeaponList", "ShoesList", "RingList");
			inventory.WeaponItemCount = inventory.ShoesItemCount = inventory.RingItemCount = 12;
			DF_ShopItemListCtrl items = Add<DF_ShopItemListCtrl>("ShopItems");
			items.list = List(items.gameObject, "ShopList", items, "ItemClick", new Vector3(-4, 1.5f, 10));
			items.m_MySceneManager = shop;
			items.m_MyInventory = inventory;
			// Weapons combine three types: 1101–1105, 1201–1205 and 1301–1305. That makes fifteen,
			// so WeaponItemCount comes to 15, while shoes and rings hold five each.
			items.WeaponList = new[] { 11, 12, 13 }.SelectMany(ShopItems).ToArray();
			items.ShoesList = ShopItems(21);
			items.RingList = ShopItems(31);
			items.WeaponItemCount = items.WeaponList.Length;
			items.ShoesItemCount = items.RingItemCount = 5;
			// The shop holds both sub-controls, and each of them refers back to the shop as its
			// scene manager.
			shop.m_MyShop = items;
			shop.m_MyInventory = inventory;
			Sized(shop, 3, "m_WeaponIconList");
		}

		static void TowerShop480()
		{
			SceneCamera();
			DF_TowerShop shop = Add<DF_TowerShop>("TowerShop");
			shop.Loading = LoadingPrefab();
			shop.list = List(shop.gameObject, "TowerList", shop, "ItemClick", new Vector3(-3, 0, 10));
			shop.TowerLock = Blank("TowerLock");
			// Six icons per tower, index 0 to 5, the same count as a tower's grade models in a
			// stage.
			shop.ArrowTowerList = Enumerable.Range(0, 6).Select(g => Blank("ArrowIcon" + g)).ToArray();
			shop.IceTowerList = Enumerable.Range(0, 6).Select(g => Blank("IceIcon" + g)).ToArray();
			shop.BombTowerList = Enumerable.Range(0, 6).Select(g => Blank("BombIcon" + g)).ToArray();
			shop.ThunderTowerList = Enumerable.Range(0, 6).Select(g => Blank("ThunderIcon" + g)).ToArray();
			TowerPrices(shop);
		}

		/// <summary>The upgrade and unlock prices of the tower screens (DF_TowerShop, DF_TowerScene), by their field names.</summary>
		static void TowerPrices(object screen)
		{
			// A field's tower is the first of these names it starts with, so this order sets the
			// prices. IceUpgradeGold gets index 1 and Steps(10, 600, 300), that is 600, 900 …
			// 3300. IceUnlockGold gets 3000, and Arrow's unlock is 0.
			string[] towers = { "Arrow", "Ice", "Bomb", "Thunder" };
			foreach (System.Reflection.FieldInfo f in screen.GetType().GetFields())
			{
				// A name that starts with none of the four gives -1. An UpgradeGold field then
				// gets Steps(10, 400, 200), while an UnlockGold field indexes -1 and throws
				// IndexOutOfRangeException.
				int tower = System.Array.FindIndex(towers, t => f.Name.StartsWith(t));
				if (f.Name.EndsWith("UpgradeGold")) f.SetValue(screen, Steps(10, 500 + 100 * tower, 250 + 50 * tower));
				if (f.Name.EndsWith("UnlockGold")) f.SetValue(screen, new[] { 0, 3000, 4000, 6000 }[tower]);
			}
		}

		static void MapSelect480()
		{
			SceneCamera();
			DF_MapSelectMain select = Add<DF_MapSelectMain>("MapSelect");
			select.Loading = LoadingPrefab();
			select.MapRock = Blank("MapRock");
			// Three groups of fifteen, Map1-1 to Map3-15. The three scroll lists stand at y 2, 0
			// and -2 and call MapSelect1, MapSelect2 or MapSelect3.
			select.FirstMapListCount = select.SecondMapListCount = select.ThirdMapListCount = 15;
			select.FirstMapItemList = Enumerable.Range(1, 15).Select(i => Blank("Map1-" + i)).ToArray();
			select.SecondMapItemList = Enumerable.Range(1, 15).Select(i => Blank("Map2-" + i)).ToArray();
			select.ThirdMapItemList = Enumerable.Range(1, 15).Select(i => Blank("Map3-" + i)).ToArray();
			select.FirstMaplist = List(select.gameObject, "FirstMaplist", select, "MapSelect1", new Vector3(-6, 2, 10));
			select.SecondMaplist = List(select.gameObject, "SecondMaplist", select, "MapSelect2", new Vector3(-6, 0, 10));
			select.ThirdMaplist = List(select.gameObject, "ThirdMaplist", select, "MapSelect3", new Vector3(-6, -2, 10));
		}
	}
}
