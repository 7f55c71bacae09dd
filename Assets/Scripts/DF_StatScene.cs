/*
 * Runs a stat and skill allocation screen that copies the hero's stat points, skill points, three
 * stats and seven skill levels out of the DF_DataBase object in Start, lets the player change only
 * these local copies through OnGUI buttons, and writes the changes back when the component is
 * destroyed. Each value has an "Org" twin holding what was read at start. The twins are the floor
 * for every minus button, the target of the skill reset, and the base from which SaveStat and
 * SaveSkill compute the differences they send.
 */
using UnityEngine;

public class DF_StatScene : MonoBehaviour {

	// Data Variable
	private DF_DataBase m_MyDB = null;

	/// <summary>
	/// Working copies edited by the buttons; InitDB fills them and nothing reaches the database
	/// until OnDestroy.
	/// </summary>
	private string m_HeroName = string.Empty;
	private int m_iLeftStatPoint;
	private int m_iLeftSkillPoint;

	/// <summary>
	/// Values read at start; they are never changed afterwards and act as the baseline for refunds,
	/// the reset and the deltas saved.
	/// </summary>
	private int m_iOrgLeftStatPoint;
	private int m_iOrgLeftSkillPoint;

	private int m_iHeroLevel;

	private int m_iHeroPower;
	private int m_iHeroDex;
	private int m_iHeroSpeed;

	private int m_iHeroOrgPower;
	private int m_iHeroOrgDex;
	private int m_iHeroOrgSpeed;

	private int m_iAuraLev;
	private int m_iMoraleLev;
	private int m_iGreedLev;
	private int m_iWheelWindLev;
	private int m_iHardBlowLev;
	private int m_iBattleCryLev;
	private int m_iEarthShakeLev;

	private int m_iAuraOrgLev;
	private int m_iMoraleOrgLev;
	private int m_iGreedOrgLev;
	private int m_iWheelWindOrgLev;
	private int m_iHardBlowOrgLev;
	private int m_iBattleCryOrgLev;
	private int m_iEarthShakeOrgLev;

	/// <summary>
	/// Cost table indexed by a stat's current level, so raising a stat from n to n+1 costs
	/// NeedStatPoint[n]. The plus buttons check a stat is below 10 before indexing, so entries 0 to
	/// 9 are read.
	/// </summary>
	public int[] NeedStatPoint;

	// UI Related
	public Texture StatBG;
	public Texture m_tLampOn;
	public Texture m_tLampOff;
	public Texture m_UnActivePlus;
	public Texture m_UnActiveMinus;

	public GUIStyle m_btnPlus;
	public GUIStyle m_btnMinus;

	public Texture[] m_tNumList;

	public Texture m_tCategoryLine;

	/// <summary>
	/// Hero level at which each of the seven skill slots unlocks, indexed by the same 0 to 6 slot
	/// numbers used for the icon arrays and the selection.
	/// </summary>
	public int[] m_SkilLevelLimitList;
	public GUIStyle[] m_SkillIconList;
	public GUIStyle[] m_SkillLockIconList;

	public Texture m_tSelBox;

	public GUIStyle m_btnLearn;

	public GUIStyle m_btnReset;

	/// <summary>
	/// Selected skill slot, 0 to 6, or -1 while nothing is selected; the selection box, the learn
	/// and plus/minus buttons, and UpdateSkill all read it.
	/// </summary>
	private int m_iSkillSelNum = -1;

	///////////////// UI Related Value //////////////////
	private float fUIScaleW = 1.0f;
	private float fUIScaleH = 1.0f;

	///////////////// Method //////////////////
	void Start () 
	{
		InitDB();
	}
	
	void OnDestroy()
	{
		// No database was found at the start (one destroyed with the scene still takes the save).
		if((object)m_MyDB == null)
			return;
		// SaveStat runs before SaveSkill; each sends only the difference from the starting values.
		SaveStat();
		SaveSkill();
	}

	/// <summary>
	/// Looks the database up by object name. If it is absent, m_MyDB stays null, every value stays
	/// 0 and OnDestroy saves nothing.
	/// </summary>
	void InitDB()
	{
		GameObject DataBaseObj = GameObject.Find("DF_DataBase");

		if(DataBaseObj != null)
		{
			m_MyDB = DataBaseObj.GetComponent<DF_DataBase>();

			m_HeroName = m_MyDB.GetHeroName();
			m_iHeroLevel = m_MyDB.GetHeroLevel();

			m_iLeftStatPoint = m_MyDB.GetStatePoint();
			// The original copies are taken right after each read so both sides start equal and an
			// untouched screen saves zero deltas.
			m_iOrgLeftStatPoint = m_iLeftStatPoint;
			m_iLeftSkillPoint = m_MyDB.GetSkillPoint();
			m_iOrgLeftSkillPoint = m_iLeftSkillPoint;

			m_iHeroPower = m_MyDB.GetCurPower();
			m_iHeroDex   = m_MyDB.GetCurDex();
			m_iHeroSpeed = m_MyDB.GetCurSpeed();

			m_iHeroOrgPower = m_iHeroPower;
			m_iHeroOrgDex   = m_iHeroDex;
			m_iHeroOrgSpeed = m_iHeroSpeed;

			// These skill keys must match the ones SaveSkill writes back, letter case included.
			m_iAuraLev       = m_MyDB.GetCurSkill("Aura");
			m_iMoraleLev     = m_MyDB.GetCurSkill("Morale");
			m_iGreedLev      = m_MyDB.GetCurSkill("Greed");
			m_iWheelWindLev  = m_MyDB.GetCurSkill("Wheelwind");
			m_iHardBlowLev   = m_MyDB.GetCurSkill("Hardblow");
			m_iBattleCryLev  = m_MyDB.GetCurSkill("Battlecry");
			m_iEarthShakeLev = m_MyDB.GetCurSkill("Earthshake");

			m_iAuraOrgLev       = m_iAuraLev;
			m_iMoraleOrgLev     = m_iMoraleLev;
			m_iGreedOrgLev      = m_iGreedLev;
			m_iWheelWindOrgLev  = m_iWheelWindLev;
			m_iHardBlowOrgLev   = m_iHardBlowLev;
			m_iBattleCryOrgLev  = m_iBattleCryLev;
			m_iEarthShakeOrgLev = m_iEarthShakeLev;
		}
	}
	
	void Update () 
	{
	
	}

	void OnGUI()
	{
		float width = 960.0f;
		float height = 640.0f;

		// Scales a virtual 960x640 canvas to the real screen, so every rect drawn afterwards uses
		// design coordinates.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(Screen.width/width, Screen.height/height, 1.0f));

		DrawStat();
		// Divider between the stat area above and the skill area below, at design y 370.
		GUI.DrawTexture(new Rect(33 * fUIScaleW, 370 * fUIScaleH, 894 * fUIScaleW, 6 * fUIScaleH), m_tCategoryLine);
		DrawSkill();
	}

	/// <summary>
	/// Draws a non-negative integer as digit textures, right to left. Example: 305 gives three
	/// digits, the start x becomes iX + 2*8 + 12 = iX + 28, and the digits 5, 0 and 3 are drawn at
	/// that x, x-25 and x-50.
	/// </summary>
	void DrawNum(int iX, int iY, int iNum)
	{
		// Moves the digits up by 15 from the y the caller gives.
		iY -= 15;

		int iNumNo  = 0;
		int iDivTmp = 1;

		// Find Number digit
		for(;;)
		{
			if(iNum < iDivTmp)
			{
				break;
			}

			iNumNo ++;
			iDivTmp *= 10;
		}

		if(iNumNo == 0)
		{
			iNumNo = 1;
		}

		// Shifts right by 8 per extra digit, so longer numbers grow partly to the right and partly
		// to the left.
		iX = iX + (iNumNo - 1) * 8 + 12;

		int[] iDigit = new int[iNumNo];

		for(int i = 0; i < iNumNo; i ++)
		{
			// Peels off the lowest digit each pass, so i = 0 is the ones digit and is placed
			// furthest right.
			iDigit[i] = iNum % 10;
			iNum /= 10;

			GUI.DrawTexture(new Rect((iX - i * 25) * fUIScaleW, iY * fUIScaleH, 31 * fUIScaleW, 37 * fUIScaleH), m_tNumList[iDigit[i]]);
		}
	}

	/// <summary>
	/// Draws three identical rows for power, dex and speed, 60 apart starting at y 170. Each row
	/// has ten lamps, one lit per level, and plus and minus buttons. The rows are processed in
	/// order within one OnGUI pass, so a point spent on power already lowers what dex and speed can
	/// afford.
	/// </summary>
	void DrawStat()
	{
		// Background
		GUI.DrawTexture(new Rect(30, 120, StatBG.width, StatBG.height), StatBG);

		// Content - Stament
		int iContentX = 30 + StatBG.width + 10;
		int iContentY = 170;

		// lamp off
		for(int i = 1; i <= 10; i ++)
		{
			// The ten unlit lamps are drawn first; the lit ones drawn next cover the first
			// m_iHeroPower of them.
			GUI.DrawTexture(new Rect((iContentX + (i - 1) * 24) * fUIScaleW, iContentY * fUIScaleH, 17 * fUIScaleW, 42 * fUIScaleH), m_tLampOff);
		}

		// lamp on
		for(int i = 1; i <= m_iHeroPower; i ++)
		{
			GUI.DrawTexture(new Rect((iContentX + (i - 1) * 24) * fUIScaleW, iContentY * fUIScaleH, 17 * fUIScaleW, 42 * fUIScaleH), m_tLampOn);	
		}

		// Button
		GUI.DrawTexture(new Rect((iContentX + 235) * fUIScaleW, (iContentY - 13) * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), m_UnActivePlus);
		GUI.DrawTexture(new Rect((iContentX + 300) * fUIScaleW, (iContentY - 13) * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), m_UnActiveMinus);

		// Plus appears only while the stat is below 10 and the remaining points cover the next
		// level's cost. The length check comes first, so NeedStatPoint is never read at index 10
		// or above.
		if(m_iHeroPower < 10 && m_iLeftStatPoint >= NeedStatPoint[m_iHeroPower])
		{
			if(GUI.Button(new Rect((iContentX + 235) * fUIScaleW, (iContentY - 13) * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), string.Empty, m_btnPlus))
			{
				if(m_iHeroPower < 10)
				{
					m_iLeftStatPoint -= NeedStatPoint[m_iHeroPower];
					m_iHeroPower ++;
				}
			}

			// The minus button is repeated in both branches so it shows whether or not plus is
			// affordable, and only while the stat is above its starting value, so levels loaded
			// from the database can't be refunded.
			if(m_iHeroPower > m_iHeroOrgPower)
			{
				if(GUI.Button(new Rect((iContentX + 300) * fUIScaleW, (iContentY - 13) * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), string.Empty,  m_btnMinus))
				{
					m_iHeroPower --;
					// Refunds the same entry plus charged. Example: power 3 with NeedStatPoint[3]
					// = 2 and 5 points; plus leaves 3 points and power 4, and minus returns power
					// to 3 and points to 5.
					m_iLeftStatPoint += NeedStatPoint[m_iHeroPower];
				}
			}
		}
		else
		{
			if(m_iHeroPower > m_iHeroOrgPower)
			{
				if(GUI.Button(new Rect((iContentX + 300) * fUIScaleW, (iContentY - 13) * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), string.Empty,  m_btnMinus))
				{
					m_iHeroPower --;
					m_iLeftStatPoint += NeedStatPoint[m_iHeroPower];
				}
			}
		}


		// lamp off
		for(int i = 1; i <= 10; i ++)
		{
			GUI.DrawTexture(new Rect((iContentX + (i - 1) * 24) * fUIScaleW, (iContentY + 60) * fUIScaleH, 17 * fUIScaleW, 42 * fUIScaleH), m_tLampOff);
		}

		// lamp on
		for(int i = 1; i <= m_iHeroDex; i ++)
		{
			GUI.DrawTexture(new Rect((iContentX + (i - 1) * 24) * fUIScaleW, (iContentY + 60) * fUIScaleH, 17 * fUIScaleW, 42 * fUIScaleH), m_tLampOn);	
		}

		// Button
		GUI.DrawTexture(new Rect( (iContentX + 235) * fUIScaleW, (iContentY - 13 + 60) * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), m_UnActivePlus);
		GUI.DrawTexture(new Rect((iContentX + 300) * fUIScaleW, (iContentY - 13 + 60) * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), m_UnActiveMinus);

		

		if(m_iHeroDex < 10 && m_iLeftStatPoint >= NeedStatPoint[m_iHeroDex])
		{
			if(GUI.Button(new Rect((iContentX + 235) * fUIScaleW, (iContentY - 13 + 60) * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), string.Empty, m_btnPlus))
			{
				if(m_iHeroDex < 10)
				{
					m_iLeftStatPoint -= NeedStatPoint[m_iHeroDex];
					m_iHeroDex ++;
				}
			}
			
			if(m_iHeroDex > m_iHeroOrgDex)
			{
				if(GUI.Button(new Rect((iContentX + 300) * fUIScaleW, (iContentY - 13 + 60) * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), string.Empty, m_btnMinus))
				{
					m_iHeroDex --;
					m_iLeftStatPoint += NeedStatPoint[m_iHeroDex];
				}
			}
		}
		else
		{
			if(m_iHeroDex > m_iHeroOrgDex)
			{
				if(GUI.Button(new Rect((iContentX + 300) * fUIScaleW, (iContentY - 13 + 60) * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), string.Empty, m_btnMinus))
				{
					m_iHeroDex --;
					m_iLeftStatPoint += NeedStatPoint[m_iHeroDex];
				}
			}
		}

		// lamp off
		for(int i = 1; i <= 10; i ++)
		{
			GUI.DrawTexture(new Rect((iContentX + (i - 1) * 24) * fUIScaleW, (iContentY + 60 * 2) * fUIScaleH, 17 * fUIScaleW, 42 * fUIScaleH), m_tLampOff);
		}
		
		// lamp on
		for(int i = 1; i <= m_iHeroSpeed; i ++)
		{
			GUI.DrawTexture(new Rect((iContentX + (i - 1) * 24) * fUIScaleW, (iContentY + 60 * 2) * fUIScaleH, 17 * fUIScaleW, 42 * fUIScaleH), m_tLampOn);	
		}

		// Button
		GUI.DrawTexture(new Rect((iContentX + 235) * fUIScaleW, (iContentY - 13 + 60 * 2) * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), m_UnActivePlus);
		GUI.DrawTexture(new Rect((iContentX + 300) * fUIScaleW, (iContentY - 13 + 60 * 2) * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), m_UnActiveMinus);

		if(m_iHeroSpeed < 10 && m_iLeftStatPoint >= NeedStatPoint[m_iHeroSpeed])
		{
			if(GUI.Button(new Rect((iContentX + 235) * fUIScaleW, (iContentY - 13 + 60 * 2) * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), string.Empty, m_btnPlus))
			{
				if(m_iHeroSpeed < 10)
				{
					m_iLeftStatPoint -= NeedStatPoint[m_iHeroSpeed];
					m_iHeroSpeed ++;
				}
			}
			
			if(m_iHeroSpeed > m_iHeroOrgSpeed)
			{
				if(GUI.Button(new Rect((iContentX + 300) * fUIScaleW, (iContentY - 13 + 60 * 2) * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), string.Empty, m_btnMinus))
				{
					m_iHeroSpeed --;
					m_iLeftStatPoint += NeedStatPoint[m_iHeroSpeed];
				}
			}
		}
		else
		{
			if(m_iHeroSpeed > m_iHeroOrgSpeed)
			{
				if(GUI.Button(new Rect((iContentX + 300) * fUIScaleW, (iContentY - 13 + 60 * 2) * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), string.Empty, m_btnMinus))
				{
					m_iHeroSpeed --;
					m_iLeftStatPoint += NeedStatPoint[m_iHeroSpeed];
				}
			}
		}

		// Left Stat Point
		DrawNum(40, 150, m_iLeftStatPoint);
	}

	/// <summary>
	/// Shows a description of the selection, seven skill icons 130 apart, a selection frame, and
	/// either a learn button for an unlearned skill or plus and minus buttons for a learned one. It
	/// also offers a reset of all skill changes once every point is spent.
	/// </summary>
	void DrawSkill()
	{
		// Content - Stament
		int iContentX = 30;
		int iContentY = 380;

		int iSkillIconWidth = 128;
		int iSkillIconHeight = 128;

		// "If you want to uprage skill, Selce Skill Icon"
		string szDescript = "If you want to uprage skill, Selce Skill Icon";
		// The description falls back to the instruction text while m_iSkillSelNum is -1.
		switch(m_iSkillSelNum)
		{
		case 0:
			szDescript = "Aura";
			break;
		case 1:
			szDescript = "Morale";
			break;
		case 2:
			szDescript = "Greed";
			break;
		case 3:
			szDescript = "Wheelwind";
			break;
		case 4:
			szDescript = "Hardblow";
			break;
		case 5:
			szDescript = "Battlecry";
			break;
		case 6:
			szDescript = "Earthshake";
			break;
		}
		GUI.Label(new Rect(iContentX * fUIScaleW, iContentY * fUIScaleH, 940 * fUIScaleW, 32* fUIScaleH), szDescript);

		// Skill List
		for(int i = 0; i < 7; i ++)
		{
			int iLevel = -1;
			string szName = string.Empty;

			switch(i)
			{
			case 0:
				szName = "Aura";
				iLevel = m_iAuraLev;
				break;
			case 1:
				szName = "Morale";
				iLevel = m_iMoraleLev;
				break;
			case 2:
				szName = "Greed";
				iLevel = m_iGreedLev;
				break;
			case 3:
				szName = "WheelWind";
				iLevel = m_iWheelWindLev;
				break;
			case 4:
				szName = "HardBlow";
				iLevel = m_iHardBlowLev;
				break;
			case 5:
				szName = "BattleCry";
				iLevel = m_iBattleCryLev;
				break;
			case 6:
				szName = "EarthShake";
				iLevel = m_iEarthShakeLev;
				break;
			}

			// A slot below its level limit shows a plain box and can't be selected. An unlocked
			// slot shows the normal icon if learned (level above 0) or the lock icon if not;
			// either can be clicked to select it.
			if(m_iHeroLevel >= m_SkilLevelLimitList[i])
			{
				if(iLevel > 0)
				{
					if(GUI.Button(new Rect((iContentX + i * 130) * fUIScaleW, (iContentY + 34) * fUIScaleH, iSkillIconWidth * fUIScaleW, iSkillIconHeight * fUIScaleH), string.Empty, m_SkillIconList[i]))
					{
						m_iSkillSelNum = i;
					}
				}
				else
				{
					if(GUI.Button(new Rect((iContentX + i * 130) * fUIScaleW, (iContentY + 34) * fUIScaleH, iSkillIconWidth * fUIScaleW, iSkillIconHeight * fUIScaleH), string.Empty, m_SkillLockIconList[i]))
					{
						m_iSkillSelNum = i;
					}
				}
			}
			else
			{
				GUI.Box(new Rect((iContentX + i * 130) * fUIScaleW, (iContentY + 34) * fUIScaleH, iSkillIconWidth * fUIScaleW, iSkillIconHeight * fUIScaleH), "Rock");
			}
		}

		// Skill Selecte Box
		if(m_iSkillSelNum >= 0)
		{
			// The frame is drawn after the icons so it overlays the selected one.
			GUI.DrawTexture(new Rect((iContentX + m_iSkillSelNum * 130) * fUIScaleW, (iContentY + 34) * fUIScaleH, iSkillIconWidth * fUIScaleW, iSkillIconHeight * fUIScaleH), m_tSelBox);
		}

		// Button
		if(m_iSkillSelNum >= 0)
		{
			// GetSkillLevel returns the live level, so a skill learned this session at once swaps
			// the learn button for plus and minus.
			if(GetSkillLevel(m_iSkillSelNum) == 0)
			{
				if(m_iLeftSkillPoint > 0)
				{
					// The 640 is a design-space y, so the button sits near the bottom of the
					// 960x640 canvas.
					if(GUI.Button(new Rect((iContentX + 120) * fUIScaleW, 640.0f - 90.0f * fUIScaleH, 168 * fUIScaleW, 82 * fUIScaleH), string.Empty, m_btnLearn))
					{
						LearnSkill(m_iSkillSelNum);
					}
				}
			}
			else
			{
				if(m_iLeftSkillPoint > 0)
				{
					if(GUI.Button(new Rect((iContentX + 120) * fUIScaleW, 640.0f - 84.0f * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), string.Empty, m_btnPlus))
					{
						// UpdateSkill acts on m_iSkillSelNum; the argument only picks the
						// direction.
						UpdateSkill(1);
					}
				
					if(GUI.Button(new Rect((iContentX + 180) * fUIScaleW, 640.0f - 84.0f * fUIScaleH, 63 * fUIScaleW, 63 * fUIScaleH), string.Empty, m_btnMinus))
					{
						UpdateSkill(-1);
					}
				}
			}
		}

		// Left Skill Point
		DrawNum(30, 570, m_iLeftSkillPoint);

		// Reset Button
		if(m_iOrgLeftSkillPoint > 0 && m_iLeftSkillPoint == 0)
		{
			if(GUI.Button(new Rect(70 * fUIScaleW, (640 - 50) * fUIScaleH, 85 * fUIScaleW, 41 * fUIScaleH), string.Empty, m_btnReset))
			{
				m_iSkillSelNum = -1;

				m_iLeftSkillPoint = m_iOrgLeftSkillPoint;

				m_iAuraLev = m_iAuraOrgLev;
				m_iMoraleLev = m_iMoraleOrgLev;
				m_iGreedLev = m_iGreedOrgLev;
				m_iWheelWindLev = m_iWheelWindOrgLev;
				m_iHardBlowLev = m_iHardBlowOrgLev;
				m_iBattleCryLev = m_iBattleCryOrgLev;
				m_iEarthShakeLev = m_iEarthShakeOrgLev;
			}
		}
	}

	/// <summary>
	/// A positive argument raises the selected skill by one, up to level 5, for one point; a
	/// negative one lowers it by one, no lower than its starting level, and refunds the point. The
	/// caller shows these buttons only while points remain, so raising never takes the count below
	/// 0.
	/// </summary>
	void UpdateSkill(int iData)
	{
		// Up
		if(iData > 0)
		{
			switch(m_iSkillSelNum)
			{
			case 0:
				if(m_iAuraLev < 5)
				{
					m_iLeftSkillPoint --;
					m_iAuraLev ++;
				}
				break;
			case 1:
				if(m_iMoraleLev < 5)
				{
					m_iLeftSkillPoint --;
					m_iMoraleLev ++;
				}
				break;
			case 2:
				if(m_iGreedLev < 5)
				{
					m_iLeftSkillPoint --;
					m_iGreedLev ++;
				}
				break;
			case 3:
				if(m_iWheelWindLev < 5)
				{
					m_iLeftSkillPoint --;
					m_iWheelWindLev ++;
				}
				break;
			case 4:
				if(m_iHardBlowLev < 5)
				{
					m_iLeftSkillPoint --;
					m_iHardBlowLev ++;
				}
				break;
			case 5:
				if(m_iBattleCryLev < 5)
				{
					m_iLeftSkillPoint --;
					m_iBattleCryLev ++;
				}
				break;
			case 6:
				if(m_iEarthShakeLev < 5)
				{
					m_iLeftSkillPoint --;
					m_iEarthShakeLev ++;
				}
				break;
			}
		}

		// Down
		if(iData < 0)
		{
			switch(m_iSkillSelNum)
			{
			case 0:
				if(m_iAuraLev > m_iAuraOrgLev)
				{
					m_iLeftSkillPoint ++;
					m_iAuraLev --;
				}
				break;
			case 1:
				if(m_iMoraleLev > m_iMoraleOrgLev)
				{
					m_iLeftSkillPoint ++;
					m_iMoraleLev --;
				}
				break;
			case 2:
				if(m_iGreedLev > m_iGreedOrgLev)
				{
					m_iLeftSkillPoint ++;
					m_iGreedLev --;
				}
				break;
			case 3:
				if(m_iWheelWindLev > m_iWheelWindOrgLev)
				{
					m_iLeftSkillPoint ++;
					m_iWheelWindLev --;
				}
				break;
			case 4:
				if(m_iHardBlowLev > m_iHardBlowOrgLev)
				{
					m_iLeftSkillPoint ++;
					m_iHardBlowLev --;
				}
				break;
			case 5:
				if(m_iBattleCryLev > m_iBattleCryOrgLev)
				{
					m_iLeftSkillPoint ++;
					m_iBattleCryLev --;
				}
				break;
			case 6:
				if(m_iEarthShakeLev > m_iEarthShakeOrgLev)
				{
					m_iLeftSkillPoint ++;
					m_iEarthShakeLev --;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Raises a skill by one for one point if any remain. DrawSkill calls it only for a level-0
	/// skill, so it takes a skill from 0 to 1.
	/// </summary>
	void LearnSkill(int iSkillNum)
	{
		switch(iSkillNum)
		{
		case 0:
			if(m_iLeftSkillPoint > 0)
			{
				m_iLeftSkillPoint --;
				m_iAuraLev ++;
			}
			break;
		case 1:
			if(m_iLeftSkillPoint > 0)
			{
				m_iLeftSkillPoint --;
				m_iMoraleLev ++;
			}
			break;
		case 2:
			if(m_iLeftSkillPoint > 0)
			{
				m_iLeftSkillPoint --;
				m_iGreedLev ++;
			}
			break;
		case 3:
			if(m_iLeftSkillPoint > 0)
			{
				m_iLeftSkillPoint --;
				m_iWheelWindLev ++;
			}
			break;
		case 4:
			if(m_iLeftSkillPoint > 0)
			{
				m_iLeftSkillPoint --;
				m_iHardBlowLev ++;
			}
			break;
		case 5:
			if(m_iLeftSkillPoint > 0)
			{
				m_iLeftSkillPoint --;
				m_iBattleCryLev ++;
			}
			break;
		case 6:
			if(m_iLeftSkillPoint > 0)
			{
				m_iLeftSkillPoint --;
				m_iEarthShakeLev ++;
			}
			break;
		}
	}

	/// <summary>
	/// Returns the live level for slot 0 to 6, or -1 for any other index.
	/// </summary>
	int GetSkillLevel(int iSkill)
	{
		int iLevel = -1;

		switch(iSkill)
		{
		case 0:
			iLevel = m_iAuraLev;
			break;
		case 1:
			iLevel = m_iMoraleLev;
			break;
		case 2:
			iLevel = m_iGreedLev;
			break;
		case 3:
			iLevel = m_iWheelWindLev;
			break;
		case 4:
			iLevel = m_iHardBlowLev;
			break;
		case 5:
			iLevel = m_iBattleCryLev;
			break;
		case 6:
			iLevel = m_iEarthShakeLev;
			break;
		}

		return iLevel;
	}

	/// <summary>
	/// Sends changes, not totals. Example: points 5 -&gt; 3 and power 3 -&gt; 4 send -2 to
	/// UpdateStatePoint and +1 to UpdatePower.
	/// </summary>
	void SaveStat()
	{
		m_MyDB.UpdateStatePoint(m_iLeftStatPoint - m_iOrgLeftStatPoint);

		m_MyDB.UpdatePower(m_iHeroPower - m_iHeroOrgPower);
		m_MyDB.UpdateDex(m_iHeroDex - m_iHeroOrgDex);
		m_MyDB.UpdateSpeed(m_iHeroSpeed - m_iHeroOrgSpeed);
	}
	
	/// <summary>
	/// Same delta scheme for skills. The keys match those read in InitDB, so an unchanged skill
	/// sends 0.
	/// </summary>
	void SaveSkill()
	{
		m_MyDB.UpdateSkillPoint(m_iLeftSkillPoint - m_iOrgLeftSkillPoint);

		m_MyDB.UpdateSkill("Aura", m_iAuraLev - m_iAuraOrgLev);
		m_MyDB.UpdateSkill("Morale", m_iMoraleLev - m_iMoraleOrgLev);
		m_MyDB.UpdateSkill("Greed", m_iGreedLev - m_iGreedOrgLev);
		m_MyDB.UpdateSkill("Wheelwind", m_iWheelWindLev - m_iWheelWindOrgLev);
		m_MyDB.UpdateSkill("Hardblow", m_iHardBlowLev - m_iHardBlowOrgLev);
		m_MyDB.UpdateSkill("Battlecry", m_iBattleCryLev - m_iBattleCryOrgLev);
		m_MyDB.UpdateSkill("Earthshake", m_iEarthShakeLev - m_iEarthShakeOrgLev);
	}
}
