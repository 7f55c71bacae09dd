/*
 * Drives an immediate-mode GUI screen where the player spends stat points on power, dex and speed
 * and skill points on seven skills. InitDB copies the hero's values from the DF_DataBase object
 * into working fields and keeps an untouched "Org" copy of each. OnGUI then edits only the working
 * fields, and the Org copies bound every minus and reset. Only the Next button writes back:
 * SaveCurData sends the difference between working and Org values to the database, then the
 * "DF_Shop" scene loads. Prev loads "Start" without saving, so pending changes are dropped. All
 * layout is in 480x320 reference units scaled to the real screen.
 */
using UnityEngine;

public class DF_Lobby : MonoBehaviour {

	public GameObject Loading;
	
	private DF_DataBase m_MyDB = null;
	private string      m_HeroName = string.Empty;
	private int         m_iLeftStatPoint = 0;
	private int         m_iLeftSkillPoint = 0;
	/// <summary>
	/// Org fields hold the values read at load time. Minus buttons and reset never go below them,
	/// and SaveCurData subtracts them to get deltas.
	/// </summary>
	private int         m_iOrgLeftStatPoint = 0;
	private int         m_iOrgLeftSkillPoint = 0;
	/// <summary>
	/// Set by the first Next or Prev click so that later clicks during the async scene load don't
	/// save or load a second time.
	/// </summary>
	private bool        m_bLoad = false;
	
	private int         	   m_iHeroLevel = 0;
	private int         	   m_iHeroPower = 0;
	private int         	   m_iHeroDex   = 0;
	private int         	   m_iHeroSpeed = 0;
	private int                m_iHeroOrgPower = 0;
	private int         	   m_iHeroOrgDex   = 0;
	private int         	   m_iHeroOrgSpeed = 0;
	private int m_iAuraLev = 0;
	private int m_iMoraleLev = 0;
	private int m_iGreedLev = 0;
	private int m_iWheelWindLev = 0;
	private int m_iHardBlowLev = 0;
	private int m_iBattleCryLev = 0;
	private int m_iEarthShakeLev = 0;
	
	private int m_iAuraOrgLev = 0;
	private int m_iMoraleOrgLev = 0;
	private int m_iGreedOrgLev = 0;
	private int m_iWheelWindOrgLev = 0;
	private int m_iHardBlowOrgLev = 0;
	private int m_iBattleCryOrgLev = 0;
	private int m_iEarthShakeOrgLev = 0;
	
	public GUIStyle[] m_SkillIconList = null;
	public GUIStyle[] m_SkillLockIconList = null;
	public Texture    m_tSelBox = null;
	
	/// <summary>
	/// Hero level needed to unlock each skill slot, indexed 0..6 in the Aura..Earthshake order used
	/// throughout. The icon lists need the same seven entries.
	/// </summary>
	public int[] m_SkilLevelLimitList = null;
	
	/// <summary>
	/// Index 0..6 of the selected skill slot. -1 means nothing is selected, which shows the hint
	/// title and hides the learn and upgrade buttons.
	/// </summary>
	private int m_iSkillSelNum = -1;
	
	/// <summary>
	/// Cost to raise a stat from level n to n+1 is NeedStatPoint[n], so it needs at least ten
	/// entries for levels 0..9.
	/// </summary>
	public int[] NeedStatPoint = null;
	
	/// <summary>
	/// Digit textures indexed by digit value 0..9 and used by DrawNum.
	/// </summary>
	public Texture[] m_tNumList = null;
	public Texture   m_tNameBG = null;
	public Texture   m_tNameLineBG = null;
	public Texture   m_tNameLine = null;
	public Texture   m_tStatPointBG = null;
	public Texture   m_tStatPointLineBG = null;
	public Texture   m_tPowerLabel = null;
	public Texture   m_tDexLabel = null;
	public Texture   m_tSpeedLabel = null;
	public Texture   m_tLampOn = null;
	public Texture   m_tLampOff = null;
	public GUIStyle  m_btnPlus = null;
	public GUIStyle  m_btnMinus = null;
	public Texture   m_tCategoryLine = null;
	public GUIStyle  m_btnPrev = null;
	public GUIStyle  m_btnNext = null;
	public GUIStyle  m_btnLearn = null;
	public GUIStyle  m_btnReset = null;
	
	/// <summary>
	/// Ratios of the actual screen to the 480x320 layout. Every Rect multiplies its reference
	/// coordinates by these.
	/// </summary>
	private float fUIScaleW = 1.0f;
	private float fUIScaleH = 1.0f;
	
	// Use this for initialization
	void Start () {
		InitDB();
		
		// Computed once, so a later change of resolution is not picked up.
		fUIScaleW = Screen.width / 480f;
		fUIScaleH = Screen.height / 320f;
	}
	
	/// <summary>
	/// Reads hero name, level, remaining points, the three stats and seven skill levels. Each
	/// working value and its Org snapshot come from the same read. If the DF_DataBase object isn't
	/// found, all fields stay at their zero defaults and Update tries again.
	/// </summary>
	void InitDB()
	{
		GameObject Obj = GameObject.Find("DF_DataBase");
		
		if (Obj != null)
		{
			m_MyDB = Obj.GetComponent<DF_DataBase>();
			m_HeroName = m_MyDB.GetHeroName();
			m_iHeroLevel = m_MyDB.GetHeroLevel();
			m_iOrgLeftStatPoint = m_iLeftStatPoint = m_MyDB.GetStatePoint();
			m_iOrgLeftSkillPoint = m_iLeftSkillPoint = m_MyDB.GetSkillPoint();
			m_iHeroPower = m_MyDB.GetCurPower();
			m_iHeroDex   = m_MyDB.GetCurDex();
			m_iHeroSpeed = m_MyDB.GetCurSpeed();
			m_iHeroOrgPower = m_iHeroPower;
			m_iHeroOrgDex   = m_iHeroDex;
			m_iHeroOrgSpeed = m_iHeroSpeed;		
		
			// Skill keys are spelled here exactly as SaveCurData writes them back.
			m_iAuraOrgLev = m_iAuraLev = m_MyDB.GetCurSkill("Aura");
			m_iMoraleOrgLev = m_iMoraleLev = m_MyDB.GetCurSkill("Morale");
			m_iGreedOrgLev = m_iGreedLev = m_MyDB.GetCurSkill("Greed");
			m_iWheelWindOrgLev = m_iWheelWindLev = m_MyDB.GetCurSkill("Wheelwind");
			m_iHardBlowOrgLev = m_iHardBlowLev = m_MyDB.GetCurSkill("Hardblow");
			m_iBattleCryOrgLev = m_iBattleCryLev = m_MyDB.GetCurSkill("Battlecry");
			m_iEarthShakeOrgLev = m_iEarthShakeLev = m_MyDB.GetCurSkill("Earthshake");
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		// Retries every frame until the database object exists, since it may be created after this
		// component starts.
		if (m_MyDB == null)
		{
			InitDB();
		}
	}
	
	/// <summary>
	/// Draws a non-negative integer with digit textures, right-aligned, from the lowest digit
	/// leftward at 16-unit steps. For example, iNum 125 at iX 260 gives iLen 3 and iX 288. It draws
	/// 5 at 288, 2 at 272 and 1 at 256.
	/// </summary>
	void DrawNum(int iX, int iY, int iNum)
	{
		iY -= 15;
		
		int iLen = 0;
		int iTemp = 1;
		
		// Counts digits by growing iTemp through 1, 10, 100... until it exceeds iNum. For zero the
		// loop exits at once, and iLen is forced to 1 below so that a single "0" is drawn.
		while (true)
		{
			if (iNum < iTemp)
				break;
			
			iLen++;
			iTemp *= 10;
		}
		
		if (iLen == 0)
			iLen = 1;
		
		iX += (iLen - 1)*8 + 12;
		
		int[] iNumReverse = new int[iLen];
		
		for (int i=0; i < iLen; i++)
		{
			iNumReverse[i] = iNum % 10;
			iNum /= 10;
			
			GUI.DrawTexture(new Rect((iX - i*16)*fUIScaleW, iY*fUIScaleH, 20*fUIScaleW, 22*fUIScaleH), m_tNumList[iNumReverse[i]]);			
		}
	}
	
	void OnGUI () {
		
		GUI.DrawTexture(new Rect(10*fUIScaleW , 10*fUIScaleH , 234*fUIScaleW, 30*fUIScaleH), m_tNameBG);
		GUI.DrawTexture(new Rect(4*fUIScaleW , 5*fUIScaleH , 246*fUIScaleW, 40*fUIScaleH), m_tNameLineBG);
		GUI.DrawTexture(new Rect(4*fUIScaleW , 48*fUIScaleH , 311*fUIScaleW, 2*fUIScaleH), m_tNameLine);
		// The label is drawn in black, then the tint goes back to white so that the textures after
		// it aren't darkened.
		GUI.color = new Color(0,0,0,1);
		GUI.Label(new Rect(20*fUIScaleW, 14*fUIScaleH, 211*fUIScaleW, 32*fUIScaleH), m_HeroName + " (Level " + m_iHeroLevel + " Knight)");
		GUI.color = new Color(1,1,1,1);
		
		GUI.DrawTexture(new Rect(260*fUIScaleW , 10*fUIScaleH , 41*fUIScaleW, 30*fUIScaleH), m_tStatPointBG);
		GUI.DrawTexture(new Rect(254*fUIScaleW , 5*fUIScaleH , 52*fUIScaleW, 40*fUIScaleH), m_tStatPointLineBG);	
		DrawNum(260, 30, m_iLeftStatPoint);
		
		// Reset appears only once all stat points that existed at load time are spent. It restores
		// the points and all three stats to their loaded values.
		if (m_iOrgLeftStatPoint > 0 && m_iLeftStatPoint == 0)
		{
			if (GUI.Button (new Rect (310*fUIScaleW , 4*fUIScaleH , 85*fUIScaleW, 41*fUIScaleH), string.Empty, m_btnReset))
			{
				m_iLeftStatPoint = m_iOrgLeftStatPoint;
				
				m_iHeroPower = m_iHeroOrgPower;
				m_iHeroDex   = m_iHeroOrgDex;
				m_iHeroSpeed = m_iHeroOrgSpeed;
			}		
		}
		
		// Each stat row draws ten unlit lamps, then lights the first N for the current value, so a
		// stat ranges from 0 to 10.
		GUI.DrawTexture(new Rect(10*fUIScaleW , 54*fUIScaleH , 66*fUIScaleW, 21*fUIScaleH), m_tPowerLabel);
		int iGaugeCount;
		
		for (iGaugeCount = 1; iGaugeCount <= 10; iGaugeCount++)
		{
			GUI.DrawTexture(new Rect((91 + (iGaugeCount - 1)*13)*fUIScaleW , 53*fUIScaleH , 13*fUIScaleW, 28*fUIScaleH), m_tLampOff);
		}
		
		for (iGaugeCount = 1; iGaugeCount <= m_iHeroPower; iGaugeCount++)
		{
			GUI.DrawTexture(new Rect((92 + (iGaugeCount - 1)*13)*fUIScaleW , 54*fUIScaleH , 11*fUIScaleW, 24*fUIScaleH), m_tLampOn);
		}
		
		// Plus appears only below 10 and when the next level is affordable. Minus sits in every
		// branch so that it stays available whenever the stat is above its loaded value.
		if (m_iHeroPower < 10)
		{
			if (m_iLeftStatPoint >= NeedStatPoint[m_iHeroPower])
			{
				if (GUI.Button (new Rect (223*fUIScaleW , 50*fUIScaleH , 36*fUIScaleW, 35*fUIScaleH), string.Empty, m_btnPlus))
				{
					if (m_iHeroPower < 10)
					{
						// For example, with NeedStatPoint[3] = 2, power 3 and 5 points left, plus
						// gives power 4 and 3 points. The minus path decrements first and then
						// refunds NeedStatPoint[3], which returns exactly to 5.
						m_iLeftStatPoint -= NeedStatPoint[m_iHeroPower];
						m_iHeroPower++;	
					}				
				}
				
				if (m_iHeroPower > m_iHeroOrgPower && GUI.Button (new Rect (260*fUIScaleW , 50*fUIScaleH , 36*fUIScaleW, 35*fUIScaleH), string.Empty, m_btnMinus))
				{
					m_iHeroPower--;
					// Decrementing before indexing refunds the cost of the level just removed,
					// mirroring the plus path.
					m_iLeftStatPoint += NeedStatPoint[m_iHeroPower];
				}			
			} else 
			{
				if (m_iHeroPower > m_iHeroOrgPower && GUI.Button (new Rect (260*fUIScaleW , 50*fUIScaleH , 36*fUIScaleW, 35*fUIScaleH), string.Empty, m_btnMinus))
				{
					m_iHeroPower--;
					m_iLeftStatPoint += NeedStatPoint[m_iHeroPower];
				}					
			}
		} else 
		{
			if (m_iHeroPower > m_iHeroOrgPower && GUI.Button (new Rect (260*fUIScaleW , 50*fUIScaleH , 36*fUIScaleW, 35*fUIScaleH), string.Empty, m_btnMinus))
			{
				m_iHeroPower--;
				m_iLeftStatPoint += NeedStatPoint[m_iHeroPower];
			}		
		}

		GUI.DrawTexture(new Rect(10*fUIScaleW , 88*fUIScaleH , 40*fUIScaleW, 21*fUIScaleH), m_tDexLabel);
		
		for (iGaugeCount = 1; iGaugeCount <= 10; iGaugeCount++)
		{
			GUI.DrawTexture(new Rect((91 + (iGaugeCount - 1)*13)*fUIScaleW , 87*fUIScaleH , 13*fUIScaleW, 28*fUIScaleH), m_tLampOff);
		}
		
		for (iGaugeCount = 1; iGaugeCount <= m_iHeroDex; iGaugeCount++)
		{
			GUI.DrawTexture(new Rect((92 + (iGaugeCount - 1)*13)*fUIScaleW , 88*fUIScaleH , 11*fUIScaleW, 24*fUIScaleH), m_tLampOn);
		}
		
		// Same rules as the power row: cap 10, cost NeedStatPoint[current], and no minus below the
		// loaded value.
		if (m_iHeroDex < 10)
		{
			if (m_iLeftStatPoint >= NeedStatPoint[m_iHeroDex])
			{
				if (GUI.Button (new Rect (223*fUIScaleW , 83*fUIScaleH , 36*fUIScaleW, 35*fUIScaleH), string.Empty, m_btnPlus))
				{
					if (m_iHeroDex < 10)
					{
						m_iLeftStatPoint -= NeedStatPoint[m_iHeroDex];
						m_iHeroDex++;	
					}				
				}
				
				if (m_iHeroDex > m_iHeroOrgDex && GUI.Button (new Rect (260*fUIScaleW , 83*fUIScaleH , 36*fUIScaleW, 35*fUIScaleH), string.Empty, m_btnMinus))
				{
					m_iHeroDex--;
					m_iLeftStatPoint += NeedStatPoint[m_iHeroDex];
				}			
			} else 
			{
				if (m_iHeroDex > m_iHeroOrgDex && GUI.Button (new Rect (260*fUIScaleW , 83*fUIScaleH , 36*fUIScaleW, 35*fUIScaleH), string.Empty, m_btnMinus))
				{
					m_iHeroDex--;
					m_iLeftStatPoint += NeedStatPoint[m_iHeroDex];
				}					
			}
		} else 
		{
			if (m_iHeroDex > m_iHeroOrgDex && GUI.Button (new Rect (260*fUIScaleW , 83*fUIScaleH , 36*fUIScaleW, 35*fUIScaleH), string.Empty, m_btnMinus))
			{
				m_iHeroDex--;
				m_iLeftStatPoint += NeedStatPoint[m_iHeroDex];
			}		
		}

		GUI.DrawTexture(new Rect(10*fUIScaleW , 121*fUIScaleH , 66*fUIScaleW, 21*fUIScaleH), m_tSpeedLabel);
		for (iGaugeCount = 1; iGaugeCount <= 10; iGaugeCount++)
		{
			GUI.DrawTexture(new Rect((91 + (iGaugeCount - 1)*13)*fUIScaleW , 120*fUIScaleH , 13*fUIScaleW, 28*fUIScaleH), m_tLampOff);
		}
		
		for (iGaugeCount = 1; iGaugeCount <= m_iHeroSpeed; iGaugeCount++)
		{
			GUI.DrawTexture(new Rect((92 + (iGaugeCount - 1)*13)*fUIScaleW , 121*fUIScaleH , 11*fUIScaleW, 24*fUIScaleH), m_tLampOn);
		}
		
		// Same rules as the power row, applied to speed.
		if (m_iHeroSpeed < 10)
		{
			if (m_iLeftStatPoint >= NeedStatPoint[m_iHeroSpeed])
			{
				if (GUI.Button (new Rect (223*fUIScaleW , 116*fUIScaleH , 36*fUIScaleW, 35*fUIScaleH), string.Empty, m_btnPlus))
				{
					if (m_iHeroSpeed < 10)
					{
						m_iLeftStatPoint -= NeedStatPoint[m_iHeroSpeed];
						m_iHeroSpeed++;	
					}				
				}
				
				if (m_iHeroSpeed > m_iHeroOrgSpeed && GUI.Button (new Rect (260*fUIScaleW , 116*fUIScaleH , 36*fUIScaleW, 35*fUIScaleH), string.Empty, m_btnMinus))
				{
					m_iHeroSpeed--;
					m_iLeftStatPoint += NeedStatPoint[m_iHeroSpeed];
				}			
			} else 
			{
				if (m_iHeroSpeed > m_iHeroOrgSpeed && GUI.Button (new Rect (260*fUIScaleW , 116*fUIScaleH , 36*fUIScaleW, 35*fUIScaleH), string.Empty, m_btnMinus))
				{
					m_iHeroSpeed--;
					m_iLeftStatPoint += NeedStatPoint[m_iHeroSpeed];
				}					
			}
		} else 
		{
			if (m_iHeroSpeed > m_iHeroOrgSpeed && GUI.Button (new Rect (260*fUIScaleW , 116*fUIScaleH , 36*fUIScaleW, 35*fUIScaleH), string.Empty, m_btnMinus))
			{
				m_iHeroSpeed--;
				m_iLeftStatPoint += NeedStatPoint[m_iHeroSpeed];
			}		
		}
		
		GUI.DrawTexture(new Rect(16*fUIScaleW , 154*fUIScaleH , 447*fUIScaleW, 3*fUIScaleH), m_tCategoryLine);
		string strSkillTitle = "If you want to uprage skill, Selce Skill Icon";
		
		// Any value outside 0..6, including the initial -1, keeps the hint text.
		switch (m_iSkillSelNum)
		{
		case 0:	strSkillTitle = "Aura"; break;
		case 1:	strSkillTitle = "Morale"; break;
		case 2:	strSkillTitle = "Greed"; break;
		case 3:	strSkillTitle = "Wheelwind"; break;
		case 4:	strSkillTitle = "Hardblow"; break;
		case 5:	strSkillTitle = "Battlecry"; break;
		case 6:	strSkillTitle = "Earthshake"; break;
		}
		
		GUI.Label(new Rect(10*fUIScaleW, 156*fUIScaleH, 460*fUIScaleW, 32*fUIScaleH),strSkillTitle);
		
		
		
		// Seven slots 66 units apart. A slot is selectable only when the hero level meets its
		// limit. A learned skill shows its level and normal icon, and an unlearned one shows the
		// locked icon. Slots below the limit draw a box and can't be selected, so LearnSkill and
		// UpdateSkill only ever receive unlocked skills.
		for (int i=0;i<7;i++)
		{
			int iSkillLev = -1;
			string strSkillName = string.Empty;
			
			switch (i)
			{
			case 0: strSkillName = "Aura";       iSkillLev = m_iAuraLev; break;
			case 1: strSkillName = "Morale";     iSkillLev = m_iMoraleLev; break;
			case 2: strSkillName = "Greed";      iSkillLev = m_iGreedLev; break;
			case 3: strSkillName = "WheelWind";  iSkillLev = m_iWheelWindLev; break;
			case 4: strSkillName = "HardBlow";   iSkillLev = m_iHardBlowLev; break;
			case 5: strSkillName = "BattleCry";  iSkillLev = m_iBattleCryLev; break;
			case 6: strSkillName = "EarthShake"; iSkillLev = m_iEarthShakeLev; break;
			}
			
			if (m_iHeroLevel >= m_SkilLevelLimitList[i])
			{
				if (iSkillLev > 0)
				{
					GUI.Box(new Rect((10 + i*66)*fUIScaleW, 175*fUIScaleH, 64*fUIScaleW, 24*fUIScaleH),"Lev " + iSkillLev);			
					
					if (GUI.Button(new Rect((11 + i*66)*fUIScaleW, 200*fUIScaleH, 62*fUIScaleW, 62*fUIScaleH),string.Empty, m_SkillIconList[i]))
					{
						m_iSkillSelNum = i;				
					}
				} else
				{
					if (GUI.Button(new Rect((11 + i*66)*fUIScaleW, 200*fUIScaleH, 62*fUIScaleW, 62*fUIScaleH),string.Empty, m_SkillLockIconList[i]))
					{
						m_iSkillSelNum = i;				
					}
				}
			} else
			{
				GUI.Box(new Rect((10 + i*66)*fUIScaleW, 210*fUIScaleH, 64*fUIScaleW, 64*fUIScaleH),"Rock");		
			}
		}
		
		if (m_iSkillSelNum >= 0)
		{
			GUI.DrawTexture(new Rect((10 + m_iSkillSelNum*66)*fUIScaleW, 199*fUIScaleH, 64*fUIScaleW, 64*fUIScaleH), m_tSelBox);
			
			// A skill at level 0 offers Learn, and a learned one offers plus and minus. Both are
			// shown only while skill points remain, so minus disappears at zero points and the
			// reset below takes over.
			if (GetSkillLevel(m_iSkillSelNum) == 0)
			{
				if (m_iLeftSkillPoint > 0)
				{
					// Learn and the skill reset use nearly the same rectangle. Learn needs points
					// left and reset needs none, so they never show together.
					if (GUI.Button (new Rect(70*fUIScaleW, Screen.height - 50*fUIScaleH, 84*fUIScaleW, 41*fUIScaleH),string.Empty, m_btnLearn))
					{
						LearnSkill(m_iSkillSelNum);
					}					
				}
			} else 
			{
				if (m_iLeftSkillPoint > 0)
				{
					if (GUI.Button (new Rect(70*fUIScaleW, Screen.height - 42*fUIScaleH, 36*fUIScaleW , 35*fUIScaleH),string.Empty, m_btnPlus))
					{
						// UpdateSkill doesn't check the point balance itself. This button only
						// appears while points remain, which keeps the balance from going
						// negative.
						UpdateSkill(1);			
					}
					
					if (GUI.Button (new Rect(110*fUIScaleW, Screen.height - 42*fUIScaleH, 36*fUIScaleW, 35*fUIScaleH),string.Empty, m_btnMinus))
					{
						UpdateSkill(-1);
					}					
				}				
			}
		}
		
		

		
		
		GUI.DrawTexture(new Rect(10*fUIScaleW , Screen.height - 43*fUIScaleH , 41*fUIScaleW, 30*fUIScaleH), m_tStatPointBG);
		GUI.DrawTexture(new Rect(4*fUIScaleW , Screen.height - 48*fUIScaleH , 52*fUIScaleW, 40*fUIScaleH), m_tStatPointLineBG);	
		// Skill points are shown at the bottom-left, using the same reference coordinates as the
		// stat point counter.
		DrawNum(8, 296, m_iLeftSkillPoint);
		
		// Unlike the stat reset, this also clears the selection, and it restores all seven skill
		// levels and the point count to their loaded values.
		if (m_iOrgLeftSkillPoint > 0 && m_iLeftSkillPoint == 0)
		{
			if (GUI.Button (new Rect (70*fUIScaleW , Screen.height - 50*fUIScaleH , 85*fUIScaleW, 41*fUIScaleH), string.Empty, m_btnReset))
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
		
		// The button is evaluated before the flag so it is still drawn during loading, and the
		// flag only blocks the action. Saving happens before the scene change starts.
		if (GUI.Button (new Rect (Screen.width - 110*fUIScaleW, Screen.height - 50*fUIScaleH, 85*fUIScaleW, 41*fUIScaleH), string.Empty, m_btnNext) && !m_bLoad)
		{
			m_bLoad = true;
			SaveCurData();
			
			Instantiate(Loading);
			Application.LoadLevelAsync("DF_Shop");
		}
		
		// Returns to the start scene without calling SaveCurData, so all edits on this screen are
		// discarded.
		if (GUI.Button (new Rect (Screen.width - 200*fUIScaleW, Screen.height - 50*fUIScaleH, 85*fUIScaleW, 41*fUIScaleH), string.Empty, m_btnPrev) && !m_bLoad)
		{
			m_bLoad = true;
			Instantiate(Loading);
			Application.LoadLevelAsync("Start");
		}
	}
	
	/// <summary>
	/// Spends one skill point to raise the given skill by one level. Indices outside 0..6 change
	/// nothing, and nothing happens when no points remain.
	/// </summary>
	void LearnSkill(int iSkillNum)
	{
		switch (iSkillNum)
		{
		case 0:
			if (m_iLeftSkillPoint > 0)
			{
				m_iLeftSkillPoint--;
				m_iAuraLev++;
			}
			break;
		case 1:
			if (m_iLeftSkillPoint > 0)
			{
				m_iLeftSkillPoint--;
				m_iMoraleLev++;
			}			
			break;
		case 2:
			if (m_iLeftSkillPoint > 0)
			{
				m_iLeftSkillPoint--;
				m_iGreedLev++;
			}			
			break;
		case 3:
			if (m_iLeftSkillPoint > 0)
			{
				m_iLeftSkillPoint--;
				m_iWheelWindLev++;
			}			
			break;
		case 4:
			if (m_iLeftSkillPoint > 0)
			{
				m_iLeftSkillPoint--;
				m_iHardBlowLev++;
			}			
			break;
		case 5:
			if (m_iLeftSkillPoint > 0)
			{
				m_iLeftSkillPoint--;
				m_iBattleCryLev++;
			}			
			break;
		case 6:
			if (m_iLeftSkillPoint > 0)
			{
				m_iLeftSkillPoint--;
				m_iEarthShakeLev++;
			}			
			break;
		}		
		
	}
	
	/// <summary>
	/// Maps slot index 0..6 to its working level. Any other index returns -1.
	/// </summary>
	int GetSkillLevel(int iSkill)
	{
		int iReturn = -1;
		
		switch (iSkill)
		{
		case 0: iReturn = m_iAuraLev; break;
		case 1: iReturn = m_iMoraleLev; break;
		case 2: iReturn = m_iGreedLev; break;
		case 3: iReturn = m_iWheelWindLev; break;
		case 4: iReturn = m_iHardBlowLev; break;
		case 5: iReturn = m_iBattleCryLev; break;
		case 6: iReturn = m_iEarthShakeLev; break;
		}
		
		return iReturn;
	}
	
	/// <summary>
	/// A positive argument raises the selected skill by one, up to level 5, at the cost of one
	/// point. A negative argument lowers it by one, refunding a point, but never below its loaded
	/// level. Zero does nothing, and an index outside 0..6 changes nothing.
	/// </summary>
	void UpdateSkill(int iData)
	{
		if (iData > 0)
		{
			switch (m_iSkillSelNum)
			{
			case 0:
				if (m_iAuraLev < 5)
				{
					m_iLeftSkillPoint--;
					m_iAuraLev ++;
				}
				break;
			case 1:
				if (m_iMoraleLev < 5)
				{
					m_iLeftSkillPoint--;
					m_iMoraleLev ++;
				}				
				break;
			case 2:
				if (m_iGreedLev < 5)
				{
					m_iLeftSkillPoint--;
					m_iGreedLev ++;
				}				
				break;
			case 3:
				if (m_iWheelWindLev < 5)
				{
					m_iLeftSkillPoint--;
					m_iWheelWindLev ++;
				}				
				break;
			case 4:
				if (m_iHardBlowLev < 5)
				{
					m_iLeftSkillPoint--;
					m_iHardBlowLev ++;
				}				
				break;
			case 5:
				if (m_iBattleCryLev < 5)
				{
					m_iLeftSkillPoint--;
					m_iBattleCryLev ++;
				}				
				break;
			case 6:
				if (m_iEarthShakeLev < 5)
				{
					m_iLeftSkillPoint--;
					m_iEarthShakeLev ++;
				}				
				break;			
			}
		}
		
		if (iData < 0)
		{
			switch (m_iSkillSelNum)
			{
			case 0:
				if (m_iAuraLev > m_iAuraOrgLev)
				{
					m_iLeftSkillPoint++;
					m_iAuraLev --;
				}
				break;
			case 1:
				if (m_iMoraleLev > m_iMoraleOrgLev)
				{
					m_iLeftSkillPoint++;
					m_iMoraleLev --;	
				}				
				break;
			case 2:
				if (m_iGreedLev > m_iGreedOrgLev)
				{
					m_iLeftSkillPoint++;
					m_iGreedLev --;
				}				
				break;
			case 3:
				if (m_iWheelWindLev > m_iWheelWindOrgLev)
				{
					m_iLeftSkillPoint++;
					m_iWheelWindLev --;
				}				
				break;
			case 4:
				if (m_iHardBlowLev > m_iHardBlowOrgLev)
				{
					m_iLeftSkillPoint++;
					m_iHardBlowLev --;
				}				
				break;
			case 5:
				if (m_iBattleCryLev > m_iBattleCryOrgLev)
				{
					m_iLeftSkillPoint++;
					m_iBattleCryLev --;
				}				
				break;
			case 6:
				if (m_iEarthShakeLev > m_iEarthShakeOrgLev)
				{
					m_iLeftSkillPoint++;
					m_iEarthShakeLev --;
				}				
				break;			
			}		
		}
	}
	
	/// <summary>
	/// Sends deltas rather than absolute values. For example, spending all 5 loaded stat points to
	/// take power from 3 to 5 sends -5 for stat points and +2 for power. Stats, skills and points
	/// left unchanged send 0. It assumes InitDB has found the database.
	/// </summary>
	void SaveCurData()
	{
		m_MyDB.UpdateStatePoint(m_iLeftStatPoint - m_iOrgLeftStatPoint);
		m_MyDB.UpdateSkillPoint(m_iLeftSkillPoint - m_iOrgLeftSkillPoint);
		
		m_MyDB.UpdatePower(m_iHeroPower - m_iHeroOrgPower);
		m_MyDB.UpdateDex(m_iHeroDex - m_iHeroOrgDex);
		m_MyDB.UpdateSpeed(m_iHeroSpeed - m_iHeroOrgSpeed);
		
		m_MyDB.UpdateSkill("Aura", m_iAuraLev - m_iAuraOrgLev);
		m_MyDB.UpdateSkill("Morale", m_iMoraleLev - m_iMoraleOrgLev);
		m_MyDB.UpdateSkill("Greed", m_iGreedLev - m_iGreedOrgLev);
		m_MyDB.UpdateSkill("Wheelwind", m_iWheelWindLev - m_iWheelWindOrgLev);
		m_MyDB.UpdateSkill("Hardblow", m_iHardBlowLev - m_iHardBlowOrgLev);
		m_MyDB.UpdateSkill("Battlecry", m_iBattleCryLev - m_iBattleCryOrgLev);
		m_MyDB.UpdateSkill("Earthshake", m_iEarthShakeLev - m_iEarthShakeOrgLev);
	}
}
