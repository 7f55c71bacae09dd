/*
 * Shows one category of the hero's items in a UIScrollList and offers equip and sell buttons next
 * to a tapped icon. It mirrors DF_HeroInventory's item codes as item objects from DF_DataBase,
 * rebuilds the scroll list for the current category, and reports equips, tab changes and gold
 * changes to the DF_ShopInventory scene manager. Update watches scroll movement while the mouse is
 * held, so that a drag closes the sub menu.
 */
using UnityEngine;

public class DF_InventoryManager : MonoBehaviour
{
	/// <summary>
	/// Empty until SetItemList receives "Weapon", "Shoes" or "Ring"; InitList rebuilds with this
	/// value, so calling it before any tab is chosen leaves the list empty.
	/// </summary>
	private string m_CurCategory = string.Empty;

	public UIScrollList list;
	
	// DataBase
	public GameObject[] WeaponList;
	public GameObject[] ShoesList;
	public GameObject[] RingList;
	public DF_HeroInventory m_MyInventory;
	private DF_DataBase m_MyDB;
	// Manage Scene
	public DF_ShopInventory m_MySceneMng;
	
	// SubMenu
	bool m_bClickTest;
	/// <summary>
	/// When true, OnGUI draws the buttons. m_bClickTest is set after EQUIP so that the next
	/// ItemClick does not reopen them.
	/// </summary>
	bool m_bSubMenu;
	Vector2 m_vSubMenuPos;
	/// <summary>
	/// Last scroll position seen; m_fMoveDist sums its changes while the button is held.
	/// </summary>
	float m_fListPosition;
	float m_fMoveDist;
	
	/// <summary>
	/// Must not exceed 12, the array length set in Start.
	/// </summary>
	public int WeaponItemCount = 10;
	public int ShoesItemCount = 10;
	public int RingItemCount = 10;
	
	int m_CurSelItemKey;
	DF_ItemIcon m_SelectedItem;
	
	private float fUIScaleW = 1.0f;
	private float fUIScaleH = 1.0f;
	
	// Use this for initialization
	void Start () 
	{
		// Scale relative to a 480x320 layout: a 960x640 screen gives 2.0 on both axes. It is used
		// for button rects and list item scale.
		fUIScaleW = Screen.width / 480.0f;
		fUIScaleH = Screen.height / 320.0f;
		
		if ( Screen.width == 480 && Screen.height == 320 )
		{
			list.itemSpacing = 0.05f;
			list.viewableArea.x = 3;
		}
		
		if ( Screen.width == 960 && Screen.height == 640 )
		{
			list.viewableArea.x = 3;
		}

		// Replaces any arrays assigned in the Inspector.
		WeaponList = new GameObject[12];
		ShoesList = new GameObject[12];
		RingList = new GameObject[12];
	}
	
	void InitDB()
	{
		GameObject DataBase = GameObject.Find("DF_DataBase");
		
		if ( DataBase != null )
		{
			m_MyDB = DataBase.GetComponent<DF_DataBase>();
		}
	}
	
	void Update()
	{
		if ( m_MyDB == null )
			InitDB();
		
		float SPrev = list.ScrollPosition;
		if ( Input.GetKey(KeyCode.Mouse0) )
		{
			// Sums each frame's scroll change while pressed; for example, three frames of 0.004
			// reach 0.012, which passes the 0.01 limit below and closes the menu. Releasing resets
			// the sum.
			m_fMoveDist += m_fListPosition - SPrev;
		}
		if ( Input.GetKeyUp(KeyCode.Mouse0) )
			m_fMoveDist = 0.0f;
		
		// Updated after the difference is taken, so the next frame measures from this position.
		if ( SPrev != m_fListPosition )
			m_fListPosition = SPrev;
		
		if ( m_fMoveDist > 0.01f || m_fMoveDist < -0.01f )
			m_bSubMenu = false;
	}
	
	public void InitList()
	{
		if ( m_MyDB == null )
			InitDB();
		
		int Slot = 0;
		
		foreach ( int ItemKey in m_MyInventory.m_WeaponList )
		{
			if ( ItemKey != 0 )
			{
				Debug.Log(m_MyDB);
				GameObject WeaponInfo = m_MyDB.GetItem( ItemKey );
				if ( WeaponInfo != null )
					WeaponList[Slot] = WeaponInfo;
			}
			Slot++;
		}
		
		Slot = 0;
		foreach ( int ItemKey in m_MyInventory.m_ShoesList )
		{
			if ( ItemKey != 0 )
			{
				GameObject ShoesInfo = m_MyDB.GetItem( ItemKey );
				if ( ShoesInfo != null )
					ShoesList[Slot] = ShoesInfo;
			}
			Slot++;
		}
		
		Slot = 0;
		foreach ( int ItemKey in m_MyInventory.m_RingList )
		{
			if ( ItemKey != 0 )
			{
				Debug.Log(ItemKey);
				GameObject RingInfo = m_MyDB.GetItem( ItemKey );
				if ( RingInfo != null )
					RingList[Slot] = RingInfo;
			}
			Slot++;
		}
		
		SetItemList( m_CurCategory );
	}
	
	void ItemClick()
	{
		// Data holds the Key stored by SetItemList, so this cast must match that type.
		m_CurSelItemKey = (int)list.SelectedItem.Data;
		Vector3 iconpos = list.SelectedItem.gameObject.transform.position;
		m_SelectedItem = list.SelectedItem.gameObject.GetComponent<DF_ItemIcon>();
		
		Vector3 vSPos = Camera.mainCamera.WorldToScreenPoint(iconpos);
		m_vSubMenuPos.x = vSPos.x;
		// Screen coordinates count y from the bottom and GUI coordinates from the top; on a
		// 640-high screen a point at 500 becomes 140.
		m_vSubMenuPos.y = Screen.height - vSPos.y;
		
		if ( !m_bClickTest )
			m_bSubMenu = true;
		
		m_bClickTest = false;
	}
	
	void OnGUI()
	{
		if ( !m_bSubMenu )
			return;
		
		// Button for Equip
		if ( GUI.Button(new Rect(m_vSubMenuPos.x - 40*fUIScaleW, m_vSubMenuPos.y - 26*fUIScaleH, 80*fUIScaleW, 24*fUIScaleH), "EQUIP") )
		{
			// Send EquipInfo to Hero
			m_MySceneMng.OnChangeEquip(m_CurCategory, m_CurSelItemKey);
			
			// The selection is sent to the scene first and then recorded in the database.
			m_MyDB.SetHeroEquip(m_CurCategory, m_CurSelItemKey);
			
			// Marks the click as consumed, so the next ItemClick does not open the menu again.
			m_bClickTest = true;
			m_bSubMenu = false;
		}
		
		// Button for Sell
		if ( GUI.Button(new Rect(m_vSubMenuPos.x - 40*fUIScaleW, m_vSubMenuPos.y + 2*fUIScaleH, 80*fUIScaleW, 24*fUIScaleH), "S E L") )
		{
			// The item is unequipped and the scene told the category is empty before the item
			// leaves the lists.
			m_MyDB.HeroUnEquip(m_CurCategory, m_CurSelItemKey);
			m_MySceneMng.OnChangeEquip(m_CurCategory);
		
			SellItem();
			
			m_bSubMenu = false;
		}
	}
	
	void SellItem()
	{
		if ( m_CurCategory == "Weapon" )
		{
			// Only the first entry with the selected key is cleared.
			for ( int i=0; i < 12; i++ )
			{
				if ( WeaponList[i] == null )
					continue;
				
				if ( WeaponList[i].GetComponent<DF_ItemIcon>().Key == m_CurSelItemKey )
				{
					WeaponList[i] = null;
					break;
				}
			}
			
		}
		
		if ( m_CurCategory == "Shoes" )
		{
			for ( int i=0; i < 12; i++ )
			{
				if ( ShoesList[i] == null )
					continue;
				
				if ( ShoesList[i].GetComponent<DF_ItemIcon>().Key == m_CurSelItemKey )
				{
					ShoesList[i] = null;
					break;
				}
			}
		}
		
		if ( m_CurCategory == "Ring" )
		{
			for ( int i=0; i < 12; i++ )
			{
				if ( RingList[i] == null )
					continue;
				
				if ( RingList[i].GetComponent<DF_ItemIcon>().Key == m_CurSelItemKey )
				{
					RingList[i] = null;
					break;
				}
			}
		}
		
		m_MyInventory.DelItem(m_CurCategory, m_CurSelItemKey);
		
		// Removes the selected entry from the scroll list directly, so the view matches without a
		// full rebuild.
		list.RemoveItem(list.SelectedItem, true);
		
		GameObject Item = m_MyDB.GetItem( m_CurSelItemKey );
		int PayBack = Item.GetComponent<DF_ItemIcon>().Price;
		// The refund is a tenth of the price with integer division, passed as a positive gold
		// change.
		m_MySceneMng.UpdateGold(PayBack / 10);
	}
	
	public void SetItemList( string Category )
	{
		// The list is cleared for any category, but only the three known names refill it and
		// update m_CurCategory.
		list.ClearList(true);
		
		if ( Category == "Weapon" )
		{
			m_bClickTest = false;
			m_bSubMenu = false;
			
			m_CurCategory = Category;
			m_MySceneMng.ChangeInventoryTab(Category);
			for ( int i=0; i < WeaponItemCount; i++ )
			{
				if ( WeaponList[i] != null )
				{
					UIListItem Item = list.CreateItem( WeaponList[i], string.Empty ) as UIListItem;
					// Stores the Key as the entry's data, which ItemClick reads back.
					Item.data = WeaponList[i].GetComponent<DF_ItemIcon>().Key;
					Vector3 ItemScale = Item.transform.localScale;
					// Applies the screen scale to each new entry's own scale.
					Item.transform.localScale = new Vector3(ItemScale.x * fUIScaleW, ItemScale.y * fUIScaleH, 1.0f);
				}
			}
		}

		if ( Category == "Shoes" )
		{
			m_bClickTest = false;
			m_bSubMenu = false;
			
			m_CurCategory = Category;
			m_MySceneMng.ChangeInventoryTab(Category);
			for ( int i=0; i < ShoesItemCount; i++ )
			{
				if ( ShoesList[i] != null )
				{
					UIListItem Item = list.CreateItem( ShoesList[i], string.Empty ) as UIListItem;
					Item.data = ShoesList[i].GetComponent<DF_ItemIcon>().Key;
					Vector3 ItemScale = Item.transform.localScale;
					Item.transform.localScale = new Vector3(ItemScale.x * fUIScaleW, ItemScale.y * fUIScaleH, 1.0f);
				}
			}
		}
		
		if ( Category == "Ring" )
		{
			m_bClickTest = false;
			m_bSubMenu = false;
			
			m_CurCategory = Category;
			m_MySceneMng.ChangeInventoryTab(Category);
			for ( int i=0; i < RingItemCount; i++ )
			{
				if ( RingList[i] != null )
				{
					UIListItem Item = list.CreateItem( RingList[i], string.Empty ) as UIListItem;
					Item.data = RingList[i].GetComponent<DF_ItemIcon>().Key;
					Vector3 ItemScale = Item.transform.localScale;
					Item.transform.localScale = new Vector3(ItemScale.x * fUIScaleW, ItemScale.y * fUIScaleH, 1.0f);
				}
			}
		}
	}
	
	public bool AddItem( string Category, int iKey )
	{
		int ret = m_MyInventory.AddItem( Category, iKey );
		
		if ( ret == 1 )
		{
			GameObject Item = m_MyDB.GetItem( iKey );
			
			m_MySceneMng.UpdateGold(-Item.GetComponent<DF_ItemIcon>().Price);
			// After a successful add, the price is subtracted through UpdateGold and every list is
			// rebuilt from the hero inventory.
			InitList();
		}
		
		return true;
	}
}
