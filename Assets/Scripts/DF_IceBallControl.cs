/*
 * Moves a projectile along a set direction each frame, destroys it once it has travelled more than
 * 20 units or its target is gone, and spawns goEff where it stood when it is destroyed.
 */
using UnityEngine;

public class DF_IceBallControl : MonoBehaviour 
{
	public float m_fSpeed = 1.0f;
	public GameObject goEff;
	public DF_SoundManager m_MySndMng;
	
	public int m_iMyDamage;
	public float m_fSlowTime = 3.0f;
	public float m_fSlow = 0.5f;
	
	bool m_bMove = false;
	Vector3 m_vMyDir;

	float m_fDist = 0;
	
	public GameObject m_goMyTarget;
	
	void Start () 
	{
		m_MySndMng = GameObject.Find("SoundManager").GetComponent<DF_SoundManager>();
		m_MySndMng.PlaySound("ShootIce");
	}
	
	void Update () 
	{
		// Distance this frame; m_fDist adds these up, so at speed 1 the ball passes the 20-unit
		// limit after just over 20 seconds.
		float fDist = Time.deltaTime * m_fSpeed;
		transform.Translate(m_vMyDir * fDist, Space.World);
		
		m_fDist += fDist;
		
		if(m_fDist > 20 || m_goMyTarget == null)
		{
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Until this runs the direction is zero, so Update moves nothing, and with no target set the
	/// next Update destroys the ball.
	/// </summary>
	public void SetDir(GameObject goMyTarget, Vector3 vDir, Vector3 vStartPos, int iDamage)
	{
		m_goMyTarget = goMyTarget;
		m_iMyDamage = iDamage;
		transform.position = vStartPos;
		
		m_vMyDir = vDir;
		
		m_bMove = true;
	}
	
	void OnDestroy()
	{
		GameObject goEffTemp = (GameObject)GameObject.Instantiate(goEff);
		goEffTemp.transform.position = transform.position;
	}
}
