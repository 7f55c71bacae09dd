/*
 * Runs one arrow tower: it loads its stats and purchased upgrades from the scene's DF_DataBase,
 * keeps a list of "Unit" layer colliders inside its sphere trigger, and fires at the nearest one.
 * Trigger callbacks fill and prune the list, and FindMyNewTarget picks the target. Update counts
 * time toward m_fAttackDelay, turns the DF_TowerDirection child toward the target, and calls Shoot
 * to spawn a bullet. Damage is held in two fields: m_iMyOrgDamage is the base, and m_iMyDamage is
 * what bullets carry. InAura and OutAura move m_iMyDamage between those values.
 */
using UnityEngine;
using System.Collections.Generic;

public class DF_ArrowTower : MonoBehaviour 
{
    public GameObject m_goMyBullet;

    private DF_TowerDirection m_MyDirection;

    public DF_TowerControl m_MyTowerCtrl;

    int m_iCurGrade;
    public int m_iMyDamage;
    private int m_iMyOrgDamage;

    float m_fAttackDelay;
    float m_fAttackTime;
    /// <summary>
    /// Damage multiplier applied by InAura; InitDB sets it to 1 plus the database's morale bonus
    /// for the current skill level.
    /// </summary>
    public float m_fMorale = 1.0f;
    /// <summary>
    /// Units currently inside the trigger. Destroyed entries become null and are removed whenever
    /// the list is walked.
    /// </summary>
    public List<GameObject> m_goMyTargetList;
    GameObject m_goMyTarget;

    private bool m_bInAura;

    private DF_DataBase m_MyDB;

    /// <summary>
    /// Percent chance (0–100) that a shot deals double damage; it stays 0 unless the third upgrade
    /// is owned.
    /// </summary>
    private int m_Critical;
    
	// Use this for initialization
	void Start () 
    {
        

	}

    void Awake()
    {
        InitDB();
    }

    void InitDB()
    {
        // If no DF_DataBase object exists yet, m_MyDB stays null and Update retries this on every
        // frame.
        GameObject m_goDB = GameObject.Find("DF_DataBase");
        if (m_goDB != null)
        {
            m_MyDB = m_goDB.GetComponent<DF_DataBase>();
            m_fMorale = 1.0f + m_MyDB.MoraleLevelData[m_MyDB.GetCurSkill("Morale")];

            m_iCurGrade = m_MyDB.GetTowerGrade("Arrow");

            m_iMyDamage = m_MyDB.TowerArrowDamageList[m_MyDB.GetTowerStat("Arrow", "Damage")];
            m_iMyOrgDamage = m_iMyDamage;
            // The speed stat shortens the reload. A table value of 20 gives 6 − 2 = 4 seconds
            // between shots.
            m_fAttackDelay = 6.0f - m_MyDB.TowerArrowSpeedList[m_MyDB.GetTowerStat("Arrow", "Speed")] / 10.0f;

            // The range table stores tenths, so 25 becomes a radius of 2.5. The range indicator is
            // scaled to twice that on x and z so it matches the collider's diameter.
            float fRadius = m_MyDB.TowerArrowRangeList[m_MyDB.GetTowerStat("Arrow", "Range")] / 10.0f;
            gameObject.GetComponent<SphereCollider>().radius = fRadius;

            m_MyTowerCtrl.m_goMyArea.transform.localScale = new Vector3(fRadius*2.0f , m_MyTowerCtrl.m_goMyArea.transform.localScale.y ,fRadius*2.0f);

            int iAddon = m_MyDB.GetAddonState("Arrow", 1);

            if (iAddon == 1)
            {
                // The boosted value is also stored as the base, so OutAura returns to the upgraded
                // damage and not the raw table value.
                m_iMyDamage = (int)(m_iMyDamage * 1.5f);
                m_iMyOrgDamage = m_iMyDamage;
            }

            iAddon = m_MyDB.GetAddonState("Arrow", 2);
            if (iAddon == 1)
            {
                // Halves the reload, for example from 4 seconds to 2.
                m_fAttackDelay *= 0.5f;
            }

            iAddon = m_MyDB.GetAddonState("Arrow", 3);
            if (iAddon == 1)
            {
                m_Critical = 30;
            }
        }

    }

	// Update is called once per frame
	void Update () 
    {
        if (m_MyDB == null)
        {
            InitDB();
        }

        if (m_MyTowerCtrl.bGameOver())
        {
            return;
        }
        if ( m_MyDirection == null )
        {
            m_MyDirection = gameObject.GetComponentInChildren<DF_TowerDirection>();
        }

        if ( m_iCurGrade != m_MyTowerCtrl.m_iGrade)
        {
        }

        // The tower attacks only while its control's state is "Wait" and it has a target.
        if (m_MyTowerCtrl.m_MyTS == "Wait" && m_goMyTarget != null)
        {
            m_fAttackTime += Time.deltaTime;
            // The timer resets to 0 on the frame that fires, so the aiming block below is skipped
            // until 0.2 seconds have passed again.
            if (m_fAttackTime >= m_fAttackDelay)
            {
                m_fAttackTime = 0.0f;
                Shoot();
            }
            if (m_fAttackTime >= 0.2f)
            {
                Vector3 dir;
                Vector3 v3MyPos;
                Vector3 v3MyTargetPos;
                v3MyPos = transform.position;
                v3MyTargetPos = m_goMyTarget.transform.position;
                v3MyTargetPos.y = v3MyPos.y;
                dir = v3MyTargetPos - v3MyPos;
                dir.Normalize();
                m_MyDirection.SetDir(dir);
            }
            // Starts the direction child's shot motion 0.1 seconds before the real shot, so the
            // visual leads the projectile.
            if (m_fAttackTime + 0.1f >= m_fAttackDelay)
            {
                m_MyDirection.Shoot();
            }
        }


	}
    void Upgrade()
    {
    }
    
    void OnTriggerEnter(Collider Other)
    {

        if (m_MyTowerCtrl.m_MyTS != "Wait")
        {
            return;
        }
        if(Other.gameObject.layer == LayerMask.NameToLayer("Unit"))
        {
            // Entries are appended here without a duplicate check; OnTriggerStay skips adding a
            // unit that is already listed.
            m_goMyTargetList.Add(Other.gameObject);
            
           if (m_goMyTarget == null )
            {
                FindMyNewTarget();
            }
        }
     }
     
     void OnTriggerStay(Collider Other)
    {

        if (m_MyTowerCtrl.m_MyTS != "Wait")
        {
            return;
        }
        if (Other.gameObject.layer == LayerMask.NameToLayer("Unit"))
        {
            bool bCheck = true;

            // i advances only when nothing is removed, because Remove shifts the next element into
            // slot i.
            for (int i = 0; i < m_goMyTargetList.Count; )
            {
                if (m_goMyTargetList[i] == null)
                {
                    m_goMyTargetList.Remove(m_goMyTargetList[i]);
                }
                else
                {
                    if (Other.transform == m_goMyTargetList[i].transform)
                    {
                        bCheck = false;
                        break;
                    }
                    ++i;
                }
            }



            if (bCheck)
            {
                m_goMyTargetList.Add(Other.gameObject);
            }

            if (m_goMyTarget == null)
            {
                FindMyNewTarget();
            }

           

        }
    }

    void OnTriggerExit(Collider Other)
    {
        if (Other.gameObject.layer == LayerMask.NameToLayer("Unit"))
        {
            for (int i = 0; i < m_goMyTargetList.Count; )
            {
                if (m_goMyTargetList[i] == null)
                {
                    m_goMyTargetList.Remove(m_goMyTargetList[i]);
                }
                else
                {
                    if (Other.transform == m_goMyTargetList[i].transform)
                    {


                        m_goMyTargetList.Remove(m_goMyTargetList[i]);
                    }
                    ++i;
                }
                
                
            }

            // Losing the current target immediately retargets to the nearest unit left; if none
            // remain, the target stays null.
            if (m_goMyTarget != null)
            {
                if (Other.transform == m_goMyTarget.transform)
                {
                    m_goMyTarget = null;
                    FindMyNewTarget();
                }
            }

        }
    }

    void FindMyNewTarget()
    {
        float fDistance = 0.0f;
        // Start value for the nearest-distance search; a unit farther than this is never chosen.
        float fNearDistance = 99999.0f;
        int iNearIndex = -1;
        for (int i = 0; i < m_goMyTargetList.Count; )
        {
            if (m_goMyTargetList[i] == null)
            {
                m_goMyTargetList.Remove(m_goMyTargetList[i]);
            }
            else
            {
                fDistance = Vector3.Distance(transform.position, m_goMyTargetList[i].transform.position);
                if (fDistance < fNearDistance)
                {
                    fNearDistance = fDistance;
                    iNearIndex = i;
                }
                ++i;
            }

        }

        // An index of -1 means the list was empty after pruning, and m_goMyTarget is left
        // unchanged.
        if (iNearIndex >= 0)
        {
            m_goMyTarget = m_goMyTargetList[iNearIndex];
        }
    }
    void Shoot()
    {


        GameObject go = Instantiate(m_goMyBullet) as GameObject;
        go.name = "Arrow";
        // The bullet is parented to the tower, so it is removed along with the tower.
        go.transform.parent = transform;
        Vector3 dir,wayDir;
        Vector3 v3MyPos = transform.position;
        Vector3 v3MyTargetPos = m_goMyTarget.transform.position;

        // The target's height is flattened to the tower's, so the launch direction is horizontal.
        // The path point sits 0.5 units above the tower.
        v3MyTargetPos.y = v3MyPos.y;
        wayDir = new Vector3(v3MyPos.x ,v3MyPos.y + 0.5f, v3MyPos.z);
        dir = v3MyTargetPos - v3MyPos;
        dir.Normalize();

        // Random.Range(0, 100) returns 0–99, so with m_Critical at 30, values 0–29 give a 30%
        // chance.
        if (Random.Range(0, 100) < m_Critical)
        {
            go.GetComponent<DF_ArrowControl>().SetDir(m_goMyTarget, dir,wayDir ,m_iMyDamage * 2);
        }
        else
        {
            go.GetComponent<DF_ArrowControl>().SetDir(m_goMyTarget, dir,wayDir ,m_iMyDamage);
        }
    }

    public void InAura ()
    {
        // The flag stops repeated calls from compounding. With damage 15 and morale 1.2, one call
        // gives 18.
        if (m_bInAura == false)
        {
            m_bInAura = true;
            m_iMyDamage = (int)(m_iMyDamage * m_fMorale);
        }
    }

    public void OutAura()
    {
        if (m_bInAura)
        {
            m_bInAura = false;
            // Restores the stored base damage rather than dividing, which avoids rounding drift
            // from the int cast.
            m_iMyDamage = m_iMyOrgDamage;
        }
    }
}
