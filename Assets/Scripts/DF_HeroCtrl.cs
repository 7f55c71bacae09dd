/*
 * Builds a hero controller from saved progress and drives it from touch or mouse input. At startup
 * it finds a DF_DataBase object by name and turns stat levels, skill levels and equipped items
 * into damage, attack delay, move speed, crit and mana costs. Each FixedUpdate takes the F12 press
 * recorded in Update, reads fingers into small arrays, turns an on-screen joystick drag into a
 * forward vector and the "Moving" state, counts down skill cooldowns, runs the active skill and
 * starts auto-attacks when stopped. Update applies the turn queued by ExamineRotate and moves the
 * hero only onto tiles of use type 2. OnGUI draws the joystick and four skill buttons and fires
 * skills, while trigger callbacks maintain the targets that attacks consume.
 */
using UnityEngine;
using System.Collections.Generic;

public class DF_HeroCtrl : MonoBehaviour
{
	/// <summary>
	/// Seconds between random direction changes while feared; EarthShake also uses it as the lead
	/// time before the skill ends at which its effect appears.
	/// </summary>
	const float FEARMOVETIME = 0.3f;
	
	public string MyName = string.Empty;	
	public float m_fMyMoveSpeed = 2.5f;
	/// <summary>
	/// "Moving" makes Update advance the hero and makes the enter and stay trigger callbacks ignore
	/// units; "Stop" is the only state in which FixedUpdate auto-attacks.
	/// </summary>
	public string m_MyState = "Stop";
	public GameObject BurnEffect;
	public GameObject FearEffect;
	public GameObject SturnEffect;
	/// <summary>
	/// Holds at most one fear or stun effect: OnFear and OnSturn destroy the previous one before
	/// creating theirs, and the debuff timers in FixedUpdate destroy it when the debuff ends.
	/// </summary>
	GameObject m_MyDebuffEffect = null;
	/// <summary>
	/// Turning rate in degrees per second for Update's rotation toward m_fTargetRot; Update sets it
	/// back to 640 whenever a turn completes.
	/// </summary>
	float m_fRotSpeed = 640.0f;
	/// <summary>
	/// Seconds since the last auto-attack animation started. Starting at 3 means the first attack
	/// is not delayed when StateSetting computes a delay of 3 seconds or less.
	/// </summary>
	float m_fCurAttackDelay = 3.0f;
	float m_fAttackDelay = 3.0f;
	

	/// <summary>
	/// Active skill: "None", "WheelWind", "HardBlow", "BattleCry" or "EarthShake". FixedUpdate runs
	/// the timer for the named skill, and OnGUI shows skill buttons only while it is "None".
	/// </summary>
	string m_UseSkill = "None";
	/// <summary>
	/// Base spin length in seconds; StateSetting adds 0.5 per Wheelwind level, so level 3 spins for
	/// 4 seconds.
	/// </summary>
	float m_fWheelWindTime = 2.5f;
	/// <summary>
	/// Base HardBlow damage; FixedUpdate raises it once, after the weapon's damage becomes known.
	/// </summary>
	int m_iHardBlowDamage = 25;
	float m_fHardBlowTime = 0.6f;
	float m_fBattleCryTime = 1.0f;
	float m_fEarthShakeTime = 1.0f;
	/// <summary>
	/// Compared with a random roll from 0 to 100, so it is a percentage: 0.5 is half a percent.
	/// </summary>
	public float m_fCritical = 0.5f;
	/// <summary>
	/// Multiplier applied to the damage roll on a critical hit; item option 1 adds to it.
	/// </summary>
	float m_fCriticalDamage = 2.0f;
	
	enum ControlState
	{
		WaitingForFirstTouch,
		WaitingForSecondTouch,
		MovingCharacter,
		WaitingForMovement,
		ZoomingCamera,
		RotatingCamera,
		WaitingForNoFingers
	}
	
	/// <summary>
	/// Cooldown seconds for each skill, in the same order as m_SkillDelay. StateSetting replaces a
	/// value from the database only when that skill's level is above zero.
	/// </summary>
	float WHDelay = 10.0f;
	float HBDelay = 20.0f;
	float BCDelay = 10.0f;
	float ESDelay = 15.0f;

	ControlState state;

	public DF_SoundManager SoundManager;

	public GameObject PointArrow;
	public LayerMask Pickmask;
	
	Ray m_MyRay = new Ray();
	RaycastHit hit = new RaycastHit();
	
	/// <summary>
	/// Ratio of the screen to a 480x320 layout. Every GUI rect and joystick offset is multiplied by
	/// these, so on a 960x640 screen both are 2.
	/// </summary>
	float fUIScaleW = 1.0f;
	float fUIScaleH = 1.0f;

	public GUIStyle		m_btnMana;
	public GUIStyle[]	m_btn_Active_SkillList;
	public Texture[]	m_btn_UnActive_SkillList;

	public GameObject WheelwindEffect;
	public GameObject CastingEffect;
	public GameObject JumpAttackEffect;
	public GameObject EarthShakeEffect;

	public Texture m_tControlBG;
	public Texture m_tControlBall;

	Vector2 m_vCtrlBGPos;
	Vector2 m_vCtrlBallOrgPos;
	Vector2 m_vCtrlBallPos;

	float minimumTimeUntilMove = 0.25f; // The minimum time it takes until the application regognises the intention of moving the character around.
		
	Vector2 m_vDragStartPos;	
	/// <summary>
	/// Finger slots for up to five touches; -1 marks an empty slot. TouchTest flips y so positions
	/// use GUI coordinates with the origin at the top left.
	/// </summary>
	int[] fingerDown;
	Vector2[] fingerDownPosition;	
	int[] fingerDownFrame;
	float firstTouchTime;	
	/// <summary>
	/// True while the joystick is held. It is set when finger 0 lands within 50 scaled units of the
	/// ball and cleared when no finger remains.
	/// </summary>
	bool m_bDrag;

	public GameObject m_MyHero;
	public TestPlayUI m_MyUI;
	float m_fMyOrgMoveSpeed;

	int m_iMovedir;

	/// <summary>
	/// Movement direction on the XZ plane that Update advances along. The joystick, fear and target
	/// facing set it.
	/// </summary>
	Vector3 m_vForward;
	Vector3 m_MyStartPos;
	/// <summary>
	/// Remaining signed yaw in degrees that Update works off. A negative value means the goal lies
	/// to the hero's right, and Update then rotates positively about Y.
	/// </summary>
	float m_fTargetRot;

	/// <summary>
	/// Current attack target: the first Unit that triggers while the hero is not moving.
	/// OnTriggerExit clears it when that unit leaves.
	/// </summary>
	public GameObject m_goMyTarget = null;
	float m_fSkillTime = 0.0f;
	float m_fWheelWindAttackTime = 0.0f;

	/// <summary>
	/// Damage range built from the power stat, the Damage skill, item options and weapon damage. It
	/// is passed to Random.Range(int, int), which excludes the maximum.
	/// </summary>
	int m_iMyDamageMin = 0;
	int m_iMyDamageMax = 0;

	GameObject m_goEffect = null;
	public DF_Aura m_MyAura = null;
	/// <summary>
	/// While true, Inputprocess ignores input and FixedUpdate skips auto-attacks.
	/// </summary>
	bool m_bSleep = false;

	GameObject m_MyPointArrow;
	/// <summary>
	/// Joystick mode: 0 snaps to four directions and 1 steers freely. Each F12 press toggles it.
	/// </summary>
	public int m_iMyCtrlType = 0;

	public Texture ButtonBG;

	public CameraOrbit m_MyCameraScript = null;

	/// <summary>
	/// Units currently inside the trigger, used by area attacks. The stay and exit callbacks prune
	/// null entries.
	/// </summary>
	public List<GameObject> m_goMyTargetList;

	DF_DataBase m_MyDB;
	public int m_iMyPower;
	public int m_iMyDex;
	public int m_iMySpeed;
	public int m_iAura;
	public int m_iMorale;
	public int m_iGreed;
	public int m_iWheelwind;
	public int m_iHardblow;
	public int m_iBattlecry;
	public int m_iEarthshake;

	public int m_iMyLevel;
	public int m_iCurExp;
	public int m_iLevelUpExp;

	/// <summary>
	/// Remaining cooldown seconds per skill: 0 WheelWind, 1 HardBlow, 2 BattleCry, 3 EarthShake.
	/// OnGUI sets an entry and FixedUpdate counts it down to 0.
	/// </summary>
	float[] m_SkillDelay;
	/// <summary>
	/// Set once the knight reports nonzero damage, so the weapon bonus and the HardBlow damage are
	/// added only once.
	/// </summary>
	bool m_bWeaponSetting = false;
	public Texture[] m_tDelayNumList;

	bool m_bFear = false;
	float m_fFearKeepTime = 0.0f;
	float m_fFearMoveTime = FEARMOVETIME;

	bool m_bSturn = false;
	float m_fSturnKeepTime = 0.0f;

	/// <summary>
	/// Update sets m_bCtrlKeyDown. FixedUpdate copies it into m_bCtrlKey and clears it first thing,
	/// so the next physics step consumes the press even if that step returns early.
	/// </summary>
	bool m_bCtrlKeyDown = false;
	bool m_bCtrlKey = false;

	/// <summary>
	/// Weapon proc kind, handled as 1, 2 or 3 in AttackTarget, and its chance as a 0–100
	/// percentage. Both are read from DF_Knight in FixedUpdate.
	/// </summary>
	int m_WeaponType = 0;
	float m_WeaponChance = 0.0f;

	public float m_fGoldIncrease = 1.0f;
	public float m_fDropIncrease = 0.0f;

	
	/// <summary>
	/// Mana cost of each skill. The defaults apply only while the skill's level is 0.
	/// </summary>
	float m_fWH_NeedMana = 15.0f;
	float m_fHB_NeedMana = 15.0f;
	float m_fBC_NeedMana = 20.0f;
	float m_fES_NeedMana = 30.0f;

	/// <summary>
	/// Seconds that BattleCry keeps move speed doubled before FixedUpdate restores it.
	/// </summary>
	float BC_KeepTime = 1.0f;
	GameObject m_BC_Effect = null;
	/// <summary>
	/// Lets the EarthShake visual spawn once per cast; it is cleared when the skill finishes.
	/// </summary>
	bool m_bEarthShakeEff = false;
	public DF_SoundManager MySnd;

	bool m_bTouchTest = false;
	int m_iTouchCount;

	Transform m_MyTransform;

	/// <summary>
	/// Hint overlay state: it is enabled for early stages and timed in FixedUpdate, and any
	/// joystick drag turns it off.
	/// </summary>
	bool m_bAutoTutorial = false;
	public Texture2D AutoTutorialTexture;
	float m_fAutoTutorialTime = 0.0f;
	bool m_bAutoTutorialShow = false;

	/// <summary>
	/// Caches the transform in Awake rather than Start, so SetPosition and Reset work when other
	/// scripts call them before this Start runs.
	/// </summary>
	void Awake()
	{
		m_MyTransform = transform;
	}

	void Start ()
	{	
		state = ControlState.WaitingForFirstTouch;
	
		fingerDown = new int[5];
		fingerDownPosition = new Vector2[5];
		fingerDownFrame = new int[5];
		
		
		// For example, a 960x640 screen gives scales of 2 and puts the joystick centre at (128,
		// 512).
		fUIScaleW = Screen.width / 480.0f;
		fUIScaleH = Screen.height / 320.0f;

		// The arrow is parented next to the hero and parked at y 100 while there is no target;
		// FixedUpdate moves it over the target.
		m_MyPointArrow = (GameObject)Instantiate(PointArrow);
		m_MyPointArrow.transform.parent = transform.parent;
		m_MyPointArrow.transform.position = new Vector3(0, 100, 0);

		m_vCtrlBGPos = new Vector2(64.0f * fUIScaleW, Screen.height - 64.0f * fUIScaleH);
		m_vCtrlBallPos = m_vCtrlBGPos;
		m_vCtrlBallOrgPos = m_vCtrlBallPos;
		
		// If the database object is missing, m_MyDB stays null. FixedUpdate then retries InitMyDB
		// every step, and OnGUI draws nothing.
		InitMyDB();

		m_SkillDelay = new float[4];
		m_SkillDelay[0] = m_SkillDelay[1] = m_SkillDelay[2] = m_SkillDelay[3] = 0.0f;
	}

	/// <summary>
	/// The call order matters: StateSetting runs before ItemSetting, so percentage item options
	/// scale the values the stats produced. For example, option 9 multiplies the damage range that
	/// StateSetting built.
	/// </summary>
	void InitMyDB()
	{
		GameObject Go = GameObject.Find("DF_DataBase");
		if (Go != null)
		{
			m_MyDB = Go.GetComponent<DF_DataBase>();
			LevelSetting(m_MyDB.GetHeroLevel());
			StateSetting();
			ItemSetting();
			MyName = m_MyDB.GetHeroName();

			// Stages below 104 turn on the timed hint overlay.
			if (m_MyDB.GetCurOpenStage() < 104)
			{
				m_bAutoTutorial = true;
			}


		}
	}

	/// <summary>
	/// Damage and gold are added to their starting values of 0 and 1. Skill bonuses are then
	/// applied as multipliers: a crit of 0.5 with a level value of 0.2 becomes 0.6, and an attack
	/// delay of 2.0 with a level value of 0.1 becomes 1.8.
	/// </summary>
	void StateSetting()
	{
		m_iMyPower = m_MyDB.GetCurPower();
		m_iMyDamageMin += (int)m_MyDB.Hero_Power_List[m_iMyPower].x;
		m_iMyDamageMax += (int)m_MyDB.Hero_Power_List[m_iMyPower].y;

		m_iMyDex = m_MyDB.GetCurDex();
		m_fAttackDelay = m_MyDB.Hero_Agility_List[m_iMyDex];

		m_iMySpeed = m_MyDB.GetCurSpeed();
		m_fMyOrgMoveSpeed = m_fMyMoveSpeed = m_MyDB.Hero_Speed_List[m_iMySpeed] + m_MyDB.SpeedLevelData[m_MyDB.GetCurSkill("MoveSpeed")];

		m_iAura = m_MyDB.GetCurSkill("Aura");
		// Aura size grows 0.25 per level from 0.5, so level 2 gives 1.0.
		m_MyAura.UpdateAuraSize(0.5f + m_iAura * 0.25f);

		m_iGreed = m_MyDB.GetCurSkill("Greed");
		m_fGoldIncrease += m_MyDB.GreedLevelData[m_iGreed];

		m_fCritical *= (1.0f + m_MyDB.CriticalLevelData[m_MyDB.GetCurSkill("Critical")]);

		m_fAttackDelay *= (1.0f - m_MyDB.AttackSpeedLevelData[m_MyDB.GetCurSkill("AttackSpeed")]);

		m_iMyDamageMin = (int)(m_iMyDamageMin * (1.0f + m_MyDB.DamageLevelData[m_MyDB.GetCurSkill("Damage")]));
		m_iMyDamageMax = (int)(m_iMyDamageMax * (1.0f + m_MyDB.DamageLevelData[m_MyDB.GetCurSkill("Damage")]));

		m_fDropIncrease = m_MyDB.DropLevelData[m_MyDB.GetCurSkill("Drop")];

		m_iWheelwind = m_MyDB.GetCurSkill("Wheelwind");
		m_fWheelWindTime += m_iWheelwind * 0.5f;

		m_iHardblow	= m_MyDB.GetCurSkill("Hardblow");

		m_iBattlecry = m_MyDB.GetCurSkill("Battlecry");
		m_MyAura.UpdateKeepTime("Battlecry", m_iBattlecry * 0.5f);

		m_iEarthshake = m_MyDB.GetCurSkill("Earthshake");
		m_MyAura.UpdateKeepTime("Earthshake", m_iEarthshake * 0.5f);

		// The per-level tables are indexed by level minus one, so level 1 reads entry 0. Level 0
		// keeps the field defaults.
		if (m_iWheelwind > 0)
		{
			m_fWH_NeedMana = m_MyDB.NeedMana_Wheelwind[m_iWheelwind - 1];
			WHDelay = m_MyDB.Delay_Wheelwind[m_iWheelwind - 1];
		}
		if (m_iHardblow > 0)
		{
			m_fHB_NeedMana = m_MyDB.NeedMana_Hardblow[m_iHardblow - 1];
			HBDelay = m_MyDB.Delay_Hardblow[m_iHardblow - 1];
		}
		if (m_iBattlecry > 0)
		{
			m_fBC_NeedMana = m_MyDB.NeedMana_Battlecry[m_iBattlecry - 1];
			BCDelay = m_MyDB.Delay_Battlecry[m_iBattlecry - 1];
			BC_KeepTime = m_MyDB.Keep_Battlecry[m_iBattlecry - 1];
		}
		if (m_iEarthshake > 0)
		{
			m_fES_NeedMana = m_MyDB.NeedMana_Earthshake[m_iEarthshake - 1];
			ESDelay = m_MyDB.Delay_Earthshake[m_iEarthshake - 1];
		}
	}

	/// <summary>
	/// An equip code packs the item id in the tens and above and the grade in the ones, so 123
	/// means item 12 at grade 3. Codes below 10 mean the slot is empty. The object returned by
	/// GetItem is only read, then destroyed.
	/// </summary>
	void ItemSetting()
	{
		int iItemCode = m_MyDB.GetHeroEquip("Shoes");
		int iItem = iItemCode / 10;
		int iGrade = iItemCode % 10;
		
		if (iItem > 0)
		{
			GameObject Item = m_MyDB.GetItem(iItem);
			DF_ItemIcon Icon = Item.GetComponent<DF_ItemIcon>();
			Icon.Grade = iGrade;
		
			float fMoveSpeed = Icon.fData01;
			
			// Shoes also add fData01 to speed. Setting both fields keeps the value that BattleCry
			// restores in step with the boosted speed.
			m_fMyOrgMoveSpeed = m_fMyMoveSpeed = m_fMyMoveSpeed + fMoveSpeed;
			
			SetItemOption(Icon.iOption1, Icon.fOption1, Icon.Grade);
			SetItemOption(Icon.iOption2, Icon.fOption2, Icon.Grade);
			
			Destroy(Item);
		}
		
		iItemCode = m_MyDB.GetHeroEquip("Ring");
		iItem = iItemCode / 10;
		iGrade = iItemCode % 10;
		
		if (iItem > 0)
		{
			GameObject Item = m_MyDB.GetItem(iItem);
			DF_ItemIcon Icon = Item.GetComponent<DF_ItemIcon>();
			Icon.Grade = iGrade;
		
			SetItemOption(Icon.iOption1, Icon.fOption1, Icon.Grade);
			SetItemOption(Icon.iOption2, Icon.fOption2, Icon.Grade);
			
			Destroy(Item);
		}
		
		iItemCode = m_MyDB.GetHeroEquip("Weapon");
		iItem = iItemCode / 10;
		iGrade = iItemCode % 10;
		
		if (iItem > 0)
		{
			GameObject Item = m_MyDB.GetItem(iItem);
			DF_ItemIcon Icon = Item.GetComponent<DF_ItemIcon>();
			Icon.Grade = iGrade;
		
			SetItemOption(Icon.iOption1, Icon.fOption1, Icon.Grade);
			SetItemOption(Icon.iOption2, Icon.fOption2, Icon.Grade);
			
			Destroy(Item);
		}
	}
	
	/// <summary>
	/// Returns 1 for options whose value grows with item grade and 0 for the rest, including any
	/// index not listed.
	/// </summary>
	int GetOptionType(int Index)
	{
		int iReturn = 0;
		switch(Index)
		{
			case 0:  //  크리율
				iReturn = 1;
				break;
			case 1:  //  크리뎀 %
				iReturn = 1;
				break;
			case 2:  //  마나
				iReturn = 1;
				break;
			case 3:  //  마나회복량
				iReturn = 1;
				break;
			case 4:  //  마나회복속도 %
				iReturn = 0;
				break;
			case 5:  //  기력
				iReturn = 1;
				break;
			case 6:  //  기력회복량
				iReturn = 1;
				break;
			case 7:  //  기력회복속도 %
				iReturn = 0;
				break;
			case 8:  //  공격속도 %
				iReturn = 1;
				break;
			case 9:  //  공격력 %
				iReturn = 0;
				break;
			case 10: //  골드획득량 %
				iReturn = 1;
				break;
			case 11: //  아이템획득량 %
				iReturn = 1;
				break;
			case 12:
				iReturn = 0;
				break;
			case 13:
				iReturn = 0;
				break;
			case 14:
				iReturn = 0;
				break;
			case 15:
				iReturn = 0;
				break;
			case 16:
				iReturn = 0;
				break;
			case 17:
				iReturn = 0;
				break;
			case 18:
				iReturn = 0;
				break;
			case 19:
				iReturn = 0;
				break;
			case 20:
				iReturn = 0;
				break;
			case 21:
				iReturn = 1;
				break;
			case 22:
				iReturn = 1;
				break;
			case 23:
				iReturn = 1;
				break;
		}
		return iReturn;
	}
	
	/// <summary>
	/// For grade-scaled options the value becomes fData × (1 + 4g/(4g+100)). At grade 5 that is 1 +
	/// 20/120, so 12 becomes 14. Percentage options are divided by 100 before they are added.
	/// </summary>
	void SetItemOption(int Index, float fData, int iGrade)
	{
		int iType = GetOptionType(Index);
		
		if (iType == 1)
		{
			fData = fData * ( 1.0f + ((iGrade * 4.0f) / ((iGrade * 4.0f) + 100.0f)) );
		}
		if (iType == 2)
		{
			fData = fData * ( 1.0f + ((iGrade * 2.0f) / ((iGrade * 2.0f) + 100.0f)) );
		}
		
		
		switch(Index)
		{
			case 0:  //  크리율
				m_fCritical += fData;
				break;
			case 1:  //  크리뎀 %
				m_fCriticalDamage += fData / 100.0f;
				break;
			case 2:  //  마나
				m_MyUI.m_fMyMaxMana += fData;
				// Raising the maximum also refills the current value to it; energy below does the
				// same.
				m_MyUI.m_fMyMana = m_MyUI.m_fMyMaxMana;
				break;
			case 3:  //  마나회복량
				m_MyUI.m_fMyRegenMana += fData / 100.0f;
				break;
			case 4:  //  마나회복속도 %
				m_MyUI.m_fManaRegenSpeed += fData / 100.0f;
				break;
			case 5:  //  기력
				m_MyUI.m_fMyMaxEnergy += fData;
				m_MyUI.m_fMyEnergy = m_MyUI.m_fMyMaxEnergy;
				break;
			case 6:  //  기력회복량
				m_MyUI.m_fMyRegenEnergy += fData / 100.0f;
				break;
			case 7:  //  기력회복속도 %
				m_MyUI.m_fEnergyRegenSpeed += fData / 100.0f;
				break;
			case 8:  //  공격속도 %
				// Subtracts seconds from the attack delay, so an option value of 10 shortens it by
				// 0.1.
				m_fAttackDelay -= fData / 100.0f;
				break;
			case 9:  //  공격력 %
				// The increase is truncated to an int, so 10% of a minimum of 45 adds 4.
				m_iMyDamageMin += (int)(m_iMyDamageMin * (fData / 100.0f));
				m_iMyDamageMax += (int)(m_iMyDamageMax * (fData / 100.0f));
				break;
			case 10: //  골드획득량 %
				m_fGoldIncrease += fData / 100.0f;
				break;
			case 11: //  아이템획득량 %
				m_fDropIncrease += fData / 100.0f;
				break;
			case 12:
				break;
			case 13:
				break;
			case 14:
				break;
			case 15:
				break;
			case 16:
				break;
			case 17:
				break;
			case 18:
				break;
			case 19:
				break;
			case 20:
				break;
			case 21:
				break;
			case 22:
				break;
			case 23:
				break;
		}
	}
	
	/// <summary>
	/// Stores the level, the current experience and the next level's threshold that GetExpRate
	/// reads.
	/// </summary>
	void LevelSetting(int iLevel)
	{
		m_iMyLevel = iLevel;
		
		m_iCurExp = m_MyDB.GetHeroExp();
		
		m_iLevelUpExp = m_MyDB.GetLevelUpExp(m_iMyLevel);
	}

	public void ActionSleep(bool bSleep)
	{
		m_bSleep = bSleep;
	}

	/// <summary>
	/// Rolls the weapon proc first. A Sword proc slows the target and a MorningStar proc stuns it,
	/// and each then deals a normal hit. A Hammer proc replaces the single hit with
	/// AttackAllTarget. A failed roll, or a weapon type not listed, deals a normal hit. With a
	/// minimum of 10 and a maximum of 20 the damage is 10 to 19, multiplied on a critical hit.
	/// </summary>
	public void AttackTarget()
	{
		SoundManager.PlaySound("HeroAttack");
		
		if (m_goMyTarget != null)
		{
			float fRandom = UnityEngine.Random.Range(0.0f, 100.0f);
			if (fRandom < m_WeaponChance)
			{
				switch(m_WeaponType)
				{
				case 1:
					MySnd.PlaySound("Sword");
					m_goMyTarget.GetComponent<DF_Monster>().OnSlow(3.0f, 0.5f);
					break;
				case 2:
					MySnd.PlaySound("Hammer");
					AttackAllTarget();
					break;
				case 3:
					MySnd.PlaySound("MorningStar");
					m_goMyTarget.GetComponent<DF_Monster>().OnSturn(3.0f);
					break;
				}	
				if (m_WeaponType != 2)
				{
					bool bCritical = false;
					int iDamage = UnityEngine.Random.Range(m_iMyDamageMin, m_iMyDamageMax);
					if (UnityEngine.Random.Range(0.0f, 100.0f) < m_fCritical)
					{
						iDamage = (int)(iDamage * m_fCriticalDamage);
						m_MyCameraScript.EarthShake();
						bCritical = true;
					}
					m_goMyTarget.GetComponent<DF_Monster>().OnDamage(iDamage, true, bCritical);
				}
			}
			else
			{
				bool bCritical = false;
				int iDamage = UnityEngine.Random.Range(m_iMyDamageMin, m_iMyDamageMax);
				if (UnityEngine.Random.Range(0.0f, 100.0f) < m_fCritical)
				{
					iDamage = (int)(iDamage * m_fCriticalDamage);
					m_MyCameraScript.EarthShake();
					bCritical = true;
				}
				m_goMyTarget.GetComponent<DF_Monster>().OnDamage(iDamage, true, bCritical);
			}
		}
	}
	
	/// <summary>
	/// Deals a fixed amount with no crit roll; HardBlow uses it when the skill ends.
	/// </summary>
	public void AttackTarget(int iDamage)
	{
		if (m_goMyTarget != null)
		{
			m_goMyTarget.GetComponent<DF_Monster>().OnDamage(iDamage, true, false);
		}
	}

	/// <summary>
	/// Each live unit in the trigger list gets its own damage and crit roll; null entries are
	/// skipped.
	/// </summary>
	public void AttackAllTarget()
	{
		foreach(GameObject Target in m_goMyTargetList)
		{
			if (Target != null)
			{
				bool bCritical = false;
				int iDamage = UnityEngine.Random.Range(m_iMyDamageMin, m_iMyDamageMax);
				if (UnityEngine.Random.Range(0.0f, 100.0f) < m_fCritical)
				{
					iDamage = (int)(iDamage * m_fCriticalDamage);
					m_MyCameraScript.EarthShake();
					bCritical = true;
				}
				Target.GetComponent<DF_Monster>().OnDamage(iDamage, true, bCritical);
			}
		}	
	}

	/// <summary>
	/// Records the spawn point so that Reset can return to it.
	/// </summary>
	public void SetPosition(Vector3 vPos)
	{
		m_MyStartPos = vPos;
		m_MyTransform.position = m_MyStartPos;
	}

	/// <summary>
	/// Copies up to five touches into the finger slots with y flipped and marks the remaining slots
	/// -1. With no touch, holding mouse button 0 acts as finger 0 so the game can be played with a
	/// mouse.
	/// </summary>
	void TouchTest()
	{	
		int iCount = Input.touchCount;
		m_iTouchCount = iCount;
		if (m_iTouchCount > 0)
		{
			int iCnt = 0;
			foreach(Touch Finger in Input.touches)
			{
				fingerDown[iCnt] = Finger.fingerId;
				fingerDownPosition[iCnt] = Finger.position;

				fingerDownPosition[iCnt].y = Screen.height - fingerDownPosition[iCnt].y;
				iCnt++;
			}	
			for(; iCnt < 5; ++iCnt)
			{
				fingerDown[iCnt] = -1;
			}
			m_bTouchTest = true;
		}
		else
		{
			m_bTouchTest = false;
			for(int i = 0; i < 5; ++i)
			{
				fingerDown[i] = -1;
			}	
			
			if (Input.GetKey(KeyCode.Mouse0))
			{
				fingerDown[0] = 0;
				fingerDownPosition[0] = Input.mousePosition;
			
				fingerDownPosition[0].y = Screen.height - fingerDownPosition[0].y;
			}
		}
	}

    void Update()
    {
		// A press is kept for the next physics step; one made while paused is not, as before.
		if (Input.GetKeyDown(KeyCode.F12) && Time.timeScale > 0)
		{
			m_bCtrlKeyDown = true;
		}
		// The spin is applied per frame at 1100 degrees per second, separately from the
		// m_fTargetRot turn.
		if (m_UseSkill == "WheelWind")
		{
			float fRot = Time.deltaTime * 1100.0f;
			m_MyHero.transform.Rotate(Vector3.up * fRot, Space.World);
		}
		
		// Turns at most m_fRotSpeed × deltaTime per frame and clamps the last step. A 100 degree
		// turn at 640 deg/s with a 0.1 s frame moves 64, then the remaining 36.
		if (m_fTargetRot != 0)
		{
			float fCurRotSpeed = m_fRotSpeed * Time.deltaTime;
				
			if (m_fTargetRot < 0)
			{
				if (-m_fTargetRot < fCurRotSpeed)
				{
					fCurRotSpeed = -m_fTargetRot;
					m_fTargetRot = 0.0f;
					m_fRotSpeed = 640.0f;
				}
				else
				{
					m_fTargetRot += fCurRotSpeed;
				}
				m_MyHero.transform.Rotate(Vector3.up * fCurRotSpeed, Space.World);
			}
			else
			if (m_fTargetRot > 0)
			{
				if (m_fTargetRot < fCurRotSpeed)
				{
					fCurRotSpeed = m_fTargetRot;
					m_fTargetRot = 0.0f;
					m_fRotSpeed = 640.0f;
				}
				else
				{
					m_fTargetRot -= fCurRotSpeed;
				}
				m_MyHero.transform.Rotate(Vector3.up * -fCurRotSpeed, Space.World);
			}
		}

		// Casts a ray down from 10 units above the proposed position against Pickmask. Only tiles
		// of use type 2 accept the move. When the hero is blocked, m_vForward snaps for good to
		// its dominant axis and the move is tried once more. For example, (0.8, 0, -0.6) becomes
		// (1, 0, 0). If the ray hits nothing, the hero stays put.
		if (m_MyState == "Moving")
		{
			float fCurMoveSpeed = m_fMyMoveSpeed;
			if (m_UseSkill == "WheelWind")
			{
				fCurMoveSpeed *= 0.5f;
			}
			Vector3 newPos = m_MyTransform.position;
			newPos += m_vForward * fCurMoveSpeed * Time.deltaTime;
				
			m_MyRay.direction = -Vector3.up;
			m_MyRay.origin = newPos - (m_MyRay.direction * 10.0f);
				
			if (Physics.Raycast(m_MyRay, out hit, 100.0f, Pickmask))
			{
				// Every collider on the Pickmask layers is expected to carry a DF_Tile.
				if (hit.collider.gameObject.GetComponent<DF_Tile>().GetUseType() == 2)
				{
					m_MyTransform.position = newPos;	
				}
				else
				{
					float fX = Mathf.Abs(m_vForward.x);
					float fZ = Mathf.Abs(m_vForward.z);
					if (fX > fZ)
					{
						if (m_vForward.x > 0)
						{
							m_vForward.x = 1.0f;
							m_vForward.z = 0.0f;
						}
						else if (m_vForward.x < 0)
						{
							m_vForward.x = -1.0f;
							m_vForward.z = 0.0f;
						}
					}
					else
					{
						if (m_vForward.z > 0)
						{
							m_vForward.x = 0.0f;
							m_vForward.z = 1.0f;
						}
						else if (m_vForward.z < 0)
						{
							m_vForward.x = 0.0f;
							m_vForward.z = -1.0f;
						}						
					}
					
					newPos = m_MyTransform.position;
					newPos += m_vForward * fCurMoveSpeed * Time.deltaTime;
				
					m_MyRay.direction = -Vector3.up;
					m_MyRay.origin = newPos - (m_MyRay.direction * 10.0f);
					
					if (Physics.Raycast(m_MyRay, out hit, 100.0f, Pickmask))
					{
						if (hit.collider.gameObject.GetComponent<DF_Tile>().GetUseType() == 2)
						{
							m_MyTransform.position = newPos;	
						}
					}							
				}
			}
		}
	}

	/// <summary>
	/// Steps run in order: take the key press, make sure the database is loaded, then run timers
	/// and debuffs and apply the weapon once. If the game is over or the stage is cleared, the step
	/// stops there. Otherwise it reads input, counts down cooldowns, runs the active skill or
	/// auto-attack, and places the target arrow.
	/// </summary>
	void FixedUpdate()
	{
		m_bCtrlKey = m_bCtrlKeyDown;
		m_bCtrlKeyDown = false;
		if (m_MyDB == null)
		{
			InitMyDB();
			return;
		}

		// The hint shows from 25 to 35 seconds of non-tutorial time. The timer pauses while the UI
		// tutorial runs.
		if (m_bAutoTutorial && !m_MyUI.m_bTutorial)
		{
			m_fAutoTutorialTime += Time.deltaTime;
			if (m_fAutoTutorialTime >= 25.0f)
			{
				m_bAutoTutorialShow = true;
			}
			if (m_fAutoTutorialTime >= 35.0f)
			{
				m_bAutoTutorial = false;
				m_bAutoTutorialShow = false;
			}
		}

		if (MySnd == null)
		{
			GameObject Go = GameObject.Find("SoundManager");
			if (Go != null)
			{
				MySnd = Go.GetComponent<DF_SoundManager>();
			}
		}

		// When fear ends the hero returns to Stop and idle, unless the joystick is held, in which
		// case the drag keeps steering.
		if (m_bFear)
		{
			m_fFearKeepTime -= Time.deltaTime;
			if (m_fFearKeepTime <= 0)
			{
				m_bFear = false;
				m_fFearKeepTime = 0.0f;
				m_fFearMoveTime = FEARMOVETIME;

				Destroy(m_MyDebuffEffect);
				if (!m_bDrag)
				{
					m_MyState = "Stop";
					m_MyHero.animation.CrossFade("Knight01_Idle01");
				}
			}
		}
		if (m_bSturn)
		{
			m_fSturnKeepTime -= Time.deltaTime;
			if (m_fSturnKeepTime <= 0)
			{
				m_bSturn = false;
				m_fSturnKeepTime = 0.0f;

				Destroy(m_MyDebuffEffect);
			}
		}

		// Retries each step until DF_Knight reports a nonzero minimum and maximum damage.
		if (!m_bWeaponSetting)
		{
			int iMin = m_MyHero.GetComponent<DF_Knight>().iMinDamage;
			int iMax = m_MyHero.GetComponent<DF_Knight>().iMaxDamage;

			m_WeaponType = m_MyHero.GetComponent<DF_Knight>().iWeaponType;
			m_WeaponChance = m_MyHero.GetComponent<DF_Knight>().fChance;

			if (iMin != 0 && iMax != 0)
			{
				m_iMyDamageMin += iMin;
				m_iMyDamageMax += iMax;
				m_bWeaponSetting = true;

				// HardBlow damage is 25 + max damage + 100 per level, scaled by 2 + 0.2 per level
				// for levels 1–7. With a max of 40 at level 2: (25 + 40 + 200) × 2.4 = 636. At
				// level 0 it stays at 65.
				m_iHardBlowDamage += m_iMyDamageMax + (m_iHardblow * 100);
				switch(m_iHardblow)
				{
				case 1: 
					m_iHardBlowDamage = (int)(m_iHardBlowDamage * 2.2f);
					break;
				case 2:
					m_iHardBlowDamage = (int)(m_iHardBlowDamage * 2.4f);
					break;
				case 3:
					m_iHardBlowDamage = (int)(m_iHardBlowDamage * 2.6f);
					break;
				case 4:
					m_iHardBlowDamage = (int)(m_iHardBlowDamage * 2.8f);
					break;
				case 5:
					m_iHardBlowDamage = (int)(m_iHardBlowDamage * 3.0f);
					break;
				case 6:
					m_iHardBlowDamage = (int)(m_iHardBlowDamage * 3.2f);
					break;
				case 7:
					m_iHardBlowDamage = (int)(m_iHardBlowDamage * 3.4f);
					break;
				}
			}
		}
		
		// Debuff and weapon handling above still run after the game ends; input, skills and the
		// arrow below do not.
		if (m_MyUI.m_bGameOver || m_MyUI.m_bClearStage)
		{
			return;
		}

		TouchTest();
        Inputprocess();
		
		// Cooldowns clamp at 0 so OnGUI's "> 0" test flips exactly when ready.
		for(int i = 0; i < 4; ++i)
		{
			if (m_SkillDelay[i] > 0.0f)
			{
				m_SkillDelay[i] -= Time.deltaTime;
				if (m_SkillDelay[i] < 0.0f)
				{
					m_SkillDelay[i] = 0.0f;	
				}
			}	
		}
		
		// While spinning, the hero hits every listed unit once per accumulated second. A 3.5 s
		// spin hits at 1, 2 and 3 seconds.
		if (m_UseSkill == "WheelWind")
		{
			m_fSkillTime += Time.deltaTime;
			if (m_fSkillTime >= m_fWheelWindTime)
			{
				m_UseSkill = "None";
				m_fSkillTime = 0.0f;
				
				m_MyHero.animation.CrossFade("Knight01_Idle01");
				Destroy(m_goEffect);
			}
			else
			{
				m_fWheelWindAttackTime += Time.deltaTime;
				if (m_fWheelWindAttackTime >= 1.0f)
				{
					m_fWheelWindAttackTime = 0.0f;
					AttackAllTarget();
				}
			}
		}
		else if (m_UseSkill == "HardBlow")
		{
			m_fSkillTime += Time.deltaTime;
			if (m_fSkillTime >= m_fHardBlowTime || m_goMyTarget == null)
			{
				m_UseSkill = "None";
				m_fSkillTime = 0.0f;
				
				AttackTarget(m_iHardBlowDamage);
				
				m_MyState = "Stop";
				m_MyHero.animation.CrossFade("Knight01_Idle01");
			}
			else
			{
				Vector3 vPos = m_MyTransform.position;
				vPos.y = m_goMyTarget.transform.position.y;
				Vector3 vDir = m_goMyTarget.transform.position - vPos;
				ExamineRotate(vDir);
				m_vForward = vDir;
			}
		}
		else if (m_UseSkill == "BattleCry")
		{
			m_fSkillTime += Time.deltaTime;
			if (m_fSkillTime >= BC_KeepTime)
			{
				Destroy(m_BC_Effect);
				m_UseSkill = "None";
				m_fSkillTime = 0.0f;
				
				m_MyHero.animation["Knight01_Run01"].time = 1.0f;
				m_fMyMoveSpeed = m_fMyOrgMoveSpeed;
			}
		}
		else if (m_UseSkill == "EarthShake")
		{
			m_fSkillTime += Time.deltaTime;
			
			if (!m_bEarthShakeEff && m_fSkillTime >= m_fEarthShakeTime - FEARMOVETIME)
			{
				m_bEarthShakeEff = true;
				GameObject EffObj = (GameObject)Instantiate(EarthShakeEffect);
				EffObj.transform.position = m_MyHero.transform.position;
			}
			
			if (m_fSkillTime >= m_fEarthShakeTime)
			{
				m_UseSkill = "None";
				m_fSkillTime = 0.0f;
				
				m_MyAura.GetComponent<DF_Aura>().OnEarthShake();
				m_bEarthShakeEff = false;
			}
		}
		else 
		{
			m_fCurAttackDelay += Time.deltaTime;
			if (!m_bSleep && m_MyState == "Stop" && m_goMyTarget != null)
			{
				if (m_MyHero.animation.IsPlaying("Knight01_Attack01") == false)
				{
					m_MyHero.animation.CrossFade("Knight01_Idle01");

					Vector3 vPos = m_MyTransform.position;
					vPos.y = m_goMyTarget.transform.position.y;
					Vector3 vDir = m_goMyTarget.transform.position - vPos;
					vDir.Normalize();
					ExamineRotate(vDir);
					m_vForward = vDir;
				}
				
				if (m_fCurAttackDelay >= m_fAttackDelay)
				{
					m_fCurAttackDelay = 0.0f;
					m_MyHero.animation.CrossFade("Knight01_Attack01");
				}
				if (m_fCurAttackDelay == 0.0f && m_MyHero.animation.IsPlaying("Knight01_Attack01") == false)
				{
					m_MyHero.animation.CrossFade("Knight01_Idle01");
				}
			}
			else if (m_goMyTarget == null && m_MyState == "Stop")
			{
				if (m_MyHero.animation.IsPlaying("Knight01_Idle01") == false)
				{
					m_MyHero.animation.CrossFade("Knight01_Idle01");
				}
				
			}
		}

		// The arrow floats 1.5 units plus the monster's own fArrow_Height above the target.
		if (m_goMyTarget != null)
		{
			float fHeight = m_goMyTarget.GetComponent<DF_Monster>().fArrow_Height;
			
			m_MyPointArrow.transform.position = new Vector3(m_goMyTarget.transform.position.x,
											   		 		m_goMyTarget.transform.position.y + 1.5f + fHeight,
											   				m_goMyTarget.transform.position.z);
		}
		else
		{
			m_MyPointArrow.transform.position = new Vector3(0, 100, 0);
		}
	}	

	/// <summary>
	/// Counts digits, then draws them from the right in steps of 16 scaled units. For 12 it finds 2
	/// digits, shifts iX right by 20 scaled units and draws 2 at iX and 1 to its left. For 0 the
	/// loop stops at once and one digit, 0, is drawn.
	/// </summary>
	void DrawNum(int iX, int iY, int iNum)
	{
		iY -= (int)(15.0f * fUIScaleH);
		
		int iSideNum = 0;
		int iTemp = 1;
		while(true)
		{
			if (iNum < iTemp)
				break;
			
			iSideNum++;
			iTemp *= 10;
		}
		if (iSideNum == 0)	iSideNum = 1;
		
		iX += (int)(((iSideNum - 1) * 8 + 12) * fUIScaleW);
		
		int[] iNumList = new int[iSideNum];
				
		for(int i = 0; i < iSideNum; i++)
		{
			iNumList[i] = iNum % 10;
			iNum /= 10;
			
			GUI.DrawTexture(new Rect(iX - (i * 16 * fUIScaleW), iY, 20* fUIScaleW, 22 * fUIScaleH), m_tDelayNumList[iNumList[i]]);
		}
	}

	/// <summary>
	/// Only finger slots 0 and 1 are tested, and edges count as outside.
	/// </summary>
	bool GetTouchIcon(Rect rc)
	{
		bool bResult = false;

		if (fingerDown[0] >= 0)
		{
			if (fingerDownPosition[0].x > rc.x && fingerDownPosition[0].x < rc.x + rc.width &&
				fingerDownPosition[0].y > rc.y && fingerDownPosition[0].y < rc.y + rc.height)
			{
				bResult = true;
			}
		}
		if (fingerDown[1] >= 0)
		{
			if (fingerDownPosition[1].x > rc.x && fingerDownPosition[1].x < rc.x + rc.width &&
				fingerDownPosition[1].y > rc.y && fingerDownPosition[1].y < rc.y + rc.height)
			{
				bResult = true;
			}
		}

		return bResult;
	}

    /// <summary>
    /// Skills start here in the GUI pass. Setting the cooldown at once means any further GUI pass
    /// in the same frame sees the button as busy. Each button shows as greyed with the whole
    /// seconds left while cooling (4.7 shows 4), greyed when mana is short, and tappable otherwise.
    /// HardBlow also needs a target.
    /// </summary>
    void OnGUI()
    {
		if (m_MyDB == null)
		{
			return;
		}
	
		// The joystick background is 100 and the ball 60 scaled units wide, both centred on their
		// positions.
		GUI.DrawTexture(new Rect(m_vCtrlBGPos.x - 50.0f * fUIScaleW, m_vCtrlBGPos.y - 50.0f * fUIScaleH, 100 * fUIScaleW, 100 * fUIScaleH), m_tControlBG);
		GUI.DrawTexture(new Rect(m_vCtrlBallPos.x - 30.0f * fUIScaleW, m_vCtrlBallPos.y - 30.0f * fUIScaleH, 60 * fUIScaleW, 60 * fUIScaleH), m_tControlBall);

		if (m_UseSkill == "None" && !m_bSturn)
		{
			GUI.DrawTexture(new Rect(340 * fUIScaleW, 199 * fUIScaleH,
									 ButtonBG.width * fUIScaleW * 0.5f,
									 ButtonBG.height * fUIScaleH * 0.5f), ButtonBG);

			
			if (m_iWheelwind > 0)
			{
				if (m_SkillDelay[0] > 0.0f)
				{
					GUI.DrawTexture(new Rect(Screen.width - 120 * fUIScaleW, Screen.height - 116 * fUIScaleH,
											 48 * fUIScaleW, 48 * fUIScaleH), m_btn_UnActive_SkillList[0]);
					DrawNum((int)(Screen.width - 110 * fUIScaleW), (int)(Screen.height - 80 * fUIScaleH), (int)m_SkillDelay[0]);
				}
				else
				{
					if (m_MyUI.m_fMyMana >= m_fWH_NeedMana)
					{
						Rect rc = new Rect(Screen.width - 120 * fUIScaleW, Screen.height - 116 * fUIScaleH, 48 * fUIScaleW, 48 * fUIScaleH);
						GUI.DrawTexture(rc, m_btn_Active_SkillList[0].normal.background);
						if (GetTouchIcon(rc) && !m_MyUI.m_bTutorial)
						{
							m_SkillDelay[0] = WHDelay;
							m_MyUI.m_fMyMana -= m_fWH_NeedMana;
							m_UseSkill = "WheelWind";
							m_MyHero.animation.Play("Knight01_Skill02", PlayMode.StopAll);
							m_goEffect = (GameObject)Instantiate(WheelwindEffect);
							m_goEffect.transform.position = m_MyTransform.position;
							m_goEffect.transform.parent = m_MyTransform;
						
							MySnd.PlaySound("WheelWind");
						}
					}
					else
					{
						GUI.DrawTexture(new Rect(Screen.width - 120 * fUIScaleW, Screen.height - 116 * fUIScaleH,
											 	48 * fUIScaleW, 48 * fUIScaleH), m_btn_UnActive_SkillList[0]);
					}
				}
			}
		
			if (m_iHardblow > 0)
			{
				if (m_SkillDelay[1] > 0.0f)
				{
					GUI.DrawTexture(new Rect(Screen.width - 62 * fUIScaleW, Screen.height - 116 * fUIScaleH,
											 48 * fUIScaleW, 48 * fUIScaleH), m_btn_UnActive_SkillList[1]);
					DrawNum((int)(Screen.width - 52 * fUIScaleW), (int)(Screen.height - 80 * fUIScaleH), (int)m_SkillDelay[1]);
				}
				else
				{
					if (m_goMyTarget != null)
					{
						if (m_MyUI.m_fMyMana >= m_fHB_NeedMana)
						{
							Rect rc = new Rect(Screen.width - 62 * fUIScaleW, Screen.height - 116 * fUIScaleH, 48 * fUIScaleW, 48 * fUIScaleH);
							GUI.DrawTexture(rc, m_btn_Active_SkillList[1].normal.background);
							if (GetTouchIcon(rc) && !m_MyUI.m_bTutorial)
							{
								m_SkillDelay[1] = HBDelay;
								m_MyUI.m_fMyMana -= m_fHB_NeedMana;
								m_UseSkill = "HardBlow";
									
								// "Moving" lets Update carry the hero toward the target during
								// HardBlow; the enter and stay callbacks ignore new units
								// meanwhile.
								m_MyState = "Moving";	
								
								m_MyHero.animation.CrossFade("Knight01_Skill01");
								GameObject EffObj = (GameObject)Instantiate(JumpAttackEffect);
								EffObj.transform.position = m_MyTransform.position;
								EffObj.transform.parent = m_MyTransform;
							
								MySnd.PlaySound(m_UseSkill);
							}
						}
						else
						{
							GUI.DrawTexture(new Rect(Screen.width - 62 * fUIScaleW, Screen.height - 116 * fUIScaleH,
											 		 48 * fUIScaleW, 48 * fUIScaleH), m_btn_UnActive_SkillList[1]);
						}
					}
					else
					{
						GUI.DrawTexture(new Rect(Screen.width - 62 * fUIScaleW, Screen.height - 116 * fUIScaleH,
											 	48 * fUIScaleW, 48 * fUIScaleH), m_btn_UnActive_SkillList[1]);
					}
				}
			}
			if (m_iBattlecry > 0)
			{
				if (m_SkillDelay[2] > 0.0f)
				{
					GUI.DrawTexture(new Rect(Screen.width - 135 * fUIScaleW, Screen.height - 58 * fUIScaleH,
											 48 * fUIScaleW, 48 * fUIScaleH), m_btn_UnActive_SkillList[2]);
					DrawNum((int)(Screen.width - 125 * fUIScaleW), (int)(Screen.height - 22 * fUIScaleH), (int)m_SkillDelay[2]);
				}
				else
				{
					if (m_MyUI.m_fMyMana >= m_fBC_NeedMana)
					{
						Rect rc = new Rect(Screen.width - 135 * fUIScaleW, Screen.height - 58 * fUIScaleH, 48 * fUIScaleW, 48 * fUIScaleH);
						GUI.DrawTexture(rc, m_btn_Active_SkillList[2].normal.background);
						if (GetTouchIcon(rc) && !m_MyUI.m_bTutorial)
						{
							m_SkillDelay[2] = BCDelay;
							m_MyUI.m_fMyMana -= m_fBC_NeedMana;
							m_UseSkill = "BattleCry";
							m_MyHero.animation["Knight01_Run01"].time = 2.0f;
							
							m_BC_Effect = (GameObject)Instantiate(CastingEffect);
							m_BC_Effect.transform.position = m_MyTransform.position;
							m_BC_Effect.transform.parent = m_MyTransform;
							
							MySnd.PlaySound(m_UseSkill);
							m_MyAura.OnBattleCry();
							
							// FixedUpdate restores m_fMyOrgMoveSpeed after BC_KeepTime, so only
							// one doubling is undone.
							m_fMyMoveSpeed *= 2.0f;
						}
					}
					else
					{
						GUI.DrawTexture(new Rect(Screen.width - 135 * fUIScaleW, Screen.height - 58 * fUIScaleH,
											 48 * fUIScaleW, 48 * fUIScaleH), m_btn_UnActive_SkillList[2]);
					}
				}
			}
			if (m_iEarthshake > 0)
			{
				if (m_SkillDelay[3] > 0.0f)
				{
					GUI.DrawTexture(new Rect(Screen.width - 77 * fUIScaleW, Screen.height - 58 * fUIScaleH,
											 48 * fUIScaleW, 48 * fUIScaleH), m_btn_UnActive_SkillList[3]);
					DrawNum((int)(Screen.width - 67 * fUIScaleW), (int)(Screen.height - 22 * fUIScaleH), (int)m_SkillDelay[3]);
				}
				else
				{
					if (m_MyUI.m_fMyMana >= m_fES_NeedMana)
					{
						Rect rc = new Rect(Screen.width - 77 * fUIScaleW, Screen.height - 58 * fUIScaleH, 48 * fUIScaleW, 48 * fUIScaleH);
						GUI.DrawTexture(rc, m_btn_Active_SkillList[3].normal.background);
						if (GetTouchIcon(rc) && !m_MyUI.m_bTutorial)
						{
							m_SkillDelay[3] = ESDelay;
							m_MyUI.m_fMyMana -= m_fES_NeedMana;
							m_UseSkill = "EarthShake";
						
							// EarthShake roots the hero, and Inputprocess will not steer while it
							// runs.
							m_MyState = "Stop";	
						
							m_MyHero.animation.CrossFade("Knight01_Skill01");
							MySnd.PlaySound(m_UseSkill);
						}
					}
					else
					{
						GUI.DrawTexture(new Rect(Screen.width - 77 * fUIScaleW, Screen.height - 58 * fUIScaleH,
											 48 * fUIScaleW, 48 * fUIScaleH), m_btn_UnActive_SkillList[3]);
					}
				}	
			}
		}

		if (m_bAutoTutorialShow)
		{
			// The hint texture is drawn at half scale near the bottom left.
			GUI.DrawTexture(new Rect(10.0f * fUIScaleW * 0.5f, Screen.height - 400 * fUIScaleH * 0.5f, 299 * fUIScaleW * 0.5f,
									 174 * fUIScaleH * 0.5f), AutoTutorialTexture);
		}
	}

	/// <summary>
	/// Input is ignored during the tutorial, sleep or stun. Fear replaces the joystick with a
	/// random direction every FEARMOVETIME seconds. Only None, WheelWind and BattleCry allow
	/// steering.
	/// </summary>
	void Inputprocess()
	{	
		if (m_MyUI.m_bTutorial)
		{
			return;	
		}
		
		if (m_bSleep)
		{
			return;	
		}
		
		if (m_bSturn)
		{
			return;	
		}

		if (m_bFear)
		{
			m_fFearMoveTime -= Time.deltaTime;
			if (m_fFearMoveTime <= 0.0f)
			{
				m_fFearMoveTime = FEARMOVETIME;

				Vector3 vDir = new Vector3(0, 0, 0);
				vDir.x = UnityEngine.Random.Range(-1.0f, 1.0f);
				vDir.z = UnityEngine.Random.Range(-1.0f, 1.0f);
				vDir.Normalize();
				m_vForward.x = vDir.x;
				m_vForward.z = vDir.z;
				if (m_UseSkill == "None")
				{
					ExamineRotate(m_vForward);
					m_MyHero.animation.CrossFade("Knight01_Run01");
				}
				m_MyState = "Moving";
			}
			return;
		}
		
		if (m_UseSkill == "None" || m_UseSkill == "WheelWind" || m_UseSkill == "BattleCry")
		{
			
		}
		else
		{
			return;
		}
	
        // m_iMyCtrlType alternates between 0 and 1 on each press.
        if (m_bCtrlKey)
		{
			m_iMyCtrlType++;
			m_iMyCtrlType %= 2;
		}
		
		Vector2 vCurPos = Input.mousePosition;
		vCurPos.y = Screen.height - vCurPos.y;
		if (!m_bDrag)
		{
			if (fingerDown[0] > -1 &&
				fingerDownPosition[0].x >= m_vCtrlBallPos.x - 50.0f * fUIScaleW && fingerDownPosition[0].x <= m_vCtrlBallPos.x + 50.0f * fUIScaleW &&
				fingerDownPosition[0].y >= m_vCtrlBallPos.y - 50.0f * fUIScaleH && fingerDownPosition[0].y <= m_vCtrlBallPos.y + 50.0f * fUIScaleH)
			{
				m_bDrag = true;
				m_vDragStartPos = vCurPos;
			}
		}
		if (m_bDrag)
		{	
			m_bAutoTutorialShow = false;
			m_bAutoTutorial = false;

			if (fingerDown[0] > -1)
			{
				// The ball follows finger 0 by frame-to-frame deltas; resetting the start point
				// keeps each delta incremental.
				float fDX = fingerDownPosition[0].x - m_vDragStartPos.x;
				float fDY = fingerDownPosition[0].y - m_vDragStartPos.y;
				m_vCtrlBallPos.x += fDX;
				m_vCtrlBallPos.y += fDY;
				
				m_vDragStartPos = fingerDownPosition[0];
				
				Vector2 vNormalUp = new Vector2(0.0f, 1.0f);
				Vector2 vDir = m_vCtrlBallPos - m_vCtrlBallOrgPos;

				// GUI y grows downward, so (0, 1) points down the screen. An angle of 45 or less
				// means dragging down and moves -z; 135 or more moves +z; in between, the sign of
				// x picks ±x. A drag 30 right and 10 down gives about 72 degrees and moves +x.
				if (m_iMyCtrlType == 0)
				{
					float fAngle = Vector3.Angle(vNormalUp, vDir);
				
					if (vDir.x < 0 && fAngle > 45 && fAngle < 135)
					{
						m_vForward.x = -1.0f;
						m_vForward.z = 0.0f;
						ExamineRotate(m_vForward);
						
						m_MyState = "Moving";
						m_MyHero.animation.CrossFade("Knight01_Run01");
					}
					if (vDir.x > 0 && fAngle > 45 && fAngle < 135)
					{
						m_vForward.x = 1.0f;
						m_vForward.z = 0.0f;
						ExamineRotate(m_vForward);
						
						m_MyState = "Moving";
						m_MyHero.animation.CrossFade("Knight01_Run01");
					}
			
					if (fAngle <= 45 && fAngle >= 0)
					{
						m_vForward.x = 0.0f;
						m_vForward.z = -1.0f;
						ExamineRotate(m_vForward);
						
						m_MyState = "Moving";
						m_MyHero.animation.CrossFade("Knight01_Run01");
					}
					if (fAngle <= 180 && fAngle >= 135)
					{
						m_vForward.x = 0.0f;
						m_vForward.z = 1.0f;
						ExamineRotate(m_vForward);
						
						m_MyState = "Moving";
						m_MyHero.animation.CrossFade("Knight01_Run01");
					}
				}
				else if (m_iMyCtrlType == 1)
				{
					// The ball is clamped to 40 units from its origin, and the GUI y is negated
					// into z. A drag of (30, 40) places the ball at (24, 32) and sets forward to
					// (0.6, 0, -0.8). WheelWind steers without turning, since the hero is already
					// spinning.
					vDir.Normalize();
					
					float fLen = Vector2.Distance(m_vCtrlBallPos, m_vCtrlBallOrgPos);
					if (fLen > 40.0f)
					{
						m_vCtrlBallPos = m_vCtrlBallOrgPos + vDir * 40.0f;
					}
									
					if (fLen > 0.0f)
					{
						if (m_UseSkill == "None" || m_UseSkill == "WheelWind" || m_UseSkill == "BattleCry")
						{
							m_vForward.x = vDir.x;
							m_vForward.z = -vDir.y;
							if (m_UseSkill == "None" || m_UseSkill == "BattleCry")
							{
								ExamineRotate(m_vForward);
								m_MyHero.animation.CrossFade("Knight01_Run01");
							}
							m_MyState = "Moving";
						}
					}
				}
			}
			else
			{
				// Releasing recentres the ball and stops the hero.
				m_bDrag = false;
				m_vCtrlBallPos = m_vCtrlBallOrgPos;
				
				m_MyState = "Stop";
				m_MyHero.animation.CrossFade("Knight01_Idle01");
			}
		}
	}
	
	/// <summary>
	/// Stores a signed angle for Update: a direction to the hero's right comes out negative. Facing
	/// +z with vDir +x gives -90, and Update then rotates +90 about Y to face +x.
	/// </summary>
	void ExamineRotate(Vector3 vDir)
	{
		float fAngle = Vector3.Angle(m_MyHero.transform.forward, vDir);
		
		if (Vector3.Dot(m_MyHero.transform.right, vDir) > 0)
		{
			fAngle = -fAngle;	
		}
		
		m_fTargetRot = fAngle;
	}
	
	public Vector3 GetDir()
	{
		return m_MyHero.transform.forward;
	}
	
	/// <summary>
	/// Units are ignored while the hero moves. The first unit becomes the target, and a unit is
	/// added to the list only if its transform is not already there.
	/// </summary>
	void OnTriggerEnter(Collider Other)
	{
		if (m_MyState == "Moving")
		{
			return;	
		}

		if (Other.gameObject.layer == LayerMask.NameToLayer("Unit"))
		{
			if (m_goMyTarget == null)
			{
				m_goMyTarget = Other.gameObject;
			}
			if (!TargetExistCheck(Other.transform))
			{
				m_goMyTargetList.Add(Other.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Repeats the enter logic each physics step, so units already overlapping when the hero stops
	/// get picked up. It also drops null entries while searching for a duplicate.
	/// </summary>
	void OnTriggerStay(Collider Other)
	{
		if (m_MyState == "Moving")
		{
			return;	
		}
		
		if (Other.gameObject.layer == LayerMask.NameToLayer("Unit"))
		{
			if (m_goMyTarget == null)
			{
				m_goMyTarget = Other.gameObject;
			}
			bool bAdd = true;
			int iCnt = 0;
			while(iCnt < m_goMyTargetList.Count)
			{
				if (m_goMyTargetList[iCnt] == null)
				{
					m_goMyTargetList.Remove(m_goMyTargetList[iCnt]);	
				}
				else
				{
					if (Other.transform == m_goMyTargetList[iCnt].transform)
					{
						bAdd = false;
						break;
					}
					iCnt++;
				}
			}
			
			if (bAdd)
			{
				m_goMyTargetList.Add(Other.gameObject);
			}
		}	
	}
	

	
	/// <summary>
	/// Exits are handled even while moving, so a departing target is always released.
	/// </summary>
	void OnTriggerExit(Collider Other)
	{
		if (Other.gameObject.layer == LayerMask.NameToLayer("Unit"))
		{
			if (m_goMyTarget != null)
			{
				if (Other.gameObject.transform == m_goMyTarget.transform)
				{
					m_goMyTarget = null;
				}
			}
			
			int iCnt = 0;
			while(iCnt < m_goMyTargetList.Count)
			{
				if (m_goMyTargetList[iCnt] == null)
				{
					m_goMyTargetList.Remove(m_goMyTargetList[iCnt]);	
				}
				else
				{
					if (Other.transform == m_goMyTargetList[iCnt].transform)
					{
						m_goMyTargetList.Remove(m_goMyTargetList[iCnt]);
					}
					iCnt++;
				}
			}
		}
	}

	/// <summary>
	/// Matches by transform and skips destroyed entries.
	/// </summary>
	bool TargetExistCheck(Transform tr)
	{
		for(int i = 0; i < m_goMyTargetList.Count; i++)
		{
			if (m_goMyTargetList[i] != null)
			{
				if (m_goMyTargetList[i].transform == tr)
				{
					return true;
				}
			}
		}
		return false;
	}

	
	/// <summary>
	/// Returns the same drag flag as GetTouching.
	/// </summary>
	public bool UsingCtrl()
	{
		return m_bDrag;
	}

	public void Reset()
	{
		m_MyTransform.position = m_MyStartPos;
	}

	public void UpdateExp(int iExp)
	{
	}

	/// <summary>
	/// Writes m_iCurExp back to the database when the hero is destroyed.
	/// </summary>
	void OnDestroy()
	{
		m_MyDB.SaveCurExp(m_iCurExp);	
	}
	
	/// <summary>
	/// Gives progress within the current level by measuring from the previous threshold. With
	/// thresholds of 100 and 250 at level 2 and 175 experience: (175 − 100) / (250 − 100) = 0.5. At
	/// level 1 the base is 0.
	/// </summary>
	public float GetExpRate()
	{
		int iStep = 0;
		if (m_iMyLevel > 1)
		{
			iStep = m_MyDB.GetLevelUpExp(m_iMyLevel - 1);
		}
		
		int iNeedExp = m_iLevelUpExp - iStep;
		int iCurExp = m_iCurExp - iStep;
		return (float)iCurExp / iNeedExp;
	}
	
	/// <summary>
	/// Empties the first two finger slots so the buttons and the joystick see no touch until
	/// TouchTest refills them.
	/// </summary>
	void ResetControlState()
	{
		state = ControlState.WaitingForFirstTouch;
		fingerDown[0] = -1;
		fingerDown[1] = -1;
	}

	/// <summary>
	/// Fear lasts fKeepTime seconds, counted down in FixedUpdate. Its effect replaces any existing
	/// debuff effect, 1.8 units above the hero.
	/// </summary>
	public void OnFear(float fKeepTime)
	{
		Debug.Log("Fear");

		m_bFear = true;
		m_fFearKeepTime = fKeepTime;

		Destroy(m_MyDebuffEffect);
		m_MyDebuffEffect = (GameObject)Instantiate(FearEffect);
		m_MyDebuffEffect.transform.position = new Vector3(m_MyTransform.position.x,
														 m_MyTransform.position.y + 1.8f,
														 m_MyTransform.position.z);
		m_MyDebuffEffect.transform.parent = m_MyTransform;
	}

	public void OnSturn(float fKeepTime)
	{
		Debug.Log("Sturn");
		
		m_bSturn = true;
		m_fSturnKeepTime = fKeepTime;
		// Zeroing the forward vector means a move left in progress adds nothing, and recentring
		// the ball hides the joystick offset while Inputprocess is locked out.
		m_vForward = new Vector3(0, 0, 0);
		m_vCtrlBallPos = m_vCtrlBallOrgPos;	

		Destroy(m_MyDebuffEffect);
		m_MyDebuffEffect = (GameObject)Instantiate(SturnEffect);
		m_MyDebuffEffect.transform.position = new Vector3(m_MyTransform.position.x,
														 m_MyTransform.position.y + 1.3f,
														 m_MyTransform.position.z);
		m_MyDebuffEffect.transform.parent = m_MyTransform;
	}

	public void OnEnergyBurn(float fData)
	{
		// The effect is parented to the hero and handed to the UI with the amount.
		GameObject BurnSignal = (GameObject)Instantiate(BurnEffect);
		BurnSignal.transform.position = new Vector3(m_MyTransform.position.x,
													m_MyTransform.position.y + 1.3f,
													m_MyTransform.position.z);
		BurnSignal.transform.parent = m_MyTransform;

		m_MyUI.OnEnergyBurn(fData, BurnSignal);
	}

	public void OnManaBurn(float fData)
	{
		Debug.Log(fData);
		GameObject BurnSignal = (GameObject)Instantiate(BurnEffect);
		BurnSignal.transform.position = new Vector3(m_MyTransform.position.x,
													m_MyTransform.position.y + 2.0f,
													m_MyTransform.position.z);
		BurnSignal.transform.parent = m_MyTransform;

		m_MyUI.OnManaBurn(fData, BurnSignal);
	}

	public bool GetTouching()
	{
		return m_bDrag;
	}
}
