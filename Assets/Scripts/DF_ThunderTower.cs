/*
 * Runs a thunder tower that can hold several targets at once. Its slot count comes from
 * m_iGradeTargetCont at the tower grade stored in DF_DataBase, and two parallel arrays pair each
 * target slot with the bolt fired at it. Trigger callbacks keep a list of units and fill empty
 * slots with the nearest unit not already targeted. In the Wait state, each time the timer reaches
 * m_fAttackDelay, one bolt is fired at the first slot that has a target but no bolt. The Frozen
 * state destroys every bolt.
 */
using UnityEngine;
using System.Collections.Generic;

public class DF_ThunderTower : MonoBehaviour {
	public  GameObject  m_goMyBullet;
	
	public DF_TowerControl m_MyTowerCtrl;
	
	private int m_iCurGrade;
	
	public int   m_iMyDamage;
	private int   m_iMyOrgDamage;
	
	private float m_fAttackDelay;
	private float m_fAttackTime;
	
	public float  m_fMyRange;
	
	public  List<GameObject> m_goMyTargetList;
	private GameObject[]	 m_goMyTarget;
	private GameObject[] 	 m_goThunder;
	
	public int[]			m_iGradeTargetCont;
	
	private int				m_iMaxTarget;
	
	private bool			m_bInAura;
	
	private DF_DataBase		m_MyDB;	
	
	/// <summary>
	/// This is the percent chance that a shot deals double damage: 0 unless addon 3 sets it to 30.
	/// </summary>
	private int   			m_Critical;
	
	public float 			m_fMorale = 1.5f;
	
	void Start () {

	}

	void Awake() {
		InitDB();
	}
	
	void InitDB() {
		
		GameObject goDB;
		
		goDB = GameObject.Find("DF_DataBase");
		
		if(goDB!=null) {
			m_MyDB = goDB.GetComponent<DF_DataBase>();
			m_fMorale = 1.0f+m_MyDB.MoraleLevelData[m_MyDB.GetCurSkill("Morale")];			
			
			m_iCurGrade = m_MyDB.GetTowerGrade("Thunder");
			
			m_iMyDamage     = m_MyDB.TowerThunderDamageList[m_MyDB.GetTowerStat("Thunder", "Damage")];
			m_iMyOrgDamage	= m_iMyDamage;
			
			// The delay is 6 minus a tenth of the table entry picked by the "Count" stat: an entry
			// of 10 gives 5 seconds.
			m_fAttackDelay  = 6.0f-m_MyDB.TowerThunderSpeedList[m_MyDB.GetTowerStat("Thunder", "Count")]/10.0f;
			m_fMyRange = m_MyDB.TowerThunderRangeList[m_MyDB.GetTowerStat("Thunder", "Range")]/10.0f;
			
			GetComponent<SphereCollider>().radius = m_fMyRange;
			
			m_MyTowerCtrl.m_goMyArea.transform.localScale = new Vector3(m_fMyRange*2.0f, m_MyTowerCtrl.m_goMyArea.transform.localScale.y, m_fMyRange*2.0f);
				
			// The slot arrays are sized once from the grade table: grade 1 with m_iGradeTargetCont
			// {1, 2, 3} gives two slots.
			m_iMaxTarget = m_iGradeTargetCont[m_iCurGrade];
			
			m_goMyTarget = new GameObject[m_iMaxTarget];
			m_goThunder = new GameObject[m_iMaxTarget];
			
			int iCheckAddon;
			
			iCheckAddon= m_MyDB.GetAddonState("Thunder", 1);
			if(iCheckAddon==1) {
				m_iMyDamage = (int)(m_iMyDamage * 1.5f);
				m_iMyOrgDamage = m_iMyDamage;
			}
			
			iCheckAddon= m_MyDB.GetAddonState("Thunder", 2);
			if(iCheckAddon==1) {
			}
			
			iCheckAddon= m_MyDB.GetAddonState("Thunder", 3);
			if(iCheckAddon==1) {
				m_Critical = 30;
			}
		}		
	}
	
	// Update is called once per frame
	void Update () {
		if(m_MyDB==null) {
			InitDB();	
		}
		
		if(m_MyTowerCtrl.bGameOver()) {
			
			return;
		}
		
		if(m_iCurGrade != m_MyTowerCtrl.m_iGrade) {
			Upgrade();	
		}
		
		// The timer runs in Wait even without targets and resets whenever it reaches the delay,
		// even if Shoot finds nothing to fire at; a full cycle then passes before the next try.
		if(m_MyTowerCtrl.m_MyTS=="Wait") {
			m_fAttackTime += Time.deltaTime;
			
			if(m_fAttackTime >= m_fAttackDelay){
				m_fAttackTime = 0.0f;
				Shoot();
			}
		}
		
		
		// Frozen clears all live bolts but keeps the targets in their slots.
		if(m_MyTowerCtrl.m_MyTS=="Frozen") {
			if(bCheckThunderExist()) {
				DestroyAllThunder();
			}
		}
	}
	
	bool bCheckThunderExist() {
		
		foreach(GameObject goTarget in m_goThunder) {
			if(goTarget!=null) {
				return true;	
			}
		}
		
		return false;
	}
	
	void DestroyAllThunder() {
		foreach(GameObject goTarget in m_goThunder) {
			Destroy(goTarget);				
		}
	}
	
	void Upgrade() {
	}
	
	void OnTriggerEnter(Collider Other) {
		
		if(m_MyTowerCtrl.m_MyTS != "Wait") { return; }
		
		if (Other.gameObject.layer == LayerMask.NameToLayer("Unit")) {
			m_goMyTargetList.Add(Other.gameObject);
			
			// A new unit starts a search only when some slot is empty; otherwise it just waits in
			// the list.
			if(TargettingLeft()) {
				FindMyNewTarget();	
			}
		}
	}
	
	void OnTriggerStay(Collider Other) {
		
		if(m_MyTowerCtrl.m_MyTS != "Wait") { return; }
		
		if (Other.gameObject.layer == LayerMask.NameToLayer("Unit")) {
			
			bool bCheck = true;
			
			for(int ii=0;ii<m_goMyTargetList.Count;ii++) {
			
				if(m_goMyTargetList[ii]==null) {
					m_goMyTargetList.Remove(m_goMyTargetList[ii]);
					ii--;
				}
				else {
					if(Other.transform==m_goMyTargetList[ii].transform) {
					
						bCheck = false;
						break;
					}
				}
			}
			
			if(bCheck) {
				m_goMyTargetList.Add(Other.gameObject);
			}
			
			if(TargettingLeft()) {
				FindMyNewTarget();	
			}
		}
	}
	
	void OnTriggerExit(Collider Other) {
		
		if (Other.gameObject.layer == LayerMask.NameToLayer("Unit")) {
			
			for(int ii=0;ii<m_goMyTargetList.Count;ii++) {
				if(m_goMyTargetList[ii]==null) {
					m_goMyTargetList.Remove(m_goMyTargetList[ii]);
					ii--;
				}
				else {
					if(Other.transform==m_goMyTargetList[ii].transform) {
						m_goMyTargetList.Remove(m_goMyTargetList[ii]);
					}
				}
			}
			
			//Remove Target
			if(TargetExistCheck(Other.transform)) {
				FindMyNewTarget();
			}
		}
	}
	
	/// <summary>
	/// Returns true when any slot is empty, so a search could fill it.
	/// </summary>
	bool TargettingLeft() {
		foreach(GameObject goTarget in m_goMyTarget) {
			if(goTarget==null) {
				return true;	
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Clears only the first slot holding this transform and destroys its bolt; true makes
	/// OnTriggerExit search for a replacement.
	/// </summary>
	bool TargetExistCheck(Transform tr) {
		for(int ii=0;ii<m_iMaxTarget;ii++) {
			if(m_goMyTarget[ii]!=null && m_goMyTarget[ii].transform == tr) {
				m_goMyTarget[ii] = null;	
				Destroy(m_goThunder[ii]);
				m_goThunder[ii] = null;
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns the index of the first empty slot, or -1 when all slots are filled.
	/// </summary>
	int TargetBlankNum() {
		int ii = 0;
		
		foreach(GameObject goTarget in m_goMyTarget) {
			if(goTarget==null) {
				return ii;
			}
			ii++;
		}
		
		return -1;
	}
	
	/// <summary>
	/// Fills at most one slot per call: the first empty one gets the nearest listed unit not held
	/// in another slot; with units at distances 3 and 5 and the first already targeted, the one at
	/// 5 is taken.
	/// </summary>
	void FindMyNewTarget() {
		
		int iBlankNum = TargetBlankNum();
		
		if(iBlankNum < 0) {
			return;	
		}
		
		float fDist = 0.0f;
		float fMin  = 99999.0f;
		int   iIndex= -1;
		
		for(int ii=0;ii<m_goMyTargetList.Count;ii++) {
			if(m_goMyTargetList[ii]==null) {
				m_goMyTargetList.Remove(m_goMyTargetList[ii]);
				ii--;
			}
			else {
				fDist = Vector3.Distance(transform.position, m_goMyTargetList[ii].transform.position);
	
				if(!bBeTarget(m_goMyTargetList[ii]) && fDist < fMin) {
					fMin = fDist;
					iIndex = ii;
				}
			}
		}

		if(iIndex>=0) {
			m_goMyTarget[iBlankNum] = m_goMyTargetList[iIndex];
			
			// Any bolt still stored in that slot is destroyed, so the new target starts without
			// one.
			Destroy(m_goThunder[iBlankNum]);
		}
	}
	
	bool bBeTarget(GameObject goTarget) {
		foreach(GameObject goCurTarget in m_goMyTarget) {
			if(goCurTarget!=null && goCurTarget.transform==goTarget.transform ) {			
				return true;	
			}	
		}
		
		return false;
	}
	
	void Shoot() {
		
		int iBlankNum=-1;
		
		// Only slots with a target and no live bolt qualify, so each target has at most one bolt
		// at a time.
		for(int ii=0;ii<m_iMaxTarget;ii++) {
			if(m_goMyTarget[ii]!=null && m_goThunder[ii]==null) {
				iBlankNum = ii;
				break;
			}
		}
			
		if(iBlankNum<0) {
			return;	
		}
		
		m_goThunder[iBlankNum] = Instantiate(m_goMyBullet) as GameObject;
		m_goThunder[iBlankNum].name = "Thunderbolt";
		
		m_goThunder[iBlankNum].transform.parent = transform;
		
		Vector3 vPos = transform.position;
		
		// The bolt starts at the tower's x and z but at a fixed height of 0.5.
		vPos.y = 0.5f;
		
		// With int bounds, Random.Range returns 0 to 99, so m_Critical 30 doubles damage on about
		// 30 percent of shots.
		if(Random.Range(0,100) < m_Critical) {
			m_goThunder[iBlankNum].GetComponent<DF_Thunder>().Init(vPos, m_goMyTarget[iBlankNum], m_fMyRange, m_iMyDamage*2);
		} else {
			m_goThunder[iBlankNum].GetComponent<DF_Thunder>().Init(vPos, m_goMyTarget[iBlankNum], m_fMyRange, m_iMyDamage);
		}
	}
	
	/// <summary>
	/// Morale is applied once per entry into the aura; OutAura restores the stored original.
	/// </summary>
	public void InAura() {
		if(!m_bInAura) {
			m_bInAura = true;
			m_iMyDamage = (int)(m_iMyDamage * m_fMorale);
		}
	}
	
	public void OutAura() {
		if(m_bInAura) {
			m_bInAura = false;
			
			m_iMyDamage = m_iMyOrgDamage;
		}
	}
}
