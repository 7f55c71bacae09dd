/*
 * Keeps three fixed 12-slot lists of item codes for weapons, shoes and rings, and stores each slot
 * in PlayerPrefs as a pair: the code and a check value equal to the code XORed with iInventoryKey.
 * Start builds the pref key names, loads every slot through SetInventory, then asks m_MyMng to
 * build its item views by calling InitList by name. AddItem and DelItem change the in-memory list
 * and write the matching pair straight back, so memory and prefs stay in step slot by slot.
 */
using UnityEngine;

public class DF_HeroInventory : MonoBehaviour
{
	/// <summary>
	/// Non-zero mask XORed into each slot's check value; on load a slot is accepted only when check
	/// ^ code equals this value.
	/// </summary>
	private int iInventoryKey = 429012;
	
	/// <summary>
	/// Pref key names per slot; for example, index 3 of the weapon pair is "DF_Hero_WSlot_3" and
	/// "DF_Hero_WSlot_Key_3". SaveInventory and DelItem build the same names by concatenation, so a
	/// prefix change must be made in Start, SaveInventory and DelItem together.
	/// </summary>
	private string[] HeroWeaponSlot;
	private string[] HeroWeaponSlotKey;
	private string[] HeroShoesSlot;
	private string[] HeroShoesSlotKey;
	private string[] HeroRingSlot;
	private string[] HeroRingSlotKey;
	
	public MonoBehaviour m_MyMng;
	/// <summary>
	/// Item code per slot, with 0 meaning empty; DF_Inventory and DF_InventoryManager read these
	/// arrays directly when they build their views.
	/// </summary>
	public int[] m_WeaponList;
	public int[] m_ShoesList;
	public int[] m_RingList;
	
    // Use this for initialization
    void Start () 
	{
		m_WeaponList = new int[12];
		m_ShoesList = new int[12];
		m_RingList = new int[12];
		
		HeroWeaponSlot = new string[12];
		HeroWeaponSlotKey = new string[12];
		for ( int i=0; i<12; i++ )
		{
			string Slot = "DF_Hero_WSlot_" + i;
			HeroWeaponSlot[i] = Slot;
			string SlotKey = "DF_Hero_WSlot_Key_" + i;
			HeroWeaponSlotKey[i] = SlotKey;
		}
		
		HeroShoesSlot = new string[12];
		HeroShoesSlotKey = new string[12];
		for ( int i=0; i<12; i++ )
		{
			string Slot = "DF_Hero_SSlot_" + i;
			HeroShoesSlot[i] = Slot;
			string SlotKey = "DF_Hero_SSlot_Key_" + i;
			HeroShoesSlotKey[i] = SlotKey;
		}
		
		HeroRingSlot = new string[12];
		HeroRingSlotKey = new string[12];
		for ( int i=0; i<12; i++ )
		{
			string Slot = "DF_Hero_RSlot_" + i;
			HeroRingSlot[i] = Slot;
			string SlotKey = "DF_Hero_RSlot_Key_" + i;
			HeroRingSlotKey[i] = SlotKey;
		}
		
		// The name arrays and lists must exist before loading, and loading must finish before
		// m_MyMng builds its view from these lists.
		SetInventory();
		
		// Invoke looks the method up by name, so the assigned component needs a method called
		// exactly InitList.
		if ( m_MyMng != null )
			m_MyMng.Invoke("InitList", 0);
	}
	
	/// <summary>
	/// A missing pref reads as 0 for both entries, and 0 ^ 0 = 0 fails the check, so the slot loads
	/// as empty. A code changed without its check value also fails and loads as 0.
	/// </summary>
	void SetInventory()
	{
		for ( int i=0; i<12; i++ )
		{
			int ItemKey = PlayerPrefs.GetInt(HeroWeaponSlot[i]);
			int InvKey = PlayerPrefs.GetInt(HeroWeaponSlotKey[i]) ^ ItemKey;
			if ( InvKey == iInventoryKey )
				m_WeaponList[i] = ItemKey;
			else
				m_WeaponList[i] = 0;
		}
		
		for ( int i=0; i<12; i++ )
		{
			int ItemKey = PlayerPrefs.GetInt(HeroShoesSlot[i]);
			int InvKey = PlayerPrefs.GetInt(HeroShoesSlotKey[i]) ^ ItemKey;
			if ( InvKey == iInventoryKey )
				m_ShoesList[i] = ItemKey;
			else
				m_ShoesList[i] = 0;
		}
		
		for ( int i=0; i<12; i++ )
		{
			int ItemKey = PlayerPrefs.GetInt(HeroRingSlot[i]);
			int InvKey = PlayerPrefs.GetInt(HeroRingSlotKey[i]) ^ ItemKey;
			if ( InvKey == iInventoryKey )
				m_RingList[i] = ItemKey;
			else
				m_RingList[i] = 0;
		}
	}
	
	/// <summary>
	/// Returns the index of the first 0 entry in the named list; for example, {7, 0, 9, ...} gives
	/// 1. Returns -1 when that list is full or the category is not "Weapon", "Shoes" or "Ring".
	/// </summary>
	int GetBlankSlot( string Category )
	{
		int Slot = 0;
		if ( Category == "Weapon" )
		{
			foreach ( int WeaponKey in m_WeaponList )
			{
				if ( WeaponKey == 0 )
					return Slot;
				Slot++;
			}
		}
		
		if ( Category == "Shoes" )
		{
			foreach ( int ShoesKey in m_ShoesList )
			{
				if ( ShoesKey == 0 )
					return Slot;
				Slot++;
			}
		}
		
		if ( Category == "Ring" )
		{
			foreach ( int RingKey in m_RingList )
			{
				if ( RingKey == 0 )
					return Slot;
				Slot++;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Only the weapon list is searched; any other category returns false.
	/// </summary>
	bool CompareItem( string Category, int iKey )
	{
		if ( Category == "Weapon" )
		{
			foreach ( int WeaponKey in m_WeaponList )
			{
				if ( WeaponKey == iKey )
					return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns 1 after storing the item in the first empty slot, and 0 when that category is full
	/// or its name is not recognised.
	/// </summary>
	public int AddItem( string Category, int iKey )
	{
		// The key is converted through DF_DataBase.ItemCode before it is stored, so the lists and
		// prefs hold the converted code rather than the value passed in.
		iKey = DF_DataBase.ItemCode( iKey );
		if ( Category == "Weapon" )
		{
			int iSlot = GetBlankSlot( Category );
			
			if ( iSlot >= 0 )
			{
				m_WeaponList[iSlot] = iKey;
				SaveInventory( Category, iSlot, iKey );
				return 1;
			}
		}
		
		if ( Category == "Shoes" )
		{
			int iSlot = GetBlankSlot( Category );
			
			if ( iSlot >= 0 )
			{
				m_ShoesList[iSlot] = iKey;
				SaveInventory( Category, iSlot, iKey );
				return 1;
			}
		}
		
		if ( Category == "Ring" )
		{
			int iSlot = GetBlankSlot( Category );
			
			if ( iSlot >= 0 )
			{
				m_RingList[iSlot] = iKey;
				SaveInventory( Category, iSlot, iKey );
				return 1;
			}
		}
		
		return 0;
	}
	
	public void DelItem( string Category, int iKey )
	{
		Debug.Log("Delete Item" + iKey);
		if ( Category == "Weapon" )
		{
			for ( int i=0; i<12; i++ )
			{
				// Matching goes through DF_DataBase.IsItem instead of plain equality, and only the
				// first matching slot is cleared.
				if ( DF_DataBase.IsItem( m_WeaponList[i], iKey ) )
				{
					m_WeaponList[i] = 0;
					PlayerPrefs.SetInt("DF_Hero_WSlot_" + i, 0);
					// The check value written is 0 ^ iInventoryKey, so the cleared slot passes the
					// load check and reads back as an empty 0.
					PlayerPrefs.SetInt("DF_Hero_WSlot_Key_" + i, ( 0 ^ iInventoryKey ));
					break;
				}
			}
		}
		
		if ( Category == "Shoes" )
		{
			for ( int i=0; i<12; i++ )
			{
				if ( DF_DataBase.IsItem( m_ShoesList[i], iKey ) )
				{
					m_ShoesList[i] = 0;
					PlayerPrefs.SetInt("DF_Hero_SSlot_" + i, 0);
					PlayerPrefs.SetInt("DF_Hero_SSlot_Key_" + i, ( 0 ^ iInventoryKey ));
					break;
				}
			}
		}
		
		if ( Category == "Ring" )
		{
			for ( int i=0; i<12; i++ )
			{
				if ( DF_DataBase.IsItem( m_RingList[i], iKey ) )
				{
					m_RingList[i] = 0;
					PlayerPrefs.SetInt("DF_Hero_RSlot_" + i, 0);
					PlayerPrefs.SetInt("DF_Hero_RSlot_Key_" + i, ( 0 ^ iInventoryKey ));
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Writes both halves of the pair for one slot; an unrecognised category writes nothing.
	/// </summary>
	void SaveInventory( string Category, int iSlot, int iKey )
	{
		if ( Category == "Weapon" )
		{
			PlayerPrefs.SetInt("DF_Hero_WSlot_" + iSlot, iKey);
			PlayerPrefs.SetInt("DF_Hero_WSlot_Key_" + iSlot, ( iKey ^ iInventoryKey ));
		}
		
		if ( Category == "Shoes" )
		{
			PlayerPrefs.SetInt("DF_Hero_SSlot_" + iSlot, iKey);
			PlayerPrefs.SetInt("DF_Hero_SSlot_Key_" + iSlot, ( iKey ^ iInventoryKey ));
		}
		
		if ( Category == "Ring" )
		{
			PlayerPrefs.SetInt("DF_Hero_RSlot_" + iSlot, iKey);
			PlayerPrefs.SetInt("DF_Hero_RSlot_Key_" + iSlot, ( iKey ^ iInventoryKey ));
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}		
}
