/*
 * Turns a tower toward a requested direction over several frames and plays its firing animation.
 * SetDir stores the signed angle between the tower's facing axis and the target. Update then
 * rotates about the up axis at up to 360 degrees per second until that remaining angle reaches
 * zero.
 */
using UnityEngine;

public class DF_TowerDirection : MonoBehaviour {

	float m_fTargetRot;

	/// <summary>
	/// Chooses the facing axis in SetDir: 1 uses transform.forward, and any other value uses
	/// -transform.up.
	/// </summary>
	public int iType;

	// Use this for initialization
	void Start () {
		if( animation["Take 001"] != null )
		{			
			animation["Take 001"].speed = 3.0f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if( m_fTargetRot != 0)
		{			
			float fRot = ( 360.0f ) * Time.deltaTime;
			if( m_fTargetRot < 0 )
			{
				if (-m_fTargetRot < fRot )
				{
					// The last step is clamped so the turn stops exactly on target.
					fRot = -m_fTargetRot;
					m_fTargetRot =0;
				}
				else
					m_fTargetRot += fRot * 1;
				
				transform.Rotate( Vector3.up * fRot );
				
				
			}
			else if ( m_fTargetRot >0 )
			{
				if (m_fTargetRot < fRot )
				{
					fRot = m_fTargetRot;
					m_fTargetRot =0;
				}
				else
					m_fTargetRot -= fRot* 1;			
				
				transform.Rotate(Vector3.up * -fRot );
				
				
				
			}
		}		
	}
	
	
	public void SetDir( Vector3 vTargetDir )
	{
		if( iType == 1 )
		{
			Vector3 vCurDir = transform.forward;	
			float fTargetAngle = Vector3.Angle( vTargetDir, vCurDir );
			
			// A target on the right side makes the angle negative, which Update turns as a
			// positive rotation about up.
			if( Vector3.Dot( transform.right, vTargetDir ) >0 )
				fTargetAngle = fTargetAngle*-1;
							
			m_fTargetRot = fTargetAngle;
		}
		else
		{
			Vector3 vCurDir = -transform.up;	
			float fTargetAngle = Vector3.Angle( vTargetDir, vCurDir );
			
			if( Vector3.Dot( transform.right, vTargetDir ) >0 )
				fTargetAngle = fTargetAngle*-1;
							
			m_fTargetRot = fTargetAngle;
		}
	}	
	
	public void Shoot()
	{
		animation.Play( "Take 001" );
	}
}
