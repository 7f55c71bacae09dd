/*
 * A breakable box that is destroyed after three left-click hits. Each click casts a ray from the
 * main camera through the cursor, and a hit on this object spawns sparks at the hit point and
 * replaces the floating hint above the box with the next one from TouchMessage. Start must run
 * first so the camera and first hint exist.
 */
using UnityEngine;

public class DF_FrozenBox : MonoBehaviour
{
	public GameObject[] TouchMessage ;
	public GameObject m_goMyCamera = null;
	private bool m_bHitable = true;
	public LayerMask Pickmask;
	
	private Ray rayMouse;     
	private RaycastHit hit;
	
	private int m_iHitCount = 0;
	private float m_fFlipTime = 0.0f;
	private int m_iFlipNum = 0;
	private Vector3 m_screenPos = new Vector3();
	
	private GameObject m_TouchEff = null;
	
	private void Start()
	{
		m_goMyCamera = GameObject.Find("Main Camera");
		// TouchMessage needs at least three entries, and index 2 is shown before any hit.
		m_TouchEff = Instantiate(TouchMessage[2]) as GameObject;
		m_TouchEff.transform.position = new Vector3(transform.position.x,transform.position.y + 1.5f,transform.position.z);
		m_TouchEff.transform.parent = transform;
	}
	
	private void Update()
	{
		if(m_bHitable)
		{
			if(Input.GetKeyDown(KeyCode.Mouse0))
			{
				rayMouse = m_goMyCamera.camera.ScreenPointToRay(Input.mousePosition); 
				if (Physics.Raycast(rayMouse, out hit, 1000, Pickmask))
				{
					if(hit.transform == transform)
					{
						m_iHitCount += 1 ;
						if(m_iHitCount > 3)
						{
							m_iHitCount = 3;
						}
						
						m_bHitable = false ;
						
						
						GameObject goSpark = Instantiate(Resources.Load("Effect/Sparks")) as GameObject;
						goSpark.transform.position = hit.point;
						
						Destroy(m_TouchEff);
						if(m_iHitCount<3)
						{
							// The hint index counts down: after one hit it is 1, after two it is
							// 0, and after the third no hint is made.
							m_TouchEff = Instantiate(TouchMessage[2-m_iHitCount]) as GameObject;
							m_TouchEff.transform.position = new Vector3(transform.position.x,transform.position.y + 2,transform.position.z);
							m_TouchEff.transform.parent = transform;
						}
					}
				}
			}
		}
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{
			m_bHitable = true;
		}
		
		if(m_iHitCount >= 3)
		{
			// This runs in the same frame as the third hit.
			Destroy(gameObject);
		}
		
		m_fFlipTime += Time.deltaTime;
		
		// m_iFlipNum alternates between 0 and 1 about every 0.4 seconds.
		if(m_fFlipTime >= 0.4f)
		{
			m_fFlipTime = 0.0f;
			m_iFlipNum += 1 ; 
			m_iFlipNum %= 2;
		}
	}
}
