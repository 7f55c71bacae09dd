/*
 * Runs the lobby's skill screen with Unity's immediate-mode GUI. It shows the remaining skill
 * points, four active skill slots, a scrolling strip of three slots over eleven passives, and a
 * detail panel for the selected skill with a learn or upgrade button. Update first finds the
 * DF_Lobby_Main component, then copies hero level, skill points and each skill level from its
 * m_MyDB once, and these fields serve as the screen's working copy from then on. OnGUI draws the
 * panels in a fixed order, and every draw method shares the selection id m_iCurSelectSkill: 0 to 3
 * for active skills, 4 to 14 for passives (passive list index plus 4). Each purchase changes the
 * local copy and sends the same change to the database in the same click, so the two stay in step.
 */
using UnityEngine;

public class DF_Lobby_Skill : MonoBehaviour
{
    /// <summary>
    /// Set by InitData from the object named "Lobby_Main"; click handlers reach the click sound,
    /// the tutorial flag and the database through it.
    /// </summary>
    private DF_Lobby_Main m_MyMain = null;

    /// <summary>
    /// Skill levels run from 0 (not learned) to 7. The Need_* tables are read at the current level
    /// only while it is below this, so each needs entries for levels 0 to 6.
    /// </summary>
    private const int MAX_SKILL_LEVEL = 7;

    public GameObject Tutoral = null;

    /// <summary>
    /// Detail panel messages: index 0 is followed by the required hero level, index 1 is shown at
    /// the maximum level, and index 2 is shown when points fall short.
    /// </summary>
    public string[] strNotEnough = null;
    /// <summary>
    /// Mana cost texts, read only for the four active skills (selection ids 0 to 3).
    /// </summary>
    public string[] strNeedMana = null;
    
    public GUIStyle MyFont01 = null;
    public GUIStyle MyFont02 = null;
    public GUIStyle MyFont03 = null;
    public GUIStyle MyFont04 = null;

    /// <summary>
    /// Optional; when set, it plays the "Power" effect after each learn or upgrade.
    /// </summary>
    public DF_HeroCostume MyHero = null;
    /// <summary>
    /// Indexed by selection id, so this array and SkillContents each need an entry for all 15 ids
    /// (0 to 3 active, 4 to 14 passive).
    /// </summary>
    public string[] SkillTitle = null;
    public string[] SkillContents = null;
    public Texture2D SkillBG  = null;
    /// <summary>
    /// Highlight textures drawn in place of the selected slot's button. They are indexed by
    /// selection id, passives included, so all 15 ids need one.
    /// </summary>
    public Texture2D[] SelectedActiveIcon = null;
    /// <summary>
    /// Digit textures for DrawLeftPoint; the entry at index d is drawn for digit d, so ten are
    /// needed.
    /// </summary>
    public Texture2D[] NumList1 = null;
    public Texture2D NeedHeroLevel = null;
    public Texture2D NeedSkillPoint = null;
    public Texture2D LockIcon = null;

    public GUIStyle btnLearn = null;
    public GUIStyle btnPlus = null;
    public GUIStyle btnMinus = null;
    public GUIStyle btnUpgrade = null;

    public GUIStyle btnWheelWind = null;
    public GUIStyle btnHardBlow = null;
    public GUIStyle btnBattleCry = null;
    public GUIStyle btnEarthShake = null;
    /// <summary>
    /// Button styles for the eleven passives, in the same order as m_PassiveSkillLevelList and
    /// GetPassiveSkillName.
    /// </summary>
    public GUIStyle[] btnPassiveList = null;
    public GUIStyle btnLeftArrow = null;
    public GUIStyle btnRightArrow = null;

    public GUIStyle btnAura = null;
    public GUIStyle btnMorale = null;
    public GUIStyle btnTech = null;
    public GUIStyle btnMaxEnergy = null;
    public GUIStyle btnAttackSpeed = null;
    public GUIStyle btnDamage = null;
    public GUIStyle btnCritical = null;
    public GUIStyle btnMaxMana = null;
    public GUIStyle btnMoveSpeed = null;
    public GUIStyle btnGreed = null;
    public GUIStyle btnDrop = null;

    private int m_HeroLevel = 0;

    /// <summary>
    /// The value -1 marks "not loaded yet". Update reads the database only while this is negative,
    /// so once a stored count of zero or more is copied in, later local decrements are not
    /// overwritten by a reload.
    /// </summary>
    private int m_iLeftSkillPoint = -1;
    private int m_iOrgLeftSkillPoint = 0;
    /// <summary>
    /// Selection id shared by every draw method; starts on the first active skill.
    /// </summary>
    private int m_iCurSelectSkill = 0;
    /// <summary>
    /// Selection id of the leftmost visible passive slot. DrawPassive keeps it between 4 and 12, so
    /// the three visible slots can reach passive indices 0 to 10.
    /// </summary>
    private int m_iCurPassiveShowStartNum = 4;

#region NeedLevel
    /// <summary>
    /// Points required to learn or upgrade, indexed by the skill's current level and shared by all
    /// skills.
    /// </summary>
    public int[] Need_SkillPoint = null;
    /// <summary>
    /// Hero level needed to raise each skill from its current level, indexed by that level (0 to
    /// 6). Each table below works the same way for its own skill.
    /// </summary>
    public int[] Need_WH_Herolevel = null;
    public int[] Need_HB_Herolevel = null;
    public int[] Need_BC_Herolevel = null;
    public int[] Need_ES_Herolevel = null;

    public int[] Need_Aura_Herolevel = null;
    public int[] Need_Morale_Herolevel = null;
    public int[] Need_Tech_Herolevel = null;
    public int[] Need_MaxEnergy_Herolevel = null;
    public int[] Need_AttackSpeed_Herolevel = null;
    public int[] Need_Damage_Herolevel = null;
    public int[] Need_Critical_Herolevel = null;
    public int[] Need_MaxMana_Herolevel = null;
    public int[] Need_MoveSpeed_Herolevel = null;
    public int[] Need_Greed_Herolevel = null;
    public int[] Need_Drop_Herolevel = null;
#endregion
#region SkillLevel
    private int m_WHlevel = 0;
    private int m_HBlevel = 0;
    private int m_BClevel = 0;
    private int m_ESlevel = 0;

    /// <summary>
    /// Levels of the eleven passives, in the order Update loads them (Aura first, Drop last). It
    /// must hold at least 11 entries.
    /// </summary>
    public int[] m_PassiveSkillLevelList = null;

    private int m_Auralevel = 0;
    private int m_Moralelevel = 0;
    private int m_Techlevel = 0;
    private int m_MaxEnergylevel = 0;
    private int m_AttackSpeedlevel = 0;
    private int m_Damagelevel = 0;
    private int m_Criticallevel = 0;
    private int m_MaxManalevel = 0;
    private int m_MoveSpeedlevel = 0;
    private int m_Greedlevel = 0;
    private int m_Droplevel = 0;
#endregion
    // Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// Looks the main lobby object up by name. If it is absent, m_MyMain stays null and Update
    /// tries again next frame.
    /// </summary>
    void InitData()
    {

        GameObject goMain = GameObject.Find("Lobby_Main");

        if (goMain != null)
        {
            m_MyMain = goMain.GetComponent<DF_Lobby_Main>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Retries every frame until the main lobby object exists.
        if (m_MyMain == null)
        {
            InitData();
            
        }

        if (m_MyMain != null)
        {
            // One-time load; see m_iLeftSkillPoint for why the negative test limits it to one
            // pass.
            if (m_iLeftSkillPoint < 0)
            {
                if (m_MyMain.m_MyDB != null)
                {
                    // The hero level is read only during this load, so changes made elsewhere
                    // later are not seen by this screen.
                    m_HeroLevel = m_MyMain.m_MyDB.GetHeroLevel();
                    // The working count and the saved original both start from the stored value.
                    m_iOrgLeftSkillPoint = m_iLeftSkillPoint = m_MyMain.m_MyDB.GetSkillPoint();

                    m_WHlevel = m_MyMain.m_MyDB.GetCurSkill("Wheelwind");
                    m_HBlevel = m_MyMain.m_MyDB.GetCurSkill("Hardblow");
                    m_BClevel = m_MyMain.m_MyDB.GetCurSkill("Battlecry");
                    m_ESlevel = m_MyMain.m_MyDB.GetCurSkill("Earthshake");

                    // The slot order set here gives each passive index its meaning for
                    // btnPassiveList, GetPassiveSkillName and GetNeedPassiveUpgradeHeroLevel.
                    m_PassiveSkillLevelList[0] = m_MyMain.m_MyDB.GetCurSkill("Aura");
                    m_PassiveSkillLevelList[1] = m_MyMain.m_MyDB.GetCurSkill("Morale");
                    m_PassiveSkillLevelList[2] = m_MyMain.m_MyDB.GetCurSkill("Tech");
                    m_PassiveSkillLevelList[3] = m_MyMain.m_MyDB.GetCurSkill("MaxEnergy");
                    m_PassiveSkillLevelList[4] = m_MyMain.m_MyDB.GetCurSkill("AttackSpeed");
                    m_PassiveSkillLevelList[5] = m_MyMain.m_MyDB.GetCurSkill("Damage");
                    m_PassiveSkillLevelList[6] = m_MyMain.m_MyDB.GetCurSkill("Critical");
                    m_PassiveSkillLevelList[7] = m_MyMain.m_MyDB.GetCurSkill("MaxMana");
                    m_PassiveSkillLevelList[8] = m_MyMain.m_MyDB.GetCurSkill("MoveSpeed");
                    m_PassiveSkillLevelList[9] = m_MyMain.m_MyDB.GetCurSkill("Greed");
                    m_PassiveSkillLevelList[10] = m_MyMain.m_MyDB.GetCurSkill("Drop");
                }
            }
        }
    }

    /// <summary>
    /// Draws iNum with the NumList1 textures, least significant digit first, each further digit 22
    /// units to the left. The start moves right by 12 plus 8 per extra digit. For iNum 37 at iX 394
    /// there are 2 digits, so the 7 lands at 414 and the 3 at 392.
    /// </summary>
    void DrawLeftPoint(int iX, int iY, int iNum)
    {
        int iDigit = 0;

        int iTemp = 1;

        // Counts decimal digits by growing a power of ten until it passes iNum. For 37, the loop
        // passes 1 and 10 and stops at 100, giving 2.
        for (; ; )
        {
            if (iNum < iTemp)
            {
                break;
            }
            iDigit++;
            iTemp *= 10;
        }

        // Zero leaves the loop at once with no digits counted, so the count is forced to one and a
        // single 0 is drawn.
        if (iDigit == 0)
        {
            iDigit = 1;
        }
        iX += ((iDigit - 1) * 8) + 12;

        int[] iArraySrc = new int[iDigit];

        for (int iLoop = 0; iLoop < iDigit; iLoop++)
        {
            // Takes off the lowest digit and draws it, then divides, so each pass draws the next
            // place one step left.
            iArraySrc[iLoop] = iNum % 10;
            iNum = iNum / 10;

            // Digits are 30 units wide but placed 22 apart, so neighbours overlap by 8.
            GUI.DrawTexture(new Rect(iX - (iLoop * 22), iY, 30, 31), NumList1[iArraySrc[iLoop]]);
        }
    }

    void OnGUI()
    {
        // The layout is authored for a 960 by 640 canvas. The matrix below scales every rectangle
        // to the real screen: on 1920 by 1080, x is scaled by 2 and y by 1.6875.
        float fWidth = 960;
        float fHeight = 640;

        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,
            new Vector3(Screen.width / fWidth, Screen.height / fHeight, 1));

        // IMGUI draws in call order, so the background comes first and everything after it sits on
        // top.
        GUI.DrawTexture(new Rect(380, 130, 541, 428), SkillBG);
        DrawLeftPoint(394, 152, m_iLeftSkillPoint);

        // The detail panel is drawn last and reads m_iCurSelectSkill after any slot click in this
        // same pass has changed it.
        DrawActive();
        DrawPassive();
        DrawSkillContents();
    }

    /// <summary>
    /// Draws four active slots 120 units apart. The selected slot shows its highlight texture
    /// instead of a button, so it can't be clicked again. The other slots are buttons that select
    /// their skill, but clicks do nothing while the main lobby's tutorial flag is set. Each slot
    /// gets its level number, and a slot at level 0 gets a lock texture on top.
    /// </summary>
    void DrawActive()
    {
        if (m_iCurSelectSkill == 0)
        {
            GUI.DrawTexture(new Rect(423, 190, 136, 163), SelectedActiveIcon[0]);
        }
        else
        {
            // The tutorial check runs only after a click, because && stops at the first false
            // test.
            if (GUI.Button(new Rect(423, 190, 136, 163), string.Empty, btnWheelWind) && m_MyMain.m_bTutorial == false)
            {
                m_MyMain.MySnd.OnClick();
                m_iCurSelectSkill = 0;
            }
        }

        DrawLeftPoint(480, 190, m_WHlevel);

        // The lock is only a texture and takes no input, so the button underneath still works and
        // a locked skill can be selected in order to learn it.
        if (m_WHlevel == 0)
        {
            GUI.DrawTexture(new Rect(423, 190, 136, 163), LockIcon);
        }
        
        if (m_iCurSelectSkill == 1)
        {
            GUI.DrawTexture(new Rect(543, 190, 136, 163), SelectedActiveIcon[1]);
        }
        else
        {
            if (GUI.Button(new Rect(543, 190, 136, 163), string.Empty, btnHardBlow) && m_MyMain.m_bTutorial == false)
            {
                m_MyMain.MySnd.OnClick();
                m_iCurSelectSkill = 1;
            }
        }

        DrawLeftPoint(600, 190, m_HBlevel);

        if (m_HBlevel == 0)
        {
            GUI.DrawTexture(new Rect(543, 190, 136, 163), LockIcon);
        }
        if (m_iCurSelectSkill == 2)
        {
            GUI.DrawTexture(new Rect(663, 190, 136, 163), SelectedActiveIcon[2]);
        }
        else
        {
            if (GUI.Button(new Rect(663, 190, 136, 163), string.Empty, btnBattleCry) && m_MyMain.m_bTutorial == false)
            {
                m_MyMain.MySnd.OnClick();
                m_iCurSelectSkill = 2;
            }
        }

        DrawLeftPoint(720, 190, m_BClevel);

        if (m_BClevel == 0)
        {
            GUI.DrawTexture(new Rect(663, 190, 136, 163), LockIcon);
        }
        if (m_iCurSelectSkill == 3)
        {
            GUI.DrawTexture(new Rect(783, 190, 136, 163), SelectedActiveIcon[3]);
        }
        else
        {
            if (GUI.Button(new Rect(783, 190, 136, 163), string.Empty, btnEarthShake) && m_MyMain.m_bTutorial == false)
            {
                m_MyMain.MySnd.OnClick();
                m_iCurSelectSkill = 3;
            }
        }

        DrawLeftPoint(840, 190, m_ESlevel);

        if (m_ESlevel == 0)
        {
            GUI.DrawTexture(new Rect(783, 190, 136, 163), LockIcon);
        }
    }

    /// <summary>
    /// Shows three passive slots starting at selection id m_iCurPassiveShowStartNum; slot k shows
    /// passive index (start - 4 + k). Each arrow is drawn only when scrolling that way is possible:
    /// left when the start is above 4, right when it is below 12. At a start of 12, the slots show
    /// passives 8, 9 and 10, the last three.
    /// </summary>
    void DrawPassive()
    {
        if (m_iCurPassiveShowStartNum > 4 && GUI.Button(new Rect(420, 440, 61, 94), string.Empty, btnLeftArrow) && m_MyMain.m_bTutorial == false)
        {
            m_MyMain.MySnd.OnClick();
            m_iCurPassiveShowStartNum--;
        }
        if (m_iCurPassiveShowStartNum < 12 && GUI.Button(new Rect(860, 440, 61, 94), string.Empty, btnRightArrow) && m_MyMain.m_bTutorial == false)
        {
            m_MyMain.MySnd.OnClick();
            m_iCurPassiveShowStartNum++;
        }
        // The selected passive may be scrolled out of view. It then stays selected, and the detail
        // panel still shows it.
        if (m_iCurSelectSkill == m_iCurPassiveShowStartNum)
        {
            GUI.DrawTexture(new Rect(480, 395, 136, 163), SelectedActiveIcon[m_iCurSelectSkill]);
        }
        else
        {
            // btnPassiveList and the level list take the passive index (start - 4), while
            // SelectedActiveIcon above takes the selection id itself.
            if (GUI.Button(new Rect(480, 395, 136, 163), string.Empty, btnPassiveList[m_iCurPassiveShowStartNum - 4]) && m_MyMain.m_bTutorial == false)
            {
                m_MyMain.MySnd.OnClick();
                m_iCurSelectSkill = m_iCurPassiveShowStartNum;
            }
        }

        DrawLeftPoint(540, 395, m_PassiveSkillLevelList[m_iCurPassiveShowStartNum - 4]);

        if (m_PassiveSkillLevelList[m_iCurPassiveShowStartNum - 4] == 0)
        {
            GUI.DrawTexture(new Rect(480, 395, 136, 163), LockIcon);
        }
        if (m_iCurSelectSkill == m_iCurPassiveShowStartNum + 1)
        {
            GUI.DrawTexture(new Rect(600, 395, 136, 163), SelectedActiveIcon[m_iCurSelectSkill]);
        }
        else
        {
            if (GUI.Button(new Rect(600, 395, 136, 163), string.Empty, btnPassiveList[m_iCurPassiveShowStartNum -3]) && m_MyMain.m_bTutorial == false)
            {
                m_MyMain.MySnd.OnClick();
                m_iCurSelectSkill = m_iCurPassiveShowStartNum + 1;
            }
        }

        DrawLeftPoint(660, 395, m_PassiveSkillLevelList[m_iCurPassiveShowStartNum - 3]);

        if (m_PassiveSkillLevelList[m_iCurPassiveShowStartNum - 3] == 0)
        {
            GUI.DrawTexture(new Rect(600, 395, 136, 163), LockIcon);
        }
        if (m_iCurSelectSkill == m_iCurPassiveShowStartNum + 2)
        {
            GUI.DrawTexture(new Rect(720, 395, 136, 163), SelectedActiveIcon[m_iCurSelectSkill]);
        }
        else
        {
            if (GUI.Button(new Rect(720, 395, 136, 163), string.Empty, btnPassiveList[m_iCurPassiveShowStartNum - 2]) && m_MyMain.m_bTutorial == false)
            {
                m_MyMain.MySnd.OnClick();
                m_iCurSelectSkill = m_iCurPassiveShowStartNum + 2;
            }
        }
        
        DrawLeftPoint(780, 395, m_PassiveSkillLevelList[m_iCurPassiveShowStartNum - 2]);

        if (m_PassiveSkillLevelList[m_iCurPassiveShowStartNum - 2] == 0)
        {
            GUI.DrawTexture(new Rect(720, 395, 136, 163), LockIcon);
        }
    }

    /// <summary>
    /// Detail panel for the selected skill: a decorative icon, its level, and one action line. If
    /// the level is below 7 and the hero meets the level needed, a Learn button (level 0) or an
    /// Upgrade button appears when points reach Need_SkillPoint for that level, and strNotEnough[2]
    /// appears otherwise. At level 7 the line is strNotEnough[1]; below 7 with too low a hero
    /// level, it is strNotEnough[0] followed by the level needed. Each active skill repeats this
    /// with its own fields, and all passives share one branch.
    /// </summary>
    void DrawSkillContents()
    {
        // Raises the icon and its level number 50 units, from 450 to 400.
        int iAdd = 50;

        if (m_iCurSelectSkill >= 0)
        {
            Rect MyIconRect = new Rect(20, 450 - iAdd, 136, 163);

            if (m_iCurSelectSkill == 0)
            {
                // The return value is ignored; a button style is used here only for the icon's
                // look.
                GUI.Button(MyIconRect, string.Empty, btnWheelWind);

                DrawLeftPoint(77, 450 - iAdd, m_WHlevel);

                // The level test comes first, so the Need table is read here only below level 7.
                // Example: at level 2, with hero level 8 and a table entry of 10 for level 2, this
                // test fails and the panel shows strNotEnough[0] followed by 10.
                if (m_WHlevel < MAX_SKILL_LEVEL && m_HeroLevel >= Need_WH_Herolevel[m_WHlevel])
                {
                    if (m_WHlevel == 0)
                    {
                        if (m_iLeftSkillPoint >= Need_SkillPoint[m_WHlevel])
                        {
                            // On click, the local level rises and one point comes off the local
                            // count, then the same changes go to the database. Both copies must
                            // change together, because Update does not reload after the first
                            // load.
                            if (GUI.Button(new Rect(150, 530, 191, 61), string.Empty, btnLearn) && m_MyMain.m_bTutorial == false)
                            {
                                m_MyMain.MySnd.OnClick();
                                m_WHlevel++;
                                m_iLeftSkillPoint -= 1;

                                m_MyMain.m_MyDB.UpdateSkillPoint(-1);
                                m_MyMain.m_MyDB.UpdateSkill("Wheelwind", 1);

                                if (MyHero != null)
                                {
                                    MyHero.PlayEffect("Power");
                                }
                            }
                        }
                        else
                        {
                            GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[2], MyFont04);
                        }
                    }
                    else
                    {
                        // Same point test as for learning; only the button style differs.
                        if (m_iLeftSkillPoint >= Need_SkillPoint[m_WHlevel])
                        {
                            if (GUI.Button(new Rect(150, 530, 191, 61), string.Empty, btnUpgrade) && m_MyMain.m_bTutorial == false)
                            {
                                m_MyMain.MySnd.OnClick();
                                m_WHlevel++;
                                m_iLeftSkillPoint -= 1;

                                m_MyMain.m_MyDB.UpdateSkillPoint(-1);
                                m_MyMain.m_MyDB.UpdateSkill("Wheelwind", 1);

                                if (MyHero != null)
                                {
                                    MyHero.PlayEffect("Power");
                                }
                            }
                        }
                        else
                        {
                            GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[2], MyFont04);
                        }
                    }
                }
                else
                {
                    // Reached either at level 7 or when the hero level is too low; the two labels
                    // below cover these cases one at a time.
                    if (m_WHlevel == MAX_SKILL_LEVEL)
                    {
                        GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[1], MyFont04);
                    }
                    if (m_WHlevel < MAX_SKILL_LEVEL)
                    {
                        GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[0] + Need_WH_Herolevel[m_WHlevel], MyFont04);
                    }                   
                }
            }
            if (m_iCurSelectSkill == 1)
            {
                GUI.Button(MyIconRect, string.Empty, btnHardBlow);

                DrawLeftPoint(77, 450 - iAdd, m_HBlevel);

                if (m_HBlevel < MAX_SKILL_LEVEL && m_HeroLevel >= Need_HB_Herolevel[m_HBlevel])
                {
                    if (m_HBlevel == 0)
                    {
                        if (m_iLeftSkillPoint >= Need_SkillPoint[m_HBlevel])
                        {
                            if (GUI.Button(new Rect(150, 530, 191, 61), string.Empty, btnLearn) && m_MyMain.m_bTutorial == false)
                            {
                                m_MyMain.MySnd.OnClick();
                                m_HBlevel++;
                                m_iLeftSkillPoint -= 1;

                                m_MyMain.m_MyDB.UpdateSkillPoint(-1);
                                m_MyMain.m_MyDB.UpdateSkill("Hardblow", 1);

                                if (MyHero != null)
                                {
                                    MyHero.PlayEffect("Power");
                                }
                            }
                        }
                        else
                        {
                            GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[2], MyFont04);
                        }
                    }
                    else
                    {
                        if (m_iLeftSkillPoint >= Need_SkillPoint[m_HBlevel])
                        {
                            if (GUI.Button(new Rect(150, 530, 191, 61), string.Empty, btnUpgrade) && m_MyMain.m_bTutorial == false)
                            {
                                m_MyMain.MySnd.OnClick();
                                m_HBlevel++;
                                m_iLeftSkillPoint -= 1;

                                m_MyMain.m_MyDB.UpdateSkillPoint(-1);
                                m_MyMain.m_MyDB.UpdateSkill("Hardblow", 1);

                                if (MyHero != null)
                                {
                                    MyHero.PlayEffect("Power");
                                }
                            }
                        }
                        else
                        {
                            GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[2], MyFont04);
                        }                        
                    }

                }
                else
                {
                    if (m_HBlevel == MAX_SKILL_LEVEL)
                    {
                        GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[1], MyFont04);
                    }
                    else
                    {
                        GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[0] + Need_HB_Herolevel[m_HBlevel], MyFont04);
                    }                    
                }
            }
            if (m_iCurSelectSkill == 2)
            {
                GUI.Button(MyIconRect, string.Empty, btnBattleCry);

                DrawLeftPoint(77, 450 - iAdd, m_BClevel);

                if (m_BClevel < MAX_SKILL_LEVEL && m_HeroLevel >= Need_BC_Herolevel[m_BClevel])
                {
                    if (m_BClevel == 0)
                    {
                        if (m_iLeftSkillPoint >= Need_SkillPoint[m_BClevel])
                        {
                            if (GUI.Button(new Rect(150, 530, 191, 61), string.Empty, btnLearn) && m_MyMain.m_bTutorial == false)
                            {
                                m_MyMain.MySnd.OnClick();
                                m_BClevel++;
                                m_iLeftSkillPoint -= 1;

                                m_MyMain.m_MyDB.UpdateSkillPoint(-1);
                                m_MyMain.m_MyDB.UpdateSkill("Battlecry", 1);

                                if (MyHero != null)
                                {
                                    MyHero.PlayEffect("Power");
                                }
                            }
                        }
                        else
                        {
                            GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[2], MyFont04);
                        }
                    }
                    else
                    {
                        if (m_iLeftSkillPoint >= Need_SkillPoint[m_BClevel])
                        {
                            if (GUI.Button(new Rect(150, 530, 191, 61), string.Empty, btnUpgrade) && m_MyMain.m_bTutorial == false)
                            {
                                m_MyMain.MySnd.OnClick();
                                m_BClevel++;
                                m_iLeftSkillPoint -= 1;

                                m_MyMain.m_MyDB.UpdateSkillPoint(-1);
                                m_MyMain.m_MyDB.UpdateSkill("Battlecry", 1);

                                if (MyHero != null)
                                {
                                    MyHero.PlayEffect("Power");
                                }
                            }
                        }
                        else
                        {
                            GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[2], MyFont04);
                        }
                    }

                }
                else
                {
                    if (m_BClevel == MAX_SKILL_LEVEL)
                    {
                        GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[1], MyFont04);
                    }
                    else
                    {
                        GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[0] + Need_BC_Herolevel[m_BClevel], MyFont04);
                    }                    
                }
            }
            if (m_iCurSelectSkill == 3)
            {
                GUI.Button(MyIconRect, string.Empty, btnEarthShake);

                DrawLeftPoint(77, 450 - iAdd, m_ESlevel);

                if (m_ESlevel < MAX_SKILL_LEVEL && m_HeroLevel >= Need_ES_Herolevel[m_ESlevel])
                {
                    if (m_ESlevel == 0)
                    {
                        if (m_iLeftSkillPoint >= Need_SkillPoint[m_ESlevel])
                        {
                            if (GUI.Button(new Rect(150, 530, 191, 61), string.Empty, btnLearn) && m_MyMain.m_bTutorial == false)
                            {
                                m_MyMain.MySnd.OnClick();
                                m_ESlevel++;
                                m_iLeftSkillPoint -= 1;

                                m_MyMain.m_MyDB.UpdateSkillPoint(-1);
                                m_MyMain.m_MyDB.UpdateSkill("Earthshake", 1);

                                if (MyHero != null)
                                {
                                    MyHero.PlayEffect("Power");
                                }
                            }
                        }
                        else
                        {
                            GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[2], MyFont04);
                        }
                    }
                    else
                    {
                        if (m_iLeftSkillPoint >= Need_SkillPoint[m_ESlevel])
                        {
                            if (GUI.Button(new Rect(150, 530, 191, 61), string.Empty, btnUpgrade) && m_MyMain.m_bTutorial == false)
                            {
                                m_MyMain.MySnd.OnClick();
                                m_ESlevel++;
                                m_iLeftSkillPoint -= 1;

                                m_MyMain.m_MyDB.UpdateSkillPoint(-1);
                                m_MyMain.m_MyDB.UpdateSkill("Earthshake", 1);

                                if (MyHero != null)
                                {
                                    MyHero.PlayEffect("Power");
                                }
                            }
                        }
                        else
                        {
                            GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[2], MyFont04);
                        }
                    }

                }
                else
                {
                    if (m_ESlevel == MAX_SKILL_LEVEL)
                    {
                        GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[1], MyFont04);
                    }
                    else
                    {
                        GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[0] + Need_ES_Herolevel[m_ESlevel], MyFont04);
                    }                    
                }
            }
            
            // For passives, the selection id minus 4 indexes the level list, the button styles and
            // the helper methods.
            if (m_iCurSelectSkill >= 4)
            {
                GUI.Button(MyIconRect, string.Empty, btnPassiveList[m_iCurSelectSkill - 4]);

                DrawLeftPoint(77, 450 - iAdd, m_PassiveSkillLevelList[m_iCurSelectSkill - 4]);

                // The helper is called only while the level is below 7, because && stops at the
                // first false test.
                if (m_PassiveSkillLevelList[m_iCurSelectSkill - 4] < MAX_SKILL_LEVEL
                    && m_HeroLevel >= GetNeedPassiveUpgradeHeroLevel(m_iCurSelectSkill - 4))
                {
                    if (m_PassiveSkillLevelList[m_iCurSelectSkill - 4] == 0)
                    {
                        if (m_iLeftSkillPoint >= Need_SkillPoint[m_PassiveSkillLevelList[m_iCurSelectSkill - 4]])
                        {
                            if (GUI.Button(new Rect(150, 530, 191, 61), string.Empty, btnLearn) && m_MyMain.m_bTutorial == false)
                            {
                                m_MyMain.MySnd.OnClick();
                                m_PassiveSkillLevelList[m_iCurSelectSkill - 4] += 1;
                                m_iLeftSkillPoint -= 1;

                                m_MyMain.m_MyDB.UpdateSkillPoint(-1);
                                // The database key comes from GetPassiveSkillName, which uses the
                                // same names Update loads from.
                                m_MyMain.m_MyDB.UpdateSkill(GetPassiveSkillName(m_iCurSelectSkill - 4), 1);

                                if (MyHero != null)
                                {
                                    MyHero.PlayEffect("Power");
                                }
                            }
                        }
                        else
                        {
                            GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[2], MyFont04);
                        }
                    }
                    else
                    {
                        if (m_iLeftSkillPoint >= Need_SkillPoint[m_PassiveSkillLevelList[m_iCurSelectSkill - 4]])
                        {
                            if (GUI.Button(new Rect(150, 530, 191, 61), string.Empty, btnUpgrade) && m_MyMain.m_bTutorial == false)
                            {
                                m_MyMain.MySnd.OnClick();
                                m_PassiveSkillLevelList[m_iCurSelectSkill - 4] += 1;
                                m_iLeftSkillPoint -= 1;

                                m_MyMain.m_MyDB.UpdateSkillPoint(-1);
                                m_MyMain.m_MyDB.UpdateSkill(GetPassiveSkillName(m_iCurSelectSkill - 4), 1);

                                if (MyHero != null)
                                {
                                    MyHero.PlayEffect("Power");
                                }
                            }
                        }
                        else
                        {
                            GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[2], MyFont04);
                        }                        
                    }
                }
                else
                {
                    if (m_PassiveSkillLevelList[m_iCurSelectSkill - 4] == MAX_SKILL_LEVEL)
                    {
                        GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[1], MyFont04);
                    }
                    else
                    {
                        // Reached only below level 7, so the helper returns a table entry here
                        // rather than its level-7 value.
                        GUI.Label(new Rect(160, 530, 230, 54), strNotEnough[0] + GetNeedPassiveUpgradeHeroLevel(m_iCurSelectSkill - 4), MyFont04);
                    }                    
                }
            }


            // Title and description are indexed by selection id, so they serve actives and
            // passives alike. The mana cost is shown only for the four actives.
            GUI.Label(new Rect(150, 430, 125, 25), SkillTitle[m_iCurSelectSkill], MyFont01);
            if (m_iCurSelectSkill >= 0 && m_iCurSelectSkill < 4)
            {
                GUI.Label(new Rect(265, 430, 125, 25), strNeedMana[m_iCurSelectSkill], MyFont03);
            }
            GUI.Label(new Rect(150, 455, 250, 75), SkillContents[m_iCurSelectSkill], MyFont02);
        }
    }

    /// <summary>
    /// Returns the hero level needed to raise passive iPassive from its current level by indexing
    /// that passive's own Need_*_Herolevel table with the level. At level 7 it returns 100 without
    /// reading the table, which has no entry for that level. Example: for Morale (index 1) at level
    /// 3, it returns Need_Morale_Herolevel[3].
    /// </summary>
    int GetNeedPassiveUpgradeHeroLevel(int iPassive)
    {
        int iResult = 100;

        if (m_PassiveSkillLevelList[iPassive] == MAX_SKILL_LEVEL)
        {
            return iResult;
        }

        switch (iPassive)
        {
            case 0: iResult = Need_Aura_Herolevel[m_PassiveSkillLevelList[iPassive]]; break;
            case 1: iResult = Need_Morale_Herolevel[m_PassiveSkillLevelList[iPassive]]; break;
            case 2: iResult = Need_Tech_Herolevel[m_PassiveSkillLevelList[iPassive]]; break;
            case 3: iResult = Need_MaxEnergy_Herolevel[m_PassiveSkillLevelList[iPassive]]; break;
            case 4: iResult = Need_AttackSpeed_Herolevel[m_PassiveSkillLevelList[iPassive]]; break;
            case 5: iResult = Need_Damage_Herolevel[m_PassiveSkillLevelList[iPassive]]; break;
            case 6: iResult = Need_Critical_Herolevel[m_PassiveSkillLevelList[iPassive]]; break;
            case 7: iResult = Need_MaxMana_Herolevel[m_PassiveSkillLevelList[iPassive]]; break;
            case 8: iResult = Need_MoveSpeed_Herolevel[m_PassiveSkillLevelList[iPassive]]; break;
            case 9: iResult = Need_Greed_Herolevel[m_PassiveSkillLevelList[iPassive]]; break;
            case 10: iResult = Need_Drop_Herolevel[m_PassiveSkillLevelList[iPassive]]; break;
            default: break;
        }

        return iResult;
    }

    /// <summary>
    /// Maps a passive index to the database key passed to UpdateSkill, in the same order as the
    /// loads in Update. Any index outside 0 to 10 gives an empty string.
    /// </summary>
    string GetPassiveSkillName(int iPassive)
    {
        string strResult = string.Empty;
        switch (iPassive)
        {
            case 0: strResult = "Aura"; break;
            case 1: strResult = "Morale"; break;
            case 2: strResult = "Tech"; break;
            case 3: strResult = "MaxEnergy"; break;
            case 4: strResult = "AttackSpeed"; break;
            case 5: strResult = "Damage"; break;
            case 6: strResult = "Critical"; break;
            case 7: strResult = "MaxMana"; break;
            case 8: strResult = "MoveSpeed"; break;
            case 9: strResult = "Greed"; break;
            case 10: strResult = "Drop"; break;
            default: break;
        }

        return strResult;
    }
}
