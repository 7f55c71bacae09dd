/*
 * Guards the princess. The first unit that reaches the castle while she is home makes her follow
 * it, spawns a damage effect and plays "Fail". Every unit that enters is then sent back home. When
 * the princess returns and is following no one, she is set home and the castle counts her as
 * present again.
 */
using UnityEngine;

public class DF_Castle : MonoBehaviour {

	public GameObject DamageEffect;
	public GameObject CreatePosition;
	public GameObject m_MyPrincess;
	
	public DF_SoundManager m_MySndMng;
	
	TestPlayUI	m_MyUI;
	
	bool m_bExistPrincess = true;
	
	/// <summary>
	/// Also hands the UI to the princess, so both share the same UI reference.
	/// </summary>
	public void RefUI(TestPlayUI UI){
		m_MyUI = UI;
		m_MyPrincess.GetComponent<DF_Princess>().m_MyUI = UI;
	}

	void Start () {
	}
	
	void Update () {
	}
	
	public void PrincessState(bool bState){
		m_bExistPrincess = bState;
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.layer == LayerMask.NameToLayer("Unit")){
			if(m_bExistPrincess){
				// The flag is cleared before Follow, so later units are only sent home and cannot
				// take her again.
				m_bExistPrincess = false;
				m_MyPrincess.GetComponent<DF_Princess>().Follow(other.gameObject, false);
				
				GameObject effect = (GameObject)Instantiate(DamageEffect);
				effect.transform.position = other.transform.position;
				m_MySndMng.PlaySound("Fail");
				other.gameObject.GetComponent<DF_Monster>().OnChangeMode("BackHome");
			}else{
				other.gameObject.GetComponent<DF_Monster>().OnChangeMode("BackHome");
			}
		}
		
		if(!m_bExistPrincess && other.gameObject.layer == LayerMask.NameToLayer("Princess") && !other.gameObject.GetComponent<DF_Princess>().GetFollowState()){
			m_bExistPrincess = true;
			other.gameObject.GetComponent<DF_Princess>().SetHome();
		}
	}
	
	void OnTriggerStay(Collider other){
		// Repeating the check in Stay catches a princess who is already inside the trigger when
		// she stops following.
		if(!m_bExistPrincess && other.gameObject.layer == LayerMask.NameToLayer("Princess") && !other.gameObject.GetComponent<DF_Princess>().GetFollowState()){
			m_bExistPrincess = true;
			other.gameObject.GetComponent<DF_Princess>().SetHome();
		}
	}
	
	public Vector3 GetCreatePosition(){
		return CreatePosition.transform.position;
	}
}
