/*
 * Drives the lobby inventory screen: it lists the hero's weapons, shoes and rings, shows details
 * of the selected item, and lets the player equip or sell it. Update waits until the lobby main
 * object and its database exist, then runs SetEquip, InitList and EquipCheck once to build the
 * lists. Items are stored as integer codes of key * 10 + grade, and each one is turned into a
 * GameObject through the database. OnGUI then redraws the tabs, grid, detail panel and equipped
 * slots every frame from the shared list fields and the current category and selection. Every
 * click is ignored while the main object's tutorial flag is set.
 */
using UnityEngine;


public class DF_Lobby_Inventory : MonoBehaviour 
{
  public GameObject Tutoral;
	public DF_HeroCostume m_MyHeroCostume;
	
	//Main Fonts
	public GUIStyle MyFont;
	public GUIStyle MyFont2;
	public GUIStyle MyFont3;
	
	//Option Contents
	public string[] OptionContents;
	
	//Components
	private DF_Lobby_Main m_MyMain;
	
	//Variables
	private bool m_bDataload = false;

	//Scene Objects
	public GameObject ItemList;
	public GameObject EquipList;
	public DF_HeroInventory m_MyInventory;
	
	//Textures
	public Texture2D[] NumList;
	/// <summary>
	/// NumList supplies grade badges and is indexed by grade. NumList2 supplies the digits 0–9 used
	/// by DrawCount.
	/// </summary>
	public Texture2D[] NumList2;
	public Texture2D InventoryBG;
	public Texture2D SelectIcon;
	public Texture2D EquipMark;
	public Texture2D EmptyBox;

	//Button Fonts
	public GUIStyle btnWeapon;
	public GUIStyle btnRing;
	public GUIStyle btnShoes;
	public GUIStyle btnSell;
	public GUIStyle btnEquip;
	public Texture2D SelectBox;
	
	//Items
	public GameObject[] WeaponList;
	public GameObject[] ShoesList;
	public GameObject[] RingList;
	
	/// <summary>
	/// These hold the currently equipped item objects, filled by SetEquip. EquipCheck and the Sell
	/// branch compare against them.
	/// </summary>
	public GameObject EquipWeapon;
	public GameObject EquipShoes;
	public GameObject EquipRing;
	public Texture2D MP_Icon;
	
	//Private 
	private int m_iCurCategory;
	private int m_iCurSelectNum;
	private int m_iCurMpCount;
	private DF_ItemIcon m_CurSelectIcon;

	
	void Start() 
	{	

	}

	
	/// <summary>
	/// Finds the lobby main object by name. Until it exists, m_MyMain stays null and Update keeps
	/// calling this every frame.
	/// </summary>
	private void InitData()
	{
		GameObject MyMain = GameObject.Find("Lobby_Main");
		
		if( MyMain != null )
		{
			m_MyMain = MyMain.GetComponent<DF_Lobby_Main>();
			m_iCurMpCount = m_MyMain.m_MyDB.GetCurMp();
		}
	}
	
	/// <summary>
	/// Sets the Equip flag on the first icon in each list whose key and grade both match the
	/// equipped object. Because of the break, only one icon per category is flagged even if several
	/// copies match. The flags are not cleared here, so ResetEquipMark must run first.
	/// </summary>
	void EquipCheck()
	{

		Debug.Log("Equip Check");
		
		if( EquipWeapon != null )
		{
			
			foreach( GameObject Weapon in WeaponList )
			{
				if( Weapon == null )
					continue;
				
				DF_ItemIcon MyIcon = Weapon.GetComponent<DF_ItemIcon>();
				
				if( MyIcon.Key == EquipWeapon.GetComponent<DF_ItemIcon>().Key &&
				  MyIcon.Grade == EquipWeapon.GetComponent<DF_ItemIcon>().Grade )
				{
					MyIcon.Equip = true;
					break;
				}
			}
			
		}
		
		
		if( EquipShoes != null )
		{
			
			foreach( GameObject Shoes in ShoesList )
			{
				if( Shoes == null )
					continue;
				
				DF_ItemIcon MyIcon = Shoes.GetComponent<DF_ItemIcon>();
				
				if( MyIcon.Key == EquipShoes.GetComponent<DF_ItemIcon>().Key &&
				  MyIcon.Grade == EquipShoes.GetComponent<DF_ItemIcon>().Grade )
				{
					MyIcon.Equip = true;
					break;
				}
			}
			
		}
		
		if( EquipRing != null )
		{
			
			foreach( GameObject Ring in RingList )
			{
				if( Ring == null )
					continue;
				
				DF_ItemIcon MyIcon = Ring.GetComponent<DF_ItemIcon>();
				
				if( MyIcon.Key == EquipRing.GetComponent<DF_ItemIcon>().Key &&
				  MyIcon.Grade == EquipRing.GetComponent<DF_ItemIcon>().Grade )
				{
					MyIcon.Equip = true;
					break;
				}
			}
			
		}
	}
	
	/// <summary>
	/// Rebuilds all three lists from the inventory's code arrays. It then selects the first icon of
	/// the current category and recomputes the equip marks, and Sell calls it again after an item
	/// is removed.
	/// </summary>
	public void InitList()
	{
		Debug.Log("Init List");
		int i;

		// The lists are assumed to hold at least 12 slots.
		for( i = 0 ; i < 12 ; i++ )WeaponList[i] = null;
		for( i = 0 ; i < 12 ; i++ )ShoesList[i] = null;
		for( i = 0 ; i < 12 ; i++ )RingList[i] = null;
		
		// Load Weapon
		int count = 0;
		
		foreach( int weapon in m_MyInventory.m_WeaponList )
		{
			if( weapon != 0 )
			{
				// For example, code 1234 splits into key 123 and grade 4, so a grade is always a
				// single digit from 0 to 9.
				int key = weapon/10;
				int grade = weapon%10;
				
				GameObject item = m_MyMain.m_MyDB.GetItem(key);
				
				if( item != null )
				{
					WeaponList[count] = item;
					
					// Each loaded object is parented under ItemList and deactivated. It is only
					// drawn through OnGUI from its icon data, never shown in the scene.
					WeaponList[count].transform.parent = ItemList.transform;
					WeaponList[count].active = false;
					
					WeaponList[count].GetComponent<DF_ItemIcon>().Grade = grade;
				}
			}
			
			// The count advances for empty entries too, so slot index equals inventory index and
			// gaps stay as nulls.
			count++;
		}
		
		// Load Shoes
		count = 0;
		
		foreach( int shoes in m_MyInventory.m_ShoesList )
		{
			if( shoes != 0 )
			{
				int key = shoes/10;
				int grade = shoes%10;
				
				GameObject item = m_MyMain.m_MyDB.GetItem(key);
				
				if( item != null )
				{
					ShoesList[count] = item;
					
					ShoesList[count].transform.parent = ItemList.transform;
					ShoesList[count].active = false;
					
					ShoesList[count].GetComponent<DF_ItemIcon>().Grade = grade;
				}
			}
			
			count++;
		}
		
		// Load Ring
		count = 0;
		
		foreach( int ring in m_MyInventory.m_RingList )
		{
			if( ring != 0 )
			{
				int key = ring/10;
				int grade = ring%10;
				
				GameObject item = m_MyMain.m_MyDB.GetItem(key);
				
				if( item != null )
				{
					RingList[count] = item;
					
					RingList[count].transform.parent = ItemList.transform;
					RingList[count].active = false;
					
					RingList[count].GetComponent<DF_ItemIcon>().Grade = grade;
				}
			}
			
			count++;
		}
		
		SetFirstIcon(m_iCurCategory);
		
		ResetEquipMark("Weapon");
		ResetEquipMark("Shoes");
		ResetEquipMark("Ring");
		
		EquipCheck();
	}
	
	/// <summary>
	/// Reads the three equipped codes from the database and loads an object for each. When GetItem
	/// returns null for a code, the matching Equip field keeps whatever it held before.
	/// </summary>
	private void SetEquip()
	{
		Debug.Log("Set Equip");
		//Set Equip Weapon
		int heroequipweapon = m_MyMain.m_MyDB.GetHeroEquip("Weapon");
		// The same key * 10 + grade split as in InitList applies here.
		int key = heroequipweapon/10;
		int grade = heroequipweapon%10;
		
		GameObject item = m_MyMain.m_MyDB.GetItem(key);
		
		
		if( item != null )
		{
			Debug.Log("Equip Weapon");
			EquipWeapon = item;
			EquipWeapon.active = false;
			EquipWeapon.transform.parent = EquipList.transform;
			EquipWeapon.GetComponent<DF_ItemIcon>().Grade = grade;
		}
		item = null;
		
		//Set Equip Shoes
		int heroequipshoes = m_MyMain.m_MyDB.GetHeroEquip("Shoes"); 
		key = heroequipshoes/10;
		grade = heroequipshoes%10;
		
		item = m_MyMain.m_MyDB.GetItem(key);
		
		
		
		
		if( item != null )
		{
			Debug.Log("Equip Shoes");
			EquipShoes = item;
			EquipShoes.active = false;
			EquipShoes.transform.parent = EquipList.transform;
			EquipShoes.GetComponent<DF_ItemIcon>().Grade = grade;
		}
		item = null;
		
		
		//Set Equip Ring
		int heroequipring = m_MyMain.m_MyDB.GetHeroEquip("Ring");
		Debug.Log("Equip Ring" + heroequipring);
		key = heroequipring/10;
		grade = heroequipring%10;
		
		item = m_MyMain.m_MyDB.GetItem(key);
		
		
		if( item != null )
		{
			Debug.Log("Equip Ring");
			EquipRing = item;
			EquipRing.active = false;
			EquipRing.transform.parent = EquipList.transform;
			EquipRing.GetComponent<DF_ItemIcon>().Grade = grade;
		}
		
		// The costume refresh runs after all three slots are updated, so it sees the final
		// equipment.
		m_MyHeroCostume.EquipWeapon();
	}
	
	void Update() 
	{
		if( m_MyMain == null )
		{
			InitData();
		}
		
		// The database must exist before loading. Setting the flag first makes this block run only
		// once.
		if(m_MyMain != null && m_bDataload == false && m_MyMain.m_MyDB != null )
		{
			Debug.Log("Init Iventory");
			m_bDataload = true;
			SetEquip();
			
			InitList();
			
			EquipCheck();
		}
	}
	
	
	/// <summary>
	/// Selects the first non-null icon of the given category. If the category is empty, the
	/// previous selection is left unchanged.
	/// </summary>
	void SetFirstIcon(int iType)
	{
		switch( iType )
		{
		case 0:
			
			foreach( GameObject Weapon in WeaponList )
			{
				if( Weapon != null )
				{
					m_CurSelectIcon = Weapon.GetComponent<DF_ItemIcon>();
					break;
				}
			}
			
			break;
			
		case 1:
			
			foreach( GameObject shoes in ShoesList )
			{
				if( shoes != null )
				{
					m_CurSelectIcon = shoes.GetComponent<DF_ItemIcon>();
					break;
				}
			}
			
			break;
			
		case 2:
			
			foreach( GameObject ring in RingList )
			{
				if( ring != null )
				{
					m_CurSelectIcon = ring.GetComponent<DF_ItemIcon>();
					break;
				}
			}
			
			break;
		}
		
	}

	/// <summary>
	/// Every layout value below is in a 960×640 virtual space. For example, on a 1920×1280 screen
	/// the matrix scales both axes by 2.
	/// </summary>
	void OnGUI()
	{
		float width = 960;
		float height = 640;
		
		GUI.matrix = Matrix4x4.TRS( Vector3.zero , Quaternion.identity , 
		                           new Vector3( Screen.width/width , Screen.height/height , 1 ) );
		GUI.depth = 2;
	
		GUI.DrawTexture( new Rect( 500 , 140 , 428 , 411 ) , InventoryBG );
		
		// The button is always drawn, and the tutorial check only blocks its effect. A tab click
		// resets the selection to position 0 and picks the first icon.
		if( GUI.Button( new Rect( 530 , 200, 122,30 ), "" , btnWeapon ) && !m_MyMain.m_bTutorial)
		{
			m_MyMain.MySnd.OnClick();
			m_iCurCategory = 0;
			m_iCurSelectNum = 0;
			SetFirstIcon(m_iCurCategory);
		}
		if( GUI.Button( new Rect( 665 , 200, 122,30 ), "" , btnShoes) && !m_MyMain.m_bTutorial)
		{
			m_MyMain.MySnd.OnClick();
			m_iCurCategory = 1;
			m_iCurSelectNum = 0;
			SetFirstIcon(m_iCurCategory);
		}
		if( GUI.Button( new Rect( 800 , 200, 122,30 ), "" , btnRing) && !m_MyMain.m_bTutorial)
		{
			m_MyMain.MySnd.OnClick();
			m_iCurCategory = 2;
			m_iCurSelectNum = 0;
			SetFirstIcon(m_iCurCategory);
		}
		
		// The tab marker moves 145 px per category and lands at x 505, 650 or 795.
		GUI.DrawTexture( new Rect( 505 + 145 * m_iCurCategory, 200 , 33 , 25 ) , SelectIcon );
		
		DrawEmptyBox();
		
		DrawCategory();
		
		DrawItemView();
		
		DrawEquip();
	}
	
	/// <summary>
	/// Clears the Equip flag on every loaded icon of the named category. The names match the
	/// strings passed to GetHeroEquip and compared against the item's Category.
	/// </summary>
	void ResetEquipMark( string Category )
	{

		if( Category == "Weapon" )
		{
			foreach( GameObject Weapon in WeaponList )
			{
				if( Weapon != null )
				{
					DF_ItemIcon MyIcon = Weapon.GetComponent<DF_ItemIcon>();
					MyIcon.Equip = false;
				}
			}
		}
		
		if( Category == "Shoes" )
		{
			foreach( GameObject Shoes in ShoesList )
			{
				if( Shoes != null )
				{
					DF_ItemIcon MyIcon = Shoes.GetComponent<DF_ItemIcon>();
					MyIcon.Equip = false;
				}
			}
		}
		
		if( Category == "Ring" )
		{
			foreach( GameObject Ring in RingList )
			{
				if( Ring != null )
				{
					DF_ItemIcon MyIcon = Ring.GetComponent<DF_ItemIcon>();
					MyIcon.Equip = false;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Draws the selected item's icon, name, sell price, category stat and option lines, plus the
	/// Equip and Sell buttons. The panel is drawn only while something is selected.
	/// </summary>
	void DrawItemView()
	{		
		if( m_CurSelectIcon != null )
		{
			int iCategoryPosY = -40;

			// For example, a price of 250 with a grade factor of 7 gives 250 * 7 / 10 = 175. The
			// two lines below then floor it to a multiple of ten, 170.
			int iSellPrice = (int)(m_CurSelectIcon.Price * m_MyMain.m_MyDB.GradeSellPrice[m_CurSelectIcon.Grade] / 10f );

			iSellPrice/= 10;
			iSellPrice*=10;

			GUI.DrawTexture( new Rect( 20 , 450 + iCategoryPosY , 100, 100 ) ,  m_CurSelectIcon.Icon );
			GUI.Label( new Rect( 130 , 420 , 300, 24) , m_CurSelectIcon.Name , MyFont ); 
			GUI.Label( new Rect( 130 , 520 , 300, 24) , "Sell: " + iSellPrice , MyFont2 );
			
			
			switch( m_iCurCategory )
			{
			case 0:
				// Weapons show a damage range, shoes show speed scaled by 100 (0.15 becomes 15),
				// and rings show no stat line.
				GUI.Label( new Rect( 130 , 445 , 300, 24) , "Damage " + m_CurSelectIcon.iData01 + "~" + m_CurSelectIcon.iData02  , MyFont3 );
				break;
			case 1:
				GUI.Label( new Rect( 130 , 445 , 300, 24) , "Speed "  + (m_CurSelectIcon.fData01 * 100 )  , MyFont3 );
				break;
			case 2:
				break;
			}
			
			// A negative option index means no option. Any other value indexes OptionContents
			// directly.
			if( m_CurSelectIcon.iOption1 >= 0 )
			{

				GUI.Label( new Rect( 130 , 470 , 300, 24) , OptionContents[m_CurSelectIcon.iOption1]  , MyFont3 );
			}
			
			if( m_CurSelectIcon.iOption2 >= 0 )
			{
				GUI.Label( new Rect( 130 , 495 , 300, 24) , OptionContents[m_CurSelectIcon.iOption2]  , MyFont3 );
			}
			

			
			// Because of short-circuiting, the Equip button is drawn only for unequipped items.
			// Equipping clears the category's marks, stores the new code, flags this icon, then
			// reloads the equipped objects through SetEquip.
			if( m_CurSelectIcon.Equip == false &&
			   GUI.Button( new Rect( 50 , 550, 191, 61 ), "" , btnEquip ) && !m_MyMain.m_bTutorial)
			{
				m_MyMain.MySnd.OnClick();
				ResetEquipMark(m_CurSelectIcon.Category);
				
				int code = m_CurSelectIcon.Key * 10 + m_CurSelectIcon.Grade;
			
				m_MyMain.m_MyDB.SetHeroEquip(m_CurSelectIcon.Category,code);
				m_CurSelectIcon.Equip = true;
				SetEquip();
			}
			
			// Sell is also offered only for unequipped items. It credits the floored sell price,
			// saves the gold, removes the code from the DF_HeroInventory on this same GameObject,
			// and rebuilds the lists.
			if( m_CurSelectIcon.Equip == false &&
			   GUI.Button( new Rect( 210 , 550, 191, 61 ), "" , btnSell ) && !m_MyMain.m_bTutorial)
			{
				m_MyMain.MySnd.OnClick();
				if( m_CurSelectIcon.Equip == true )
				{
					if( EquipWeapon != null && 
					   EquipWeapon.GetComponent<DF_ItemIcon>().Key == m_CurSelectIcon.Key )
					{
						EquipWeapon = null;
						
						
						int code = m_CurSelectIcon.Key * 10 + m_CurSelectIcon.Grade;
					
						m_MyMain.m_MyDB.HeroUnEquip(m_CurSelectIcon.Category,code);
					}
					
					if( EquipShoes != null && 
					   EquipShoes.GetComponent<DF_ItemIcon>().Key == m_CurSelectIcon.Key )
					{
						EquipShoes = null;
						
						
						int code = m_CurSelectIcon.Key * 10 + m_CurSelectIcon.Grade;
					
						m_MyMain.m_MyDB.HeroUnEquip(m_CurSelectIcon.Category,code);
						
						Debug.Log(m_CurSelectIcon.Category);
					}
					
					if( EquipRing != null && 
					   EquipRing.GetComponent<DF_ItemIcon>().Key == m_CurSelectIcon.Key )
					{
						EquipRing = null;
						
						int code = m_CurSelectIcon.Key * 10 + m_CurSelectIcon.Grade;
					
						m_MyMain.m_MyDB.HeroUnEquip(m_CurSelectIcon.Category,code);
					}
				}
				
				m_MyMain.m_iMyGold += iSellPrice;
				m_MyMain.m_MyDB.SaveGold( m_MyMain.m_iMyGold );
			
				gameObject.GetComponent<DF_HeroInventory>().DelItem(m_CurSelectIcon.Category,(m_CurSelectIcon.Key * 10 + m_CurSelectIcon.Grade) );
				m_CurSelectIcon.Equip = false;
				// The selection is cleared before InitList, so the rebuild selects the first
				// remaining icon of the current category.
				m_CurSelectIcon = null;
				InitList();
			}
		}
	}
	
	/// <summary>
	/// Draws the 12 grid backgrounds as 4 columns by 3 rows on a 98 px pitch. For example, i = 5
	/// gives column 1, row 1, at (623, 348).
	/// </summary>
	void DrawEmptyBox()
	{
		for( int i = 0 ; i < 12 ; i++ )
		{
			GUI.DrawTexture( new Rect( 525 + (i % 4 ) * 98 , 250 + (i/4) * 98, 82, 82 ) , EmptyBox );
		}
	}
	
	/// <summary>
	/// Draws the equipped column at x 350: ring at y 160, weapon at 260, shoes at 360, and the MP
	/// counter at 460.
	/// </summary>
	void DrawEquip()
	{
		
		GUI.DrawTexture( new Rect( 350 , 160, 92, 92 ) , EmptyBox );
		GUI.DrawTexture( new Rect( 350 , 260, 92, 92 ) , EmptyBox );
		GUI.DrawTexture( new Rect( 350 , 360, 92, 92 ) , EmptyBox );
		GUI.DrawTexture( new Rect( 350 , 460, 92, 92 ) , EmptyBox );
				
		GUIStyle  ImageButton;
		
		if( EquipRing != null )
		{
			ImageButton = new GUIStyle();
		
			ImageButton.normal.background = (Texture2D)EquipRing.GetComponent<DF_ItemIcon>().Icon;
			
			// Clicking an equipped slot switches to its category and selects the icon flagged
			// Equip. The count skips nulls, so it matches the grid positions used by DrawCategory.
			if( GUI.Button( new Rect( 350 , 160, 92, 92) , "" , ImageButton ) && !m_MyMain.m_bTutorial)
			{
				m_iCurCategory = 2;
				
				int count = 0;
				
				foreach( GameObject ring in RingList )
				{
					if( ring == null )
						continue;
					
					if( ring.GetComponent<DF_ItemIcon>().Equip == true )
					{
						m_MyMain.MySnd.OnClick();
						m_iCurSelectNum = count;
						m_CurSelectIcon = ring.GetComponent<DF_ItemIcon>();
						break;
					}
					
					count++;
				}
			}

			// A grade badge is drawn only for grades above 0, and the grade indexes NumList.
			if( EquipRing.GetComponent<DF_ItemIcon>().Grade > 0 )
			{	
				GUI.DrawTexture( new Rect(400,210,50,38) , NumList[EquipRing.GetComponent<DF_ItemIcon>().Grade] );
			}
		}
		
		if( EquipWeapon != null )
		{
			ImageButton = new GUIStyle();
		
			ImageButton.normal.background = (Texture2D)EquipWeapon.GetComponent<DF_ItemIcon>().Icon;
			
			if( GUI.Button( new Rect( 350 , 260, 92, 92) , "" , ImageButton ) && !m_MyMain.m_bTutorial)
			{
				m_iCurCategory = 0;
				
				int count = 0;
				
				foreach( GameObject Weapon in WeaponList )
				{
					if( Weapon == null )
						continue;
					
					if( Weapon.GetComponent<DF_ItemIcon>().Equip == true )
					{
						m_MyMain.MySnd.OnClick();
						m_iCurSelectNum = count;
						m_CurSelectIcon = Weapon.GetComponent<DF_ItemIcon>();
						break;
					}
					
					count++;
				}
			}
			
			if( EquipWeapon.GetComponent<DF_ItemIcon>().Grade > 0 )
			{	
				GUI.DrawTexture( new Rect(400,310,50,38) , NumList[EquipWeapon.GetComponent<DF_ItemIcon>().Grade] );
			}
		}
		
		
		if( EquipShoes != null )
		{
			
			ImageButton = new GUIStyle();
		
			ImageButton.normal.background = (Texture2D)EquipShoes.GetComponent<DF_ItemIcon>().Icon;
			
			if( GUI.Button( new Rect( 350 , 360, 92, 92) , "" , ImageButton ) && !m_MyMain.m_bTutorial)
			{
				m_iCurCategory = 1;
				
				int count = 0;
				
				foreach( GameObject Shoes in ShoesList )
				{
					if( Shoes == null )
						continue;
					
					if( Shoes.GetComponent<DF_ItemIcon>().Equip == true )
					{
						m_MyMain.MySnd.OnClick();
						m_iCurSelectNum = count;
						m_CurSelectIcon = Shoes.GetComponent<DF_ItemIcon>();
						break;
					}
					
					count++;
				}
			}
			
			if( EquipShoes.GetComponent<DF_ItemIcon>().Grade > 0 )
			{	
				GUI.DrawTexture( new Rect(400,410,50,38) , NumList[EquipShoes.GetComponent<DF_ItemIcon>().Grade] );
			}
			
		}
		
		// The MP value is read from the database on every frame, not from m_iCurMpCount.
		GUI.DrawTexture( new Rect( 350 , 460, 92, 92 ) , MP_Icon );
		DrawCount( 400 , 510 , m_MyMain.m_MyDB.GetCurMp() );
		
	}
	
	/// <summary>
	/// Draws the current category as a packed grid. Nulls are skipped without advancing count, so
	/// items fill positions 0, 1, 2… even when the list has gaps. This differs from the slot
	/// indices kept by InitList.
	/// </summary>
	void DrawCategory()
	{
		
		int iStartX = 520;
		int iStartY =245;
		
		int iWidth  = 92;
		int iHeight = 92;

		switch( m_iCurCategory )
		{
		case 0:
		{
			int count = 0;
			
			foreach( GameObject Weapon in WeaponList )
			{
				if( Weapon == null )
					continue;
				
				DF_ItemIcon MyIcon = Weapon.GetComponent<DF_ItemIcon>();
				
				GUIStyle  ImageButton = new GUIStyle();
		
				ImageButton.normal.background = (Texture2D)MyIcon.Icon;
				// The click test and the selection highlight both use the packed position. For
				// example, count 6 sits at (716, 343).
				if( GUI.Button( new Rect( iStartX + 98 * (count%4) , iStartY + 98 * (count/4) , iWidth , iHeight) , "" , ImageButton ) 
					&& !m_MyMain.m_bTutorial)
				{
					m_MyMain.MySnd.OnClick();
					m_iCurSelectNum = count;
					m_CurSelectIcon = MyIcon;
				}
				
				// The selection box is drawn after the button so it overlays the icon. The grade
				// badge and equip mark follow on top of it.
				if( m_iCurSelectNum == count )
				{
					GUI.DrawTexture( new Rect( iStartX + 98 * (m_iCurSelectNum%4) , iStartY + 98 * (m_iCurSelectNum/4) , iWidth , iHeight) , SelectBox );
				}
				
				if( MyIcon.Grade > 0 )
				{	
					GUI.DrawTexture( new Rect( iStartX + 50 + 98 * (count%4) , iStartY + 50 + 98 * (count/4) , 50,38) , NumList[MyIcon.Grade] );
				}
				
				if( MyIcon.Equip == true )
				{	
					GUI.DrawTexture( new Rect( iStartX + 98 * (count%4) , iStartY + 98 * (count/4) , iWidth , iHeight) , EquipMark );
				}
				
				count++;
			}

			break;
		}
			
		case 1:
		{
			int count = 0;
			
			foreach( GameObject shoes in ShoesList )
			{
				if( shoes == null )
					continue;
				
				DF_ItemIcon MyIcon = shoes.GetComponent<DF_ItemIcon>();
				
				GUIStyle  ImageButton = new GUIStyle();
		
				ImageButton.normal.background = (Texture2D)MyIcon.Icon;
				if( GUI.Button( new Rect( iStartX + 98 * (count%4) , iStartY + 98 * (count/4) , iWidth , iHeight) , "" , ImageButton ) 
					&& !m_MyMain.m_bTutorial)
				{
					m_MyMain.MySnd.OnClick();
					m_iCurSelectNum = count;
					m_CurSelectIcon = MyIcon;
				}
				
				
				if( m_iCurSelectNum == count )
				{
					GUI.DrawTexture( new Rect( iStartX + 98 * (m_iCurSelectNum%4) , iStartY + 98 * (m_iCurSelectNum/4) , iWidth , iHeight) , SelectBox );
				}
					
				if( MyIcon.Grade > 0 )
				{	
					GUI.DrawTexture( new Rect( iStartX + 50 + 98 * (count%4) , iStartY + 50 + 98 * (count/4) , 50,38) , NumList[MyIcon.Grade] );
				}
				
				if( MyIcon.Equip == true )
				{	
					GUI.DrawTexture( new Rect( iStartX + 98 * (count%4) , iStartY + 98 * (count/4) , iWidth , iHeight) , EquipMark );
				}
				
				count++;
			}
			
			break;
		}
		case 2:
		{
			
			int count = 0;
			
			foreach( GameObject ring in RingList )
			{
				if( ring == null )
					continue;
				
				DF_ItemIcon MyIcon = ring.GetComponent<DF_ItemIcon>();
				
				GUIStyle  ImageButton = new GUIStyle();
		
				ImageButton.normal.background = (Texture2D)MyIcon.Icon;
				if( GUI.Button( new Rect( iStartX + 98 * (count%4) , iStartY + 98 * (count/4) , iWidth , iHeight) , "" , ImageButton ) 
					&& !m_MyMain.m_bTutorial)
				{
					m_MyMain.MySnd.OnClick();
					m_iCurSelectNum = count;
					m_CurSelectIcon = MyIcon;
					Debug.Log(m_iCurSelectNum);
				}
				
				
				if( m_iCurSelectNum == count )
				{
					GUI.DrawTexture( new Rect( iStartX + 98 * (m_iCurSelectNum%4) , iStartY + 98 * (m_iCurSelectNum/4) , iWidth , iHeight) , SelectBox );
				}
					
				if( MyIcon.Grade > 0 )
				{	
					GUI.DrawTexture( new Rect( iStartX + 50 + 98 * (count%4) , iStartY + 50 + 98 * (count/4) , 50,38) , NumList[MyIcon.Grade] );
				}
				
				if( MyIcon.Equip == true )
				{	
					GUI.DrawTexture( new Rect( iStartX + 98 * (count%4) , iStartY + 98 * (count/4) , iWidth , iHeight) , EquipMark );
				}
				
				count++;
			}
			
			break;
		}
		}
	}
	
	/// <summary>
	/// Draws a non-negative integer with digit textures, right-aligned from a start position. It
	/// counts the digits first, then draws from the least significant digit leftward.
	/// </summary>
	void DrawCount(int iX, int iY,int iNum)
	{
		
		int iDigit = 0; 
		int iCal = 1;
		
		while( true )
		{
			// This loop counts decimal digits. For 305 it ends with iDigit 3 and iCal 1000, and
			// for 0 it ends with 0 digits.
			if( iNum < iCal )
			{
				break;
			}
			
			iDigit++;
			iCal *= 10;

		}
		
		// Zero still needs one digit drawn.
		if( iDigit == 0 )
		{
			iDigit = 1;
		}
		
		// The start shifts right by 8 px per extra digit plus 12. For 305 that is 2 * 8 + 12 = 28.
		iX += (iDigit - 1 )* 8 + 12;
		
		int[] Num = new int[iDigit];
		
		for( int count = 0; count < iDigit ; count ++)
		{
			Num[count] = iNum % 10;
			iNum /= 10;
			
			// Each digit sits 22 px left of the one before. For 305, the 5 is drawn at iX, the 0
			// at iX - 22 and the 3 at iX - 44.
			GUI.DrawTexture( new Rect( iX - count*22 , iY  , 35,38) , NumList2[ Num[count] ]  );
		}
	}
}
