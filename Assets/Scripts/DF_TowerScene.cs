/*
 * Runs a tower unlock and upgrade screen with immediate-mode GUI laid out in 960x640 units. InitDB
 * copies gold and the four tower grades from DF_DataBase, and Update retries it until that object
 * exists. OnGUI draws four slots: Arrow, Bomb, Ice and Thunder at indices 0 to 3. The selected
 * slot shows DrawInfo when its grade is above 0 and DrawUnlock otherwise. Every purchase lowers
 * the local gold copy, saves it with SaveGold and writes the new grade or stat level to the
 * database. Stat levels are reread on every OnGUI call, while grades are cached and reread only
 * after an unlock.
 */
using UnityEngine;

public class DF_TowerScene : MonoBehaviour 
{
	DF_DataBase m_MyDB;
	
	public Texture MyBG;
	
	public GUIStyle MyArrowBtn;
	public GUIStyle MyBombBtn;
	public GUIStyle MyIceBtn;
	public GUIStyle MyThunderBtn;
	
	public GUIStyle MyLockArrowBtn;
	public GUIStyle MyLockBombBtn;
	public GUIStyle MyLockIceBtn;
	public GUIStyle MyLockThunderBtn;
	
	public Texture2D TowerStatBG;
	public Texture2D NeedBG;
	
	public Texture2D [] TowerNameList;
	public Texture2D [] TowerIconList;
	public Texture2D [] SelectBoxList;
	public Texture2D [] SelectLockBoxList;
	public Texture2D InfoBG;
	
	public Texture2D [] NumList;
	
	public GUIStyle UnlockBtn;
	
	/// <summary>
	/// Upgrade prices indexed by a stat's current level. GetNeedUpgradeGold reads indices 0 to 8,
	/// or 0 to 2 for Thunder count, whose plus button stops at level 3.
	/// </summary>
	public int [] ArrowDamageUpgradeGold;
	public int [] ArrowSpeedUpgradeGold;
	public int [] ArrowRangeUpgradeGold;
	public int [] ArrowEnergyUpgradeGold;
	/// <summary>
	/// Unlock price for Ice. GetNeedGold reads it for display and GetUnlockGold when unlocking;
	/// Bomb and Thunder have their own fields.
	/// </summary>
	public int IceTowerUnlockGold;
	
	public int [] IceDamageUpgradeGold;
	public int [] IceSpeedUpgradeGold;
	public int [] IceRangeUpgradeGold;
	public int [] IceEnergyUpgradeGold;
	public int BombTowerUnlockGold;
	
	
	public int [] BombDamageUpgradeGold;
	public int [] BombSpeedUpgradeGold;
	public int [] BombRangeUpgradeGold;
	public int [] BombEnergyUpgradeGold;
	public int ThunderTowerUnlockGold;
	
	public int [] ThunderDamageUpgradeGold;
	public int [] ThunderCountUpgradeGold;
	public int [] ThunderRangeUpgradeGold;
	public int [] ThunderEnergyUpgradeGold;
	
	public Texture GoldIcon;
	
	public GUIStyle PlusBtn;

	/// <summary>
	/// Local copy of the database gold. Each purchase lowers it and saves it at once.
	/// </summary>
	int m_iMyGold = 0;

	int m_iArrowGrade = 0;
	int m_iIceGrade = 0;
	int m_iBombGrade = 0;
	int m_iThunderGrade = 0;

	/// <summary>
	/// -1 means no slot is selected, so neither the info panel nor the unlock panel is drawn until
	/// a slot is clicked.
	/// </summary>
	int m_iCurSelTower = -1;
	
	float fUIScaleW = 1.0f;
	float fUIScaleH	= 1.0f;
	
	// Use this for initialization
	void Start () 
	{	
		InitDB();
	}
	
	void InitDB()
	{
		GameObject DB = GameObject.Find("DF_DataBase");
		if(DB != null)
		{
			m_MyDB = DB.GetComponent<DF_DataBase>();
			
			// Gold and grades are copied here. Afterwards gold changes only through purchases on
			// this screen, and grades are reread only after an unlock.
			m_iMyGold = m_MyDB.GetCurGold();
			
			m_iArrowGrade = m_MyDB.GetTowerGrade("Arrow");
			m_iIceGrade = m_MyDB.GetTowerGrade("Ice");
			m_iBombGrade = m_MyDB.GetTowerGrade("Bomb");
			m_iThunderGrade = m_MyDB.GetTowerGrade("Thunder");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// InitDB finds nothing until an object named DF_DataBase exists, so it is retried every
		// frame while m_MyDB is null.
		if(m_MyDB == null)
		{
			InitDB();
		}
	}
	
	void OnGUI()
	{
		float x = 960.0f;
		float y = 640.0f;
		// Maps 960x640 design coordinates onto the screen. On a 480x320 screen every Rect below is
		// drawn at half size.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / x, Screen.height / y, 1)); 	
		
		GUI.DrawTexture(new Rect(150 * fUIScaleW, 120 * fUIScaleH, MyBG.width * fUIScaleW, MyBG.height * fUIScaleH), MyBG);
		
		int iDefaultX = 170;
		int iDefaultY = 100;
		
		// Slot i is drawn at x = 170 + 160 * i, so Thunder (3) starts at 650.
		int iOffset = 160;
		
		int iWidth = 149;
		int iHeight = 151;
		
		//===============  Tower Btn  ==============
		if(m_iArrowGrade > 0) // Arrow
		{			
			if(m_iCurSelTower == 0)
			{
				// The selected slot is a plain highlight texture rather than a button, and its
				// panel is drawn below the slots.
				GUI.DrawTexture(new Rect(iDefaultX + m_iCurSelTower * iOffset,iDefaultY,iWidth,iHeight),SelectBoxList[0]);
				DrawInfo();
			}
			else
			{
				if(GUI.Button(new Rect(iDefaultX,iDefaultY,iWidth,iHeight),string.Empty,MyArrowBtn))
				{
					m_iCurSelTower = 0;	
				}
			}
		}
		else // lock
		{
			// Grade 0 means locked. The slot uses the lock style, and selecting it shows the
			// unlock panel.
			if(m_iCurSelTower == 0)
			{
				GUI.DrawTexture(new Rect(iDefaultX + m_iCurSelTower * iOffset,iDefaultY,iWidth,iHeight),SelectLockBoxList[0]);
				DrawUnlock();
			}
			else
			{
				if(GUI.Button(new Rect(iDefaultX,iDefaultY,iWidth,iHeight),string.Empty,MyLockArrowBtn))
				{
					m_iCurSelTower = 0;	
				}
			}
		}
		
		// Screen order is Arrow, Bomb, Ice, Thunder. Each index matches the entries in
		// SelectBoxList, TowerIconList and TowerNameList.
		if(m_iBombGrade > 0) // Bomb
		{
			if(m_iCurSelTower == 1)
			{
				GUI.DrawTexture(new Rect(iDefaultX + m_iCurSelTower * iOffset,iDefaultY,iWidth,iHeight),SelectBoxList[1]);
				DrawInfo();
			}
			else
			{
				if(GUI.Button(new Rect(iDefaultX + iOffset,iDefaultY,iWidth,iHeight),string.Empty,MyBombBtn))
				{
					m_iCurSelTower = 1;	
				}
			}
		}
		else // lock
		{
			if(m_iCurSelTower == 1)
			{
				GUI.DrawTexture(new Rect(iDefaultX + m_iCurSelTower * iOffset,iDefaultY,iWidth,iHeight),SelectLockBoxList[1]);
				DrawUnlock();
			}
			else
			{
				if(GUI.Button(new Rect(iDefaultX + iOffset,iDefaultY,iWidth,iHeight),string.Empty,MyLockBombBtn))
				{
					m_iCurSelTower = 1;	
				}
			}
		}
	
		if(m_iIceGrade > 0) // Ice
		{
			if(m_iCurSelTower == 2)
			{
				GUI.DrawTexture(new Rect(iDefaultX + m_iCurSelTower * iOffset,iDefaultY,iWidth,iHeight),SelectBoxList[2]);
				DrawInfo();
			}
			else
			{
				if(GUI.Button(new Rect(iDefaultX + iOffset * 2,iDefaultY,iWidth,iHeight),string.Empty,MyIceBtn))
				{
					m_iCurSelTower = 2;	
				}
			}
		}
		else // lock
		{
			if(m_iCurSelTower == 2)
			{
				GUI.DrawTexture(new Rect(iDefaultX + m_iCurSelTower * iOffset,iDefaultY,iWidth,iHeight),SelectLockBoxList[2]);
				DrawUnlock();
			}
			else
			{
				if(GUI.Button(new Rect(iDefaultX + iOffset * 2,iDefaultY,iWidth,iHeight),string.Empty,MyLockIceBtn))
				{
					m_iCurSelTower = 2;	
				}
			}
		}
		
		if(m_iThunderGrade > 0) // Thunder
		{
			if(m_iCurSelTower == 3)
			{
				GUI.DrawTexture(new Rect(iDefaultX + m_iCurSelTower * iOffset,iDefaultY,iWidth,iHeight),SelectBoxList[3]);
				DrawInfo();
			}
			else
			{
				if(GUI.Button(new Rect(iDefaultX + iOffset * 3,iDefaultY,iWidth,iHeight),string.Empty,MyThunderBtn))
				{
					m_iCurSelTower = 3;	
				}
			}
		}
		else // lock
		{
			if(m_iCurSelTower == 3)
			{
				GUI.DrawTexture(new Rect(iDefaultX + m_iCurSelTower * iOffset,iDefaultY,iWidth,iHeight),SelectLockBoxList[3]);
				DrawUnlock();
			}
			else
			{
				if(GUI.Button(new Rect(iDefaultX + iOffset * 3,iDefaultY,iWidth,iHeight),string.Empty,MyLockThunderBtn))
				{
					m_iCurSelTower = 3;	
				}
			}
		}
	
		// OnGUI draws in call order, so the gold appears over the slots and panels.
		DrawGold();
	}
	
	/// <summary>
	/// Price shown in the unlock panel. Arrow (0) and the -1 selection have no case and give 0.
	/// </summary>
	int GetNeedGold()
	{
		int iGold = 0;
		switch(m_iCurSelTower)
		{
			case 1: // Bomb
				iGold = BombTowerUnlockGold;
				break;
			case 2: // Ice
				iGold = IceTowerUnlockGold;
				break;
			case 3: // Thunder
				iGold = ThunderTowerUnlockGold;
				break;
		}
		
		return iGold;
	}
	
	/// <summary>
	/// Maps the selection index to the name key the database uses. -1 gives an empty string.
	/// </summary>
	string GetTowerName()
	{
		string ReturnString = string.Empty;
		
		switch(m_iCurSelTower)
		{
			case 0: // Arrow
				ReturnString = "Arrow";
				break;
			case 1: // Bomb
				ReturnString = "Bomb";
				break;
			case 2: // Ice
				ReturnString = "Ice";
				break;
			case 3: // Thunder
				ReturnString = "Thunder";
				break;
		}
		
		return ReturnString;
	}
	
	void DrawUnlock()
	{
		// The panel indexes TowerIconList and TowerNameList by the selection, so both need four
		// entries.
		GUI.DrawTexture(new Rect(80, 270, 256, 256), TowerIconList[m_iCurSelTower]);
		
		GUI.DrawTexture(new Rect(370, 320, 312, 41), TowerNameList[m_iCurSelTower]);
		GUI.DrawTexture(new Rect(350, 380, NeedBG.width, NeedBG.height), NeedBG);
	
		int iNeedGold = GetNeedGold();
		DrawNum(520, 412, iNeedGold);
		
		Rect btnRect = new Rect(700,375,206,82);
		if(GUI.Button(btnRect,string.Empty,UnlockBtn))
		{	
			// The GetUnlockGold price is checked, then charged. SetTowerGrade then sets grade 1,
			// and all four grades are reread so the next OnGUI draws this slot unlocked.
			if(m_iMyGold >= GetUnlockGold(GetTowerName()))
			{
				m_iMyGold -= GetUnlockGold(GetTowerName());
				m_MyDB.SaveGold(m_iMyGold);
				
				m_MyDB.SetTowerGrade(GetTowerName(),1);
				
				m_iArrowGrade = m_MyDB.GetTowerGrade("Arrow");
				m_iIceGrade = m_MyDB.GetTowerGrade("Ice");
				m_iBombGrade = m_MyDB.GetTowerGrade("Bomb");
				m_iThunderGrade = m_MyDB.GetTowerGrade("Thunder");
			}
		}
	}
	
	/// <summary>
	/// Draws the gold icon at (100, 570), with the amount as digit textures to its right and 10
	/// units lower.
	/// </summary>
	void DrawGold()
	{
		int iX = 100;
		int iY = 570;
		
		GUI.DrawTexture(new Rect(iX,iY, GoldIcon.width, GoldIcon.height), GoldIcon);
		
		iX += GoldIcon.width;
		iY += 10;
		
		int iTempNum = m_iMyGold;
		
		// Counts digits by raising iSum through 1, 10, 100 while the amount is at least iSum. For
		// 305 this stops at 1000 with 3 digits; 0 gives none, which is forced to 1 so a single 0
		// is drawn.
		int iDigit = 0;
		int iSum = 1;
		
		for(;;)
		{
			if(iTempNum < iSum)
			{
				break;
			}
			iDigit++;
			iSum *= 10;
		}
		if(iDigit == 0)
		{
			iDigit = 1;	
		}
		int [] iNumArray = new int[iDigit];
		
		for(int i = iDigit - 1 ; i > -1 ; i --)
		{
			// Digit i fills index i from the right. For 305, i=2 gets 5, i=1 gets 0 and i=0 gets
			// 3, and each is drawn 26 units apart.
			iNumArray[i] = iTempNum % 10;
			iTempNum = iTempNum / 10;
			
			GUI.DrawTexture(new Rect((iX + i*26) * fUIScaleW,iY * fUIScaleH,32 * fUIScaleW,32 * fUIScaleH),NumList[iNumArray[i]]);
		}
	}
	
	/// <summary>
	/// Draws iNum as digit textures, with the ones digit rightmost and each higher digit 25 units
	/// to the left. The start moves right by 12 plus 8 per extra digit, so 120 at x 520 puts digits
	/// at 498, 523 and 548. Digits are counted as in DrawGold, and iY is raised by 15.
	/// </summary>
	void DrawNum(int iX, int iY, int iNum)
	{
		iY -= 15;
		
		int iTempNum = iNum;
		
		int iDigit = 0;
		int iSum = 1;
		
		for(;;)
		{
			if(iTempNum < iSum)
			{
				break;
			}
			iDigit++;
			iSum *= 10;
		}
		if(iDigit == 0)
		{
			iDigit = 1;	
		}
		
		iX += ((iDigit - 1) * 8) + 12;
		int [] iNumArray = new int[iDigit];
		
		for(int i = 0 ; i < iDigit ; i ++)
		{
			iNumArray[i] = iTempNum % 10;
			iTempNum = iTempNum / 10;
			

			GUI.DrawTexture(new Rect((iX - i*25) * fUIScaleW , iY * fUIScaleH, 31 * fUIScaleW,37 * fUIScaleH),NumList[iNumArray[i]]);
		}
	}
	
	/// <summary>
	/// Reads each stat level from the database on every call and turns it into a shown value with
	/// GetRealData. Thunder's second row uses Count in place of Speed throughout.
	/// </summary>
	void DrawInfo()
	{
		GUI.DrawTexture(new Rect(120,270,274,271), InfoBG);
		GUI.DrawTexture(new Rect(155,270, 200, 200), TowerIconList[m_iCurSelTower]);
		
		
		string BuildTower = string.Empty;
		switch(m_iCurSelTower)
		{
			case 0: // Arrow
				BuildTower = "Arrow";
				break;
			case 1: // Bomb
				BuildTower = "Bomb";
				break;
			case 2: // Ice
				BuildTower = "Ice";
				break;
			case 3: // Thunder
				BuildTower = "Thunder";
				break;
		}
		int iDamageGrade = m_MyDB.GetTowerStat(BuildTower, "Damage");
		int iDamageData = GetRealData(BuildTower, "Damage", iDamageGrade);
		
		int iSpeedGrade = 0;
		if(BuildTower == "Thunder")
		{
			iSpeedGrade = m_MyDB.GetTowerStat(BuildTower, "Count");
		}
		else
		{
			iSpeedGrade = m_MyDB.GetTowerStat(BuildTower, "Speed");
		}
		int iSpeedData = 0;
		if(BuildTower == "Thunder")
		{
			iSpeedData = GetRealData(BuildTower, "Count", iSpeedGrade);
		}
		else
		{
			iSpeedData = GetRealData(BuildTower, "Speed", iSpeedGrade);
		}
		
		int iRangeGrade = m_MyDB.GetTowerStat(BuildTower, "Range");
		int iRangeData = GetRealData(BuildTower, "Range", iRangeGrade);
		
		int iEnergyGrade = m_MyDB.GetTowerStat(BuildTower, "Energy");
		int iEnergyData = GetRealData(BuildTower, "Energy", iEnergyGrade);
		
		GUI.Label(new Rect(130,450, 130, 32), "Damage: " + iDamageData);
		GUI.Label(new Rect(260,450, 150, 32), "Range: " + iRangeData);
		
		if(BuildTower == "Thunder")
		{
			GUI.Label(new Rect(130,490, 150, 32), "Count: " + iSpeedData);
		}
		else
		{
			GUI.Label(new Rect(130,490, 150, 32), "Speed: " + iSpeedData);
		}
		GUI.Label(new Rect(260,490, 150, 32), "Energy: " + iEnergyData);
		
		GUI.DrawTexture(new Rect(470,270,TowerStatBG.width,TowerStatBG.height), TowerStatBG);
		DrawNum(670,310, iDamageData);
		// Plus buttons appear only below level 9, or below level 3 for Thunder count. The price is
		// that of the current level. After payment the level is raised by one and stored, and the
		// new value shows from the next OnGUI call.
		if(iDamageGrade < 9)
		{
			if(GUI.Button(new Rect(780,276,63,63),string.Empty,PlusBtn))
			{
				if(m_iMyGold >= GetNeedUpgradeGold(BuildTower,"Damage",iDamageGrade))
				{
					// SaveGold runs before SetTowerStat, so the lowered gold is already stored
					// when the new level is written.
					m_iMyGold -= GetNeedUpgradeGold(BuildTower,"Damage",iDamageGrade);
					m_MyDB.SaveGold(m_iMyGold);

					iDamageGrade += 1;
					m_MyDB.SetTowerStat(BuildTower, "Damage",iDamageGrade);
				}
			}
		}
		
		DrawNum(670,373, iSpeedData);
		if(BuildTower == "Thunder")
		{
			if(iSpeedGrade < 3)
			{
				if(GUI.Button(new Rect(780,341,63,63),string.Empty,PlusBtn))
				{
					if(m_iMyGold >= GetNeedUpgradeGold(BuildTower,"Count",iSpeedGrade))
					{
						m_iMyGold -= GetNeedUpgradeGold(BuildTower,"Count",iSpeedGrade);
						m_MyDB.SaveGold(m_iMyGold);
						
						iSpeedGrade += 1;
						m_MyDB.SetTowerStat(BuildTower, "Count",iSpeedGrade);
					}
				}
			}
		}
		else
		{
			if(iSpeedGrade < 9)
			{
				if(GUI.Button(new Rect(780,341,63,63),string.Empty,PlusBtn))
				{
					if(m_iMyGold >= GetNeedUpgradeGold(BuildTower,"Speed",iSpeedGrade))
					{
						m_iMyGold -= GetNeedUpgradeGold(BuildTower,"Speed",iSpeedGrade);
						m_MyDB.SaveGold(m_iMyGold);
						
						iSpeedGrade += 1;
						m_MyDB.SetTowerStat(BuildTower, "Speed",iSpeedGrade);
					}
				}
			}
		}
		
		DrawNum(670,436, iRangeData);
		if(iRangeGrade < 9)
		{
			if(GUI.Button(new Rect(780,406,63,63),string.Empty,PlusBtn))
			{
				if(m_iMyGold >= GetNeedUpgradeGold(BuildTower,"Range",iRangeGrade))
				{
					m_iMyGold -= GetNeedUpgradeGold(BuildTower,"Range",iRangeGrade);
					m_MyDB.SaveGold(m_iMyGold);
					
					iRangeGrade += 1;
					m_MyDB.SetTowerStat(BuildTower, "Range",iRangeGrade);
				}
			}
		}
		
		DrawNum(670,499, iEnergyData);
		if(iEnergyGrade < 9)
		{
			if(GUI.Button(new Rect(780,471,63,63),string.Empty,PlusBtn))
			{	
				if(m_iMyGold >= GetNeedUpgradeGold(BuildTower,"Energy",iEnergyGrade))
				{
					m_iMyGold -= GetNeedUpgradeGold(BuildTower,"Energy", iEnergyGrade);
					m_MyDB.SaveGold(m_iMyGold);
					
					iEnergyGrade += 1;
					m_MyDB.SetTowerStat(BuildTower, "Energy",iEnergyGrade);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the database list entry for a tower, stat and level, and the level must be a valid
	/// index into that list. Any unmatched name or category gives 0, including Speed for Thunder
	/// and Count for the other towers.
	/// </summary>
	int GetRealData(string Name, string Category, int iGrade)
	{
		int iDataNum = 0;
		if(Name == "Arrow")
		{
			if(Category == "Damage")
			{
				iDataNum = m_MyDB.TowerArrowDamageList[iGrade];	
			}
			
			if(Category == "Speed")
			{
				iDataNum = m_MyDB.TowerArrowSpeedList[iGrade];	
			}
			
			if(Category == "Energy")
			{
				iDataNum = m_MyDB.TowerArrowEnergyList[iGrade];	
			}
			
			if(Category == "Range")
			{
				iDataNum = m_MyDB.TowerArrowRangeList[iGrade];	
			}
		}
		
		if(Name == "Ice")
		{
			if(Category == "Damage")
			{
				iDataNum = m_MyDB.TowerIceDamageList[iGrade];	
			}
			
			if(Category == "Speed")
			{
				iDataNum = m_MyDB.TowerIceSpeedList[iGrade];	
			}
			
			if(Category == "Energy")
			{
				iDataNum = m_MyDB.TowerIceEnergyList[iGrade];	
			}
			
			if(Category == "Range")
			{
				iDataNum = m_MyDB.TowerIceRangeList[iGrade];	
			}
		}
		
		if(Name == "Bomb")
		{
			if(Category == "Damage")
			{
				iDataNum = m_MyDB.TowerBombDamageList[iGrade];	
			}
			
			if(Category == "Speed")
			{
				iDataNum = m_MyDB.TowerBombSpeedList[iGrade];	
			}
			
			if(Category == "Energy")
			{
				iDataNum = m_MyDB.TowerBombEnergyList[iGrade];	
			}
			
			if(Category == "Range")
			{
				iDataNum = m_MyDB.TowerBombRangeList[iGrade];	
			}
		}
		
		if(Name == "Thunder")
		{
			if(Category == "Damage")
			{
				iDataNum = m_MyDB.TowerThunderDamageList[iGrade];	
			}
			
			if(Category == "Count")
			{
				iDataNum = m_MyDB.TowerThunderCountList[iGrade];	
			}
			
			if(Category == "Energy")
			{
				iDataNum = m_MyDB.TowerThunderEnergyList[iGrade];	
			}
			
			if(Category == "Range")
			{
				iDataNum = m_MyDB.TowerThunderRangeList[iGrade];	
			}
		}
		
		return iDataNum;
	}

	/// <summary>
	/// Unlock price by tower name. Arrow and any other name fall through to 999999.
	/// </summary>
	int GetUnlockGold(string Name)
	{
		int iData = 999999;
		if(Name == "Ice")
		{
			iData = IceTowerUnlockGold;
		}
		
		if(Name == "Bomb")
		{
			iData = BombTowerUnlockGold;
		}
		
		if(Name == "Thunder")
		{
			iData = ThunderTowerUnlockGold;
		}
		
		return iData;
	}
	
	int GetNeedUpgradeGold(string Name, string Category, int iGrade)
	{
		// Levels above 8 cost 0. The plus buttons in DrawInfo are hidden before that, so indices 0
		// to 8 are the ones read.
		if(iGrade > 8)
		{
			return 0;	
		}
		
		int iData = 0;
		if(Name == "Arrow")
		{
			if(Category == "Damage")
			{
				iData = ArrowDamageUpgradeGold[iGrade];	
			}
			
			if(Category == "Speed")
			{
				iData = ArrowSpeedUpgradeGold[iGrade];	
			}
			
			if(Category == "Energy")
			{
				iData = ArrowEnergyUpgradeGold[iGrade];	
			}
			
			if(Category == "Range")
			{
				iData = ArrowRangeUpgradeGold[iGrade];	
			}
		}
		
		if(Name == "Ice")
		{
			if(Category == "Damage")
			{
				iData = IceDamageUpgradeGold[iGrade];	
			}
			
			if(Category == "Speed")
			{
				iData = IceSpeedUpgradeGold[iGrade];	
			}
			
			if(Category == "Energy")
			{
				iData = IceEnergyUpgradeGold[iGrade];	
			}
			
			if(Category == "Range")
			{
				iData = IceRangeUpgradeGold[iGrade];	
			}
		}
		
		if(Name == "Bomb")
		{
			if(Category == "Damage")
			{
				iData = BombDamageUpgradeGold[iGrade];	
			}
			
			if(Category == "Speed")
			{
				iData = BombSpeedUpgradeGold[iGrade];	
			}
			
			if(Category == "Energy")
			{
				iData = BombEnergyUpgradeGold[iGrade];	
			}
			
			if(Category == "Range")
			{
				iData = BombRangeUpgradeGold[iGrade];	
			}
		}
		
		if(Name == "Thunder")
		{
			if(Category == "Damage")
			{
				iData = ThunderDamageUpgradeGold[iGrade];	
			}
			
			if(Category == "Count")
			{
				iData = ThunderCountUpgradeGold[iGrade];	
			}
			
			if(Category == "Energy")
			{
				iData = ThunderEnergyUpgradeGold[iGrade];	
			}
			
			if(Category == "Range")
			{
				iData = ThunderRangeUpgradeGold[iGrade];	
			}
		}
		
		return iData;
	}
}
