/*
 * Flies a bomb toward its target over the ground plane. On its first trigger contact it spawns
 * goEff at the target's position, passes its damage to that effect's DF_ZoneDamage, destroys
 * itself and plays the hit sound. Like the arrow, it is removed after more than 20 units of travel
 * or once the target is gone, and SetDir sets its target, heading, start point and damage.
 */
using UnityEngine;

public class DF_BombControl : MonoBehaviour {
	
	public GameObject goEff;
	
	private bool	    m_bMove;
	private Vector3		m_vMyDir;
	
	public GameObject	m_goMyTarget;
	
	public float		m_fSpeed = 1.0f;
	
	private float		m_fDist = 0.0f;
	
	public  DF_SoundManager	m_MySndMng;
	
	public int 			m_iMyDamage;
	
	// Use this for initialization
	void Start () {
		m_MySndMng = GameObject.Find("SoundManager").GetComponent<DF_SoundManager>();
		m_MySndMng.PlaySound("ShootBomb");
	}
	
	// Update is called once per frame
	void Update () {
			if(m_goMyTarget!=null) {
				Vector3 vMyPos;
				Vector3 vTagPos;
				Vector3 vLook;
				
				vMyPos = transform.position;
				vMyPos.y = 0.0f;
				vTagPos= m_goMyTarget.transform.position;
				vTagPos.y = 0.0f;
				vLook  = vTagPos-vMyPos;
				vLook.Normalize();
				
				m_vMyDir = vLook;
				
				// Here the transform's forward axis points opposite the travel heading.
				transform.forward = -m_vMyDir;
			}
			
			float fDist = Time.deltaTime*m_fSpeed;
			transform.Translate(m_vMyDir*(fDist), Space.World);
			
			m_fDist+=fDist;
			if(m_fDist>20.0f || m_goMyTarget==null) {
				Destroy(gameObject);	
			}
	}
	
	void OnTriggerEnter(Collider Other) {
		
		OnExplode();
		HitSoundPlay();
	}
	
	public void SetDir(GameObject goMyTarget, Vector3 vDir, Vector3 vStartPos, int iDamage) {
		m_goMyTarget 	= goMyTarget;
		m_iMyDamage		= iDamage;
		transform.position = vStartPos;
		m_vMyDir = vDir;
		m_bMove = true;
	}
	
	public void OnExplode() {
		
		// Without a target nothing is spawned and the bomb is not destroyed here; the next Update
		// removes it because the target is null.
		if(m_goMyTarget!=null) {
			GameObject go;
			
			go = Instantiate(goEff) as GameObject;
			go.transform.position = m_goMyTarget.transform.position;
			go.GetComponent<DF_ZoneDamage>().m_iMyDamage = m_iMyDamage;
			Destroy(gameObject);
		}
	}
	
	public void HitSoundPlay() {
		m_MySndMng.PlaySound("HitBomb");	
	}
}
