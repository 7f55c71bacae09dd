/*
 * Stays in the damage state for 0.1 seconds, then clears m_bDamage and destroys its object 0.5
 * seconds later, about 0.6 seconds in all.
 */
using UnityEngine;

public class DF_ZoneDamage : MonoBehaviour 
{
	const float fDamageTime = 0.1f;

	float m_fDamageTime = 0.0f;

	public int m_iMyDamage = 0;
	public bool m_bDamage = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (m_bDamage)
		{
			m_fDamageTime += Time.deltaTime;
			
			if (m_fDamageTime >= fDamageTime)
			{
				// Resetting the timer makes the 0.5-second wait start from the moment damage ends.
				m_fDamageTime = 0.0f;
				m_bDamage = false;
			}
		}
		else
		{
			m_fDamageTime += Time.deltaTime;
				
			if (m_fDamageTime >= 0.5f) 
			{
				Destroy(gameObject);
			}
		}
	}
}
