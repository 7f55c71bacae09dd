/*
 * Runs a tower upgrade shop screen. On start it finds the DF_DataBase object, reads the grades of
 * the four towers and fills the scroll list with one item per tower, using a lock prefab for any
 * tower at grade 0. Clicking an item stores its name and a screen position for the selection box.
 * OnGUI then draws that tower's stats, with buttons that spend gold. Gold is cached in m_iMyGold
 * and written back with SaveGold before each stat or grade change, and the list is rebuilt after
 * an unlock; every on-screen size is multiplied by factors taken from a 480x320 layout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DF_TowerShop : MonoBehaviour
{
	public GameObject Loading;
	public Texture SelBox;
	/// <summary>
	/// Name of the selected tower, taken from the item's Data; while it is empty, OnGUI draws
	/// neither the selection box nor the stats panel.
	/// </summary>
	private string m_CurSelName = string.Empty;
	/// <summary>
	/// Position of the selected item in GUI coordinates, with y measured from the top, used to
	/// center the selection texture on the item.
	/// </summary>
	private Vector2 m_MySelBoxPos;
	
	public UIScrollList list;
	public GameObject TowerLock;
	/// <summary>
	/// Prefabs indexed by tower grade; SetTowerList takes the entry at the current grade, so each
	/// array needs an element for every grade above 0 that the database can return, while grade 0
	/// uses TowerLock instead.
	/// </summary>
	public GameObject[] ArrowTowerList; 
	public GameObject[] IceTowerList;
	public GameObject[] BombTowerList;
	public GameObject[] ThunderTowerList;
	
	public GUIStyle m_btnPrev;
	public GUIStyle m_btnNext;
	
	/// <summary>
	/// Ratios of the screen size to a 480x320 layout; on a 960x640 screen both are 2, so a 200x32
	/// box is drawn as 400x64.
	/// </summary>
	private float fUIScaleW = 1;
	private float fUIScaleH  = 1;
	
	private int m_iArrowGrade;
	private int m_iIceGrade;
	private int m_iBombGrade;
	private int m_iThunderGrade;
	
	private DF_DataBase m_MyDB;
	/// <summary>
	/// Local copy of the player's gold, read in InitDB and lowered by purchases; it is the value
	/// shown and checked, and each purchase saves it to the database right after changing it.
	/// </summary>
	private int m_iMyGold;
			
	/// <summary>
	/// Upgrade prices indexed by the current level of a stat: GetNeedUpgradeGold reads entry n to
	/// go from level n to n+1, for n from 0 to 8.
	/// </summary>
	public int[] ArrowDamageUpgradeGold;
	public int[] ArrowSpeedUpgradeGold;
	public int[] ArrowRangeUpgradeGold;
	public int[] ArrowEnergyUpgradeGold;
	
	/// <summary>
	/// Price to unlock a tower whose grade is 0; Arrow has no such field, so GetUnlockGold returns
	/// 999999 for it.
	/// </summary>
	public int IceTowerUnlockGold;
	public int[] IceDamageUpgradeGold;
	public int[] IceSpeedUpgradeGold;
	public int[] IceRangeUpgradeGold;
	public int[] IceEnergyUpgradeGold;
	
	public int BombTowerUnlockGold;
	public int[] BombDamageUpgradeGold;
	public int[] BombSpeedUpgradeGold;
	public int[] BombRangeUpgradeGold;
	public int[] BombEnergyUpgradeGold;
	
	public int ThunderTowerUnlockGold;
	public int[] ThunderDamageUpgradeGold;
	public int[] ThunderCountUpgradeGold;
	public int[] ThunderRangeUpgradeGold;
	public int[] ThunderEnergyUpgradeGold;
	
	// Use this for initialization
	void Start ()
	{
        fUIScaleW = (float)UnityEngine.Screen.width/480;
        fUIScaleH = (float)UnityEngine.Screen.height/320;
		
		InitDB();		
	}
	
	void InitDB()
	{
		// The database is found by object name; if it is absent nothing is set, and Update calls
		// this again each frame until m_MyDB is assigned.
		GameObject obj = GameObject.Find("DF_DataBase");
		if (obj!=null)
		{
			m_MyDB = obj.GetComponent<DF_DataBase>();
			SetTowerList();
			m_iMyGold = m_MyDB.GetCurGold();			
		}		
	}
	
	void SetTowerList()
	{
		// Clearing first lets an unlock rebuild the list without leaving the previous items in it.
		list.ClearList(true);		
		
		m_iArrowGrade = m_MyDB.GetTowerGrade("Arrow");
		m_iIceGrade = m_MyDB.GetTowerGrade("Ice");
		m_iBombGrade = m_MyDB.GetTowerGrade("Bomb");
		m_iThunderGrade = m_MyDB.GetTowerGrade("Thunder");
		
		UIListItem item;
		
        // Each tower gets one item in the fixed order Arrow, Ice, Bomb, Thunder, whichever prefab
        // is used. Its Data is set to the tower name so ItemClick and DrawTowerStat can look it
        // up. The scale is multiplied in x and y, and z is set to 1.
        if (m_iArrowGrade > 0)
        {
			item = list.CreateItem(ArrowTowerList[m_iArrowGrade], string.Empty);
			Vector3 scale = item.transform.localScale;
			item.transform.localScale = new Vector3(scale.x *fUIScaleW, scale.y * fUIScaleH , 1);
        }
        else
        {
			item = list.CreateItem(TowerLock, string.Empty);
			Vector3 scale = item.transform.localScale;
			item.transform.localScale = new Vector3(scale.x *fUIScaleW, scale.y * fUIScaleH , 1);			
        }		
		item.Data = "Arrow";
		
        if (m_iIceGrade > 0)
        {
			item = list.CreateItem(IceTowerList[m_iIceGrade], string.Empty);
			Vector3 scale = item.transform.localScale;
			item.transform.localScale = new Vector3(scale.x *fUIScaleW, scale.y * fUIScaleH , 1);			
        }
        else
        {
			item = list.CreateItem(TowerLock, string.Empty);
			Vector3 scale = item.transform.localScale;
			item.transform.localScale = new Vector3(scale.x *fUIScaleW, scale.y * fUIScaleH , 1);			
        }
		item.Data = "Ice";		
		
        if (m_iBombGrade > 0)
        {
			item = list.CreateItem(BombTowerList[m_iBombGrade], string.Empty);
			Vector3 scale = item.transform.localScale;
			item.transform.localScale = new Vector3(scale.x *fUIScaleW, scale.y * fUIScaleH , 1);			
        }
        else
        {
			item = list.CreateItem(TowerLock, string.Empty);
			Vector3 scale = item.transform.localScale;
			item.transform.localScale = new Vector3(scale.x *fUIScaleW, scale.y * fUIScaleH , 1);			
        }
		item.Data = "Bomb";		
		
        if (m_iThunderGrade > 0)
        {
			item = list.CreateItem(ThunderTowerList[m_iThunderGrade], string.Empty);
			Vector3 scale = item.transform.localScale;
			item.transform.localScale = new Vector3(scale.x *fUIScaleW, scale.y * fUIScaleH , 1);			
        }
        else
        {
			item = list.CreateItem(TowerLock, string.Empty);
			Vector3 scale = item.transform.localScale;
			item.transform.localScale = new Vector3(scale.x *fUIScaleW, scale.y * fUIScaleH , 1);			
        }
		item.Data = "Thunder";					
	}	
	
	// Update is called once per frame
	void Update ()
	{
		// if data is lost, reconnect database 
		if (m_MyDB == null)
		{
			InitDB();
		}
	}		
	
	void ItemClick()
	{
		// The item's world position becomes a screen point whose y counts up from the bottom, then
		// y is flipped because GUI rectangles count down from the top; on a 320-high screen, a
		// screen y of 100 becomes 220.
		Vector3 pos = list.SelectedItem.gameObject.transform.position;
		Vector3 ScreenPos = Camera.mainCamera.WorldToScreenPoint(pos);
		m_MySelBoxPos.x =  ScreenPos.x;
		m_MySelBoxPos.y = Screen.height -  ScreenPos.y;
		m_CurSelName = (string)list.SelectedItem.Data;
	}
	
	void OnGUI()
	{
		// Boxes sit at fixed layout coordinates times the scale factors, and the gold box is
		// placed relative to the right edge.
		GUI.Box(new Rect(10 * fUIScaleW, 10 * fUIScaleH, 200 * fUIScaleW, 32 * fUIScaleH), "Tower List");
		GUI.Box(new Rect(Screen.width-210 * fUIScaleW, 10 * fUIScaleH, 200 * fUIScaleW, 32 * fUIScaleH), "Gold: " + m_iMyGold);
		
		if (m_CurSelName != string.Empty)
		{
			// The 64x64 texture is offset by 32 on each axis so that its center falls on the
			// selected item.
			GUI.DrawTexture(new Rect(m_MySelBoxPos.x - 32 * fUIScaleW, m_MySelBoxPos.y - 32 * fUIScaleH, 64 * fUIScaleW, 64 * fUIScaleH), SelBox);
			DrawTowerStat(m_CurSelName);			
		}
		
		// Both buttons first spawn the Loading object and then start loading another scene
		// asynchronously.
		if (GUI.Button (new Rect(Screen.width-200 * fUIScaleW, Screen.height-50 * fUIScaleH, 85 * fUIScaleW, 41 * fUIScaleH), string.Empty, m_btnPrev))
		{
			Instantiate(Loading);
			Application.LoadLevelAsync ("DF_Shop");
		}
		if (GUI.Button (new Rect(Screen.width-110 * fUIScaleW, Screen.height-50 * fUIScaleH,85 * fUIScaleW, 41 * fUIScaleH), string.Empty, m_btnNext))
		{
			Instantiate(Loading);
			Application.LoadLevelAsync ("DF_MapSelect");
		}				
	}
	
	void DrawTowerStat(string Name)
	{
		// The grade is read from the database on every GUI call, so after an unlock the stats
		// panel replaces the unlock panel on the next call.
		int iGrade = m_MyDB.GetTowerGrade(Name);
		if (iGrade > 0)
		{
			int i_Damage = m_MyDB.GetTowerStat(Name, "Damage");
			int i_Damage_Real = GetRealData(Name, "Damage", i_Damage);
			// For Thunder this variable holds the Count level; GetRealData is still asked for
			// "Speed", which it maps to the Thunder count list.
			int i_Speed = 0;
			if (Name == "Thunder")
				i_Speed = m_MyDB.GetTowerStat(Name, "Count");
			else
				i_Speed = m_MyDB.GetTowerStat(Name, "Speed");
			int i_Speed_Real = GetRealData(Name, "Speed", i_Speed);
			int i_Range = m_MyDB.GetTowerStat(Name, "Range");
			int i_Range_Real = GetRealData(Name, "Range", i_Range);
			int i_Energy = m_MyDB.GetTowerStat(Name, "Energy");
			int i_Energy_Real = GetRealData(Name, "Energy", i_Energy);
			
			GUI.Box(new Rect(10 * fUIScaleW, 140 * fUIScaleH, 100 * fUIScaleW, 32 * fUIScaleH), "Damage");
			GUI.Box(new Rect(112 * fUIScaleW, 140 * fUIScaleH, 100 * fUIScaleW, 32 * fUIScaleH), i_Damage_Real.ToString());
			if (GUI.Button(new Rect(214 * fUIScaleW, 140 * fUIScaleH, 32 * fUIScaleW, 32 * fUIScaleH), "+"))
			{
				// An upgrade needs enough gold and a level below the cap, which is 9 here. With
				// Damage at level 3, a price entry of 50 and 120 gold, a click leaves 70 gold,
				// saves it, and then stores level 4.
				if (m_iMyGold >= GetNeedUpgradeGold(Name, "Damage", i_Damage) && i_Damage < 9)
				{
					m_iMyGold -= GetNeedUpgradeGold(Name, "Damage", i_Damage);
					m_MyDB.SaveGold(m_iMyGold);
					i_Damage++;
					m_MyDB.SetTowerStat(Name, "Damage", i_Damage);
				}						
			}
			
			if (Name == "Thunder")
			{
				GUI.Box(new Rect(10 * fUIScaleW, 174 * fUIScaleH, 100 * fUIScaleW, 32 * fUIScaleH), "Count");
				GUI.Box(new Rect(112 * fUIScaleW, 174 * fUIScaleH, 100 * fUIScaleW, 32 * fUIScaleH), i_Speed_Real.ToString());
				if (GUI.Button(new Rect(214 * fUIScaleW, 174 * fUIScaleH, 32 * fUIScaleW, 32 * fUIScaleH), "+"))
				{
					// Count stops at 3, while the other stats stop at 9.
					if (m_iMyGold >= GetNeedUpgradeGold(Name, "Count", i_Speed) && i_Speed < 3)
					{
						m_iMyGold -= GetNeedUpgradeGold(Name, "Count", i_Speed);
						m_MyDB.SaveGold(m_iMyGold);
						i_Speed++;
						m_MyDB.SetTowerStat(Name, "Count", i_Speed);
					}						
				}			
			}
			else
			{
				GUI.Box(new Rect(10 * fUIScaleW, 174 * fUIScaleH, 100 * fUIScaleW, 32 * fUIScaleH), "Speed");
				GUI.Box(new Rect(112 * fUIScaleW, 174 * fUIScaleH, 100 * fUIScaleW, 32 * fUIScaleH), i_Speed_Real.ToString());
				if (GUI.Button(new Rect(214 * fUIScaleW, 174 * fUIScaleH, 32 * fUIScaleW, 32 * fUIScaleH), "+"))
				{
					if (m_iMyGold >= GetNeedUpgradeGold(Name, "Speed", i_Speed) && i_Speed < 9)
					{
						m_iMyGold -= GetNeedUpgradeGold(Name, "Speed", i_Speed);
						m_MyDB.SaveGold(m_iMyGold);
						i_Speed++;
						m_MyDB.SetTowerStat(Name, "Speed", i_Speed);
					}						
				}			
			}			

			GUI.Box(new Rect(10 * fUIScaleW, 208 * fUIScaleH, 100 * fUIScaleW, 32 * fUIScaleH), "Range");
			GUI.Box(new Rect(112 * fUIScaleW, 208 * fUIScaleH, 100 * fUIScaleW, 32 * fUIScaleH), i_Range_Real.ToString());
			if (GUI.Button(new Rect(214 * fUIScaleW, 208 * fUIScaleH, 32 * fUIScaleW, 32 * fUIScaleH), "+"))
			{
				if (m_iMyGold >= GetNeedUpgradeGold(Name, "Range", i_Range) && i_Range < 9)
				{
					m_iMyGold -= GetNeedUpgradeGold(Name, "Range", i_Range);
					m_MyDB.SaveGold(m_iMyGold);
					i_Range++;
					m_MyDB.SetTowerStat(Name, "Range", i_Range);
				}						
			}
			
			GUI.Box(new Rect(10 * fUIScaleW, 242 * fUIScaleH, 100 * fUIScaleW, 32 * fUIScaleH), "Energy");
			GUI.Box(new Rect(112 * fUIScaleW, 242 * fUIScaleH, 100 * fUIScaleW, 32 * fUIScaleH), i_Energy_Real.ToString());
			if (GUI.Button(new Rect(214 * fUIScaleW, 242 * fUIScaleH, 32 * fUIScaleW, 32 * fUIScaleH), "+"))
			{
				if (m_iMyGold >= GetNeedUpgradeGold(Name, "Energy", i_Energy) && i_Energy < 9)
				{
					m_iMyGold -= GetNeedUpgradeGold(Name, "Energy", i_Energy);
					m_MyDB.SaveGold(m_iMyGold);
					i_Energy++;
					m_MyDB.SetTowerStat(Name, "Energy", i_Energy);
				}						
			}			
		}
		else
		{
			// A locked tower shows its price and an unlock button; unlocking sets grade 1 and
			// rebuilds the list, so the tower's grade-1 prefab replaces the lock item.
			GUI.Box(new Rect(10 * fUIScaleW, 150 * fUIScaleH, 200 * fUIScaleW, 32 * fUIScaleH), "Need " + GetUnlockGold(Name) + " Gold");
			if (GUI.Button(new Rect(212 * fUIScaleW, 150 * fUIScaleH, 100 * fUIScaleW, 32 * fUIScaleH), "UnLock"))
			{
				if (m_iMyGold >= GetUnlockGold(Name))
				{
					m_iMyGold -= GetUnlockGold(Name);
					m_MyDB.SaveGold(m_iMyGold);
					m_MyDB.SetTowerGrade(Name, 1);
					SetTowerList();
				}						
			}							
			GUI.Box(new Rect(10 * fUIScaleW, 184 * fUIScaleH, 302 * fUIScaleW, 32 * fUIScaleH), Name + "Tower");
		}
	}
	
	/// <summary>
	/// Returns the prefab for a tower name at a grade, with the same indexing as SetTowerList, or
	/// null for a name not listed.
	/// </summary>
	GameObject GetIcon(string Name, int iGrade)
	{
		GameObject result = null;
		if (Name == "Arrow")
			result = ArrowTowerList[iGrade];
		if (Name == "Ice")			
			result = IceTowerList[iGrade];		
		if (Name == "Bomb")			
			result = BombTowerList[iGrade];		
		if (Name == "Thunder")			
			result = ThunderTowerList[iGrade];
		
		return result;
	}
	
	/// <summary>
	/// Turns a stored stat level into the value shown by indexing the database's per-tower list
	/// with that level; any name or category without a match gives 0. For Thunder, the category
	/// "Speed" reads the count list.
	/// </summary>
	int GetRealData(string Name, string Category,  int iGrade)
	{
		int result = 0;
		if (Name == "Arrow")
		{
			if (Category == "Damage")
				result = m_MyDB.TowerArrowDamageList[iGrade];
			if (Category == "Speed")
				result = m_MyDB.TowerArrowSpeedList[iGrade];			
			if (Category == "Energy")
				result = m_MyDB.TowerArrowEnergyList[iGrade];			
			if (Category == "Range")
				result = m_MyDB.TowerArrowRangeList[iGrade];											
		}
		if (Name == "Ice")
		{
			if (Category == "Damage")
				result = m_MyDB.TowerIceDamageList[iGrade];
			if (Category == "Speed")
				result = m_MyDB.TowerIceSpeedList[iGrade];			
			if (Category == "Energy")
				result = m_MyDB.TowerIceEnergyList[iGrade];			
			if (Category == "Range")
				result = m_MyDB.TowerIceRangeList[iGrade];													
		}

		if (Name == "Bomb")
		{
			if (Category == "Damage")
				result = m_MyDB.TowerBombDamageList[iGrade];
			if (Category == "Speed")
				result = m_MyDB.TowerBombSpeedList[iGrade];			
			if (Category == "Energy")
				result = m_MyDB.TowerBombEnergyList[iGrade];			
			if (Category == "Range")
				result = m_MyDB.TowerBombRangeList[iGrade];													
		}

		if (Name == "Thunder")
		{
			if (Category == "Damage")
				result = m_MyDB.TowerThunderDamageList[iGrade];
			if (Category == "Speed")
				result = m_MyDB.TowerThunderCountList[iGrade];			
			if (Category == "Energy")
				result = m_MyDB.TowerThunderEnergyList[iGrade];			
			if (Category == "Range")
				result = m_MyDB.TowerThunderRangeList[iGrade];													
		}
		return result;
	}
	
	/// <summary>
	/// Any name not listed here, including Arrow, gets 999999.
	/// </summary>
	int GetUnlockGold(string Name)
	{
		int result = 999999;
		if (Name == "Ice")
			result = IceTowerUnlockGold;
		if (Name == "Bomb")
			result = BombTowerUnlockGold;			
		if (Name == "Thunder")
			result = ThunderTowerUnlockGold;			
		return result;
	}
	
	/// <summary>
	/// Levels above 8 cost 0, which keeps the index within entries 0 to 8. Thunder is matched on
	/// "Count" here rather than "Speed", and any name and category without a match also gives 0.
	/// </summary>
	int GetNeedUpgradeGold(string Name, string Category, int iGrade)
	{
		if (iGrade > 8)
			return 0;

		int result = 0;
		if (Name == "Arrow")
		{
			if (Category == "Damage")
				result = ArrowDamageUpgradeGold[iGrade];
			if (Category == "Speed")
				result = ArrowSpeedUpgradeGold[iGrade];			
			if (Category == "Energy")
				result = ArrowEnergyUpgradeGold[iGrade];			
			if (Category == "Range")
				result = ArrowRangeUpgradeGold[iGrade];											
		}
		if (Name == "Ice")
		{
			if (Category == "Damage")
				result = IceDamageUpgradeGold[iGrade];
			if (Category == "Speed")
				result = IceSpeedUpgradeGold[iGrade];			
			if (Category == "Energy")
				result = IceEnergyUpgradeGold[iGrade];			
			if (Category == "Range")
				result = IceRangeUpgradeGold[iGrade];													
		}

		if (Name == "Bomb")
		{
			if (Category == "Damage")
				result = BombDamageUpgradeGold[iGrade];
			if (Category == "Speed")
				result = BombSpeedUpgradeGold[iGrade];			
			if (Category == "Energy")
				result = BombEnergyUpgradeGold[iGrade];			
			if (Category == "Range")
				result = BombRangeUpgradeGold[iGrade];													
		}

		if (Name == "Thunder")
		{
			if (Category == "Damage")
				result = ThunderDamageUpgradeGold[iGrade];
			if (Category == "Count")
				result = ThunderCountUpgradeGold[iGrade];
			if (Category == "Energy")
				result = ThunderEnergyUpgradeGold[iGrade];			
			if (Category == "Range")
				result = ThunderRangeUpgradeGold[iGrade];													
		}		
		
		return result;
	}
}
