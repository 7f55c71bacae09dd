/*
 * Draws a lightning beam from a fixed start point to a target monster while the target exists and
 * stays within m_fMaxDist. Init must be called right after spawning: it stores the target, the
 * range and the damage, and it places the beam. Start only places the effect over the target if
 * Init has already run. Each frame Update re-aims, re-centres and stretches the beam, swaps in a
 * random animation and deals damage once per second, and it destroys the beam when the target is
 * gone or out of range.
 */
using UnityEngine;

public class DF_Thunder : MonoBehaviour 
{
	const float CHANGETIME = 0.05f;
	const float DAMAGETICK = 1.0f;
	
	public GameObject goEff;
	public DF_SoundManager m_MySndMng;
	
	PackedSprite m_MySprite;
	float m_fCurTime;
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the animations picked are named "0" to
	/// "4".
	/// </summary>
	int m_iTextureCount = 5;
	
	float m_fCurDamageTick = 0;
	float m_fMaxDist;
	float m_fPerDamage;
	Vector3 m_vStart;
	
	GameObject m_goMyTarget;
	GameObject m_goEff;
	
	void Start () 
	{
		// The hit effect is a child of the beam, so it is destroyed with the beam.
		m_goEff = (GameObject)GameObject.Instantiate(goEff);
		m_goEff.transform.parent = gameObject.transform;
		
		if(m_goMyTarget != null)
			m_goEff.transform.position = new Vector3(m_goMyTarget.transform.position.x, m_goMyTarget.transform.position.y + 0.3f, m_goMyTarget.transform.position.z);
		
		m_MySprite = GetComponent<PackedSprite>();
		
		m_MySndMng = GameObject.Find("SoundManager").GetComponent<DF_SoundManager>();
		m_MySndMng.PlaySound("ShootThunder");
	}
	
	void Update () 
	{
		m_fCurTime += Time.deltaTime;
		
		if(m_fCurTime >= CHANGETIME)
		{
			m_fCurTime = 0;
			m_MySprite.PlayAnim(Random.Range(0, m_iTextureCount).ToString());
		}
		
		if(m_goMyTarget != null)
		{
			// Resets to the start point every frame, because the Translate below moves the object
			// to the midpoint of the beam.
			transform.position = m_vStart;
			
			Vector3 posTarget = m_goMyTarget.transform.position;
			// Distance is measured on the horizontal plane by using the start height for the
			// target.
			posTarget.y = m_vStart.y;
			
			float fDist = Vector3.Distance(m_vStart, posTarget);
			
			if(fDist > m_fMaxDist)
			{
				Destroy(this.gameObject);
				return;
			}
			
			Vector3 vDir = posTarget - m_vStart;
			vDir.Normalize();
			
			// Vector3.Angle is unsigned; the dot product with right gives the sign, so the beam
			// turns about the world Y axis toward the target whichever side it is on.
			float angle = Vector3.Angle(transform.forward, vDir);
			if(Vector3.Dot(transform.right, vDir) < 0)
				angle = -angle;
			
			transform.Rotate(Vector3.up * angle, Space.World);
			
			// Centres the beam halfway along its length; e.g. a target 10 units away puts it 5
			// units out, with scale x 3 and z 5 below.
			transform.Translate(vDir * (fDist / 2), Space.World);
			
			transform.localScale = new Vector3(1 + (fDist / 5),transform.localScale.y, (fDist / 2)); 
			
			m_fCurDamageTick += Time.deltaTime;
			
			// Damage comes once per full second of contact, so a beam that breaks sooner deals
			// none.
			if(m_fCurDamageTick >= DAMAGETICK)
			{
				m_fCurDamageTick = 0;
				// The float damage is cut down to an int, e.g. 7.9 deals 7; the target needs a
				// DF_Monster component.
				m_goMyTarget.GetComponent<DF_Monster>().OnDamage((int)m_fPerDamage, false, false);
				m_MySndMng.PlaySound("ShootThunder");
			}
			
			m_goEff.transform.position = new Vector3(m_goMyTarget.transform.position.x, m_goMyTarget.transform.position.y + 0.3f, m_goMyTarget.transform.position.z);
		}
		else
		{
			Destroy(gameObject);
		}
		
	}
	
	/// <summary>
	/// Reads goTarget's position, so the target must not be null. Aiming here uses transform.up and
	/// stretches the y scale, whereas Update uses forward and the x and z scale.
	/// </summary>
	public void Init(Vector3 vStart, GameObject goTarget, float fMaxDist, float fPerDamage)
	{
		m_fMaxDist = fMaxDist;
		m_fPerDamage = fPerDamage;
		
		m_goMyTarget = goTarget;
		m_vStart = vStart;
		
		transform.position = m_vStart;
		
		Vector3 posTarget = m_goMyTarget.transform.position;
		posTarget.y = m_vStart.y;
		
		float fDist = Vector3.Distance(m_vStart, posTarget);
		
		if(fDist > m_fMaxDist)
		{
			Destroy(this.gameObject);
			return;
		}
		
		Vector3 vDir = posTarget - m_vStart;
		vDir.Normalize();
		
		float angle = Vector3.Angle(transform.up, vDir);
		
		if(Vector3.Dot(transform.right, vDir) < 0)
			angle = -angle;

		transform.Rotate(Vector3.up * angle, Space.World);
		
		transform.Translate(vDir * (fDist / 2), Space.World);
		transform.localScale = new Vector3(transform.localScale.x, (fDist / 2),transform.localScale.z); 
	}
	
	void SetState()
	{
	}
}
