/*
 * Builds the inventory screen at start: a header object (hero equip when SceneType is 0, shop when
 * it is 1), an inventory panel and an item info view. Each is instantiated from a prefab and
 * parented to this object. ResetItemView clears the selection in both the header and the
 * inventory.
 */
using UnityEngine;

public class DF_InventoryScene : MonoBehaviour
{
	/***************************************
	**** SceneType = 0; For Equip Weapon ***
	**** SceneType = 1; For Weapon Shop  ***
	***************************************/
	public int SceneType;
	
	/// <summary>
	/// Copied into DF_Inventory.m_MyType after instantiation, before that object's Start runs.
	/// </summary>
	public int InventoryType = 1;
	
	public int ItemViewType;

	public GameObject Shop;
	public GameObject HeroEquip;
	public GameObject Inventroy;
	public GameObject ItemInfo;
	
	public GameObject MyHeroEquip;
	public GameObject MyInventory;
	public GameObject MyItemInfo;
	
	// Use this for initialization
	void Start () 
	{
		if ( SceneType == 0 )
		{
			MyHeroEquip = Instantiate(HeroEquip) as GameObject;
			MyHeroEquip.name = "HeroEquip";
			MyHeroEquip.transform.parent = transform;
		}
		else if ( SceneType == 1 )
		{
			MyHeroEquip = Instantiate(Shop) as GameObject;
			MyHeroEquip.name = "Shop";
			MyHeroEquip.transform.parent = transform;
		}
		
		
		// Parenting here lets DF_Inventory find this component through transform.parent.
		MyInventory = Instantiate(Inventroy) as GameObject;
		MyInventory.name = "Inventory";
		MyInventory.transform.parent = transform;
		
		MyInventory.GetComponent<DF_Inventory>().m_MyType = InventoryType;
		
		MyItemInfo = Instantiate(ItemInfo) as GameObject;
		MyItemInfo.name = "ItemView";
		MyItemInfo.transform.parent = transform;
		
		MyItemInfo.GetComponent<DF_ItemInfo>().m_MyType = ItemViewType;
	}
	
	public DF_ItemInfo GetItemViewManager()
	{
		return MyItemInfo.GetComponent<DF_ItemInfo>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void ResetItemView()
	{
		// With any other SceneType, MyHeroEquip stays null and only the inventory selection is
		// cleared.
		if ( SceneType == 0 )
			MyHeroEquip.GetComponent<DF_HeroEquip>().m_iCurSel = -1;
		else if ( SceneType == 1 )
			MyHeroEquip.GetComponent<DF_ShopManager>().ResetSelect();
		
		MyInventory.GetComponent<DF_Inventory>().m_iCurSelNum = -1;
	}
}
