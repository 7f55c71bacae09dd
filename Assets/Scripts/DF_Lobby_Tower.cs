/*
 * Runs the lobby screen for four tower types, Arrow, Bomb, Ice and Thunder, indexed 0–3. It shows
 * a tower row, a 3D preview of the chosen tower, and damage, speed and range levels from 0 to 10,
 * which are bought with that tower's own points. Update finds DF_Lobby_Main once and, when its
 * m_MyDB exists, loads each tower's grade and points, the selected tower's stats and the add-on
 * states. Stat changes stay in fields until SaveCurTowerStat runs on a tower switch or on destroy.
 * Grade upgrades cost gold and are saved at once, and grade 5 shows three add-on slots that open
 * DF_AddOnPopup.
 */
using UnityEngine;
using System;

using DeNA.Web;

/// <summary>
/// Expects a GameObject named Lobby_Main carrying DF_Lobby_Main in the scene; until it is found and
/// its database exists, nothing is loaded and the grade-dependent parts of the panel stay hidden.
/// </summary>
public class DF_Lobby_Tower : MonoBehaviour {
    /// <summary>
    /// Prefab instantiated by DrawAddOn for each add-on click; it must carry a DF_AddOnPopup
    /// component, which receives the tower, slot number and price.
    /// </summary>
    public GameObject AddOnPopup;
    /// <summary>
    /// Suffix appended after the Arrow damage value in the info readout; the Bomb, Ice and Thunder
    /// strings below do the same for their towers.
    /// </summary>
    public string strArrowType;
    public string strBombType;
    public string strIceType;
    public string strThunderType;
    public GameObject Tutoral;

    /// <summary>
    /// Prefix shown before the required hero level when a locked tower (grade 0) can't be unlocked
    /// yet; strNeedHeroLevel plays that role for grades 1–4, and strTitle prefixes the energy line
    /// of an unlocked tower.
    /// </summary>
    public string strNeedUnlockLevel;
    public string strNeedHeroLevel;
    public string strTitle;

    //Font
    public GUIStyle m_MyFont;
    /// <summary>
    /// m_MyFont styles the energy line, m_MyFont2 the hero-level message and m_MyFont3 the damage,
    /// speed and range lines.
    /// </summary>
    public GUIStyle m_MyFont2;
    public GUIStyle m_MyFont3;

    //private
    DF_Lobby_Main m_MyMain;

    /// <summary>
    /// Set once the database values have been read in Update; it keeps that load to a single run,
    /// enables the upgrade area in SelectTowerInfoView and allows the save in OnDestroy.
    /// </summary>
    bool m_bDataload = false;

    //Texture
    public Texture2D NeedIcon;
    public Texture2D LeftPointBG;
    public Texture2D SelectBG;
    public Texture2D StatFrame;
    public Texture2D DamageLabel;
    public Texture2D SpeedLabel;
    public Texture2D RangeLabel;
    /// <summary>
    /// Digit textures for DrawGold; each digit value 0–9 is used directly as the index, so this and
    /// the two lists below need ten entries. Numlist1 serves DrawStatNum and Numlist2 serves
    /// DrawLeftPoint.
    /// </summary>
    public Texture2D[] GoldNumlist;
    public Texture2D[] Numlist1;
    public Texture2D[] Numlist2;
    /// <summary>
    /// Lamp[0] marks a bought stat level and Lamp[1] an unbought one; each stat column draws ten of
    /// them.
    /// </summary>
    public Texture2D[] Lamp;
    /// <summary>
    /// Name plates per tower index 0–3: TowerNameList2 is used for the selected tower and
    /// TowerNameList1 for the others.
    /// </summary>
    public Texture2D[] TowerNameList1;
    public Texture2D[] TowerNameList2;

    //스타일
    public GUIStyle[] ArrowTowerList;
    /// <summary>
    /// Tower-row button styles indexed by grade minus one, with grade 0 clamped to index 0, so each
    /// list needs one entry per grade 1–5; the Arrow list above works the same way.
    /// </summary>
    public GUIStyle[] BombTowerList;
    public GUIStyle[] IceTowerList;
    public GUIStyle[] ThunderTowerList;
    public GUIStyle btnPlus;
    public GUIStyle btnMinus;
    
    //타워리스트
    public GameObject[] TowerList;

    //타워랩
    public int m_iArrowGrade;
    /// <summary>
    /// Tower grades: 0 means locked and 5 is the highest grade UpgradeTower is reached for. They
    /// pick preview prefabs, row styles and the entries of the gold and hero-level tables.
    /// </summary>
    public int m_iBombGrade;
    public int m_iIceGrade;
    public int m_iThunderGrade;

    /// <summary>
    /// Unspent stat points per tower. Raising a stat of the selected tower subtracts its cost here,
    /// lowering it refunds the cost, and each grade upgrade adds five times the new grade.
    /// </summary>
    int m_iArrowTowerPoint;
    int m_iBombTowerPoint;
    int m_iIceTowerPoint;
    int m_iThunderTowerPoint;

    /// <summary>
    /// Selected tower index 0–3. It starts at 0, so Arrow is selected on entry, and every per-tower
    /// switch in this class reads it.
    /// </summary>
    int m_iCurSelTower;
    
    /// <summary>
    /// Damage, speed and range levels (0–10) of the selected tower only. SetCurTowerStat loads them
    /// and SaveCurTowerStat writes them back, so they must be saved before m_iCurSelTower changes.
    /// </summary>
    public int m_iDamage;
    public int m_iSpeed;
    public int m_iRange;

    /// <summary>
    /// Copies of the levels as last loaded by SetCurTowerStat.
    /// </summary>
    int m_iOrgDamage;
    int m_iOrgSpeed;
    int m_iOrgRange;
    
    /// <summary>
    /// Styles for the unlock button (grade 0) and the upgrade button (grades 1–4).
    /// </summary>
    public GUIStyle btnUnlock;
    public GUIStyle btnUpgrade;

    /// <summary>
    /// Point cost of raising a stat from level n to n+1, indexed by n. GetCurTowerNeedPoint reads
    /// indices 0–9, so each table needs ten entries.
    /// </summary>
    public int[] Arrow_Upgrade_NeedPoint;
    public int[] Bomb_Upgrade_NeedPoint;
    public int[] Ice_Upgrade_NeedPoint;
    public int[] Thunder_Upgrade_NeedPoint;

    /// <summary>
    /// Gold price of the next grade, indexed by the current grade, so the unlock price is at index
    /// 0.
    /// </summary>
    public int[] Arrow_Upgrade_NeedGold;
    public int[] Bomb_Upgrade_NeedGold;
    public int[] Ice_Upgrade_NeedGold;
    public int[] Thunder_Upgrade_NeedGold;

    /// <summary>
    /// Preview model of the selected tower; SetViewTower destroys and replaces it.
    /// </summary>
    GameObject m_CurViewTower;

    /// <summary>
    /// Hero level required for the next grade, indexed by the current grade like the gold tables.
    /// CheckUpgradable compares the stored hero level against it, and GetNeedHeroLevel returns it
    /// for display.
    /// </summary>
    public int[] Arrow_Upgrade_NeedHerolevel;
    public int[] Bomb_Upgrade_NeedHerolevel;
    public int[] Ice_Upgrade_NeedHerolevel;
    public int[] Thunder_Upgrade_NeedHerolevel;

    /// <summary>
    /// Add-on states for slots 1–3, stored at indices 0–2 and filled by SetAddonState. A 0 shows a
    /// buy button; any other value shows the owned texture.
    /// </summary>
    public int[] ArrowAddonList;
    public int[] IceAddonList;
    public int[] BombAddonList;
    public int[] ThunderAddonList;
    /// <summary>
    /// Gold price passed to the popup for each add-on slot, by index 0–2.
    /// </summary>
    public int[] ArrowAddOnPrice;
    public int[] IceAddOnPrice;
    public int[] BombAddOnPrice;
    public int[] ThunderAddOnPrice;

    /// <summary>
    /// Button styles for add-on slots that are not owned yet.
    /// </summary>
    public GUIStyle[] ArrowAddOn;
    public GUIStyle[] BombAddOn;
    public GUIStyle[] IceAddOn;
    public GUIStyle[] ThunderAddOn;

    /// <summary>
    /// Textures drawn in place of the button once an add-on slot's state is non-zero.
    /// </summary>
    public Texture2D[] OnArrowAddOn;
    public Texture2D[] OnBombAddOn;
    public Texture2D[] OnIceAddOn;
    public Texture2D[] OnThunderAddOn;

    /// <summary>
    /// Titles handed to the popup for each add-on slot.
    /// </summary>
    public string[] ArrowAddOnContents;
    public string[] BombAddOnContents;
    public string[] IceAddOnContents;
    public string[] ThunderAddOnContents;
    /// <summary>
    /// Setup is left to Update, which retries every frame until Lobby_Main and its database are
    /// available.
    /// </summary>
    void Start()
    {
    }
    /// <summary>
    /// Writes back the selected tower's stat levels and points when this object goes away. The
    /// m_bDataload guard prevents a save before loading, when the fields still hold their zero
    /// defaults and would overwrite the stored values.
    /// </summary>
    void OnDestroy()
    {
        if (m_bDataload)
            SaveCurTowerStat();
    }

    /// <summary>
    /// Looks up DF_Lobby_Main by object name. If Lobby_Main isn't in the scene yet, m_MyMain stays
    /// null and Update calls this again on the next frame.
    /// </summary>
    void InitData()
    {
        GameObject myObject = GameObject.Find("Lobby_Main");
        if (myObject != null)
            m_MyMain = myObject.GetComponent<DF_Lobby_Main>();
    }

    void Update()
    {
        if (m_MyMain == null)
            InitData();

        // Loading waits for both m_MyMain and its m_MyDB. m_bDataload is set first, so this block
        // runs only once even though Update keeps firing.
        if (m_MyMain != null && m_bDataload == false && m_MyMain.m_MyDB!=null)
        {
            m_bDataload = true;
            m_iArrowGrade = m_MyMain.m_MyDB.GetTowerGrade("Arrow");
            m_iBombGrade = m_MyMain.m_MyDB.GetTowerGrade("Bomb");
            m_iIceGrade = m_MyMain.m_MyDB.GetTowerGrade("Ice");
            m_iThunderGrade = m_MyMain.m_MyDB.GetTowerGrade("Thunder");
            m_iArrowTowerPoint = m_MyMain.m_MyDB.GetTowerPoint("Arrow");
            m_iBombTowerPoint = m_MyMain.m_MyDB.GetTowerPoint("Bomb");
            m_iIceTowerPoint = m_MyMain.m_MyDB.GetTowerPoint("Ice");
            m_iThunderTowerPoint = m_MyMain.m_MyDB.GetTowerPoint("Thunder");
            // Points must be read before the stats are used. SetAddonState must fill the add-on
            // lists before DrawAddOn reads them for a grade-5 tower.
            SetCurTowerStat();
            SetViewTower(m_iCurSelTower);
            SetAddonState();
        }
    }
    /// <summary>
    /// Draws a non-negative number with GoldNumlist digits, right-aligned at iX: the units digit
    /// sits at iX and each higher digit is 25 px further left. The loop counts digits by growing
    /// iIndex by powers of ten until it exceeds iNum. For 305 it stops at 1000 with nCount 3, so 5,
    /// 0 and 3 land at iX, iX-25 and iX-50.
    /// </summary>
    void DrawGold(int iX, int iY,int iNum)
    {
        int nCount = 0;
        int iIndex = 1;
        while (true)
        {
            if (iNum < iIndex)
                break;

            nCount += 1;    
            iIndex *= 10;
        }

        // Zero leaves the count at 0, so it is forced to 1 and a single 0 digit is drawn.
        if (nCount == 0)
            nCount = 1;

        int[] nNums = new int[nCount];
        for (int i = 0; i < nCount; i++)
        {
            nNums[i] = iNum % 10;
            iNum /= 10;
            GUI.DrawTexture(new Rect(iX-i*25, iY, 31, 35), GoldNumlist[nNums[i]]);
        }
    }
    /// <summary>
    /// Same digit split as DrawGold, but with Numlist2 textures 22 px apart. The start moves right
    /// by 12 plus 8 per extra digit so the number stays near the badge centre. For 12 at iX 486,
    /// nCount is 2 and iX becomes 506, so the 2 is drawn at 506 and the 1 at 484.
    /// </summary>
    void DrawLeftPoint(int iX, int iY, int iNum)
    {
        int nCount = 0;
        int iIndex = 1;
        while (true)
        {
            if (iNum < iIndex)
                break;

            nCount += 1;
            iIndex *= 10;
        }

        if (nCount == 0)
            nCount = 1;

        iX += (nCount - 1) * 8 + 12;

        int[] nNums = new int[nCount];
        for (int i = 0; i < nCount; i++)
        {
            nNums[i] = iNum % 10;
            iNum /= 10;
            GUI.DrawTexture(new Rect(iX - i * 22, iY, 30, 31), Numlist2[nNums[i]]);
        }
    }
    /// <summary>
    /// Same layout as DrawLeftPoint, drawn with Numlist1; OnGUI uses it to show the point cost of
    /// each stat's next level.
    /// </summary>
    void DrawStatNum(int iX, int iY, int iNum)
    {
        int nCount = 0;
        int iIndex = 1;
        while (true)
        {
            if (iNum < iIndex)
                break;

            nCount += 1;
            iIndex *= 10;
        }

        if (nCount == 0)
            nCount = 1;

        iX += (nCount - 1) * 8 + 12;

        int[] nNums = new int[nCount];
        for (int i = 0; i < nCount; i++)
        {
            nNums[i] = iNum % 10;
            iNum /= 10;
            GUI.DrawTexture(new Rect(iX - i * 22, iY, 30, 31), Numlist1[nNums[i]]);
        }
    }
    /// <summary>
    /// Replaces the preview with the prefab for the selected tower at its grade. TowerList holds
    /// five prefabs per tower index, one per grade, so the index is tower*5 + grade-1; Ice at grade
    /// 3 gives 2*5+3-1 = 12. The grade comes from iTower and the row from m_iCurSelTower; every
    /// caller passes m_iCurSelTower, so both refer to the same tower.
    /// </summary>
    void SetViewTower(int iTower)
    {
        // The old preview is removed first, so only one model is parented under this object at a
        // time.
        Destroy(m_CurViewTower);
        int iGrade = 0;
        Vector3 TowerSize = new Vector3(0,0,0);
        switch (iTower)
        {
            case 0: 
                iGrade = m_iArrowGrade;
                if (iGrade == 1 || iGrade==0)
                {
                    TowerSize.x = 25;
                    TowerSize.y = 25;
                    TowerSize.z = 25;
                }
                else
                {
                    TowerSize.x = 25;
                    TowerSize.y = 25;
                    TowerSize.z = 25;
                }
                break;
            case 1:
                iGrade = m_iBombGrade;
                TowerSize.x = 25;
                TowerSize.y = 25;
                TowerSize.z = 25;
                break;
            case 2:
                iGrade = m_iIceGrade;
                TowerSize.x = 25;
                TowerSize.y = 25;
                TowerSize.z = 25;
                break;
            case 3:
                iGrade = m_iThunderGrade;
                TowerSize.x = 25;
                TowerSize.y = 25;
                TowerSize.z = 25;
                break;
        }

        // A locked tower (grade 0) previews its grade-1 model.
        if (iGrade == 0)
            iGrade = 1;

        int TowerCode = m_iCurSelTower * 5 + iGrade - 1;
        m_CurViewTower = Instantiate(TowerList[TowerCode]) as GameObject;
        m_CurViewTower.transform.parent = transform;

        m_CurViewTower.transform.localScale = TowerSize;

        // The position depends on the exact screen size: 480x320 and 1024x768 use x -70, and every
        // other size uses -80.
        if (Screen.width == 480 && Screen.height == 320)
            m_CurViewTower.transform.position = new Vector3(-70, -10, 60);
        else if (Screen.width == 1024 && Screen.height == 768)
            m_CurViewTower.transform.position = new Vector3(-70, -10, 60);
        else
            m_CurViewTower.transform.position = new Vector3(-80, -10, 60);

        // Rotate works in the model's own space, so the tilt turns it around its pivot without
        // moving the position set above.
        m_CurViewTower.transform.Rotate(Vector3.left * 45);
        m_CurViewTower.AddComponent<DF_Lobby_TowerShow>();
    }
    /// <summary>
    /// Draws the whole panel on every GUI event: the tower row with point badges, the three stat
    /// columns, and then the left-hand area through SelectTowerInfoView. Layout uses fixed 960x640
    /// coordinates, and the matrix scales them to the real screen; on 1920x1280, for example, every
    /// rect is doubled.
    /// </summary>
    void OnGUI()
    {
        float ori_width = 960;
        float ori_height = 640;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,
        new Vector3(Screen.width / ori_width, Screen.height / ori_height, 1.0f));

        
        GUI.DrawTexture(new Rect(400,150,549,117), SelectBG);
        // Row styles are indexed by grade minus one; a locked tower at grade 0 is clamped to index
        // 0 and shows the grade-1 style.
        int iGradeFix = m_iArrowGrade - 1;
        if (iGradeFix < 0)
            iGradeFix = 0;

        // Clicks are ignored for the tower already selected and while m_bTutorial is set. The old
        // tower's stats are saved before m_iCurSelTower changes, because the stat fields hold one
        // tower at a time. The new tower's stats and preview are then loaded.
        if (GUI.Button(new Rect(400, 150, 142, 108), "", ArrowTowerList[iGradeFix]))
        {
            if (m_iCurSelTower != 0 && !m_MyMain.m_bTutorial)
            {
                m_MyMain.MySnd.OnClick();
                SaveCurTowerStat();
                m_iCurSelTower = 0;
                SetCurTowerStat();
                SetViewTower(m_iCurSelTower);
            }
        }
        if (m_iCurSelTower == 0)
            GUI.DrawTexture(new Rect(400,220,133,34), TowerNameList2[0] );
        else
            GUI.DrawTexture(new Rect(400, 220, 133, 34), TowerNameList1[0]);

        // The points badge appears only while that tower has unspent points.
        if (m_iArrowTowerPoint > 0)
        {
            GUI.DrawTexture(new Rect(480, 150, 65, 62), LeftPointBG);
            DrawLeftPoint(480+6, 150+14, m_iArrowTowerPoint);
        }

        iGradeFix = m_iBombGrade - 1;
        if (iGradeFix < 0)
            iGradeFix = 0;

        // The Bomb, Ice and Thunder entries repeat the Arrow pattern with their own rects and
        // indices 1–3.
        if (GUI.Button(new Rect(540, 148, 161, 110), "", BombTowerList[iGradeFix]))
        {
            if (m_iCurSelTower != 1 && !m_MyMain.m_bTutorial)
            {
                m_MyMain.MySnd.OnClick();
                SaveCurTowerStat();
                m_iCurSelTower = 1;
                SetCurTowerStat();
                SetViewTower(m_iCurSelTower);
            }
        }
        if (m_iCurSelTower == 1)
            GUI.DrawTexture(new Rect(540, 220, 133, 34), TowerNameList2[1]);
        else
            GUI.DrawTexture(new Rect(540, 220, 133, 34), TowerNameList1[1]);

        if (m_iBombTowerPoint > 0)
        {
            GUI.DrawTexture(new Rect(620, 150, 65, 62), LeftPointBG);
            DrawLeftPoint(620 + 6, 150 + 14, m_iBombTowerPoint);
        }

        iGradeFix = m_iIceGrade - 1;
        if (iGradeFix < 0)
            iGradeFix = 0;

        if (GUI.Button(new Rect(680, 125, 128, 150), "", IceTowerList[iGradeFix]))
        {
            if (m_iCurSelTower != 2 && !m_MyMain.m_bTutorial)
            {

                m_MyMain.MySnd.OnClick();
                SaveCurTowerStat();
                m_iCurSelTower = 2;
                SetCurTowerStat();
                SetViewTower(m_iCurSelTower);
            }
        }
        if (m_iCurSelTower == 2)
            GUI.DrawTexture(new Rect(680, 220, 133, 34), TowerNameList2[2]);
        else
            GUI.DrawTexture(new Rect(680, 220, 133, 34), TowerNameList1[2]);

        if (m_iIceTowerPoint > 0)
        {
            GUI.DrawTexture(new Rect(760, 150, 65, 62), LeftPointBG);
            DrawLeftPoint(760 + 6, 150 + 14, m_iIceTowerPoint);
        }

        iGradeFix = m_iThunderGrade - 1;
        if (iGradeFix < 0)
            iGradeFix = 0;

        if (GUI.Button(new Rect(820, 133, 139, 135), "", ThunderTowerList[iGradeFix]))
        {
            if (m_iCurSelTower != 3 && !m_MyMain.m_bTutorial)
            {
                m_MyMain.MySnd.OnClick();
                SaveCurTowerStat();
                m_iCurSelTower = 3;
                SetCurTowerStat();
                SetViewTower(m_iCurSelTower);
            }
        }
        if (m_iCurSelTower == 3)
            GUI.DrawTexture(new Rect(820, 220, 133, 34), TowerNameList2[3]);
        else
            GUI.DrawTexture(new Rect(820, 220, 133, 34), TowerNameList1[3]);
        if (m_iThunderTowerPoint > 0)
        {
            GUI.DrawTexture(new Rect(896, 150, 65, 62), LeftPointBG);
            DrawLeftPoint(896 + 6, 150 + 14, m_iThunderTowerPoint);
        }

        GUI.DrawTexture(new Rect(400, 275, 174, 284), StatFrame);
        GUI.DrawTexture(new Rect(415, 355, 133, 36), DamageLabel);
        // The number above the column is the point cost of the next damage level. At level 10 it
        // shows the last table entry, because GetCurTowerNeedPoint clamps 10 to 9.
        DrawStatNum(460, 297, GetCurTowerNeedPoint(m_iDamage));

        // Ten lamps in two rows of five, 26 px apart, at column i%5 and row i/5; lamp 7 lands at x
        // 420+2*26 = 472, y 420+26 = 446. Lamps below the current level use Lamp[0].
        for (int i = 0; i < 10; i++)
        {
            if (i < m_iDamage)
            {
                GUI.DrawTexture(new Rect(420 + i % 5 * 26, 420 + i / 5 * 26, 24, 23), Lamp[0]);
            }
            else
            {
                GUI.DrawTexture(new Rect(420 + i % 5 * 26, 420 + i / 5 * 26, 24, 23), Lamp[1]);
            }
        }
        // The plus button exists only while the stat is below 10 and the tower's points cover the
        // next level's cost. UpgradeDamage does not check points itself, so this test keeps the
        // balance from going below zero.
        if (m_iDamage < 10)
        {
            if (GetCurTowerLeftPoint() >= GetCurTowerNeedPoint(m_iDamage))
            {
                // GUI.Button is evaluated before the tutorial test, so the button is still drawn
                // during the tutorial and only the click is ignored.
                if (GUI.Button(new Rect(412, 475, 74, 76), "", btnPlus) && !m_MyMain.m_bTutorial)
                {
                    m_MyMain.MySnd.OnClick();
                    UpgradeDamage();
                }
            }
        }
        // The minus button is always drawn; DowngradeDamage does nothing at level 0.
        if (GUI.Button(new Rect(488, 475, 74, 76), "", btnMinus) && !m_MyMain.m_bTutorial)
        {
            m_MyMain.MySnd.OnClick();
            DowngradeDamage();
        }
        ////스피드스탯////
        GUI.DrawTexture(new Rect(585, 275, 174, 284), StatFrame);
        // The speed column repeats the damage layout 185 px to the right and is driven by
        // m_iSpeed.
        GUI.DrawTexture(new Rect(600, 355, 133, 36), SpeedLabel);
        DrawStatNum(645, 297, GetCurTowerNeedPoint(m_iSpeed));

        for (int i = 0; i < 10; i++)
        {
            if (i < m_iSpeed)
            {
                GUI.DrawTexture(new Rect(605 + i % 5 * 26, 420 + i / 5 * 26, 24, 23), Lamp[0]);
            }
            else
            {
                GUI.DrawTexture(new Rect(605 + i % 5 * 26, 420 + i / 5 * 26, 24, 23), Lamp[1]);
            }
        }
        if (m_iSpeed < 10)
        {
            if (GetCurTowerLeftPoint() >= GetCurTowerNeedPoint(m_iSpeed))
            {
                if (GUI.Button(new Rect(597, 475, 74, 76), "", btnPlus) && !m_MyMain.m_bTutorial)
                {
                    m_MyMain.MySnd.OnClick();
                    UpgradeSpeed();
                }
            }
        }
        if (GUI.Button(new Rect(673, 475, 74, 76), "", btnMinus) && !m_MyMain.m_bTutorial)
        {
            m_MyMain.MySnd.OnClick();
            DowngradeSpeed();
        }
        ////사정거리스탯////
        GUI.DrawTexture(new Rect(770, 275, 174, 284), StatFrame);
        // The range column repeats it another 185 px to the right and is driven by m_iRange.
        GUI.DrawTexture(new Rect(785, 355, 133, 36), RangeLabel);
        DrawStatNum(830, 297, GetCurTowerNeedPoint(m_iRange));

        for (int i = 0; i < 10; i++)
        {
            if (i < m_iRange)
            {
                GUI.DrawTexture(new Rect(790 + i % 5 * 26, 420 + i / 5 * 26, 24, 23), Lamp[0]);
            }
            else
            {
                GUI.DrawTexture(new Rect(790 + i % 5 * 26, 420 + i / 5 * 26, 24, 23), Lamp[1]);
            }
        }
        if (m_iRange < 10)
        {
            if (GetCurTowerLeftPoint() >= GetCurTowerNeedPoint(m_iRange))
            {
                if (GUI.Button(new Rect(782, 475, 74, 76), "", btnPlus) && !m_MyMain.m_bTutorial)
                {
                    m_MyMain.MySnd.OnClick();
                    UpgradeRange();
                }
            }
        }
        if (GUI.Button(new Rect(858, 475, 74, 76), "", btnMinus) && !m_MyMain.m_bTutorial)
        {
            m_MyMain.MySnd.OnClick();
            DowngradeRange();
        }

        // Handles the left side of the screen: the unlock or upgrade button, the gold cost, the
        // add-on slots and the stat readout.
        SelectTowerInfoView();
    }
    /// <summary>
    /// Writes the selected tower's three stat levels and its point balance to the database. It must
    /// run before m_iCurSelTower changes; the other towers' point fields are not written here, and
    /// an index outside 0–3 writes nothing.
    /// </summary>
    void SaveCurTowerStat()
    {
        switch (m_iCurSelTower)
        {
            case 0:
                m_MyMain.m_MyDB.SetTowerStat("Arrow", "Damage", m_iDamage);
                m_MyMain.m_MyDB.SetTowerStat("Arrow", "Speed", m_iSpeed);
                m_MyMain.m_MyDB.SetTowerStat("Arrow", "Range", m_iRange);
                m_MyMain.m_MyDB.SetTowerPoint("Arrow", m_iArrowTowerPoint);
                break;
            case 1:
                m_MyMain.m_MyDB.SetTowerStat("Bomb", "Damage", m_iDamage);
                m_MyMain.m_MyDB.SetTowerStat("Bomb", "Speed", m_iSpeed);
                m_MyMain.m_MyDB.SetTowerStat("Bomb", "Range", m_iRange);
                m_MyMain.m_MyDB.SetTowerPoint("Bomb", m_iBombTowerPoint);
                break;
            case 2:
                m_MyMain.m_MyDB.SetTowerStat("Ice", "Damage", m_iDamage);
                m_MyMain.m_MyDB.SetTowerStat("Ice", "Speed", m_iSpeed);
                m_MyMain.m_MyDB.SetTowerStat("Ice", "Range", m_iRange);
                m_MyMain.m_MyDB.SetTowerPoint("Ice", m_iIceTowerPoint);
                break;
            case 3:
                m_MyMain.m_MyDB.SetTowerStat("Thunder", "Damage", m_iDamage);
                m_MyMain.m_MyDB.SetTowerStat("Thunder", "Speed", m_iSpeed);
                m_MyMain.m_MyDB.SetTowerStat("Thunder", "Range", m_iRange);
                m_MyMain.m_MyDB.SetTowerPoint("Thunder", m_iThunderTowerPoint);
                break;
        }
    }
    /// <summary>
    /// Loads the selected tower's stat levels from the database into both the working fields and
    /// the m_iOrg copies. It overwrites unsaved changes, so SaveCurTowerStat has to come first when
    /// switching towers.
    /// </summary>
    void SetCurTowerStat()
    {
        switch (m_iCurSelTower)
        {
            case 0:
                m_iOrgDamage = m_iDamage = m_MyMain.m_MyDB.GetTowerStat("Arrow", "Damage");
                m_iOrgSpeed = m_iSpeed = m_MyMain.m_MyDB.GetTowerStat("Arrow", "Speed");
                m_iOrgRange = m_iRange = m_MyMain.m_MyDB.GetTowerStat("Arrow", "Range");
                break;
            case 1:
                m_iOrgDamage = m_iDamage = m_MyMain.m_MyDB.GetTowerStat("Bomb", "Damage");
                m_iOrgSpeed = m_iSpeed = m_MyMain.m_MyDB.GetTowerStat("Bomb", "Speed");
                m_iOrgRange = m_iRange = m_MyMain.m_MyDB.GetTowerStat("Bomb", "Range");
                break;
            case 2:
                m_iOrgDamage = m_iDamage = m_MyMain.m_MyDB.GetTowerStat("Ice", "Damage");
                m_iOrgSpeed = m_iSpeed = m_MyMain.m_MyDB.GetTowerStat("Ice", "Speed");
                m_iOrgRange = m_iRange = m_MyMain.m_MyDB.GetTowerStat("Ice", "Range");
                break;
            case 3:
                m_iOrgDamage = m_iDamage = m_MyMain.m_MyDB.GetTowerStat("Thunder", "Damage");
                m_iOrgSpeed = m_iSpeed = m_MyMain.m_MyDB.GetTowerStat("Thunder", "Speed");
                m_iOrgRange = m_iRange = m_MyMain.m_MyDB.GetTowerStat("Thunder", "Range");
                break;
        }
    }
    /// <summary>
    /// Charges the cost of the current level and then raises the level; at damage 3 it subtracts
    /// table[3] and moves to 4. The cap of 10 is checked here, while having enough points is
    /// checked by OnGUI.
    /// </summary>
    void UpgradeDamage()
    {
        if (m_iDamage >= 10)
            return;

        switch (m_iCurSelTower)
        {
            case 0:
                m_iArrowTowerPoint -= GetCurTowerNeedPoint(m_iDamage);
                break;
            case 1:
                m_iBombTowerPoint -= GetCurTowerNeedPoint(m_iDamage);
                break;
            case 2:
                m_iIceTowerPoint -= GetCurTowerNeedPoint(m_iDamage);
                break;
            case 3:
                m_iThunderTowerPoint -= GetCurTowerNeedPoint(m_iDamage);
                break;
        }
        m_iDamage++;
    }
    /// <summary>
    /// Mirrors UpgradeDamage: it lowers the level first and then refunds table[new level], which is
    /// exactly what was charged to reach the old level. A move from 3 to 4 and back to 3 leaves the
    /// points unchanged. At level 0 nothing happens.
    /// </summary>
    void DowngradeDamage()
    {
        if (m_iDamage <= 0)
            return;

        m_iDamage--;

        switch (m_iCurSelTower)
        {
            case 0:
                m_iArrowTowerPoint += GetCurTowerNeedPoint(m_iDamage);
                break;
            case 1:
                m_iBombTowerPoint += GetCurTowerNeedPoint(m_iDamage);
                break;
            case 2:
                m_iIceTowerPoint += GetCurTowerNeedPoint(m_iDamage);
                break;
            case 3:
                m_iThunderTowerPoint += GetCurTowerNeedPoint(m_iDamage);
                break;
        }
    }
    /// <summary>
    /// Uses the same charge-then-raise order as UpgradeDamage, applied to speed.
    /// </summary>
    void UpgradeSpeed()
    {
        if (m_iSpeed >= 10)
            return;

        switch (m_iCurSelTower)
        {
            case 0:
                m_iArrowTowerPoint -= GetCurTowerNeedPoint(m_iSpeed);
                break;
            case 1:
                m_iBombTowerPoint -= GetCurTowerNeedPoint(m_iSpeed);
                break;
            case 2:
                m_iIceTowerPoint -= GetCurTowerNeedPoint(m_iSpeed);
                break;
            case 3:
                m_iThunderTowerPoint -= GetCurTowerNeedPoint(m_iSpeed);
                break;
        }
        m_iSpeed++;
    }
    /// <summary>
    /// Uses the same lower-then-refund order as DowngradeDamage, so a speed upgrade and a downgrade
    /// cancel out exactly.
    /// </summary>
    void DowngradeSpeed()
    {
        if (m_iSpeed <= 0)
            return;

        m_iSpeed--;
        switch (m_iCurSelTower)
        {
            case 0:
                m_iArrowTowerPoint += GetCurTowerNeedPoint(m_iSpeed);
                break;
            case 1:
                m_iBombTowerPoint += GetCurTowerNeedPoint(m_iSpeed);
                break;
            case 2:
                m_iIceTowerPoint += GetCurTowerNeedPoint(m_iSpeed);
                break;
            case 3:
                m_iThunderTowerPoint += GetCurTowerNeedPoint(m_iSpeed);
                break;
        }
    }
    /// <summary>
    /// Uses the same charge-then-raise order as UpgradeDamage, applied to range.
    /// </summary>
    void UpgradeRange()
    {
        if (m_iRange >= 10)
            return;

        switch (m_iCurSelTower)
        {
            case 0:
                m_iArrowTowerPoint -= GetCurTowerNeedPoint(m_iRange);
                break;
            case 1:
                m_iBombTowerPoint -= GetCurTowerNeedPoint(m_iRange);
                break;
            case 2:
                m_iIceTowerPoint -= GetCurTowerNeedPoint(m_iRange);
                break;
            case 3:
                m_iThunderTowerPoint -= GetCurTowerNeedPoint(m_iRange);
                break;
        }
        m_iRange++;
    }
    /// <summary>
    /// Uses the same lower-then-refund order as DowngradeDamage, applied to range.
    /// </summary>
    void DowngradeRange()
    {
        if (m_iRange <= 0)
            return;

        m_iRange--;

        switch (m_iCurSelTower)
        {
            case 0:
                m_iArrowTowerPoint += GetCurTowerNeedPoint(m_iRange);
                break;
            case 1:
                m_iBombTowerPoint += GetCurTowerNeedPoint(m_iRange);
                break;
            case 2:
                m_iIceTowerPoint += GetCurTowerNeedPoint(m_iRange);
                break;
            case 3:
                m_iThunderTowerPoint += GetCurTowerNeedPoint(m_iRange);
                break;
        }
    }
    /// <summary>
    /// Returns the unspent points of the selected tower, or 0 for an index outside 0–3.
    /// </summary>
    int GetCurTowerLeftPoint()
    {
        int iLeftPoint = 0;
        switch (m_iCurSelTower)
        {
            case 0:
                iLeftPoint = m_iArrowTowerPoint;
                break;
            case 1:
                iLeftPoint = m_iBombTowerPoint;
                break;
            case 2:
                iLeftPoint = m_iIceTowerPoint;
                break;
            case 3:
                iLeftPoint = m_iThunderTowerPoint;
                break;
        }
        return iLeftPoint;
    }
    /// <summary>
    /// Cost of moving from level iCurGrade to the next, taken from the selected tower's table.
    /// Level 10 is clamped to 9 so the display at max level still finds an entry. For a selection
    /// outside 0–3 the value is 100.
    /// </summary>
    int GetCurTowerNeedPoint(int iCurGrade)
    {
        if (iCurGrade == 10)
            iCurGrade = 9;

        int iNeedPoint = 100;
        switch (m_iCurSelTower)
        {
            case 0:
                iNeedPoint = Arrow_Upgrade_NeedPoint[iCurGrade];
                break;
            case 1:
                iNeedPoint = Bomb_Upgrade_NeedPoint[iCurGrade];
                break;
            case 2:
                iNeedPoint = Ice_Upgrade_NeedPoint[iCurGrade];
                break;
            case 3:
                iNeedPoint = Thunder_Upgrade_NeedPoint[iCurGrade];
                break;
        }
        return iNeedPoint;
    }
    /// <summary>
    /// Picks the view by grade: 0 shows an unlock button and 1–4 an upgrade button. Both need
    /// CheckUpgradable to pass and show a hero-level message otherwise; grade 5 shows the add-on
    /// slots. The stat readout at the end also runs before loading, but every grade is 0 then, so
    /// it draws nothing.
    /// </summary>
    void SelectTowerInfoView()
    {
        if (m_iCurSelTower >= 0 && m_bDataload)
        {
            // ifix moves the unlock button and both message labels 20 px right; the upgrade button
            // stays at x 80.
            int ifix = 20;
            if (GetTowerGrade(m_iCurSelTower) == 0)
            {
                if (CheckUpgradable() == true)
                {
                    if (GUI.Button(new Rect(80 + ifix, 550, 191, 61), "", btnUnlock) && !m_MyMain.m_bTutorial)
                    {
                        // Gold is checked, deducted and saved before UpgradeTower, so the stored
                        // balance already reflects the purchase; SetViewTower then swaps in the
                        // next-grade model. If the gold is short, m_MyMain's purchase flow opens
                        // instead.
                        if (m_MyMain.m_iMyGold >= GetCurTowerUpgradeNeedGold())
                        {
                            m_MyMain.m_iMyGold -= GetCurTowerUpgradeNeedGold();
                            m_MyMain.m_MyDB.SaveGold(m_MyMain.m_iMyGold);
                            UpgradeTower(m_iCurSelTower);
                            SetViewTower(m_iCurSelTower);
                        }
                        else
                            m_MyMain.OnInAppPurches();
                    }
                }
                else
                    GUI.Label(new Rect(80 + ifix + 30, 550, 200, 61), strNeedUnlockLevel + GetNeedHeroLevel(), m_MyFont2);
            }
            else if (GetTowerGrade(m_iCurSelTower) < 5)
            {
                if (CheckUpgradable() == true)
                {
                    if (GUI.Button(new Rect(80f, 550, 191, 61), "", btnUpgrade) && !m_MyMain.m_bTutorial)
                    {
                        if (m_MyMain.m_iMyGold >= GetCurTowerUpgradeNeedGold())
                        {
                            m_MyMain.m_iMyGold -= GetCurTowerUpgradeNeedGold();
                            m_MyMain.m_MyDB.SaveGold(m_MyMain.m_iMyGold);
                            UpgradeTower(m_iCurSelTower);
                            SetViewTower(m_iCurSelTower);
                        }
                        else
                            m_MyMain.OnInAppPurches();
                    }
                }
                else
                    GUI.Label(new Rect(80 + ifix + 30, 550, 200, 61), strNeedHeroLevel + GetNeedHeroLevel(), m_MyFont2);
            }
            else if (GetTowerGrade(m_iCurSelTower) == 5)
            {
                DrawAddOn();
            }


            // The gold cost panel is shown only while another grade can be bought. The && skips
            // CheckUpgradable at grade 5, so the grade-indexed tables are never read at index 5
            // here.
            if (GetTowerGrade(m_iCurSelTower) < 5 && CheckUpgradable() == true)
            {
                GUI.DrawTexture(new Rect(40, 480, 299, 58), NeedIcon);
                DrawGold(280,490,GetCurTowerUpgradeNeedGold());
            }
        }
        // The readout for an unlocked tower indexes the energy list by grade minus one (grade 1–5
        // gives 0–4). The damage, speed and range lists are indexed by level 0–10, so they need 11
        // entries.
        switch (m_iCurSelTower)
        {
            case 0:
                if (m_iArrowGrade > 0)
                {
                    GUI.Label(new Rect(100f, 375, 220, 24), strTitle+m_MyMain.m_MyDB.TowerArrowEnergyList[m_iArrowGrade-1], m_MyFont);
                    GUI.Label(new Rect(100f, 400, 220, 24), "Damage: " + m_MyMain.m_MyDB.TowerArrowDamageList[m_iDamage]+strArrowType, m_MyFont3);
                    GUI.Label(new Rect(100f, 425, 220, 24), "Speed: " + m_MyMain.m_MyDB.TowerArrowSpeedList[m_iSpeed], m_MyFont3);
                    GUI.Label(new Rect(100f, 450, 220, 24), "Range: " + m_MyMain.m_MyDB.TowerArrowRangeList[m_iRange], m_MyFont3);
                }
                break;
            //case 1번
            case 1:
                if (m_iBombGrade > 0)
                {
                    GUI.Label(new Rect(100, 375, 220, 24), strTitle+m_MyMain.m_MyDB.TowerBombEnergyList[m_iBombGrade-1], m_MyFont);
                    GUI.Label(new Rect(100, 400, 220, 24), "Damage: " + m_MyMain.m_MyDB.TowerBombDamageList[m_iDamage] + strBombType, m_MyFont3);
                    GUI.Label(new Rect(100, 425, 220, 24), "Speed: " + m_MyMain.m_MyDB.TowerBombSpeedList[m_iSpeed], m_MyFont3);
                    GUI.Label(new Rect(100, 450, 220, 24), "Range: " + m_MyMain.m_MyDB.TowerBombRangeList[m_iRange], m_MyFont3);
                }
                break;
            case 2:
                if (m_iIceGrade > 0)
                {
                    GUI.Label(new Rect(100f, 375, 220, 24), strTitle+m_MyMain.m_MyDB.TowerIceEnergyList[m_iIceGrade-1], m_MyFont);
                    GUI.Label(new Rect(100f, 400, 220, 24), "Damage: " + m_MyMain.m_MyDB.TowerIceDamageList[m_iDamage] + strIceType, m_MyFont3);
                    GUI.Label(new Rect(100f, 425, 220, 24), "Speed: " + m_MyMain.m_MyDB.TowerIceSpeedList[m_iSpeed], m_MyFont3);
                    GUI.Label(new Rect(100f, 450, 220, 24), "Range: " + m_MyMain.m_MyDB.TowerIceRangeList[m_iRange], m_MyFont3);
                }
                break;
            case 3:
                if (m_iThunderGrade > 0)
                {
                    GUI.Label(new Rect(100, 375, 220, 24), strTitle + m_MyMain.m_MyDB.TowerThunderEnergyList[m_iThunderGrade-1], m_MyFont);
                    GUI.Label(new Rect(100, 400, 220, 24), "Damage: " + m_MyMain.m_MyDB.TowerThunderDamageList[m_iDamage] + strThunderType, m_MyFont3);
                    GUI.Label(new Rect(100, 425, 220, 24), "Speed: " + m_MyMain.m_MyDB.TowerThunderSpeedList[m_iSpeed], m_MyFont3);
                    GUI.Label(new Rect(100, 450, 220, 24), "Range: " + m_MyMain.m_MyDB.TowerThunderRangeList[m_iRange], m_MyFont3);
                }
                break;
        }

    }
    /// <summary>
    /// Reads the three add-on slot states of each tower from the database, storing slots 1–3 at
    /// indices 0–2, so each list must already hold three entries. It is public, so it can be called
    /// again to refresh the slots.
    /// </summary>
    public void SetAddonState()
    {
        ArrowAddonList[0] = m_MyMain.m_MyDB.GetAddonState("Arrow", 1);
        ArrowAddonList[1] = m_MyMain.m_MyDB.GetAddonState("Arrow", 2);
        ArrowAddonList[2] = m_MyMain.m_MyDB.GetAddonState("Arrow", 3);

        IceAddonList[0] = m_MyMain.m_MyDB.GetAddonState("Ice", 1);
        IceAddonList[1] = m_MyMain.m_MyDB.GetAddonState("Ice", 2);
        IceAddonList[2] = m_MyMain.m_MyDB.GetAddonState("Ice", 3);

        BombAddonList[0] = m_MyMain.m_MyDB.GetAddonState("Bomb", 1);
        BombAddonList[1] = m_MyMain.m_MyDB.GetAddonState("Bomb", 2);
        BombAddonList[2] = m_MyMain.m_MyDB.GetAddonState("Bomb", 3);

        ThunderAddonList[0] = m_MyMain.m_MyDB.GetAddonState("Thunder", 1);
        ThunderAddonList[1] = m_MyMain.m_MyDB.GetAddonState("Thunder", 2);
        ThunderAddonList[2] = m_MyMain.m_MyDB.GetAddonState("Thunder", 3);
    }
    /// <summary>
    /// Draws the selected tower's three add-on slots at x 0, 130 and 260. A slot with state 0 is a
    /// button that instantiates AddOnPopup and passes its DF_AddOnPopup the title, m_MyMain, this
    /// component, the tower type string, the 1-based slot number and the price. A non-zero state
    /// draws the owned texture instead.
    /// </summary>
    void DrawAddOn()
    {
        switch (m_iCurSelTower)
        {
            case 0:
                if (ArrowAddonList[0] == 0)
                {
                    if (GUI.Button(new Rect(0, 470, 139, 169), "", ArrowAddOn[0]) && !m_MyMain.m_bTutorial)
                    {
                        GameObject myPopup = Instantiate(AddOnPopup) as GameObject;
                        myPopup.GetComponent<DF_AddOnPopup>().Title = ArrowAddOnContents[0];
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyMain = m_MyMain;
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyRoot = this.gameObject.GetComponent<DF_Lobby_Tower>();
                        myPopup.GetComponent<DF_AddOnPopup>().TowerType = "Arrow";
                        myPopup.GetComponent<DF_AddOnPopup>().AddonType = 1;
                        myPopup.GetComponent<DF_AddOnPopup>().iNeedGold = ArrowAddOnPrice[0];
                        // Setting the flag blocks every click in this class that tests m_bTutorial
                        // while the popup is open; nothing in this class clears it again.
                        m_MyMain.m_bTutorial = true;
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(0, 470, 139, 169), OnArrowAddOn[0]);
                }
                if (ArrowAddonList[1] == 0)
                {
                    if (GUI.Button(new Rect(130, 470, 139, 169), "", ArrowAddOn[1]) && !m_MyMain.m_bTutorial)
                    {
                        GameObject myPopup = Instantiate(AddOnPopup) as GameObject;
                        myPopup.GetComponent<DF_AddOnPopup>().Title = ArrowAddOnContents[1];
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyMain = m_MyMain;
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyRoot = this.gameObject.GetComponent<DF_Lobby_Tower>();
                        myPopup.GetComponent<DF_AddOnPopup>().TowerType = "Arrow";
                        myPopup.GetComponent<DF_AddOnPopup>().AddonType = 2;
                        myPopup.GetComponent<DF_AddOnPopup>().iNeedGold = ArrowAddOnPrice[1];
                        m_MyMain.m_bTutorial = true;
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(130, 470, 139, 169), OnArrowAddOn[1]);
                }
                if (ArrowAddonList[2] == 0)
                {
                    if (GUI.Button(new Rect(260, 470, 139, 169), "", ArrowAddOn[2]) && !m_MyMain.m_bTutorial)
                    {
                        GameObject myPopup = Instantiate(AddOnPopup) as GameObject;
                        myPopup.GetComponent<DF_AddOnPopup>().Title = ArrowAddOnContents[2];
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyMain = m_MyMain;
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyRoot = this.gameObject.GetComponent<DF_Lobby_Tower>();
                        myPopup.GetComponent<DF_AddOnPopup>().TowerType = "Arrow";
                        myPopup.GetComponent<DF_AddOnPopup>().AddonType = 3;
                        myPopup.GetComponent<DF_AddOnPopup>().iNeedGold = ArrowAddOnPrice[2];
                        m_MyMain.m_bTutorial = true;
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(260, 470, 139, 169), OnArrowAddOn[2]);
                }
                break;
            // Bomb, Ice and Thunder repeat the Arrow slots with their own lists, prices and tower
            // type strings.
            case 1:
                if (BombAddonList[0] == 0)
                {
                    if (GUI.Button(new Rect(0, 470, 139, 169), "", BombAddOn[0]) && !m_MyMain.m_bTutorial)
                    {
                        GameObject myPopup = Instantiate(AddOnPopup) as GameObject;
                        myPopup.GetComponent<DF_AddOnPopup>().Title = BombAddOnContents[0];
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyMain = m_MyMain;
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyRoot = this.gameObject.GetComponent<DF_Lobby_Tower>();
                        myPopup.GetComponent<DF_AddOnPopup>().TowerType = "Bomb";
                        myPopup.GetComponent<DF_AddOnPopup>().AddonType = 1;
                        myPopup.GetComponent<DF_AddOnPopup>().iNeedGold = BombAddOnPrice[0];
                        m_MyMain.m_bTutorial = true;
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(0, 470, 139, 169), OnBombAddOn[0]);
                }
                if (BombAddonList[1] == 0)
                {
                    if (GUI.Button(new Rect(130, 470, 139, 169), "", BombAddOn[1]) && !m_MyMain.m_bTutorial)
                    {
                        GameObject myPopup = Instantiate(AddOnPopup) as GameObject;
                        myPopup.GetComponent<DF_AddOnPopup>().Title = BombAddOnContents[1];
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyMain = m_MyMain;
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyRoot = this.gameObject.GetComponent<DF_Lobby_Tower>();
                        myPopup.GetComponent<DF_AddOnPopup>().TowerType = "Bomb";
                        myPopup.GetComponent<DF_AddOnPopup>().AddonType = 2;
                        myPopup.GetComponent<DF_AddOnPopup>().iNeedGold = BombAddOnPrice[1];
                        m_MyMain.m_bTutorial = true;
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(130, 470, 139, 169), OnBombAddOn[1]);
                }
                if (BombAddonList[2] == 0)
                {
                    if (GUI.Button(new Rect(260, 470, 139, 169), "", BombAddOn[2]) && !m_MyMain.m_bTutorial)
                    {
                        GameObject myPopup = Instantiate(AddOnPopup) as GameObject;
                        myPopup.GetComponent<DF_AddOnPopup>().Title = BombAddOnContents[2];
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyMain = m_MyMain;
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyRoot = this.gameObject.GetComponent<DF_Lobby_Tower>();
                        myPopup.GetComponent<DF_AddOnPopup>().TowerType = "Bomb";
                        myPopup.GetComponent<DF_AddOnPopup>().AddonType = 3;
                        myPopup.GetComponent<DF_AddOnPopup>().iNeedGold = BombAddOnPrice[2];
                        m_MyMain.m_bTutorial = true;
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(260, 470, 139, 169), OnBombAddOn[2]);
                }
                break;
            case 2:
                if (IceAddonList[0] == 0)
                {
                    if (GUI.Button(new Rect(0, 470, 139, 169), "", IceAddOn[0]) && !m_MyMain.m_bTutorial)
                    {
                        GameObject myPopup = Instantiate(AddOnPopup) as GameObject;
                        myPopup.GetComponent<DF_AddOnPopup>().Title = IceAddOnContents[0];
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyMain = m_MyMain;
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyRoot = this.gameObject.GetComponent<DF_Lobby_Tower>();
                        myPopup.GetComponent<DF_AddOnPopup>().TowerType = "Ice";
                        myPopup.GetComponent<DF_AddOnPopup>().AddonType = 1;
                        myPopup.GetComponent<DF_AddOnPopup>().iNeedGold = IceAddOnPrice[0];
                        m_MyMain.m_bTutorial = true;
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(0, 470, 139, 169), OnIceAddOn[0]);
                }
                if (IceAddonList[1] == 0)
                {
                    if (GUI.Button(new Rect(130, 470, 139, 169), "", IceAddOn[1]) && !m_MyMain.m_bTutorial)
                    {
                        GameObject myPopup = Instantiate(AddOnPopup) as GameObject;
                        myPopup.GetComponent<DF_AddOnPopup>().Title = IceAddOnContents[1];
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyMain = m_MyMain;
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyRoot = this.gameObject.GetComponent<DF_Lobby_Tower>();
                        myPopup.GetComponent<DF_AddOnPopup>().TowerType = "Ice";
                        myPopup.GetComponent<DF_AddOnPopup>().AddonType = 2;
                        myPopup.GetComponent<DF_AddOnPopup>().iNeedGold = IceAddOnPrice[1];
                        m_MyMain.m_bTutorial = true;
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(130, 470, 139, 169), OnIceAddOn[1]);
                }
                if (IceAddonList[2] == 0)
                {
                    if (GUI.Button(new Rect(260, 470, 139, 169), "", IceAddOn[2]) && !m_MyMain.m_bTutorial)
                    {
                        GameObject myPopup = Instantiate(AddOnPopup) as GameObject;
                        myPopup.GetComponent<DF_AddOnPopup>().Title = IceAddOnContents[2];
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyMain = m_MyMain;
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyRoot = this.gameObject.GetComponent<DF_Lobby_Tower>();
                        myPopup.GetComponent<DF_AddOnPopup>().TowerType = "Ice";
                        myPopup.GetComponent<DF_AddOnPopup>().AddonType = 3;
                        myPopup.GetComponent<DF_AddOnPopup>().iNeedGold = IceAddOnPrice[2];
                        m_MyMain.m_bTutorial = true;
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(260, 470, 139, 169), OnIceAddOn[2]);
                }
                break;
            case 3:
                if (ThunderAddonList[0] == 0)
                {
                    if (GUI.Button(new Rect(0, 470, 139, 169), "", ThunderAddOn[0]) && !m_MyMain.m_bTutorial)
                    {
                        GameObject myPopup = Instantiate(AddOnPopup) as GameObject;
                        myPopup.GetComponent<DF_AddOnPopup>().Title = ThunderAddOnContents[0];
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyMain = m_MyMain;
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyRoot = this.gameObject.GetComponent<DF_Lobby_Tower>();
                        myPopup.GetComponent<DF_AddOnPopup>().TowerType = "Thunder";
                        myPopup.GetComponent<DF_AddOnPopup>().AddonType = 1;
                        myPopup.GetComponent<DF_AddOnPopup>().iNeedGold = ThunderAddOnPrice[0];
                        m_MyMain.m_bTutorial = true;
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(0, 470, 139, 169), OnThunderAddOn[0]);
                }
                if (ThunderAddonList[1] == 0)
                {
                    if (GUI.Button(new Rect(130, 470, 139, 169), "", ThunderAddOn[1]) && !m_MyMain.m_bTutorial)
                    {
                        GameObject myPopup = Instantiate(AddOnPopup) as GameObject;
                        myPopup.GetComponent<DF_AddOnPopup>().Title = ThunderAddOnContents[1];
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyMain = m_MyMain;
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyRoot = this.gameObject.GetComponent<DF_Lobby_Tower>();
                        myPopup.GetComponent<DF_AddOnPopup>().TowerType = "Thunder";
                        myPopup.GetComponent<DF_AddOnPopup>().AddonType = 2;
                        myPopup.GetComponent<DF_AddOnPopup>().iNeedGold = ThunderAddOnPrice[1];
                        m_MyMain.m_bTutorial = true;
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(130, 470, 139, 169), OnThunderAddOn[1]);
                }
                if (ThunderAddonList[2] == 0)
                {
                    if (GUI.Button(new Rect(260, 470, 139, 169), "", ThunderAddOn[2]) && !m_MyMain.m_bTutorial)
                    {
                        GameObject myPopup = Instantiate(AddOnPopup) as GameObject;
                        myPopup.GetComponent<DF_AddOnPopup>().Title = ThunderAddOnContents[2];
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyMain = m_MyMain;
                        myPopup.GetComponent<DF_AddOnPopup>().m_MyRoot = this.gameObject.GetComponent<DF_Lobby_Tower>();
                        myPopup.GetComponent<DF_AddOnPopup>().TowerType = "Thunder";
                        myPopup.GetComponent<DF_AddOnPopup>().AddonType = 3;
                        myPopup.GetComponent<DF_AddOnPopup>().iNeedGold = ThunderAddOnPrice[2];
                        m_MyMain.m_bTutorial = true;
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(260, 470, 139, 169), OnThunderAddOn[2]);
                }
                break;
        }
    }
    /// <summary>
    /// Returns true when the stored hero level meets the requirement for the selected tower's next
    /// grade, looked up by its current grade, and false for a selection outside 0–3. The hero level
    /// is read from the database on each call, which happens on every GUI event.
    /// </summary>
    bool CheckUpgradable()
    {
        bool bCheck = false;
        switch (m_iCurSelTower)
        {
            case 0:
                if (m_MyMain.m_MyDB.GetHeroLevel() >= Arrow_Upgrade_NeedHerolevel[m_iArrowGrade])
                    bCheck = true;
                break;
            case 1:
                if (m_MyMain.m_MyDB.GetHeroLevel() >= Bomb_Upgrade_NeedHerolevel[m_iBombGrade])
                    bCheck = true;
                break;
            case 2:
                if (m_MyMain.m_MyDB.GetHeroLevel() >= Ice_Upgrade_NeedHerolevel[m_iIceGrade])
                    bCheck = true;
                break;
            case 3:
                if (m_MyMain.m_MyDB.GetHeroLevel() >= Thunder_Upgrade_NeedHerolevel[m_iThunderGrade])
                    bCheck = true;
                break;
        }
        return bCheck;
    }
    /// <summary>
    /// Does the same lookup as CheckUpgradable but returns the requirement itself for the message
    /// labels, or 0 for a selection outside 0–3.
    /// </summary>
    int GetNeedHeroLevel()
    {
        int iHeroLevel = 0;
        switch (m_iCurSelTower)
        {
            case 0:
                iHeroLevel = Arrow_Upgrade_NeedHerolevel[m_iArrowGrade];
                break;
            case 1:
                iHeroLevel = Bomb_Upgrade_NeedHerolevel[m_iBombGrade];
                break;
            case 2:
                iHeroLevel = Ice_Upgrade_NeedHerolevel[m_iIceGrade];
                break;
            case 3:
                iHeroLevel = Thunder_Upgrade_NeedHerolevel[m_iThunderGrade];
                break;
        }
        return iHeroLevel;
    }
    /// <summary>
    /// Returns the gold price of the selected tower's next grade, indexed by its current grade, so
    /// the unlock price is at index 0. For a selection outside 0–3 the value is 9999999.
    /// </summary>
    int GetCurTowerUpgradeNeedGold()
    {
        int iNeedGold = 9999999;
        switch (m_iCurSelTower)
        {
            case 0:
                iNeedGold = Arrow_Upgrade_NeedGold[m_iArrowGrade];
                break;
            case 1:
                iNeedGold = Bomb_Upgrade_NeedGold[m_iBombGrade];
                break;
            case 2:
                iNeedGold = Ice_Upgrade_NeedGold[m_iIceGrade];
                break;
            case 3:
                iNeedGold = Thunder_Upgrade_NeedGold[m_iThunderGrade];
                break;
        }
        return iNeedGold;
    }
    /// <summary>
    /// Raises a tower's grade by one and grants five times the new grade in stat points: unlocking
    /// (0 to 1) gives 5 and going from 2 to 3 gives 15, so reaching grade 5 grants 75 in total. The
    /// grade and points are saved at once, followed by a CodeLog entry for the tower and grade.
    /// Stat levels are not saved here, and callers only reach this method below grade 5.
    /// </summary>
    void UpgradeTower(int iTower)
    {
        switch(iTower)
        {
            case 0:
                m_iArrowGrade++;
                m_iArrowTowerPoint += 5 * m_iArrowGrade;
                m_MyMain.m_MyDB.SetTowerGrade("Arrow", m_iArrowGrade);
                m_MyMain.m_MyDB.SetTowerPoint("Arrow", m_iArrowTowerPoint);
                m_MyMain.m_MyDB.CodeLog("arrow" + m_iArrowGrade);
                break;
            case 1:
                m_iBombGrade++;
                m_iBombTowerPoint += 5 * m_iBombGrade;
                m_MyMain.m_MyDB.SetTowerGrade("Bomb", m_iBombGrade);
                m_MyMain.m_MyDB.SetTowerPoint("Bomb", m_iBombTowerPoint);
                m_MyMain.m_MyDB.CodeLog("bomb" + m_iBombGrade);
                break;
            case 2:
                m_iIceGrade++;
                m_iIceTowerPoint += 5 * m_iIceGrade;
                m_MyMain.m_MyDB.SetTowerGrade("Ice", m_iIceGrade);
                m_MyMain.m_MyDB.SetTowerPoint("Ice", m_iIceTowerPoint);
                m_MyMain.m_MyDB.CodeLog("ice" + m_iIceGrade);
                break;
            case 3:
                m_iThunderGrade++;
                m_iThunderTowerPoint += 5 * m_iThunderGrade;
                m_MyMain.m_MyDB.SetTowerGrade("Thunder", m_iThunderGrade);
                m_MyMain.m_MyDB.SetTowerPoint("Thunder", m_iThunderTowerPoint);
                m_MyMain.m_MyDB.CodeLog("magic" + m_iThunderGrade);
                break;
        }
    }
    /// <summary>
    /// Returns the grade of tower iTower, or 0 for an index outside 0–3; SelectTowerInfoView uses
    /// it to choose between the unlock, upgrade and add-on views.
    /// </summary>
    int GetTowerGrade(int iTower)
    {
        int iReturnGrade = 0;

        switch (iTower)
        {
            case 0:
                iReturnGrade = m_iArrowGrade;
                break;
            case 1:
                iReturnGrade = m_iBombGrade;
                break;
            case 2:
                iReturnGrade = m_iIceGrade;
                break;
            case 3:
                iReturnGrade = m_iThunderGrade;
                break;
        }
        return iReturnGrade;
    }
}
