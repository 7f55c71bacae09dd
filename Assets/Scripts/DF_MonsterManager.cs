/*
 * Drives the wave cycle for a stage and rolls item drops. SetWaveInfo passes each wave's invader
 * list to the DF_WavePath on a 1-based path index, and the highest wave number seen becomes the
 * total. Update waits out the intro and a 5-second lead-in, then starts the first wave. A wave is
 * over once every path reports it is no longer running. After all live invaders are gone there is
 * another 5-second gap, and then either the next wave starts or the stage is cleared. GetDropItem
 * builds a numeric item code from the drop odds and the inspector ranges.
 */
using UnityEngine;

public class DF_MonsterManager : MonoBehaviour 
{
    public GameObject StageIntro;
    

    bool m_bFirstWave = true;
    public GameObject[] MyPathManager;
    public GameObject[] MyPathList;
    public GameObject m_InvadorList;

    public int m_iMyPathCount;
    bool m_bStart;
    int m_iCurAddCount;
    
	
	public float[] m_fCreatTimeList;
	public int iTotalInvaderCount;
	public int[] m_WaveCountList;
	public int[] m_WaveData;

	public DF_WaveSet[] m_MyWaveSetList;

	public int m_iCurWave;//현재 몇번째 웨이브인가?
	private int m_iTotalCount;
	public float m_fCreateTime;
	public float m_fWaittingTime;
	public int m_iTotalWaveCount;
	private int m_iCurInvadorCount;
	private int[] m_iInvadorList;

	public TestPlayUI m_MyUI;
	
	public GameObject[] InvadorObjectList;

    public GameObject WaveStart;
    public GameObject WaveClear;

    private float m_fWaveWaitTime = 0.0f;
    private bool m_bBonusCheck = false;
    private int m_iWaveStartLife = 0;
    float m_fWaitTime = 0.0f;


    public DF_DataBase m_MyDB;

    public float WeaponDropProb;
    public float RingDropProb;
    public float ShoesDropProb;

    public int ItemMinGrade;
    public int ItemMaxGrade;

    public int[] WeaponGap;
    public int[] RingGap;
    public int[] Shop_RingGap;
    public int[] ShoesGap;

    bool m_bClearStage = false;

    public bool m_bIntro;

    int m_iPlayMode;


    public void SetWaveInfo( int iPath,  int iWaveNum, int[] InvaderList,float CreateTime,float HpUp,float GoldUp,float SpeedUp,float DropUp )
	{

        // iPath is 1-based, so path 1 uses MyPathManager[0].
        MyPathManager[iPath - 1].GetComponent<DF_WavePath>().SetInfo(iWaveNum, InvaderList, CreateTime,HpUp,GoldUp,SpeedUp,DropUp);
        
        if( iWaveNum > m_iTotalWaveCount)
        {
            m_iTotalWaveCount = iWaveNum;
        }
	}


	// Use this for initialization
	void Start () 
	{

        InitDB();

        foreach (GameObject go in MyPathManager)
        {
            go.GetComponent<DF_WavePath>().m_InvadorList = m_InvadorList;
        }

	}

    void InitDB()
    {
        GameObject m_goDB = GameObject.Find("DF_DataBase");
        if (m_goDB != null)
        {
            m_MyDB = m_goDB.GetComponent<DF_DataBase>();
            m_iPlayMode = m_MyDB.GetCurMode();
        }
    }
   
    public void SetTotalWaveCount(int iCount)
    {
    }
	
	public void ResetWaveData()
	{
	}
	
	public void SetWaveInvaderCount( int iWave, int iCount, float fCreateTime )
	{
	}

	public void InitInvaderList()
	{
	}
	
	public void AddInvader( int iInvader )
	{
	}

	public void Reset()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
        if(m_MyUI == null)
        {
            return;
        }

        if (m_MyUI.m_bGameOver)
        {
            return;
        }

        if (m_MyUI.m_bTutorial)
        {
            return;
        }

        // The intro prefab is spawned once; StageIntro is then nulled, and Update returns while
        // m_bIntro is true.
        if (StageIntro != null)
        {
            m_MyUI.m_bIntro = true;
            m_bIntro = true;
            GameObject go = Instantiate(StageIntro) as GameObject;
            go.GetComponent<DF_StageIntro>().MyMng = GetComponent<DF_MonsterManager>();
            StageIntro = null;
        }

        if (m_bIntro)
        {
            return;
        }

        // Before the first wave only, 5 seconds pass before StartWave is called.
        if (m_bFirstWave)
        {
            m_fWaitTime += Time.deltaTime;
            if (m_fWaitTime >= 5.0f)
            {
                m_bFirstWave = false;
                StartWave();
            }
        }
		if( m_bStart )
		{// Wave중이다.
            int iCount = 0;
            int iAll = 0;

           foreach(GameObject goAll in MyPathManager)
            {
                if (goAll.GetComponent<DF_WavePath>().m_bStart == false)
                {
                    ++iCount;
                }
                ++iAll;
            }

           // The wave counts as finished only when all paths report m_bStart false.
           if (iCount == iAll)
           {
               m_bStart = false;
           }

		}
		else
		{// Wave 중이 아니다.( 그래서 다음 Wave를 시작해야하나? )
			// m_iCurWave > 0 keeps this branch idle before the first wave. The wait begins only
			// when the invader list's count reaches zero.
			if( m_iCurWave > 0 && m_InvadorList.GetComponent<DF_InvadorListManager>().m_iTotalCount == 0 )
            {
				// The timer is exactly 0 only on the first frame of the gap, because StartWave
				// resets it. So WaveClear spawns once per wave, and not after the final wave.
				if( m_fWaveWaitTime == 0.0f )
                {


                    if (m_iCurWave != m_iTotalWaveCount)
                    {
                        Instantiate(WaveClear);
                    }
                }
                m_fWaveWaitTime += Time.deltaTime;
                if( m_fWaveWaitTime >= 5.0f && m_MyUI.m_bGameOver == false  )
                {
                    if (m_iCurWave == m_iTotalWaveCount)
                    {
                        // The flag keeps StageClear and ClearStage to a single call, although this
                        // branch runs on every later frame.
                        if (!m_bClearStage)
                        {
                            m_bClearStage = true;
                            m_MyUI.StageClear();
                            m_MyDB.ClearStage(m_MyDB.iStartStageNum);
                            Debug.Log("Open Next Stage");

                        }
                    }
                    else
                    {
                        StartWave();
                    }
                }

                if (m_bBonusCheck == false)
                {
                    m_bBonusCheck = true;
                    if (m_MyUI.m_iLife == m_iWaveStartLife)
                    {

                    }

                    if (m_iCurWave == m_iTotalWaveCount)
                    {

                    }

                }
			}
		}
	}

    void StartWave()
    {
        m_bStart = true;
        m_fWaittingTime = 10.0f;
        // Waves are numbered from 1; the stage is finished when this equals m_iTotalWaveCount.
        m_iCurWave++;
        m_fWaveWaitTime = 0.0f;

        Instantiate(WaveStart);

        m_iWaveStartLife = m_MyUI.m_iLife;

        foreach (GameObject goWave in MyPathManager)
        {
           goWave.GetComponent<DF_WavePath>().OnStart();
        }
    }
    
    int GetWeaponRand(int iStart, int iEnd)
    {
        int iWeapon = 0;

        // Draws again until the result is outside 28–30. Random.Range on ints excludes iEnd.
        while (true)
        {
            iWeapon = Random.Range(iStart, iEnd);
            switch (iWeapon)
            {
                case 28:
                    continue;
                case 29:
                    continue;
                case 30:
                    continue;
            }
            break;
        }
        return iWeapon;
    }

	public int GetDropItem()
	{
        int iType = 0;
        // One roll in 0–100 picks the type. With weapon 20 and ring 30, values under 20 give a
        // weapon, 20–50 a ring, and the rest shoes.
        float fProb = Random.Range(0.0f , 100.0f);

        string strNum = string.Empty;
        int iItem = 0;
        if( fProb < WeaponDropProb )
        {
            // Gives 1100, 1200 or 1300, since the upper bound 14 is excluded.
            iType = Random.Range(11, 14) * 100;
            strNum = "Weapon";
            iItem = GetWeaponRand(WeaponGap[0], WeaponGap[1]);
        }
        else if (fProb < WeaponDropProb + RingDropProb)
        {
            iType = 3100;
            strNum = "Ring";
            iItem = Random.Range(RingGap[0], RingGap[1]);
        }
        else
        {
            iType = 2100;
            strNum = "Shoes";
            iItem = Random.Range(ShoesGap[0], ShoesGap[1]);
        }

        iType += iItem;

        // The code is (type base + item) × 10 + grade. For a ring with item 5 and grade 3: 3105 →
        // 31050 → 31053.
        iType = (iType * 10);

        int iMinGrade = ItemMinGrade;
        int iMaxGrade = ItemMaxGrade;
        // Mode 1 raises both grade bounds by 2, capped at 9 and 10. Because the maximum is
        // exclusive, the grade can reach at most 9.
        if (m_iPlayMode == 1)
        {

            iMinGrade += 2;
            iMaxGrade += 2;

            if (iMinGrade > 9)
            {
                iMinGrade = 9;
            }
            if (iMaxGrade > 10)
            {
                iMaxGrade = 10;
            }
        }

        int iGrade = Random.Range(iMinGrade , iMaxGrade);
        iType += iGrade;

        Debug.Log("ItemDrop " + iType);
        return iType;
	}
}
