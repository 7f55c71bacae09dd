/*
 * Draws an inventory panel with three tabs (weapon, shoes, ring), a three-column grid of item
 * icons and the player's gold, in a 960x640 layout scaled to the screen. InitList turns the item
 * codes held by DF_HeroInventory into item objects fetched from DF_DataBase, and OnGUI draws them
 * every frame. Clicking an icon clears other selections through the parent DF_InventoryScene and
 * shows that item in DF_ItemInfo. AddItem and SellItem change the stored inventory and the gold,
 * saving gold through the database.
 */
using UnityEngine;

public class DF_Inventory : MonoBehaviour
{
	private DF_DataBase m_MyDB;
	private DF_ItemInfo m_ItemInfoView;
	private DF_InventoryScene m_MyManager;
	public DF_HeroInventory m_MyInventory;
	
	/// <summary>
	/// Passed to DF_ItemInfo.SetInfo on every selection change; DF_InventoryScene assigns it right
	/// after instantiating this object.
	/// </summary>
	public int m_MyType = -1;
	
	/// <summary>
	/// Local copy of gold, read once when the database is found; AddItem and SellItem change it and
	/// save it back.
	/// </summary>
	private int m_iMyGold;
	public Texture InventoryBG;
	public Texture BtnBG;
	public Texture[] m_SelTabList;
	
	public GUIStyle m_WeaponBtn;
	public GUIStyle m_ShoesBtn;
	public GUIStyle m_RingBtn;
	
	public Texture GoldIcon;
	public Texture[] Numlist;
	
	public GameObject[] WeaponList;
	public GameObject[] ShoesList;
	public GameObject[] RingList;
	
	/// <summary>
	/// 0 is weapon, 1 is shoes and 2 is ring; this picks the list DrawCategory shows and the tab
	/// drawn as highlighted.
	/// </summary>
	private int m_iCurInventoryTab;
	public Texture m_tBlankSlot;
	
	public int WeaponItemCount = 6;
	public int ShoesItemCount = 6;
	public int RingItemCount = 6;
	public Texture m_tSelectBox;
	/// <summary>
	/// Position in the drawn grid, not an index into WeaponList: null entries are skipped when
	/// drawing, so the order counts only icons actually drawn. A value of -1 means nothing is
	/// selected.
	/// </summary>
	public int m_iCurSelNum = -1;
	
	/// <summary>
	/// These stay 1.0 here because OnGUI already scales everything through GUI.matrix.
	/// </summary>
	private float fUIScaleW = 1.0f;
	private float fUIScaleH = 1.0f;
	
	// Use this for initialization
	void Start () 
	{
		InitDB();
		
		// This object must be a child of a DF_InventoryScene whose MyItemInfo is set; that
		// component assigns both before this Start runs.
		m_MyManager = transform.parent.gameObject.GetComponent<DF_InventoryScene>();
		m_ItemInfoView = m_MyManager.MyItemInfo.GetComponent<DF_ItemInfo>();
	}
	
	void InitDB()
	{
		GameObject DataBase = GameObject.Find("DF_DataBase");
		
		if ( DataBase != null )
		{
			m_MyDB = DataBase.GetComponent<DF_DataBase>();
			m_iMyGold = m_MyDB.GetCurGold();
		}
	}
	
	/// <summary>
	/// Fills each array at the same index as the matching hero slot. Slots whose code is 0, or that
	/// the database does not return, keep their previous entry. Each array must hold at least 12
	/// entries, the length of the hero lists.
	/// </summary>
	public void InitList()
	{
		if ( m_MyDB == null )
			InitDB();
		
		int Slot = 0;
		foreach ( int ItemKey in m_MyInventory.m_WeaponList )
		{
			if ( ItemKey != 0 )
			{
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
				GameObject RingInfo = m_MyDB.GetItem( ItemKey );
				if ( RingInfo != null )
					RingList[Slot] = RingInfo;
			}
			Slot++;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Retried every frame because the DF_DataBase object may not exist yet when Start runs;
		// gold is read only at the moment the lookup succeeds.
		if ( m_MyDB == null )
			InitDB();
	}
	
	void OnGUI()
	{
		float UIWidth = 960;
		float UIheight = 640;
		// Scales the fixed 960x640 layout to the screen; on a 1920x1280 screen every rect is drawn
		// twice as large.
		GUI.matrix = Matrix4x4.TRS(
			Vector3.zero,
			Quaternion.identity,
			new Vector3(
			Screen.width/ UIWidth,
			Screen.height/ UIheight,
			1));
		
		DrawInventory();
		DrawGold();
	}
	
	void DrawGold()
	{
		int ImgPosX = 40;
		int ImgPosY = 570;
		
		GUI.DrawTexture(new Rect(ImgPosX, ImgPosY, GoldIcon.width, GoldIcon.height), GoldIcon);
		ImgPosX += GoldIcon.width;
		ImgPosY += 10;
		int iMyGold = m_iMyGold;
		
		int iDigit = 0;
		// Counts digits by comparing against 1, 10, 100 and so on: 345 passes 1, 10 and 100 and
		// stops at 1000, giving 3. Zero passes none, so it is forced to one digit below.
		for ( int i=1; ; i*=10 )
		{
			if ( iMyGold >= i )
				iDigit ++;
			else
				break;
		}
		if ( iDigit == 0 ) iDigit = 1;
		
		int[] GoldDigit = new int[iDigit];
		// Fills from the last digit backwards: 345 puts 5 at index 2, 4 at index 1 and 3 at index
		// 0, each drawn 26 units apart. Numlist therefore needs one texture per digit, 0 to 9, in
		// order.
		for ( int i=iDigit-1; i>-1; i-- )
		{
			GoldDigit[i] = iMyGold % 10;
			iMyGold /= 10;
			
			GUI.DrawTexture(new Rect((ImgPosX + i * 26) * fUIScaleW, ImgPosY * fUIScaleH, 32*fUIScaleW, 32*fUIScaleH), Numlist[GoldDigit[i]]);
		}
	}
	
	void DrawInventory()
	{
		GUI.DrawTexture(new Rect(30 * fUIScaleW, 310 * fUIScaleH, InventoryBG.width*fUIScaleW, InventoryBG.height*fUIScaleH), InventoryBG);
		int PosX = 80;
		int PosY = 380;
		
		// Only the two inactive tabs are drawn as buttons; clicking one clears the selection and
		// the info view before switching tabs.
		if ( m_iCurInventoryTab != 0 )
		{
			if ( GUI.Button(new Rect(PosX, PosY, 113, 41), string.Empty, m_WeaponBtn))
			{
				m_iCurSelNum = -1;
				m_ItemInfoView.SetInfo( -1, m_MyType );
				m_iCurInventoryTab = 0;
			}
		}

		if ( m_iCurInventoryTab != 1 )
		{
			if ( GUI.Button(new Rect(PosX, PosY + 50, 113, 41), string.Empty, m_ShoesBtn))
			{
				m_iCurSelNum = -1;
				m_ItemInfoView.SetInfo( -1, m_MyType );
				m_iCurInventoryTab = 1;
			}
		}

		if ( m_iCurInventoryTab != 2 )
		{
			if ( GUI.Button(new Rect(PosX, PosY + 100, 113, 41), string.Empty, m_RingBtn))
			{
				m_iCurSelNum = -1;
				m_ItemInfoView.SetInfo( -1, m_MyType );
				m_iCurInventoryTab = 2;
			}
		}
		// The active tab is drawn as a plain texture in its own row; for rings (tab 2) that is y
		// 380 + 100 = 480.
		GUI.DrawTexture(new Rect(PosX,PosY + m_iCurInventoryTab*50, 113, 41), BtnBG);
		GUI.DrawTexture(new Rect(PosX,PosY + m_iCurInventoryTab*50, 113, 41), m_SelTabList[m_iCurInventoryTab]);
		
		DrawCategory();
		
		// Uses the same three-column grid as DrawCategory: selection 4 is column 1, row 1, so the
		// box sits at x 350, y 435.
		if ( m_iCurSelNum > -1 )
			GUI.DrawTexture(new Rect(250 + 100*(m_iCurSelNum % 3), 325 + 110*(m_iCurSelNum / 3), 100, 100), m_tSelectBox);
	}
	
	void DrawCategory()
	{
		int PosX = 250;
		int PosY = 325;
		
		// Six empty slot backgrounds are drawn first; icons past the sixth go to further rows
		// below them.
		for ( int i=0; i<6; i++ )
		{
			GUI.DrawTexture(new Rect(PosX + 5 + 100*(i % 3), PosY + 5 + 110*(i / 3), 90, 90), m_tBlankSlot);
		}
		
		switch ( m_iCurInventoryTab )
		{
		case 0:
			int WeaponOrder = 0;
			foreach ( GameObject Weapon in WeaponList )
			{
				if ( Weapon == null )
					continue;
				DF_ItemIcon WeaponInfo = Weapon.GetComponent<DF_ItemIcon>();
				
				GUIStyle Weapon_Style = new GUIStyle();
				// Icon must be a Texture2D, or this cast throws.
				Weapon_Style.normal.background = (Texture2D)WeaponInfo.Icon;
				
				if ( GUI.Button(new Rect(PosX + 100*(WeaponOrder % 3),
				PosY + 110*(WeaponOrder / 3),
				100, 100), string.Empty, Weapon_Style) )
				{
					// Other selections are cleared first, because ResetItemView also sets
					// m_iCurSelNum to -1; the new index is set after it.
					m_MyManager.ResetItemView();
					m_iCurSelNum = WeaponOrder;
					m_ItemInfoView.SetInfo( WeaponInfo.Key, m_MyType );
				}
				
				WeaponOrder++;
				
			}
			break;
		case 1:
			int ShoesOrder = 0;
			foreach ( GameObject Shoes in ShoesList )
			{
				if ( Shoes == null )
					continue;
				DF_ItemIcon ShoesInfo = Shoes.GetComponent<DF_ItemIcon>();
				
				GUIStyle Shoes_Style = new GUIStyle();
				Shoes_Style.normal.background = (Texture2D)ShoesInfo.Icon;
				
				if ( GUI.Button(new Rect(PosX + 100*(ShoesOrder % 3),
				PosY + 110*(ShoesOrder / 3),
				100, 100), string.Empty, Shoes_Style) )
				{
					m_MyManager.ResetItemView();
					m_iCurSelNum = ShoesOrder;
					m_ItemInfoView.SetInfo( ShoesInfo.Key, m_MyType );
				}
				
				ShoesOrder++;
			}
			break;
		case 2:
			int RingOrder = 0;
			foreach ( GameObject Ring in RingList )
			{
				if ( Ring == null )
					continue;
				DF_ItemIcon RingInfo = Ring.GetComponent<DF_ItemIcon>();
				
				GUIStyle Ring_Style = new GUIStyle();
				Ring_Style.normal.background = (Texture2D)RingInfo.Icon;
				
				if ( GUI.Button(new Rect(PosX + 100*(RingOrder % 3),
				PosY + 110*(RingOrder / 3),
				100, 100), string.Empty, Ring_Style) )
				{
					m_MyManager.ResetItemView();
					m_iCurSelNum = RingOrder;
					m_ItemInfoView.SetInfo( RingInfo.Key, m_MyType );
				}
				
				RingOrder++;
			}
			break;
		}
	}
	
	/// <summary>
	/// Uses the DF_HeroInventory on this same GameObject rather than m_MyInventory. On success the
	/// item's Price is deducted from gold and saved; the drawn lists are not rebuilt here.
	/// </summary>
	public bool AddItem( string Category, int iKey )
	{
		int ret = GetComponent<DF_HeroInventory>().AddItem( Category, iKey );
		
		if ( ret == 1 )
		{
			GameObject Item = m_MyDB.GetItem( iKey );
			
			m_iMyGold -= Item.GetComponent<DF_ItemIcon>().Price;
			
			m_MyDB.SaveGold( m_iMyGold );
		}
		
		return ret == 1;
	}
	
	public void SellItem( string Category, int iKey )
	{
		if ( Category == "Weapon" )
		{
			// Only the first WeaponItemCount entries are searched, and only the first match is
			// cleared.
			for ( int i=0; i < WeaponItemCount; i++ )
			{
				if ( WeaponList[i] == null )
					continue;
				int Key = WeaponList[i].GetComponent<DF_ItemIcon>().Key;
				if ( Key == iKey )
				{
					WeaponList[i] = null;
					break;
				}
			}
		}
		
		if ( Category == "Shoes" )
		{
			for ( int i=0; i < ShoesItemCount; i++ )
			{
				if ( ShoesList[i] == null )
					continue;
				
				int Key = ShoesList[i].GetComponent<DF_ItemIcon>().Key;
				if ( Key == iKey )
				{
					ShoesList[i] = null;
					break;
				}
			}
		}
		
		if ( Category == "Ring" )
		{
			for ( int i=0; i < RingItemCount; i++ )
			{
				if ( RingList[i] == null )
					continue;
				
				int Key = RingList[i].GetComponent<DF_ItemIcon>().Key;
				if ( Key == iKey )
				{
					RingList[i] = null;
					break;
				}
			}
		}
		
		// Also clears the stored slot and its prefs.
		GetComponent<DF_HeroInventory>().DelItem( Category, iKey );
		
		GameObject Item = m_MyDB.GetItem( iKey );
		int PayBack = Item.GetComponent<DF_ItemIcon>().Price;
		// The refund is a tenth of the price with integer division: a price of 250 returns 25, and
		// a price under 10 returns nothing.
		m_iMyGold += PayBack / 10;
		
		m_MyDB.SaveGold( m_iMyGold );
		
		m_MyManager.ResetItemView();
	}
}
