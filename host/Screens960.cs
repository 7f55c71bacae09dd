// The 960×640 screens that no scene name in the code opens, registered under their main script's name:
// "DF_StatScene", "DF_InventoryScene", "DF_ShopManager", "DF_ShopScene" and "DF_TowerScene".
using System.Linq;
using UnityEngine;

namespace DFHost
{
	static partial class Scenes
	{
		static void RegisterScreens960()
		{
			// Two names share InventoryScene and are told apart only by sceneType.
			Scene("DF_StatScene", StatScene);
			Scene("DF_InventoryScene", () => InventoryScene(0));
			Scene("DF_ShopManager", () => InventoryScene(1));
			Scene("DF_ShopScene", ShopScene);
			Scene("DF_TowerScene", TowerScene);
		}

		static void StatScene()
		{
			SceneCamera();
			DF_StatScene stat = Add<DF_StatScene>("StatScene");
			stat.NeedStatPoint = new[] { 1, 1, 1, 2, 2, 2, 3, 3, 3, 4 };
			stat.m_SkilLevelLimitList = new[] { 1, 1, 3, 1, 5, 10, 15 };
			Sized(stat, 7, "m_SkillIconList", "m_SkillLockIconList");
			Sized(stat, 10, "m_tNumList");
		}

		/// <summary>The inventory panel: the saved items (DF_HeroInventory on the same object) by category, and the gold.</summary>
		static GameObject InventoryPanel960()
		{
			return Asset(() =>
			{
				DF_Inventory inventory = Add<DF_Inventory>("Inventroy");
				inventory.m_MyInventory = inventory.gameObject.AddComponent<DF_HeroInventory>();
				inventory.m_MyInventory.m_MyMng = inventory;
				Sized(inventory, 3, "m_SelTabList");
				Sized(inventory, 10, "Numlist");
				Sized(inventory, 12, "WeaponList", "ShoesList", "RingList");
				return inventory.gameObject;
			});
		}

		static GameObject ItemInfoPanel() { return Asset(() => Add<DF_ItemInfo>("ItemInfo").gameObject); }

		static void InventoryScene(int sceneType)
		{
			SceneCamera();
			DF_InventoryScene scene = Add<DF_InventoryScene>("InventoryScene");
			scene.SceneType = sceneType;
			// Type 0 gets inventory type 1 and a HeroEquip asset. Any other value, here only 1,
			// gets type 2 and the shop asset, so exactly one of HeroEquip and Shop is set.
			scene.InventoryType = sceneType == 0 ? 1 : 2;
			scene.Inventroy = InventoryPanel960();
			scene.ItemInfo = ItemInfoPanel();
			if (sceneType == 0) scene.HeroEquip = Asset(() => Add<DF_HeroEquip>("HeroEquip").gameObject);
			else scene.Shop = Asset(() =>
			{
				DF_ShopManager shop = Add<DF_ShopManager>("Shop");
				shop.list = List(shop.gameObject, "ShopList", shop, "ItemClick", new Vector3(-4, 1, 10));
				// Fifteen weapons from types 11 to 13, plus five shoes (2101–2105) and five rings
				// (3101–3105), as in the 480×320 shop.
				shop.WeaponList = new[] { 11, 12, 13 }.SelectMany(ShopItems).ToArray();
				shop.ShoesList = ShopItems(21);
				shop.RingList = ShopItems(31);
				shop.WeaponItemCount = shop.WeaponList.Length;
				shop.ShoesItemCount = shop.RingItemCount = 5;
				shop.SelectBox = Blank("SelectBox");
				Sized(shop, 3, "BtnList", "SelectIcon");
				return shop.gameObject;
			});
		}

		static void ShopScene()
		{
			SceneCamera();
			DF_ShopScene scene = Add<DF_ShopScene>("ShopScene");
			// HeroEquip is a child in the scene rather than an asset, so the scene's fill covers
			// it.
			scene.MyHeroEquip = Child<DF_HeroEquip>(scene.gameObject, "HeroEquip").gameObject;
			scene.Inventroy = InventoryPanel960();
			scene.ItemInfo = ItemInfoPanel();
		}

		static void TowerScene()
		{
			SceneCamera();
			DF_TowerScene tower = Add<DF_TowerScene>("TowerScene");
			Sized(tower, 4, "TowerNameList", "TowerIconList", "SelectBoxList", "SelectLockBoxList");
			Sized(tower, 10, "NumList");
			// Prices this screen's UpgradeGold and UnlockGold fields by name, the same way as for
			// DF_TowerShop.
			TowerPrices(tower);
		}
	}
}
