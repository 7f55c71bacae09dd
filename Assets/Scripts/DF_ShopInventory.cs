/*
 * Runs the equipment, inventory and shop screen. InitDB loads the hero's name, level, gold and
 * equipped item keys from the database object, and Update calls it again each frame until that
 * object is found. OnGUI draws the equipped icons, the inventory and shop category tabs, the gold
 * total and the scene buttons, all scaled from a 480x320 layout. Tab clicks pass the category
 * string to the inventory or shop controller, while BuyItem and UpdateGold let other code check
 * and change the gold, which UpdateGold saves.
 */
using UnityEngine;

public class DF_ShopInventory : MonoBehaviour 
{
	DF_DataBase m_MyDB;
	
	string m_HeroName = "";
	int m_iHeroLevel;
	
	/// <summary>
	/// Cached gold total, changed only through UpdateGold, which also writes it back to the
	/// database.
	/// </summary>
	int m_iMyGold = 0;
	
	public GameObject Loading;
	public GUIStyle[] m_WeaponIconList; // 쓰지는 않지만 임시적으로 아이콘 위에 아이템 타입같은거 올릴려고 만들어둠
	
	public DF_ShopItemListCtrl m_MyShop;
	public DF_InventoryManager m_MyInventory;
	
	public int m_iWeaponKey;
	public int m_iShoesKey;
	public int m_iRingKey;
	
	public Texture tWeapon;
	public Texture tShoes;
	public Texture tRing;
	
	public GUIStyle m_btnPrev;
	public GUIStyle m_btnNext;
	
	/// <summary>
	/// Category names of the open inventory and shop tabs; the same strings are passed to
	/// SetItemList and used in OnChangeEquip.
	/// </summary>
	string m_InventoryTap = "Weapon";
	string m_ShopTap = "Weapon";
	
	// 해상도 스케일 조절을 위해
	float fUIScaleW = 1.0f;
	float fUIScaleH = 1.0f;
	
	
	void InitDB()
	{
		// Scale factors against a 480x320 layout, e.g. a 960x640 screen gives 2 on both axes.
		fUIScaleW = Screen.width / 480.0f;
		fUIScaleH = Screen.height / 320.0f;
			
		GameObject goTemp = GameObject.Find("DF_DataBase");
		
		if(goTemp != null)
		{
			m_MyDB = goTemp.GetComponent<DF_DataBase>();
			
			m_HeroName = m_MyDB.GetHeroName();
			
			m_iHeroLevel = m_MyDB.GetHeroLevel();
			
			m_iMyGold = m_MyDB.GetCurGold();
			
			m_iWeaponKey = m_MyDB.GetHeroEquip("Weapon");
			m_iShoesKey = m_MyDB.GetHeroEquip("Shoes");
			m_iRingKey = m_MyDB.GetHeroEquip("Ring");
			
			// Loads the icons of the equipped items; a key of 0 or less leaves that slot without
			// an icon.
			this.OnChangeEquip("Weapon", m_iWeaponKey);
			this.OnChangeEquip("Shoes", m_iShoesKey);
			this.OnChangeEquip("Ring", m_iRingKey);
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		this.InitDB();
		
		// Both lists open on the shop's starting tab, "Weapon", which also matches the inventory's
		// starting tab.
		m_MyShop.SetItemList(m_ShopTap);
		m_MyInventory.SetItemList(m_ShopTap);
	}
	
	/// <summary>
	/// Sets the key and icon for a known item key; a key of 0 or less or an unknown category
	/// changes nothing. The database must be loaded and the item must have a DF_ItemIcon component.
	/// </summary>
	public void OnChangeEquip(string Category, int iKey)
	{
		if(Category == "Weapon" && iKey > 0)
		{
			m_iWeaponKey = iKey;
			GameObject goTemp = m_MyDB.GetItem(iKey);
			tWeapon = goTemp.GetComponent<DF_ItemIcon>().Icon;
		}
		if(Category == "Shoes" && iKey > 0)
		{
			m_iShoesKey = iKey;
			GameObject goTemp = m_MyDB.GetItem(iKey);
			tShoes = goTemp.GetComponent<DF_ItemIcon>().Icon;
		}
		if(Category == "Ring" && iKey > 0)
		{
			m_iRingKey = iKey;
			GameObject goTemp = m_MyDB.GetItem(iKey);
			tRing = goTemp.GetComponent<DF_ItemIcon>().Icon;
		}
	}
	
	/// <summary>
	/// Reads the equipped key for the category from the database again. When none is equipped (key
	/// 0 or less) the icon is cleared but the stored key keeps its last value.
	/// </summary>
	public void OnChangeEquip(string Category)
	{
		int itemKey = m_MyDB.GetHeroEquip(Category);
		
		if(Category == "Weapon")
		{
			if(itemKey > 0)
			{
				m_iWeaponKey = itemKey;
				GameObject goTemp = m_MyDB.GetItem(itemKey);
				tWeapon = goTemp.GetComponent<DF_ItemIcon>().Icon;
			}
			else
			{
				tWeapon = null;
			}
		}
		if(Category == "Shoes")
		{
			if(itemKey > 0)
			{
				m_iShoesKey = itemKey;
				GameObject goTemp = m_MyDB.GetItem(itemKey);
				tShoes = goTemp.GetComponent<DF_ItemIcon>().Icon;
			}
			else
			{
				tShoes = null;
			}
		}
		if(Category == "Ring")
		{
			if(itemKey > 0)
			{
				m_iRingKey = itemKey;
				GameObject goTemp = m_MyDB.GetItem(itemKey);
				tRing = goTemp.GetComponent<DF_ItemIcon>().Icon;
			}
			else
			{
				tRing = null;
			}
		}
	}
	
	/// <summary>
	/// Retries the lookup every frame while the database object is missing, so the scale and hero
	/// data may be filled in some frames after Start.
	/// </summary>
	void Update () 
	{
		if(m_MyDB == null)
			InitDB();
	}
	
	void OnGUI()
	{
		this.DrawEquip();
		
		this.DrawInventory();
		
		this.DrawShop();
		
		// The gold box and buttons are placed from the bottom-right corner of the screen, with
		// offsets scaled like the rest of the layout.
		GUI.Box(new Rect(Screen.width - 210 * fUIScaleW, Screen.height - 100 * fUIScaleH, 200 * fUIScaleW, 24 * fUIScaleH), "Gold: " + m_iMyGold);
		if (GUI.Button (new Rect (Screen.width - 110 * fUIScaleW, Screen.height - 50 * fUIScaleH, 85 * fUIScaleW, 41 * fUIScaleH) , "" , m_btnNext ) ) 
		{
			Instantiate(Loading);
			Application.LoadLevelAsync("DF_TowerShop");
		}
		
		if (GUI.Button (new Rect (Screen.width - 200 * fUIScaleW, Screen.height - 50 * fUIScaleH, 85 * fUIScaleW, 41 * fUIScaleH) , "" , m_btnPrev ) ) 
		{
			Instantiate(Loading);
			Application.LoadLevelAsync("DF_Lobby");
		}
	}
	
	void DrawEquip()
	{
		// The equipment block starts 216 layout units down, i.e. 432 pixels on a 640-pixel-high
		// screen.
		int iBasePosY = (int)(216 * fUIScaleH);
		GUI.Box(new Rect(10 * fUIScaleW,iBasePosY ,211 * fUIScaleW, 32 * fUIScaleH), m_HeroName + " (Level "+ m_iHeroLevel +" Knight)");
		GUI.Box(new Rect(10 * fUIScaleW, iBasePosY + 34 * fUIScaleH, 64 * fUIScaleW, 64 * fUIScaleH), "Weapon");
		GUI.Box(new Rect(83 * fUIScaleW, iBasePosY + 34 * fUIScaleH, 64 * fUIScaleW, 64 * fUIScaleH), "Shoes");
		GUI.Box(new Rect(156 * fUIScaleW, iBasePosY + 34 * fUIScaleH, 64 * fUIScaleW, 64 * fUIScaleH), "Ring");
		
		if(tWeapon != null)
			GUI.DrawTexture(new Rect(10 * fUIScaleW, iBasePosY + 34 * fUIScaleH, 64 * fUIScaleW, 64 * fUIScaleH), tWeapon);
		if(tShoes != null)
			GUI.DrawTexture(new Rect(83 * fUIScaleW, iBasePosY + 34 * fUIScaleH, 64 * fUIScaleW, 64 * fUIScaleH), tShoes);
		if(tRing != null)
			GUI.DrawTexture(new Rect(156 * fUIScaleW, iBasePosY + 34 * fUIScaleH, 64 * fUIScaleW, 64 * fUIScaleH), tRing);
	}
	
	void DrawInventory()
	{
		int iBasePosY = (int)(110 * fUIScaleH);
		GUI.Box(new Rect(10 * fUIScaleW, iBasePosY, 100 * fUIScaleW, 32 * fUIScaleH), "Inventory");
		
		// The open tab is drawn as an inert box, so only the other tabs can be clicked and trigger
		// a reload of the list.
		if(m_InventoryTap == "Weapon")
		{
			GUI.Box(new Rect(112 * fUIScaleW, iBasePosY, 70 * fUIScaleW, 32 * fUIScaleH), "Weapon");
		}
		else if (GUI.Button (new Rect (112 * fUIScaleW, iBasePosY, 70 * fUIScaleW, 32 * fUIScaleH), "Weapon")) 
		{
			m_InventoryTap = "Weapon";
			m_MyInventory.SetItemList(m_InventoryTap);
		}
		
		if(m_InventoryTap == "Shoes")
		{
			GUI.Box(new Rect(184 * fUIScaleW, iBasePosY, 70 * fUIScaleW, 32 * fUIScaleH), "Shoes");
		}
		else if (GUI.Button (new Rect (184 * fUIScaleW, iBasePosY, 70 * fUIScaleW, 32 * fUIScaleH), "Shoes")) 
		{
			m_InventoryTap = "Shoes";
			m_MyInventory.SetItemList(m_InventoryTap);
		}
		
		if(m_InventoryTap == "Ring")
		{
			GUI.Box(new Rect(256 * fUIScaleW, iBasePosY, 70 * fUIScaleW, 32 * fUIScaleH), "Ring");
		}
		else if (GUI.Button (new Rect (256 * fUIScaleW, iBasePosY, 70 * fUIScaleW, 32 * fUIScaleH), "Ring")) 
		{
			m_InventoryTap = "Ring";
			m_MyInventory.SetItemList(m_InventoryTap);
		}		
	}
	void DrawShop()
	{
		int iBasePosY = (int)(4 * fUIScaleH);
		
		GUI.Box(new Rect(10 * fUIScaleW, iBasePosY, 100 * fUIScaleW, 32 * fUIScaleH), "Shop");
		
		if(m_ShopTap == "Weapon")
		{
			GUI.Box(new Rect(112 * fUIScaleW, iBasePosY, 70 * fUIScaleW, 32 * fUIScaleH), "Weapon");
		}
		else if (GUI.Button (new Rect (112 * fUIScaleW, iBasePosY, 70 * fUIScaleW, 32 * fUIScaleH), "Weapon")) 
		{
			m_ShopTap = "Weapon";
			m_MyShop.SetItemList(m_ShopTap);
		}
		
		if(m_ShopTap == "Shoes")
		{
			GUI.Box(new Rect(184 * fUIScaleW, iBasePosY, 70 * fUIScaleW, 32 * fUIScaleH), "Shoes");
		}
		else if (GUI.Button (new Rect (184 * fUIScaleW, iBasePosY, 70 * fUIScaleW, 32 * fUIScaleH), "Shoes")) 
		{
			m_ShopTap = "Shoes";
			m_MyShop.SetItemList(m_ShopTap);
		}
		
		if(m_ShopTap == "Ring")
		{
			GUI.Box(new Rect(256 * fUIScaleW, iBasePosY, 70 * fUIScaleW, 32 * fUIScaleH), "Ring");
		}
		else if (GUI.Button (new Rect (256 * fUIScaleW, iBasePosY, 70 * fUIScaleW, 32 * fUIScaleH), "Ring")) 
		{
			m_ShopTap = "Ring";
			m_MyShop.SetItemList(m_ShopTap);
		}
	}
	
	// 인벤토리 탭 체인지 하는 부분. 아이템 업데이트 입히는 것은 인벤토리에서 구현함.
	public void ChangeInventoryTab(string Category)
	{
		// Only records the tab name, so the tab buttons redraw to match; it does not call
		// SetItemList.
		if(m_InventoryTap != Category)
		{
			// 인벤토리 탭이 다르니까 바꿔줌. 인벤토리 리스트 받아오는건 Inspector의 인벤토리매니저에서 따로 함.
			m_InventoryTap = Category;
		}
	}
	
	/// <summary>
	/// Only checks that the gold covers the price: with 100 gold a price of 100 passes and 101
	/// fails. Nothing is deducted here.
	/// </summary>
	public bool BuyItem(int iPrice)
	{
		if(m_iMyGold - iPrice >= 0)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Adds the amount and saves the new total, so a purchase needs a negative amount, e.g. -30
	/// turns 100 into 70.
	/// </summary>
	public void UpdateGold(int iGold)
	{
		m_iMyGold += iGold;
		m_MyDB.SaveGold(m_iMyGold);
	}
}
