/*
 * Drives one path-following enemy: it walks node to node along a DF_PathManager route, takes hits
 * from projectiles and zones, and pays out gold, score and item drops when killed. Movement runs
 * in Update through PathCheck, while FixedUpdate counts down the timers for warp, speed boost,
 * resurrection, crouch, stun, slow and burn. Each special ability is switched on by its public
 * bool and gated by a shared set of halt flags (sleep, stun, crouch, resurrecting, warping) that
 * stop walking. Either Start or SetState must run before first use, because together they capture
 * the original speed and health that later effects restore to.
 */
using UnityEngine;

public class DF_Monster : MonoBehaviour
{
    /// <summary>
    /// Only MS_MOVE is ever assigned here; PathCheck and the FixedUpdate ability timers require it.
    /// </summary>
    enum MONSTER_STATE : int
    {
        MS_MOVE = 0,
        MS_BATTLE
    }

    MONSTER_STATE m_MyMS;

    public GameObject DestroyEffect;

    public float m_fItemDropProb;

    public bool m_bSplit;
    public GameObject SplitObject;
    public int SplitCount;

    public bool m_bCrouching;
    public float m_fCrouchingKeepTime;
    /// <summary>
    /// Elapsed time of the current crouch, counted up in FixedUpdate and reset to zero when the
    /// crouch ends.
    /// </summary>
    float m_fCrouchingCurKeepTime;
    public float m_fCrouchingDelayTime;
    float m_fCrouchingCurDelayTime;
    public float m_fCrouchingDefenseRate;
    /// <summary>
    /// While true, walking is halted and incoming damage is cut by m_fCrouchingDefenseRate percent;
    /// m_bCrouchOut marks that the exit animation has already been started.
    /// </summary>
    bool m_bCrouchState = false;
    bool m_bCrouchOut = false;

    public bool m_bResurrection;
    bool m_bResurrecting;
    public int m_iResurrectionCount;
    public float m_fResurrectionTime;
    float m_fResurrectionCurTime;

    public bool m_bSpeedy;
    bool m_bSpeeding;
    bool m_bSpeedOn;
    bool m_bSpeedUpDelay;
    public float m_fAddSpeed;
    /// <summary>
    /// Baseline copy of m_fAddSpeed, because the ramp-up consumes m_fAddSpeed down to zero and it
    /// must be refilled for the next boost.
    /// </summary>
    float m_fOrgAddSpeed;
    public float m_fSpeedBoostTime;
    float m_fSpeedBoostCurTime;
    public float m_fSBDelayTime;
    float m_fSBDelayCurTime;

    public bool m_bWarp;
    public int m_iWarpCount;
    bool m_bWarping;
    public float m_fWarpActionTime;
    float m_fWarpActionCurTime;
    public float m_fWarpDelayTime;
    float m_fWarpDelayCurTime;

    public bool m_bIceBolt;

    public GameObject DamageEffect;
    public GameObject CriticalEffect;
    public GameObject DamagePoint;

    public DF_SoundManager m_MySndMng;

    public DF_PathManager m_MyPath;

    /// <summary>
    /// m_vDir is half the vector between the current node and the target node, so a walk of m_fDist
    /// units (starting at 2) covers exactly one segment.
    /// </summary>
    Vector3 m_vTarget;
    Vector3 m_vDir;

    int m_iCurPath;
    /// <summary>
    /// Remaining walk parameter on the current segment, counted down from 2.0 to 0 by PathCheck.
    /// </summary>
    float m_fDist;

    float m_fYRot;

    /// <summary>
    /// Health and speed baselines; the health bar, resurrection and slow expiry all restore or
    /// compare against these.
    /// </summary>
    int m_iOrgHealth;
    public int m_iHealth = 100;
    public float m_fHeight;

    public float m_fSpeed = 2.0f;
    float m_fOrgSpeed;

    bool m_bSlow;
    float m_fSlowTime;

    bool m_bSturn;
    float m_fSturnTime;

    bool m_bBurn;
    float m_fBurnTime;
    Transform m_trCurBurn;

    public Texture m_tHealth;
    public Texture m_tHealthBG;

    public float fUI_Height;
    public float fArrow_Height;

    GameObject m_goMyCamera;
    DF_SpriteControl m_MySpriteCtrl;

    public int m_iExp;
    public int m_iScore;
    public int m_iPrice;

    public TestPlayUI m_MyUI;

    GameObject m_goAttackTarget;
    public bool m_bMoveSleep;

    /// <summary>
    /// +1 walks toward higher node indices, -1 walks back toward index 0, where the monster leaves
    /// the map.
    /// </summary>
    int m_iMoveDir = 1;

    bool m_bPrincess;
    DF_Princess m_MyPrincess;

    DF_HeroCtrl m_MyHero;

    /// <summary>
    /// Last facing chosen by SetAnimation (0 right, 1 down, 2 left, 3 up, -1 none), so the same
    /// clip is not restarted every segment.
    /// </summary>
    int m_iDir = -1;

    /// <summary>
    /// Set by SetState so that a later Start does nothing, which keeps it from re-capturing
    /// baselines and scaling the model a second time.
    /// </summary>
    bool m_bStart = false;

    public DF_MonsterManager m_MyManager;

    DF_DataBase m_MyDB;

    GameObject m_SturnEff;

    GameObject m_goResEff;
    GameObject m_goSpeedyEff;

    float fCurDebuffSpeed;

    bool m_bCrouchAble = true;

    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    float m_fAttackTime = 2.0f;
    public float m_fAttackDelay = 2.0f;
    public int m_iMyDamage = 10;

    /// <summary>
    /// Price is always doubled; stages above 400 get ×1.3 speed and ×2 health, other stages ×1.8
    /// speed and ×5 health. With health 100, stage 50 gives 500. The baselines are reset so that
    /// slow expiry and the health bar use the new values.
    /// </summary>
    public void SetHardMode(int iStageNum)
    {
        m_iPrice *= 2;
        if (iStageNum > 400)
        {
            m_fSpeed *= 1.3f;
            m_fOrgSpeed = m_fSpeed;
            m_iHealth *= 2;
            m_iOrgHealth = m_iHealth;
            Debug.Log("Hard 1.5");
        }
        else
        {
            m_fSpeed *= 1.8f;
            m_fOrgSpeed = m_fSpeed;
            m_iHealth *= 5;
            m_iOrgHealth = m_iHealth;
            Debug.Log("Hard 1.8");
        }

    }

    /// <summary>
    /// Health is truncated toward zero after scaling: 100 × 1.25 gives 125 for both current and
    /// original. Only the current speed is scaled here; m_fOrgSpeed is left as it is.
    /// </summary>
    public void SetIncrease(float Hp, float Gold, float Speed, float Drop)
    {
        m_iOrgHealth = m_iHealth = (int)(m_iHealth * Hp);
        m_iPrice = (int)(m_iPrice * Gold);
        m_fSpeed *= Speed;
        m_fItemDropProb *= Drop;
    }

    /// <summary>
    /// A later call overwrites the timer and creates another effect; FixedUpdate counts the timer
    /// down, and any OnDamage call ends the stun early.
    /// </summary>
    public void OnSturn(float fTime)
    {
        m_fSturnTime = fTime;
        m_bSturn = true;
        m_SturnEff = Instantiate(m_MyDB.Eff_Sturn) as GameObject;
        m_SturnEff.transform.position = transform.position;
        m_SturnEff.transform.parent = transform;
    }

    /// <summary>
    /// When picked up on the field while moving forward, the index is first advanced, so BackHome
    /// aims back at the node the monster just left. For example, index 3 becomes 4 and the new
    /// target is node 3.
    /// </summary>
    public void CatchPrincess(GameObject MyPrincess, bool bField)
    {

        m_MySndMng.PlaySound("HearBeatOn");

        m_MyPrincess = MyPrincess.GetComponent<DF_Princess>();
        m_bPrincess = true;
        if (bField == true && m_iMoveDir == 1)
        {

            m_iCurPath++;
            OnChangeMode("BackHome");
            return;
        }
    }

    public void OnChangeMode(string strMode)
    {
        // BackHome flips direction and recomputes m_fDist as the true flat distance from the
        // current position to the new target, since the monster is partway along a segment.
        if (strMode == "BackHome")
        {
            m_iMoveDir = -1;
            m_vTarget = m_MyPath.GetPosition(m_iCurPath + m_iMoveDir);
            Vector3 vCurPos = m_MyPath.GetPosition(m_iCurPath);

            vCurPos.y = m_vTarget.y;
            m_vDir = (m_vTarget - vCurPos) / 2.0f;

            SetAnimation();

            m_MyMS = MONSTER_STATE.MS_MOVE;

            vCurPos = transform.position;
            vCurPos.y = m_vTarget.y;
            m_fDist = Vector3.Distance(m_vTarget, vCurPos);

            return;
        }
        // Move sets direction forward again but keeps the existing m_fDist.
        if (strMode == "Move")
        {
            m_iMoveDir = 1;
            m_vTarget = m_MyPath.GetPosition(m_iCurPath + m_iMoveDir);
            Vector3 vCurPos = m_MyPath.GetPosition(m_iCurPath);

            m_vDir = (m_vTarget - vCurPos) / 2.0f;

            SetAnimation();

            m_MyMS = MONSTER_STATE.MS_MOVE;
            return;
        }
    }

    public int GetCurPathNum()
    {
        return m_iCurPath;
    }

    /// <summary>
    /// While more than half of the segment remains (m_fDist &gt; 1), the node behind the monster
    /// counts as its position; otherwise it is the current index.
    /// </summary>
    public int GetPrevPathNum()
    {
        if (m_fDist > 1.0f)
        {
            return m_iCurPath - m_iMoveDir;
        }
        return m_iCurPath;
    }
    public int GetMoveDir()
    {
        return m_iMoveDir;
    }
    public float GetSpeed()
    {
        return m_fSpeed;
    }

    public Vector3 GetCurDir()
    {
        return m_vDir;
    }

    public DF_PathManager GetPath()
    {
        return m_MyPath;
    }

    /// <summary>
    /// Distance in path units from the monster to node iNum: the walked part of this segment (2 -
    /// m_fDist) plus 2 per node between them. At index 3, m_fDist 0.5 and iNum 5, this gives 1.5 +
    /// 4 = 5.5.
    /// </summary>
    public float GetDistPath(int iNum)
    {
        Debug.Log("Invador num[" + m_iCurPath + "] " + "Princess num[" + iNum + "]");
        int iNumber = iNum - m_iCurPath;

        return 2.0f - m_fDist + iNumber * 2.0f;
    }

    /// <summary>
    /// Places the monster on its current node and starts a full segment (m_fDist 2) toward the next
    /// node in m_iMoveDir.
    /// </summary>
    public void SetPathManager(DF_PathManager PathMng)
    {
        m_MyPath = PathMng;

        Vector3 vSetPos = m_MyPath.GetPosition(m_iCurPath);
        transform.position = new Vector3(vSetPos.x, vSetPos.y, vSetPos.z);

        m_vTarget = m_MyPath.GetPosition(m_iCurPath + m_iMoveDir);
        Vector3 vCurPos = m_MyPath.GetPosition(m_iCurPath);
        vCurPos.y = m_vTarget.y;

        m_vDir = (m_vTarget - vCurPos) / 2.0f;

        m_fDist = 2.0f;

        SetAnimation();

        m_MyMS = MONSTER_STATE.MS_MOVE;
    }

    /// <summary>
    /// Captures the baselines and looks up the scene objects by name; each of them is dereferenced
    /// without a null check except the database.
    /// </summary>
    void Start()
    {
        if (m_bStart == true)
            return;

        m_fOrgAddSpeed = m_fAddSpeed;
        m_fOrgSpeed = m_fSpeed;
        m_iOrgHealth = m_iHealth;
        m_MySpriteCtrl = GetComponentInChildren<DF_SpriteControl>();
        m_goMyCamera = GameObject.Find("Main Camera");

        m_MyUI = GameObject.Find("PlayUI").GetComponent<TestPlayUI>();

        m_MySndMng = GameObject.Find("SoundManager").GetComponent<DF_SoundManager>();

        m_MyHero = GameObject.Find("Hero").GetComponent<DF_HeroCtrl>();

        m_MySpriteCtrl.SetHeight(m_fHeight);

        // The model's scale is doubled at exactly this resolution only.
        if (Screen.width == 960 && Screen.height == 640)
        {
            Vector3 vScale = transform.localScale;

            vScale.x = vScale.x * 2;
            vScale.y = vScale.y * 2;
            vScale.z = vScale.z * 2;

            transform.localScale = vScale;
        }

        InitDB();
    }

    /// <summary>
    /// Called again from Update until the database object is found, because Start may run before it
    /// exists.
    /// </summary>
    void InitDB()
    {
        GameObject DBObject = GameObject.Find("DF_DataBase");
        if (DBObject != null)
            m_MyDB = DBObject.GetComponent<DF_DataBase>();
    }

    /// <summary>
    /// Used for split children so they continue from the parent's path index, direction and
    /// remaining segment distance instead of starting from node 0. It repeats Start's setup and
    /// sets m_bStart so Start skips.
    /// </summary>
    public void SetState(int iPath, int iMoveDir, float fDist, Vector3 vSetPos, DF_PathManager PathMng)
    {
        m_iCurPath = iPath;
        m_iMoveDir = iMoveDir;
        m_fDist = fDist;
        transform.position = vSetPos;

        m_fOrgAddSpeed = m_fAddSpeed;
        m_fOrgSpeed = m_fSpeed;
        m_iOrgHealth = m_iHealth;
        m_MySpriteCtrl = GetComponentInChildren<DF_SpriteControl>();
        m_goMyCamera = GameObject.Find("Main Camera");
        m_MyPath = PathMng;
        m_MyUI = GameObject.Find("PlayUI").GetComponent<TestPlayUI>();
        m_MySndMng = GameObject.Find("SoundManager").GetComponent<DF_SoundManager>();
        m_MyHero = GameObject.Find("Hero").GetComponent<DF_HeroCtrl>();

        m_MySpriteCtrl.SetHeight(m_fHeight);

        m_vTarget = m_MyPath.GetPosition(m_iCurPath + m_iMoveDir);
        Vector3 vCurPos = m_MyPath.GetPosition(m_iCurPath);
        vCurPos.y = m_vTarget.y;

        m_vDir = (m_vTarget - vCurPos) / 2;

        SetAnimation();

        m_MyMS = MONSTER_STATE.MS_MOVE;

        if (Screen.width == 960 && Screen.height == 640)
        {
            Vector3 vScale = transform.localScale;

            vScale.x = vScale.x * 2;
            vScale.y = vScale.y * 2;
            vScale.z = vScale.z * 2;

            transform.localScale = vScale;
        }

        m_bStart = true;
    }

    /// <summary>
    /// Every destruction path lowers the parent list manager's live count; splitting raises it in
    /// OnDamage.
    /// </summary>
    void OnDestroy()
    {
        transform.parent.GetComponent<DF_InvadorListManager>().m_iTotalCount--;

        // A carried princess is dropped at the monster's interpolated point on the segment: node
        // position plus m_vDir × walked distance (2 - m_fDist).
        if (m_MyUI.m_bGameOver == false && m_bPrincess == true)
        {
            Vector3 vCurPos = m_MyPath.GetPosition(m_iCurPath);
            vCurPos = vCurPos + m_vDir * (2.0f - m_fDist);

            m_MyPrincess.ReleasePrincess(m_iCurPath, vCurPos, m_iMoveDir);
            m_MySndMng.PlaySound("HearBeatOff");
        }
    }

    /// <summary>
    /// Movement runs per frame here, and the timers run in FixedUpdate; every halt flag has to be
    /// clear for the monster to walk.
    /// </summary>
    void Update()
    {
        if (m_MyDB == null)
            InitDB();

        if (m_MyUI.m_bGameOver == true)
            return;
        if (m_MyMS == MONSTER_STATE.MS_MOVE && m_bMoveSleep == false && m_bSturn == false && m_bCrouchState == false && m_bResurrecting == false && m_bWarping == false)
        {
            PathCheck();
        }
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so every timer below advances
    /// by that step.
    /// </summary>
    void FixedUpdate()
    {
        if (m_MyUI.m_bGameOver == true)
            return;

        if (m_MyMS == MONSTER_STATE.MS_MOVE)
        {
            if (m_bMoveSleep == false && m_bSturn == false && m_bCrouchState == false && m_bResurrecting == false && m_bWarping == false)
            {
                // Warp delay only accumulates while walking forward and while the landing index
                // stays below the path's node count.
                if (m_bWarp == true && m_bWarping == false && m_iMoveDir == 1 && m_iCurPath + m_iWarpCount < m_MyPath.GetComponent<DF_PathManager>().m_iMax)
                {
                    m_fWarpDelayCurTime += Time.deltaTime;
                    if (m_fWarpDelayCurTime >= m_fWarpDelayTime)
                    {
                        m_fWarpDelayCurTime = 0.0f;
                        // Setting m_bWarping halts walking until the action timer below finishes
                        // the jump.
                        m_bWarping = true;
                        GameObject warpEff = Instantiate(m_MyDB.Eff_Warp1) as GameObject;
                        warpEff.transform.position = transform.position;
                    }

                }
                if (m_bSpeedy == true)
                {
                    if (m_bSpeeding == true)
                    {
                        // The boost ramps speed up by at most one unit per second of fixed time
                        // until the m_fAddSpeed budget is used. The final step takes exactly the
                        // remainder, so the exact comparison with zero is reached. For example, a
                        // budget of 1 with a 0.02 step takes 50 steps.
                        float fSpeedUp = Time.deltaTime;
                        if (fSpeedUp <= m_fAddSpeed)
                        {

                        }
                        else
                            fSpeedUp = m_fAddSpeed;
                        m_fSpeed = m_fSpeed + fSpeedUp;
                        m_fAddSpeed = m_fAddSpeed - fSpeedUp;
                        if (m_fAddSpeed == 0.0f)
                        {
                            m_bSpeeding = false;
                            m_bSpeedOn = true;
                        }
                    }
                    if (m_bSpeedOn == true)
                    {
                        m_fSpeedBoostCurTime += Time.deltaTime;
                        if (m_fSpeedBoostCurTime >= m_fSpeedBoostTime)
                        {
                            m_fSpeedBoostCurTime = 0.0f;
                            m_bSpeedOn = false;
                            m_bSpeedUpDelay = true;

                            // After the boost, the original bonus is removed, clamped so speed
                            // never drops below the baseline, and a cooldown starts before
                            // OnDamage can trigger another boost.
                            m_fSpeed -= m_fOrgAddSpeed;
                            if (m_fSpeed < m_fOrgSpeed)
                                m_fSpeed = m_fOrgSpeed;
                            m_fAddSpeed = m_fOrgAddSpeed;

                            Destroy(m_goSpeedyEff);
                        }
                    }
                    if (m_bSpeedUpDelay == true)
                    {
                        m_fSBDelayCurTime += Time.deltaTime;
                        if (m_fSBDelayCurTime >= m_fSBDelayTime)
                        {
                            m_fSBDelayCurTime = 0.0f;
                            m_bSpeedUpDelay = false;
                        }
                    }
                }
            }
            // Warping is checked outside the halt gate because m_bWarping itself is one of the
            // halt flags.
            if (m_bWarping == true)
            {
                m_fWarpActionCurTime += Time.deltaTime;
                if (m_fWarpActionCurTime >= m_fWarpActionTime)
                {
                    GameObject warpEff = Instantiate(m_MyDB.Eff_Warp2) as GameObject;
                    warpEff.transform.position = transform.position;

                    m_fWarpActionCurTime = 0.0f;
                    m_bWarping = false;
                    // Jumps m_iWarpCount nodes ahead and restarts a full segment from the landing
                    // node.
                    m_iCurPath = m_iCurPath + m_iWarpCount;
                    Vector3 vWarpPos = m_MyPath.GetPosition(m_iCurPath);
                    transform.position = new Vector3(vWarpPos.x, vWarpPos.y, vWarpPos.z);
                    m_MySpriteCtrl.SetHeight(m_fHeight);

                    m_vTarget = m_MyPath.GetPosition(m_iCurPath + m_iMoveDir);
                    Vector3 vCurPos = m_MyPath.GetPosition(m_iCurPath);
                    vCurPos.y = m_vTarget.y;

                    m_vDir = (m_vTarget - vCurPos) / 2.0f;

                    m_fDist = 2.0f;

                    SetAnimation();

                    warpEff = Instantiate(m_MyDB.Eff_Warp2) as GameObject;
                    warpEff.transform.position = transform.position;
                }
            }
        }
        // Resurrection keeps counting regardless of movement state; at the end it restores full
        // health, uses up one charge and shows the sprite again.
        if (m_bResurrecting == true)
        {
            m_fResurrectionCurTime += Time.deltaTime;
            if (m_fResurrectionCurTime >= m_fResurrectionTime)
            {
                m_fResurrectionCurTime = 0.0f;
                m_bResurrecting = false;
                m_iHealth = m_iOrgHealth;
                m_iResurrectionCount--;
                m_MySpriteCtrl.OnShow();
                Destroy(m_goResEff);
                GameObject ResEff = Instantiate(m_MyDB.Eff_Res2) as GameObject;
                ResEff.transform.position = transform.position;
            }
        }

        if(m_bCrouchState == true)
        {
            m_fCrouchingCurKeepTime += Time.deltaTime;
            // The exit animation starts 0.9 seconds before the crouch ends so that it finishes as
            // walking resumes.
            if (m_bCrouchOut == false && m_fCrouchingCurKeepTime >= m_fCrouchingKeepTime - 0.9f)
            {
                m_bCrouchOut = true;
                m_MySpriteCtrl.PlayAnim("CrouchingOut");
            }
            if(m_fCrouchingCurKeepTime >= m_fCrouchingKeepTime)
            {
                m_fCrouchingCurKeepTime = 0.0f;
                m_bCrouchState = false;
                m_bCrouchOut = false;

                // The walking clip is replayed directly because m_iDir did not change, so
                // SetAnimation would not restart it.
                switch (m_iDir)
                {
                    case 0:
                        m_MySpriteCtrl.PlayAnim("Right");
                        break;
                    case 1:
                        m_MySpriteCtrl.PlayAnim("Down");
                        break;
                    case 2:
                        m_MySpriteCtrl.PlayAnim("Left");
                        break;
                    case 3:
                        m_MySpriteCtrl.PlayAnim("Up");
                        break;
                }
            }
        }
        else if(m_bCrouching == true && m_bCrouchAble == false)
        {
            m_fCrouchingCurDelayTime += Time.deltaTime;
            if(m_fCrouchingCurDelayTime >= m_fCrouchingDelayTime)
            {
                m_bCrouchAble = true;
                m_fCrouchingCurDelayTime = 0.0f;
            }
        }

        if (m_bSturn == true)
        {
            m_fSturnTime = m_fSturnTime - Time.deltaTime;

            if (m_fSturnTime <= 0.0f)
            {
                m_bSturn = false;
                m_fSturnTime = 0.0f;
                Destroy(m_SturnEff);
            }
        }

        // On expiry, speed returns to the baseline, which also drops any speed boost active at
        // that moment.
        if (m_bSlow == true)
        {
            m_fSlowTime = m_fSlowTime - Time.deltaTime;

            if (m_fSlowTime <= 0.0f)
            {
                m_bSlow = false;
                m_fSpeed = m_fOrgSpeed;

                m_MySpriteCtrl.SetEffectColor("Normal");
            }
        }

        if (m_bBurn == true)
        {
            m_fBurnTime = m_fBurnTime - Time.deltaTime;

            if (m_fBurnTime <= 0.0f)
            {
                m_bBurn = false;
                m_MySpriteCtrl.SetEffectColor("Normal");
            }
        }
    }

    /// <summary>
    /// The bar is only drawn once damaged. Screen y is flipped because GUI coordinates start at the
    /// top-left, and the fill is 30 pixels times the health fraction: 50 of 100 gives 15.
    /// </summary>
    void OnGUI()
    {
        if (m_iHealth < m_iOrgHealth)
        {
            GUI.depth = 3;
            Vector3 UIPos = m_goMyCamera.camera.WorldToScreenPoint(transform.position);
            UIPos.y = UIPos.y + fUI_Height;

            GUI.DrawTexture(new Rect(UIPos.x - 15.0f, Screen.height - UIPos.y - 30, 30, 6), m_tHealthBG);
            GUI.DrawTexture(new Rect(UIPos.x - 15.0f, Screen.height - UIPos.y - 30, 30 * ((float)m_iHealth / m_iOrgHealth), 6), m_tHealth);
        }
    }

    /// <summary>
    /// Advances by speed × frame time. When that would overshoot, it moves only the remainder,
    /// steps to the next index, clamps at the last node, and handles leaving the map below index 0.
    /// </summary>
    void PathCheck()
    {
        Vector3 vCurPos = transform.position;
        vCurPos.y = m_vTarget.y;

        float fSpendTime = Time.deltaTime * m_fSpeed;

        if (m_fDist - fSpendTime <= 0.0f)
        {
            fSpendTime = m_fDist;
            transform.Translate(m_vDir * fSpendTime);

            m_iCurPath = m_iCurPath + m_iMoveDir;
            if (m_iCurPath >= m_MyPath.m_iMax)
            {
                m_iCurPath = m_MyPath.m_iMax - 1;
            }
            // Leaving through index 0 costs a life; carrying the princess there also ends the game
            // and destroys her.
            if (m_iCurPath < 0)
            {
                if (m_bPrincess == true)
                {
                    m_MyUI.m_bGameOver = true;
                    m_MyPrincess.DestroyPrincess();
                    Destroy(this.gameObject);
                }
                m_iCurPath = 0;
                m_MyUI.m_iLife--;
                Destroy(this.gameObject);
            }
            SetPath();
        }
        else
        {
            m_fDist = m_fDist - fSpendTime;
            transform.Translate(m_vDir * fSpendTime);
        }
    }

    /// <summary>
    /// Starts a new segment from the current node toward the next one in m_iMoveDir; the y of the
    /// current node is taken from the target so the direction stays flat.
    /// </summary>
    void SetPath()
    {
        m_fDist = 2.0f;

        m_vTarget = m_MyPath.GetPosition(m_iCurPath + m_iMoveDir);
        Vector3 vCurPos = m_MyPath.GetPosition(m_iCurPath);
        vCurPos.y = m_vTarget.y;

        Vector3 vDist = m_vTarget - vCurPos;
        m_vDir = vDist / 2.0f;

        SetAnimation();
    }

    /// <summary>
    /// Each axis test casts to int before multiplying by 10, so it passes when the other component
    /// truncates to zero, i.e. has magnitude below 1. Diagonal or tiny moves leave iDir at -1, and
    /// no clip changes.
    /// </summary>
    void SetAnimation()
    {
        int iDir = -1;
        if (m_vDir.x > 0.1f && (int)m_vDir.z * 10 == 0)
        {
            iDir = 0;
        }
        else if (m_vDir.x < -0.1f && (int)m_vDir.z * 10 == 0)
        {
            iDir = 2;
        }
        else if (m_vDir.z > 0.1f && (int)m_vDir.x * 10 == 0)
        {
            iDir = 3;
        }
        else if (m_vDir.z < -0.1f && (int)m_vDir.x * 10 == 0)
        {
            iDir = 1;
        }
        if (iDir != m_iDir && m_MySpriteCtrl != null)
        {

            m_iDir = iDir;

            switch (m_iDir)
            {
                case 0:
                    m_MySpriteCtrl.PlayAnim("Right");
                    break;
                case 1:
                    m_MySpriteCtrl.PlayAnim("Down");
                    break;
                case 2:
                    m_MySpriteCtrl.PlayAnim("Left");
                    break;
                case 3:
                    m_MySpriteCtrl.PlayAnim("Up");
                    break;
            }
        }
    }

    void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject == null)
            return;

        // An arrow only hits the monster it is aimed at; arrows aimed at others pass through.
        if (Other.gameObject.layer == LayerMask.NameToLayer("Arrow") && Other.gameObject.GetComponent<DF_ArrowControl>().m_goMyTarget.transform == transform)
        {
            Other.gameObject.GetComponent<DF_ArrowControl>().HitSoundPlay();
            OnDamage(Other.gameObject.GetComponent<DF_ArrowControl>().m_iMyDamage, false, false);
            Destroy(Other.gameObject);
        }
        if (Other.gameObject.layer == LayerMask.NameToLayer("Iceball"))
        {
            OnDamage(Other.gameObject.GetComponent<DF_IceBallControl>().m_iMyDamage, false, false);
            Destroy(Other.gameObject);
            // The ice ball's values are still readable after Destroy, because Unity removes the
            // object only at the end of the frame.
            OnSlow(Other.gameObject.GetComponent<DF_IceBallControl>().m_fSlowTime, Other.gameObject.GetComponent<DF_IceBallControl>().m_fSlow);
        }
        if (Other.gameObject.layer == LayerMask.NameToLayer("Bomb"))
        {
            Other.gameObject.GetComponent<DF_BombControl>().OnExplode();
            Other.gameObject.GetComponent<DF_BombControl>().HitSoundPlay();
        }
        if (Other.gameObject.layer == LayerMask.NameToLayer("BombDamage"))
        {
            if (Other.gameObject.GetComponent<DF_ZoneDamage>().m_bDamage == true)
            {
                // One damage zone hurts the monster once: m_trCurBurn remembers the last zone, so
                // repeat trigger entries from the same zone are ignored until a different zone
                // hits.
                if (m_trCurBurn != Other.transform)
                {
                    m_trCurBurn = Other.transform;
                    OnDamage(Other.gameObject.GetComponent<DF_ZoneDamage>().m_iMyDamage, false, false);
                    OnBurn(1.0f);
                }
            }
        }
        if (Other.gameObject.layer == LayerMask.NameToLayer("Meteo"))
        {
            if (Other.gameObject.GetComponent<DF_ZoneDamage>().m_bDamage == true)
            {
                if (m_trCurBurn != Other.transform)
                {
                    m_trCurBurn = Other.transform;
                    OnDamage(Other.gameObject.GetComponent<DF_ZoneDamage>().m_iMyDamage, false, false);
                    OnBurn(1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Ignored after game over and while resurrecting. The first hit on a crouch-ready monster
    /// starts the crouch at full damage; hits during the crouch are reduced, e.g. rate 30 turns 10
    /// into (int)7.0 = 7.
    /// </summary>
    public void OnDamage(int iDamage, bool bEffect, bool bCritical)
    {
        if (m_MyUI.m_bGameOver == true || m_bResurrecting == true)
        {
            return;
        }

        if (m_bCrouching == true)
        {
            if (m_bCrouchState == false)
            {
                if (m_bCrouchAble == true)
                {
                    m_bCrouchAble = false;
                    m_bCrouchState = true;
                    m_MySpriteCtrl.PlayAnim("Crouching");
                }
            }
            else
            {
                iDamage = (int)(iDamage * ((100 - m_fCrouchingDefenseRate) / 100));
            }
        }

        // Any hit starts a speed boost unless one is ramping or cooling down; being hit also ends
        // a stun.
        if (m_bSpeedy == true && m_bSpeeding == false && m_bSpeedUpDelay == false)
        {
            m_bSpeeding = true;
            m_goSpeedyEff = Instantiate(m_MyDB.Eff_Speedy) as GameObject;
            m_goSpeedyEff.transform.parent = transform;
            m_goSpeedyEff.transform.position = transform.position;
        }

        if (m_bSturn == true)
        {
            m_bSturn = false;
            m_fSturnTime = 0.0f;
            Destroy(m_SturnEff);
        }
        if (bEffect == true)
        {

            m_MySndMng.PlaySound("InvadorDamage");

            if (bCritical == true)
            {
                GameObject eff = Instantiate(CriticalEffect) as GameObject;
                
                
                eff.transform.parent = gameObject.transform.parent;
                eff.transform.position = transform.position;
            }
            else
            {

                GameObject eff = Instantiate(DamageEffect) as GameObject;
                eff.transform.parent = gameObject.transform.parent;
                eff.transform.position = transform.position;
            }

        }

        // The damage number is shown for every hit, after crouch reduction.
        GameObject damagePoint = Instantiate(DamagePoint) as GameObject;

        damagePoint.transform.parent = gameObject.transform.parent;
        damagePoint.GetComponent<DF_DamagePoint>().SetDamage(transform.position, iDamage);

        m_iHealth -= iDamage;

        // With charges left, death becomes a hidden resurrection at zero health; otherwise the
        // kill is paid out and the object is destroyed.
        if (m_iHealth <= 0 && m_bResurrecting == false)
        {
            if (m_bResurrection == true && m_iResurrectionCount > 0)
            {
                m_iHealth = 0;
                m_bResurrecting = true;
                m_MySpriteCtrl.OnHidden();
                m_goResEff = Instantiate(m_MyDB.Eff_Res1) as GameObject;
                m_goResEff.transform.position = transform.position;
            }
            else
            {
                m_iHealth = 0;
                GameObject eff = Instantiate(DestroyEffect) as GameObject;
                eff.transform.parent = transform.parent;
                eff.transform.position = transform.position;

                if (PlayerPrefs.GetInt("DF_Boost_State") == 1)
                {
                    // With the boost setting on, the gold is multiplied by 5 after truncation:
                    // price 10 with increase 1.25 gives (int)12.5 = 12, then 60.
                    m_MyUI.m_iMyGold += (int)(m_iPrice * m_MyHero.m_fGoldIncrease) * 5;
                }
                else
                {
                    m_MyUI.m_iMyGold += (int)(m_iPrice * m_MyHero.m_fGoldIncrease);
                }
                m_MyUI.m_iMyScore += m_iScore;
                // Reward fields are zeroed after payout so that a repeat call in the same frame
                // adds nothing.
                m_iPrice = 0;
                m_iScore = 0;
                m_MySndMng.PlaySound("MonsterDie");
                m_fItemDropProb += m_MyHero.m_fDropIncrease;
                OnItemDrop();

                if (m_bSplit == true)
                {
                    Vector3 vSetPos = transform.position;
                    
                    // The offsets accumulate, so each child is placed relative to the previous
                    // child rather than the parent, and the spread grows with SplitCount.
                    for (int i = 0; i < SplitCount; i++)
                    {
                        vSetPos.x = vSetPos.x + Random.Range(-0.25f, 0.25f);
                        vSetPos.z = vSetPos.z + Random.Range(-0.25f, 0.25f);

                        GameObject Monster = Instantiate(SplitObject) as GameObject;
                        Monster.name = name + "_Split";
                        Monster.transform.parent = gameObject.transform.parent;
                        Monster.transform.position = (vSetPos);
                        Monster.GetComponent<DF_Monster>().SetState(m_iCurPath, m_iMoveDir, m_fDist, vSetPos, m_MyPath);
                        Monster.GetComponent<DF_Monster>().m_MyManager = m_MyManager;
                    }

                    transform.parent.GetComponent<DF_InvadorListManager>().m_iTotalCount += SplitCount;
                    GameObject SplitEffect = Instantiate(m_MyDB.Eff_Split) as GameObject;
                    SplitEffect.transform.position = transform.position;
                }

                Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// m_fItemDropProb is a percent compared with a roll in [0, 100). The manager's key divided by
    /// 10 selects the database item, and the full key is kept on the spawned DF_ItemShow; keys of
    /// zero or less drop nothing.
    /// </summary>
    void OnItemDrop()
    {
        if (Random.Range(0.0f, 100.0f) < m_fItemDropProb)
        {

            int iKey = m_MyManager.GetDropItem();

            if (iKey > 0)
            {

                if (m_MyDB == null)
                {
                    Debug.Log("Err No DB");
                }

                int iNum = iKey / 10;

                Debug.Log(iNum);

                GameObject TmpItem = m_MyDB.GetItem(iNum);

                GameObject Item = Instantiate(TmpItem.GetComponent<DF_ItemIcon>().MyObject) as GameObject;
                
                Item.AddComponent<DF_ItemShow>();

                Item.transform.position = transform.position;
                Item.GetComponent<DF_ItemShow>().MyKey = iKey;

                GameObject eff = Instantiate(m_MyDB.Eff_ItemDrop01) as GameObject;
                eff.transform.position = Item.transform.position;
                eff.transform.parent = Item.transform;

                Item.GetComponent<DF_ItemShow>().MyEff = eff;

                Item.GetComponent<DF_ItemShow>().MyEff2 = m_MyDB.Eff_ItemDrop02;
            }
            return;
        }
    }

    /// <summary>
    /// The first slow scales the current speed. A later slow with an equal or lower factor re-bases
    /// from the original speed and resets the timer, while a weaker one is ignored and does not
    /// refresh the timer.
    /// </summary>
    public void OnSlow(float fTime, float fSpeed)
    {
        if (m_bSlow == false)
        {
            fCurDebuffSpeed = fSpeed;
            m_bSlow = true;
            m_fSlowTime = fTime;

            m_fSpeed = m_fSpeed * fSpeed;

            m_MySpriteCtrl.SetEffectColor("Blue");
        }
        else
        {
            if (fCurDebuffSpeed >= fSpeed)
            {
                fCurDebuffSpeed = fSpeed;
                m_fSpeed = m_fOrgSpeed * fSpeed;
                m_fSlowTime = fTime;
            }
        }
    }

    /// <summary>
    /// Burn is only a timed red tint; repeat calls just reset the remaining time.
    /// </summary>
    void OnBurn(float fTime)
    {
        if (m_bBurn == false)
        {
            m_bBurn = true;
            m_fBurnTime = fTime;

            m_MySpriteCtrl.SetEffectColor("Red");
        }
        else
        {
            m_fBurnTime = fTime;
        }
    }

    public void DestroyObject()
    {
        Destroy(this.gameObject);
    }
}
