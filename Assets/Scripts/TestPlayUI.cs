/*
 * Runs the in-stage HUD and the stage's resource and end-of-stage logic. Start finds the invader,
 * tile and tower managers by object name. InitMyDB then takes gold, stage number, scaled maxima
 * and the MP count from the DF_DataBase object. FixedUpdate regenerates or drains energy and mana
 * and turns zero lives into game over. After five seconds on game over or clear, it loads the
 * loading scene and stores the next scene name in PlayerPrefs. OnGUI draws everything in a 960x640
 * layout scaled to the screen, handles the MP, play/pause and option buttons, and pauses by
 * setting Time.timeScale to 0.
 */
using UnityEngine;

public class TestPlayUI : MonoBehaviour
{
	public GUIStyle MyFont;
	public GameObject LoadingImg;
	
	//자동충전 테스트..현재 에너지,마나가 어느정도 인가?
	public float       m_fEnergyRegenSpeed = 1;
	/// <summary>
	/// Base maximum that InitMyDB multiplies by one plus the MaxEnergy skill value, e.g. 100 with a
	/// value of 0.2 becomes 120.
	/// </summary>
	public float       m_fMyMaxEnergy = 100;
	/// <summary>
	/// Energy regained per second when not burning, times m_fEnergyRegenSpeed; with the defaults 1
	/// x 0.3 that is 0.3 per second.
	/// </summary>
	public float       m_fMyRegenEnergy = 0.3f;
	public Texture     m_tManaBar;
	public Texture     m_tEnergyBar;
	public Texture     m_tHeroIcon;
	
	public Texture     m_tGoldIcon;
	
	//View상의 게이머의 데이타
	public Texture[]   m_tNumList;
	public Texture     m_tLife;
	public Texture     m_tLife2;
	public Texture     m_tWaveIcon;
	public Texture     m_tSlash;
	public Texture[]   m_tWaveNumList;
	public Texture[]   m_tLevelNumList;
	/// <summary>
	/// Digits 0 to 9 for the gauge readouts, plus index 10, which DrawGageNum draws between the
	/// current and maximum value.
	/// </summary>
	public Texture[]   m_tGageNumList;
	
	public float       m_fMyEnergy = 0;
	/// <summary>
	/// While set, regen stops and m_fCurBurnEnergy counts the energy drained so far toward the
	/// total in m_fBurnEnergy.
	/// </summary>
	bool		 	m_bBurnEnergy = false;
	float				m_fBurnEnergy = 0;
	float				m_fCurBurnEnergy = 0;
	
	public float       m_fManaRegenSpeed = 1;
	public float       m_fMyMaxMana = 100;
	public float       m_fMyRegenMana = 0.5f;
	public float       m_fMyMana = 0;
	bool		 		m_bBurnMana = false;
	float				m_fBurnMana = 0;
	float				m_fCurBurnMana = 0;
	
	public int         m_iMyGold = 0;
	int		 		m_MyOrgGold = 0;
	public int         m_iMyScore = 0;
	
	public int   	   m_iLife = 5;
	/// <summary>
	/// Starting life count from Start; used for the empty life slots and for the no-damage star.
	/// </summary>
	int				   m_iOrgLife;
	public bool        m_bGameOver = false;
	public bool		   m_bTutorial = false;
	public bool		   m_bIntro = false;
	
	public int		   m_iPlaySpeed = 1;
	
	//EnemyWave
	public DF_InvadorListManager   m_MyInvadorMananger;
	
	public DF_TileManager			m_MyTileMananger;
	public DF_TowerListManager		m_MyTowerListMananger;
	
	//MonsterManager
	public DF_MonsterManager	   m_MyWaveManager;
	
	public Texture				   m_tMinimap;
	public Texture				   m_tMinimapLine;
	
	//HeroDB
	public DF_HeroCtrl			   m_MyHero;
	//Sound
	public DF_SoundManager		   m_MySound;
	
	public Texture				FailedBG;
	public Texture				Failed;
	public Texture				ClearStage;
	public Texture[]			ClearStar;
	/// <summary>
	/// Stars for a clear start at 1 and can rise to 3 in OnGUI.
	/// </summary>
	int m_iStarCount = 1;
	
	DF_DataBase					m_MyDB;
	
	private Rect rcHeroIcon = new Rect(2,2,373,133);
	private Rect rcHeroName = new Rect(140,36,200,24);
	
	private Rect rcMiniMap = new Rect(732,12,210,170);
	private Rect rcMiniMapLine = new Rect(730,10,218,213);
	private Rect rcMiniMapNum_H = new Rect(875,190,18,11);
	
	//재생버튼에 대한 이미지
	public	   GUIStyle[]         m_btnPlay;
	public	   GUIStyle		  m_btnOption;
	public	   GUIStyle			m_btnMana;

	/// <summary>
	/// 0 while playing and 1 while paused; it also indexes m_btnPlay.
	/// </summary>
	int				   m_iPlayButtonState = 0;
	
	//AutoClear관련 패치  Wave 전부 클리어시 5초후 로딩창으로 전환한다. 
	public bool		m_bClearStage = false;
	/// <summary>
	/// Seconds since game over or clear; both end states count on this one timer toward the
	/// five-second scene change.
	/// </summary>
	float			m_fClearWaitTime = 0;
	/// <summary>
	/// Guards the end-of-stage sound, and on clear the star scoring, so they run only on the first
	/// OnGUI pass after the end state.
	/// </summary>
	bool			m_bSoundPlay = false;
	/// <summary>
	/// Set once the scene change starts, so neither end branch loads a second time.
	/// </summary>
	bool			m_bLoad = false;
	
	//StageNum
	public int		m_MyStageNum = 101;
	
	/// <summary>
	/// Design resolution; OnGUI scales the GUI matrix by screen size over these values, so every
	/// Rect here is in 960x640 units.
	/// </summary>
	float fScreenWidth = 960;
	float fScreenHeight = 640;
	//Ending을 위한 변수
	public bool 		m_bPrincessHijacking = false;
	
	//옵션 화면
	bool	m_bOptionActive = false;
	public Texture2D	OptionBG;
	public Texture2D    OptionNameLine;
	public GUIStyle		m_btnOK;
	public GUIStyle[]	m_btnMusic;
	public GUIStyle[] 	m_btnSound;
	public GUIStyle 	m_btnRestart;
	public GUIStyle 	m_btnLobby;
	/// <summary>
	/// 0 or 1, loaded from PlayerPrefs and used as the index into m_btnMusic and m_btnSound.
	/// </summary>
	int					m_MusicState;
	int					m_SoundState;
	public Texture2D	PauseBG;
	
	//BurnEff등록
	GameObject		m_BurnEff;
	GameObject		m_BurnManaEff;
	int			    m_iMPCount = 0;
	/// <summary>
	/// Seconds left before the MP button reappears after use; counted down in OnGUI.
	/// </summary>
	float			m_fMpDelay = 0;
	
	//MP튜토리얼
	public Texture2D MP_Tutorial;
	//MP가 없을때 여는 구매 팝업
	public GameObject CashItemPopup;
	/// <summary>
	/// Holds the PlayerPrefs value DF_UsedMP, which is 0 until MP has been used once; while 0, the
	/// MP tutorial can show.
	/// </summary>
	int	iUsedMp;
	bool	m_bShowMpTutorial = false;
	/// <summary>
	/// Limits the MP tutorial to one showing per scene load.
	/// </summary>
	bool	m_bShowedTutorial = false;
	float	m_fMpTShowTime = 0;
	
	// Use this for initialization
	void Start ()
	{
		// Captures the inspector values before InitMyDB can replace gold from the database.
		m_MyOrgGold = m_iMyGold;
		m_iOrgLife = m_iLife;
		// The managers are found by object name, so these objects must be in the scene when Start
		// runs.
		GameObject GoEnemyWaveManagerObj = GameObject.Find("InvadorList");
		m_MyInvadorMananger = GoEnemyWaveManagerObj.GetComponent<DF_InvadorListManager>();
		
		GameObject GoTileManager = GameObject.Find("TileList");
		m_MyTileMananger = GoTileManager.GetComponent<DF_TileManager>();
		
		GameObject GoTowerList = GameObject.Find("TowerList");
		m_MyTowerListMananger = GoTowerList.GetComponent<DF_TowerListManager>();
		
		InitMyDB();
		
		// A missing key returns 0, so music and sound start in state 0 on a first run.
		m_MusicState = PlayerPrefs.GetInt("DF_Music");
		m_SoundState = PlayerPrefs.GetInt("DF_Sound");
		
		iUsedMp = PlayerPrefs.GetInt("DF_UsedMP");
	}
	
	public void StealLife()
	{
		// A life is lost only when GetCurMode returns 1; in any other mode this does nothing.
		if(m_MyDB.GetCurMode()==1)
			m_iLife--;
	}
	
	public void StageClear()
	{
		m_bClearStage = true;
	}
	
	void InitMyDB()
	{
		//DataBase연동.
		GameObject GoDataBase = GameObject.Find("DF_DataBase");
		// Without the database object nothing is set here, and FixedUpdate calls this again each
		// step until it is found.
		if( GoDataBase != null)
		{
			m_MyDB = GoDataBase.GetComponent<DF_DataBase>();
			
			m_iMyGold = m_MyDB.GetCurGold();
			
			//스테이지를 가져오자..
			m_MyStageNum = m_MyDB.iStartStageNum;
			
			//MaxEnergy 속성
			m_fMyMaxEnergy *= (1+m_MyDB.MaxEnergyLevelData[m_MyDB.GetCurSkill("MaxEnergy")]);
			// The maxima are scaled before the fill below, so mana and energy start full at the
			// scaled value.
			m_fMyMaxMana   *= (1+m_MyDB.MaxManaLevelData[m_MyDB.GetCurSkill("MaxMana")]);
			//Mana초기값..
			m_fMyMana      = m_fMyMaxMana;
			m_fMyEnergy	   = m_fMyMaxEnergy;
			
			//MP체크
			m_iMPCount = m_MyDB.GetCurMp();
		}
	}
	
	public int GetOrgLife()
	{
		return m_iOrgLife;
	}
	
	void OnDestroy()
	{
		// Writes the current gold back to the database whenever this object is destroyed,
		// including on a scene change.
		m_MyDB.SaveGold(m_iMyGold);
	}
	
	public void OnEnergyBurn(float fData, GameObject Eff)
	{
		// Starts a drain of fData energy spread over about two seconds; a new call replaces the
		// tracked effect and restarts the count.
		m_BurnEff = Eff;
		m_bBurnEnergy = true;
		m_fBurnEnergy = fData;
		m_fCurBurnEnergy = 0;
	}
	
	public void OnManaBurn(float fData, GameObject Eff)
	{
		m_BurnManaEff = Eff;
		m_bBurnMana = true;
		m_fBurnMana = fData;
		m_fCurBurnMana = 0;
	}
	
	void FixedUpdate()
	{
		// Until the database is found, no regen, drain or end-of-stage logic runs.
		if(m_MyDB == null)
		{
			InitMyDB();
			return;
		}
		
		// The option panel freezes all of this; the pause button does the same through
		// Time.timeScale 0, which stops FixedUpdate calls.
		if(m_bOptionActive)
		{
			return;
		}
		
		//AutoCharging Mana
		if(m_bBurnMana)
		{
			// Drains half the burn total per second, so any burn lasts about two seconds: a burn
			// of 40 removes 20 per second and ends when m_fCurBurnMana reaches 40.
			float fValue = Time.deltaTime * m_fBurnMana * 0.5f;
			m_fMyMana -= fValue;
			if(m_fMyMana<=0)
			{
				m_fMyMana = 0;
			}
			
			// Counts the amount requested, not the amount removed, so the burn ends on time even
			// if mana hit 0 first.
			m_fCurBurnMana += fValue;
			if(m_fCurBurnMana >= m_fBurnMana)
			{
				m_bBurnMana = false;
				m_fBurnMana = 0;
				m_fCurBurnMana = 0;
				// Destroys the burn's effect object when the drain finishes.
				Destroy(m_BurnManaEff);
			}
		}
		else
		{
			if(m_fMyMana < m_fMyMaxMana)
			{
				// With the defaults 1 x 0.5, mana regains 0.5 per second.
				m_fMyMana += (m_fManaRegenSpeed*Time.deltaTime)*m_fMyRegenMana;
			}
		}
		
		// The clamp also catches overshoot from the MP button, which adds 100 with no cap of its
		// own.
		if(m_fMyMana>m_fMyMaxMana)
		{
			m_fMyMana = m_fMyMaxMana;
		}
		
		//AutoCharging Energy.
		if(m_bBurnEnergy)
		{
			float fValue = Time.deltaTime * m_fBurnEnergy * 0.5f;
			m_fMyEnergy -= fValue;
			if(m_fMyEnergy<=0)
			{
				m_fMyEnergy = 0;
			}
			
			m_fCurBurnEnergy += fValue;
			if(m_fCurBurnEnergy >= m_fBurnEnergy)
			{
				m_bBurnEnergy = false;
				m_fBurnEnergy = 0;
				m_fCurBurnEnergy = 0;
				Destroy(m_BurnEff);
			}
		}
		else
		{
			if(m_fMyEnergy < m_fMyMaxEnergy)
			{
				m_fMyEnergy += (m_fEnergyRegenSpeed*Time.deltaTime)*m_fMyRegenEnergy;
			}
		}
		
		if(m_fMyEnergy>m_fMyMaxEnergy)
		{
			m_fMyEnergy = m_fMyMaxEnergy;
		}
		
		//게임오버
		if(m_bGameOver && !m_bLoad)
		{
			// Five seconds after game over, one boost is used up if boost is on, and the lobby is
			// loaded through the loading scene.
			m_fClearWaitTime += Time.deltaTime;
			if(m_fClearWaitTime >= 5)
			{
				//Boost 가 ON이라면 개수를 1 줄이고 ON 상태로 나감, OFF일때는 그냥 나감
				if(PlayerPrefs.GetInt("DF_Boost_State")==1)
					m_MyDB.UpdateBoost(-1);
				m_bLoad = true;
				Application.LoadLevel("DF_Loading");
				// Stores the target scene name under the LoadScene key.
				PlayerPrefs.SetString("LoadScene", "DF_New_Lobby");
			}
		}
		//클리어 하면 5초뒤에 가기
		if(m_bClearStage && !m_bLoad)
		{
			m_fClearWaitTime += Time.deltaTime;
			if(m_fClearWaitTime >= 5)
			{
				//Boost 가 ON이라면 개수를 1 줄이고 ON 상태로 나감, OFF일때는 그냥 나감
				if(PlayerPrefs.GetInt("DF_Boost_State")==1)
					m_MyDB.UpdateBoost(-1);
				m_bLoad = true;
				
				// Turns the stage number into a running index with 15 stages per hundred block:
				// 101 gives 1, and 203 gives 3 + 15 = 18.
				int icTemp = (m_MyStageNum % 100) + (m_MyStageNum / 100 -1)*15;
				m_MyDB.CodeLog("stage"+icTemp.ToString()+"clear");
				
				Instantiate(LoadingImg);
				
				//CG 보여주기
				if((m_MyStageNum%100) == 15)
				{
					// Stage numbers ending in 15, such as 115 or 215, go to DF_ClearScene instead
					// of the lobby.
					Application.LoadLevel("DF_Loading");
					PlayerPrefs.SetString("LoadScene", "DF_ClearScene");
				}
				else
				{
					Application.LoadLevel("DF_Loading");
					PlayerPrefs.SetString("LoadScene", "DF_New_Lobby");
				}
			}
		}
		//라이프가 0면 처리...게임오버 처리
		if(m_iLife <= 0)
		{
			// Once set, the five-second timer above and the failure screen in OnGUI take over from
			// the next step.
			m_bGameOver = true;
		}
		
		// The first time mana drops below 50, the MP tutorial shows for 5 seconds, but only if MP
		// has never been used.
		if(iUsedMp==0 && m_fMyMana<50 && !m_bShowedTutorial)
		{
			m_bShowedTutorial = true;
			m_bShowMpTutorial = true;
		}
		if(m_bShowMpTutorial)
		{
			m_fMpTShowTime += Time.deltaTime;
			if(m_fMpTShowTime >= 5)
			{
				m_bShowMpTutorial = false;
			}
		}
	}
	
	void DrawLevel()
	{
		int iNum = m_MyHero.m_iMyLevel;
		
		//총 수를 구한다.
		int byteNum = 0;
		int shiftNum = 1;
		// Counts digits by multiplying shiftNum by 10 until it passes the value: 42 gives 2; 0
		// gives 0, which is raised to 1 so a single 0 is drawn.
		while(true)
		{
			if(iNum < shiftNum)
				break;
			byteNum+=1;
			shiftNum *= 10;
		}
		
		if(byteNum==0)
			byteNum = 1;
		int[] Num = new int[byteNum];
		// Takes the least significant digit first and steps each one 20 units left, so the level
		// is right-aligned at x 320.
		for(int i=0;i<byteNum;i++)
		{
			Num[i] = iNum%10;
			iNum = iNum/10;
			
			GUI.DrawTexture(new Rect(320-(i*20),30,30,31), m_tLevelNumList[Num[i]]);
		}
	}
	
	void DrawWave()
	{
		GUI.DrawTexture(new Rect(400,20,92,39), m_tWaveIcon);
		GUI.DrawTexture(new Rect(560,22,33,37), m_tSlash);
		
		int iNum = m_MyWaveManager.m_iCurWave;
		
		//총 수를 구한다.
		int byteNum = 0;
		int shiftNum = 1;
		while(true)
		{
			if(iNum < shiftNum)
				break;
			byteNum+=1;
			shiftNum *= 10;
		}
		
		if(byteNum==0)
			byteNum = 1;
		int[] Num = new int[byteNum];
		// The current wave is right-aligned, with its last digit at x 526.
		for(int i=0;i<byteNum;i++)
		{
			Num[i] = iNum%10;
			iNum = iNum/10;
			
			GUI.DrawTexture(new Rect(526-(i*25),20,35,38), m_tWaveNumList[Num[i]]);
		}
		
		//FinalWave
		iNum = m_MyWaveManager.m_iTotalWaveCount;
		
		//총 수를 구한다.
		byteNum = 0;
		shiftNum = 1;
		while(true)
		{
			if(iNum < shiftNum)
				break;
			byteNum+=1;
			shiftNum *= 10;
		}
		
		if(byteNum==0)
			byteNum = 1;
		Num = new int[byteNum];
		// Fills the total's digits from the last index down, so digit i lands at 600 + 25i and 12
		// draws 1 at 600 and 2 at 625.
		for(int i=byteNum-1;i>-1;i--)
		{
			Num[i] = iNum%10;
			iNum = iNum/10;
			
			GUI.DrawTexture(new Rect(600+(i*25),20,35,38), m_tWaveNumList[Num[i]]);
		}
	}
	
	void DrawGold()
	{
		float fWidth = 1;
		int iGold = m_iMyGold;
		
		//총 수를 구한다.
		int byteNum = 0;
		int shiftNum = 1;
		while(true)
		{
			if(iGold < shiftNum)
				break;
			byteNum+=1;
			shiftNum *= 10;
		}
		
		if(byteNum==0)
			byteNum = 1;
		int[] iNum = new int[byteNum];
		// Gold reads left to right from x 300, 23 units per digit: 350 draws 3 at 300, 5 at 323
		// and 0 at 346.
		for(int i=byteNum-1;i>-1;i--)
		{
			iNum[i] = iGold%10;
			iGold = iGold/10;
			
			GUI.DrawTexture(new Rect(300+(i*23)*fWidth,565,31*fWidth,35*fWidth), m_tNumList[iNum[i]]);
		}
		
		GUI.DrawTexture(new Rect(250,560,49,44), m_tGoldIcon);
	}
	
	void DrawScore()
	{
		float fWidth = 0.8f;
		int iScore = m_iMyScore;
		
		//총 수를 구한다.
		int byteNum = 0;
		int shiftNum = 1;
		while(true)
		{
			if(iScore<shiftNum)
				break;
			byteNum+=1;
			shiftNum *= 10;
		}
		
		if(byteNum==0)
			byteNum = 1;
		int[] iNum = new int[byteNum];
		// Right-aligned at x 200, with digits 32 x 0.8 = 25.6 units wide and spaced 20 x 0.8 = 16
		// apart.
		for(int i=0;i<byteNum;i++)
		{
			iNum[i] = iScore%10;
			iScore =iScore/10;
			
			GUI.DrawTexture(new Rect(200-(i*20)*fWidth,14,32*fWidth,32*fWidth), m_tNumList[iNum[i]]);
		}
	}
	
	/// <summary>
	/// The minimap is drawn at half alpha; colorAlpha2 restores full opacity for everything drawn
	/// after it.
	/// </summary>
	private Color colorAlpha1 = new Color(1,1,1,0.5f);
	private Color colorAlpha2 = new Color(1,1,1,1);
	
	void DrawGage()
	{
		// Bar width is 120 units times the fill fraction, so 60 of 120 energy gives a width of 60.
		GUI.DrawTexture(new Rect(138,68,120*(m_fMyEnergy/m_fMyMaxEnergy),22), m_tEnergyBar);
		GUI.DrawTexture(new Rect(138,94,120*(m_fMyMana/m_fMyMaxMana),22), m_tManaBar);
		
		// Truncated for display, so 99.9 shows as 99.
		int iEnergy = (int)m_fMyEnergy;
		int iMaxEnergy = (int)m_fMyMaxEnergy;
		int iMana = (int)m_fMyMana;
		int iMaxMana = (int)m_fMyMaxMana;
		
		DrawGageNum(150,68,iEnergy,iMaxEnergy);
		DrawGageNum(150,94,iMana,iMaxMana);
	}
	
	void DrawGageNum(int x, int y, int iCur, int iMax)
	{
		int iNum = iCur;
		int byteNum = 0;
		int shiftNum = 1;
		while(true)
		{
			if(iNum < shiftNum)
				break;
			byteNum+=1;
			shiftNum *= 10;
		}
		
		if(byteNum==0)
			byteNum = 1;
		// The current value is right-aligned at x+30 with 10 units per digit, the index-10 texture
		// sits at x+42 and the maximum is right-aligned at x+74; with x 150 these are 180, 192 and
		// 224.
		x+=30;
		int[] Num = new int[byteNum];
		for(int i=0;i<byteNum;i++)
		{
			Num[i] = iNum%10;
			iNum = iNum/10;
			
			GUI.DrawTexture(new Rect(x-i*10,y,12,22), m_tGageNumList[Num[i]]);
		}
		x+=12;
		
		GUI.DrawTexture(new Rect(x,y+2,12,22), m_tGageNumList[10]);
		
		
		iNum = iMax;
		byteNum = 0;
	    shiftNum = 1;
		while(true)
		{
			if(iNum < shiftNum)
				break;
			byteNum+=1;
			shiftNum *= 10;
		}
		
		if(byteNum==0)
			byteNum = 1;
		x+=32;
		Num = new int[byteNum];
		for(int i=0;i<byteNum;i++)
		{
			Num[i] = iNum%10;
			iNum = iNum/10;
			
			GUI.DrawTexture(new Rect(x-i*10,y,12,22), m_tGageNumList[Num[i]]);
		}
	}
	
	void DrawLife()
	{
		// Draws m_tLife2 in every starting slot, then m_tLife over the slots still held, so lost
		// lives show only m_tLife2.
		for(int i=0;i<m_iOrgLife;i++)
		{
			GUI.DrawTexture(new Rect(410+i*44,75,43,41), m_tLife2);
		}
		for(int i=0;i<m_iLife;i++)
		{
			GUI.DrawTexture(new Rect(410+i*44,75,43,41), m_tLife);
		}
		
	}
	
	void DrawNum(int iX, int iY, int iNum)
	{
		//총 수를 구한다.
		int byteNum = 0;
		int shiftNum = 1;
		while(true)
		{
			if(iNum < shiftNum)
				break;
			byteNum+=1;
			shiftNum *= 10;
		}
		
		if(byteNum==0)
			byteNum = 1;
		
		// Moves the start right by 8 per extra digit plus 12, then steps 22 left per digit: two
		// digits at 840 put the ones digit at 860 and the tens at 838.
		iX += (byteNum-1)*8 + 12;
		int[] Num = new int[byteNum];
		for(int i=0;i<byteNum;i++)
		{
			Num[i] = iNum%10;
			iNum = iNum/10;
			
			GUI.DrawTexture(new Rect(iX-(i*22),iY,30,31), m_tLevelNumList[Num[i]]);
		}
	}
	
	void OnGUI ()
	{
		// OnGUI scripts with a lower depth draw on top of this HUD.
		GUI.depth = 2;
		
		// Scales the 960x640 layout to the screen, e.g. by 2 on both axes on a 1920x1280 display.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width/fScreenWidth, Screen.height/fScreenHeight, 1));
		//헤더
		GUI.DrawTexture(rcHeroIcon, m_tHeroIcon);
		GUI.Label(rcHeroName, m_MyHero.MyName, MyFont);
		
		//골드 표시
		DrawGold();
		//웨이브
		DrawWave();
		
		//게이지
		DrawGage();
		
		//레벨
		DrawLevel();
		//라이프
		DrawLife();
		
		GUI.color = colorAlpha1;
		GUI.DrawTexture(rcMiniMap, m_tMinimap);
		GUI.color = colorAlpha2;
		GUI.DrawTexture(rcMiniMapLine, m_tMinimapLine);
		
		// Splits the stage into its hundreds and remainder: 203 draws 2, then the index-10
		// texture, then 3.
		DrawNum(840,180,m_MyStageNum/100);
		GUI.DrawTexture(rcMiniMapNum_H, m_tLevelNumList[10]);
		DrawNum(890,180,m_MyStageNum%100);
		
		//MP버튼
		if(m_fMpDelay>0)
		{
			// OnGUI runs several times per frame (layout, input, repaint), so the cooldown only
			// ticks on Repaint to subtract deltaTime once per frame.
			if(Event.current.type == EventType.Repaint)
				m_fMpDelay-=Time.deltaTime;
			if(m_fMpDelay<0)
				m_fMpDelay = 0;
		}
		else
		{
			//Tutorial
			if(m_bShowMpTutorial)
			{
				GUI.DrawTexture(new Rect(530,270,333,136),MP_Tutorial);
			}
			
			// While the cooldown runs, this button, the tutorial and the MP count are not drawn.
			if(GUI.Button(new Rect(870,300,77,80),"",m_btnMana))
			{
				// Reloads the count from the database on each press; with none left, a purchase
				// popup opens and the game pauses.
				m_iMPCount = m_MyDB.GetCurMp();
				if(m_iMPCount==0)
				{
					Instantiate(CashItemPopup);
					Time.timeScale = 0;
				}
				// MP is spent only when mana isn't full; each press adds 100 mana, which
				// FixedUpdate caps, and starts a 0.1 s cooldown.
				if(m_iMPCount>0 && m_fMyMana<m_fMyMaxMana)
				{
					m_iMPCount--;
					m_MyDB.UpdateMp(-1);
					
					m_fMyMana += 100;
					m_fMpDelay = 0.1f;
					
					//튜토리얼 보이기
					if(iUsedMp==0)
					{
						// Saving first use keeps the MP tutorial from triggering in later
						// sessions.
						iUsedMp = 1;
						PlayerPrefs.SetInt("DF_UsedMP",1);
					}
				}
			}
			
			DrawNum(880,350,m_iMPCount);
		}
		
		//Option
		if(m_bOptionActive)
		{
			GUI.DrawTexture(new Rect(94,5,771,405),OptionBG);
			GUI.DrawTexture(new Rect(160,260,630,25),OptionNameLine);
			
			if(GUI.Button(new Rect(140,100,123,123),"",m_btnMusic[m_MusicState]))
			{
				// Cycles 0, 1, 0; the saved value also picks the button style, so m_btnMusic needs
				// two entries.
				m_MusicState++;
				m_MusicState%=2;
				PlayerPrefs.SetInt("DF_Music",m_MusicState);
				m_MySound.SetMusicState(m_MusicState);
				if(m_MusicState == 0)		//Off
					m_MySound.StopBGM();
				else						//On
					m_MySound.PlayBGM();
			}
			if(GUI.Button(new Rect(325,100,123,123),"",m_btnSound[m_SoundState]))
			{
				m_SoundState++;
				m_SoundState%=2;
				PlayerPrefs.SetInt("DF_Sound",m_SoundState);
				m_MySound.SetSoundState(m_SoundState);
			}
			if(GUI.Button(new Rect(510,100,123,123),"",m_btnRestart))
			{
				// Restart and lobby restore the time scale first, since opening the panel paused
				// the game.
				Time.timeScale = 1;
				Application.LoadLevel("DF_Loading");
				PlayerPrefs.SetString("LoadScene", "Stage");
			}
			if(GUI.Button(new Rect(695,100,123,123),"",m_btnLobby))
			{
				Time.timeScale = 1;
				Application.LoadLevel("DF_Loading");
				PlayerPrefs.SetString("LoadScene", "DF_New_Lobby");
			}
			
			if(GUI.Button(new Rect(650,300,168,61),"",m_btnOK))
			{
				m_bOptionActive = false;
				Time.timeScale = 1;
				m_iPlayButtonState = 0;
			}
			// While the panel is open, the play, option, failure and clear UI below is skipped.
			return;
		}
		
		//Ver.2
		//버튼 재생 부분 일때랑  정지부분일때랑 다름..그래서
		if(GUI.Button(new Rect(480,550,74,76),"",m_btnPlay[m_iPlayButtonState]))
		{
			// Ignores the press during the intro or with two or more touches.
			if(!m_bIntro && Input.touchCount<2)	//멀티터치 막기
			{
				m_iPlayButtonState++;
				m_iPlayButtonState%=2;
				
				if(m_iPlayButtonState==1)
				{
					Time.timeScale = 0;
				}
				else
				{
					Time.timeScale = 1;
				}
			}
		}
		//일시정지
		if(m_iPlayButtonState==1)
		{
			GUI.DrawTexture(new Rect(0,285,960,69),PauseBG);
		}
		
		//옵션
		if(GUI.Button(new Rect(560,550,74,76),"",m_btnOption) && !m_bIntro)
		{
			// The button is still drawn during the intro, but the check after it keeps the panel
			// closed.
			m_bOptionActive = true;
			Time.timeScale = 0;	//일시정지 효과
		}
		
		//게임오버
		if(m_bGameOver)
		{
			if(!m_bSoundPlay)
			{
				m_MySound.StopBGM();
				m_MySound.PlaySound("StageFailed");
				m_bSoundPlay = true;
			}
			
			GUI.DrawTexture(new Rect(0,0,960,640), FailedBG);					//960 640
			// Draws Failed at twice its size, centred on (480, 320).
			GUI.DrawTexture(new Rect(480-Failed.width,320-Failed.height,Failed.width*2,Failed.height*2), Failed);	//267 100
		}
		
		if(m_bClearStage)
		{
			if(!m_bSoundPlay)
			{
				m_MySound.StopBGM();
				m_MySound.PlaySound("StageClear");
				m_bSoundPlay = true;
				//StarRating   3~1
				if(!m_bPrincessHijacking)
					m_iStarCount++;
				
				//Heart 체크
				if(m_iOrgLife == m_iLife)
					m_iStarCount++;
				
				// Stars are 1 base, +1 unless m_bPrincessHijacking is set, and +1 if no life was
				// lost, so 1 to 3; they are saved under the same running index used in
				// FixedUpdate.
				int icTemp = (m_MyStageNum % 100) + (m_MyStageNum / 100 -1)*15;
				m_MyDB.SetStageClearStar(icTemp,m_iStarCount);
			}
			
			//Ending
			GUI.DrawTexture(new Rect(480-ClearStage.width,320-ClearStage.height,ClearStage.width*2,ClearStage.height*2), ClearStage);	//267 100
			
			for(int i=0;i<m_iStarCount;i++)
			{
				// Each star uses its own texture at double size centred on screen, so ClearStar
				// needs at least m_iStarCount entries.
				GUI.DrawTexture(new Rect(480-ClearStar[i].width,320-ClearStar[i].height,ClearStar[i].width*2,ClearStar[i].height*2), ClearStar[i]);	//267 100
			}
		}
	}
}
