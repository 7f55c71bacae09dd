/*
 * Tracks what lies inside a spinning aura and applies its two effects. The aura size sets both the
 * projector's orthographic size and the sphere trigger's radius. The trigger callbacks keep a list
 * of units inside the aura, mark covered tiles as aura zones, and tell a tower's parent control
 * when its touch box enters or leaves. Battle cry stuns and earth shake slows each non-null unit
 * in that list, for durations that UpdateKeepTime can lengthen.
 */
using UnityEngine;
using System.Collections.Generic;

public class DF_Aura : MonoBehaviour {

	public List<GameObject>	m_goMyTargetList;
	
	float	m_fAuraSize = 3.0f;
	
	float m_fBattleCryKeepTime = 1.5f;
	float m_fEarthShakeKeepTime = 2.5f;
	float m_fEarthShakeSpeed = 0.01f;
	
	// Use this for initialization
	void Start () {
		// Start sets only the trigger radius, to 85% of the size (3.0 gives 2.55); the projector
		// keeps its scene value until UpdateAuraSize or SetAuraSize runs.
		this.GetComponent<SphereCollider>().radius = m_fAuraSize*0.85f;
	}
	
	/// <summary>
	/// Names must match exactly, and any other name changes nothing. Durations add up, so a
	/// Battlecry call of 0.5 takes the stun from 1.5 to 2.0 seconds.
	/// </summary>
	public void UpdateKeepTime(string Name, float fTime){
		if(Name == "Battlecry"){
			m_fBattleCryKeepTime += fTime;
		}
		
		if(Name == "Earthshake"){
			m_fEarthShakeKeepTime += fTime;
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the aura turns 25 degrees
		// per second about its local z axis.
		this.transform.Rotate(Vector3.forward*25.0f*Time.deltaTime);
	}
	
	public void UpdateAuraSize(float fSize){
		// UpdateAuraSize adds to the current size while SetAuraSize replaces it; both keep the
		// projector and the trigger radius in step.
		m_fAuraSize += fSize;
		this.GetComponent<Projector>().orthographicSize = m_fAuraSize;
		this.GetComponent<SphereCollider>().radius = m_fAuraSize*0.85f;
	}
	
	public void SetAuraSize(float fSize){
		m_fAuraSize = fSize;
		this.GetComponent<Projector>().orthographicSize = m_fAuraSize;
		this.GetComponent<SphereCollider>().radius = m_fAuraSize*0.85f;
	}
	
	public void OnBattleCry(){
		foreach(GameObject goTarget in m_goMyTargetList){
			if(goTarget != null){
				// Destroyed targets are skipped; every live entry must carry a DF_Monster.
				goTarget.GetComponent<DF_Monster>().OnSturn(m_fBattleCryKeepTime);
			}
		}	
	}
	
	public void OnEarthShake(){
		foreach(GameObject goTarget in m_goMyTargetList){
			if(goTarget != null){
				goTarget.GetComponent<DF_Monster>().OnSlow(m_fEarthShakeKeepTime, m_fEarthShakeSpeed);
			}
		}
	}
	
	void OnTriggerEnter(Collider Other){
		if(Other.gameObject.layer == LayerMask.NameToLayer("Unit")){
			// Adds a unit only if its transform is not already listed, so the list holds no
			// duplicates from Enter.
			if(!TargetExistCheck(Other.transform)){
				// Exception Inside Target
				m_goMyTargetList.Add(Other.gameObject);
			}
		}
		if(Other.gameObject.layer == LayerMask.NameToLayer("Tile")){
			Other.gameObject.GetComponent<DF_Tile>().m_bAurazone = true;
		}
		
		if(Other.gameObject.layer == LayerMask.NameToLayer("TouchBox")){
			Other.gameObject.transform.parent.GetComponent<DF_TowerControl>().InAura();
		}
	}
	
	void OnTriggerStay(Collider Other){
		if(Other.gameObject.layer == LayerMask.NameToLayer("Unit")){
			bool bCheck = true;
			int i = 0;
			// Removing an entry shifts the next one into slot i, so i is not advanced after a
			// removal. The loop stops at the first match; if it finds none, Stay adds the unit
			// that Enter missed.
			while(i<m_goMyTargetList.Count){
				if(m_goMyTargetList[i] == null){
					m_goMyTargetList.Remove(m_goMyTargetList[i]);
				}else{
					if(Other.transform == m_goMyTargetList[i].transform){
						bCheck = false;
						break;
					}
					i++;
				}
			}
			
			if(bCheck){
				m_goMyTargetList.Add(Other.gameObject);
			}
		}
	}
	
	void OnTriggerExit(Collider Other){
		if(Other.gameObject.layer == LayerMask.NameToLayer("Unit")){
			int i = 0;
			// Prunes destroyed entries the same way as Stay and drops the unit that is leaving.
			while(i<m_goMyTargetList.Count){
				if(m_goMyTargetList[i] == null){
					m_goMyTargetList.Remove(m_goMyTargetList[i]);
				}else{
					if(Other.transform == m_goMyTargetList[i].transform){
						m_goMyTargetList.Remove(m_goMyTargetList[i]);
					}
					i++;
				}
			}
		}
		if(Other.gameObject.layer == LayerMask.NameToLayer("Tile")){
			Other.gameObject.GetComponent<DF_Tile>().m_bAurazone = false;
		}
		
		if(Other.gameObject.layer == LayerMask.NameToLayer("TouchBox")){
			Other.gameObject.transform.parent.GetComponent<DF_TowerControl>().OutAura();
		}
	}
	
	/// <summary>
	/// Linear search by transform that skips null entries.
	/// </summary>
	bool TargetExistCheck(Transform tr){
		for(int i=0;i<m_goMyTargetList.Count;i++){
			if(m_goMyTargetList[i] != null){
				if(m_goMyTargetList[i].transform == tr){
					return true;
				}
			}
		}
		return false;
	}
}
