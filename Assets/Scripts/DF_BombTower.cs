/*
 * Runs a bomb tower. On Awake it reads damage, firing delay and range from the scene's
 * DF_DataBase, sizes its trigger sphere and area marker, and applies addon bonuses. Units on the
 * "Unit" layer inside the trigger are kept in a list, and the nearest one becomes the target.
 * While the tower control's state is "Wait", a Bomb prefab is launched at that target every
 * m_fAttackDelay seconds. InAura and OutAura switch damage between the morale-boosted value and
 * the stored one.
 */
using UnityEngine;
using System.Collections.Generic;

public class DF_BombTower : MonoBehaviour {
	public  GameObject  m_goMyBullet;
	
	private DF_TowerDirection m_MyDirection;
	
	public DF_TowerControl m_MyTowerCtrl;
	
	private int m_iCurGrade;
	
	public int   m_iMyDamage;
	private int   m_iMyOrgDamage;
	private float m_fAttackDelay;
	private float m_fAttackTime;
	
	public List<GameObject> m_goMyTargetList;
	private GameObject		m_goMyTarget;
	private bool			m_bInAura;
	
	private DF_DataBase		m_MyDB;
	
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
			// The morale multiplier is 1 plus the table entry for the current Morale skill level;
			// an entry of 0.2 gives 1.2.
			m_fMorale = 1.0f+m_MyDB.MoraleLevelData[m_MyDB.GetCurSkill("Morale")];
			
			m_iCurGrade = m_MyTowerCtrl.m_iGrade;
		
			m_iMyDamage     = m_MyDB.TowerBombDamageList[m_MyDB.GetTowerStat("Bomb", "Damage")];
			m_iMyOrgDamage  = m_iMyDamage;
			// The delay in seconds is 6 minus a tenth of the speed entry: an entry of 30 gives 3
			// seconds, which addon 2 halves to 1.5.
			m_fAttackDelay  = 6.0f-m_MyDB.TowerBombSpeedList[m_MyDB.GetTowerStat("Bomb", "Speed")]/10.0f;
			
			// Range entries are in tenths: 45 gives a trigger radius of 4.5, and the area marker
			// is scaled to the diameter, 9, keeping its height.
			float fCurRange = m_MyDB.TowerBombRangeList[m_MyDB.GetTowerStat("Bomb", "Range")]/10.0f;
			
			GetComponent<SphereCollider>().radius = fCurRange;
			
			m_MyTowerCtrl.m_goMyArea.transform.localScale = new Vector3(fCurRange*2.0f, m_MyTowerCtrl.m_goMyArea.transform.localScale.y, fCurRange*2.0f);
			
			int iCheckAddon;			
			
			iCheckAddon= m_MyDB.GetAddonState("Bomb", 1);
			if(iCheckAddon==1) {
				// Addon 1 raises damage by half, truncated (75 becomes 112), and the original is
				// updated too so that OutAura restores the boosted value.
				m_iMyDamage = (int)(m_iMyDamage * 1.5f);
				m_iMyOrgDamage = m_iMyDamage;
			}
			
			iCheckAddon= m_MyDB.GetAddonState("Bomb", 2);
			if(iCheckAddon==1) {
				m_fAttackDelay = m_fAttackDelay * 0.5f;
			}
			
			iCheckAddon= m_MyDB.GetAddonState("Bomb", 3);
			if(iCheckAddon==1) {
				
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// If Awake found no DF_DataBase object, setup is retried every frame until one exists.
		if(m_MyDB==null) {
			InitDB();	
		}
		
		if(m_MyTowerCtrl.bGameOver()) {
			
			return;
		}
		
		if(m_MyDirection==null) {
			m_MyDirection = transform.gameObject.GetComponentInChildren<DF_TowerDirection>(); 		
		}
		
		if(m_iCurGrade != m_MyTowerCtrl.m_iGrade) {
			Upgrade();	
			Debug.Log("Upgrade"+m_iCurGrade);
		}
		
		
		// Firing needs both the Wait state and a target; while either is missing, the timer keeps
		// its value.
		if(m_MyTowerCtrl.m_MyTS=="Wait" && m_goMyTarget!=null) {
			m_fAttackTime += Time.deltaTime;
			
			if(m_fAttackTime >= m_fAttackDelay){
				m_fAttackTime = 0.0f;
				Shoot();
			}
			
			// From halfway through each cycle the turret turns toward the target's flattened
			// position; right after a shot the timer is zero, so it holds still for the first
			// half.
			if(m_fAttackTime >= m_fAttackDelay/2.0f){
				
				Vector3 vLook;
				Vector3 vPos;
				Vector3 vTarget;
			
				vPos    = transform.position;
				vTarget = m_goMyTarget.transform.position;
				vTarget.y = vPos.y;
				
				vLook = vTarget-vPos;
				vLook.Normalize();
			
				m_MyDirection.SetDir(vLook);
			}
		}
	}
	
	void Upgrade() {
		m_iCurGrade = m_MyTowerCtrl.m_iGrade;
		
	}
	
	/// <summary>
	/// Units entering outside the Wait state are skipped here but picked up later by OnTriggerStay,
	/// which runs while they remain inside.
	/// </summary>
	void OnTriggerEnter(Collider Other) {
		
		if(m_MyTowerCtrl.m_MyTS != "Wait") { return; }
		
		if (Other.gameObject.layer == LayerMask.NameToLayer("Unit")) {
			m_goMyTargetList.Add(Other.gameObject);
			
			if(m_goMyTarget==null) {
				FindMyNewTarget();
			}
		}
	}
	
	void OnTriggerStay(Collider Other) {
		
		if(m_MyTowerCtrl.m_MyTS != "Wait") { return; }
		
		if (Other.gameObject.layer == LayerMask.NameToLayer("Unit")) {
			
			// The unit is added only if it is not already listed, and destroyed entries are
			// dropped on the way; ii-- keeps the index on the element that slid into the removed
			// slot.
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
			
			if(m_goMyTarget==null) {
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
			
			// Losing the current target reselects the nearest unit left in the list, or leaves
			// none if the list is empty.
			if(m_goMyTarget!=null && Other.transform == m_goMyTarget.transform) {
				m_goMyTarget = null;
				FindMyNewTarget();
			}
		}
	}
	
	/// <summary>
	/// Picks the listed unit nearest in 3D distance, pruning destroyed entries; with nothing left,
	/// iIndex stays -1 and m_goMyTarget is unchanged.
	/// </summary>
	void FindMyNewTarget() {
		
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
				
				if(fDist < fMin) {
					fMin = fDist;
					iIndex = ii;
				}
			}
		}
		
		if(iIndex>=0) {
			m_goMyTarget = m_goMyTargetList[iIndex];
		}
	}
	
	void Shoot() {
		
		// The bomb is loaded from a Resources folder and parented to the tower; it starts half a
		// unit above the tower centre, aimed along the flattened line to the target.
		GameObject goBomb = Instantiate(Resources.Load("Bomb")) as GameObject;
		goBomb.name = "Bomb";
		goBomb.transform.parent = transform;
		
		Vector3 vStartPos, vLook;
		Vector3 vCurPos= transform.position;
		Vector3 vTargetPos = m_goMyTarget.transform.position;
		
		vTargetPos.y = vCurPos.y;
		
		vStartPos = new Vector3(vCurPos.x, (vCurPos.y+0.5f), vCurPos.z);
		
		vLook = vTargetPos-vCurPos;
		vLook.Normalize();
		
		goBomb.GetComponent<DF_BombControl>().SetDir(m_goMyTarget, vLook, vStartPos, m_iMyDamage);
	}
	
	/// <summary>
	/// m_bInAura makes repeated calls multiply only once (100 at morale 1.2 becomes 120), and
	/// OutAura resets to the stored original rather than dividing.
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
