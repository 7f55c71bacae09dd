/*
 * Shows or hides this tower's DF_TowerControl UI on mouse clicks. On a left click in the normal
 * play state, while the hero is not being touched, it raycasts from the main camera against
 * Pickmask. The UI shows only when the hit collider's parent is this object; any other hit or a
 * miss hides it.
 */
using UnityEngine;

public class DF_TowerUI : MonoBehaviour {
	
	public GameObject m_goMyCamera;
	public LayerMask Pickmask;	
	Ray rayMouse;
	RaycastHit hit;
	
	private  DF_PlayMain m_MyMain;
	private  DF_HeroCtrl m_MyHero;
						
	// Use this for initialization
	void Start () {
		m_goMyCamera = GameObject.Find( "Main Camera" );
		m_MyMain = GameObject.Find("PlayProcess").GetComponent<DF_PlayMain>();	
		m_MyHero = GameObject.Find("Hero").GetComponent<DF_HeroCtrl>();				
	}

	// Update is called once per frame
	void Update () {		
		
		
		if( m_MyMain.GetNormalState() && m_MyHero.GetTouching() == false)
		{
		   if( Input.GetKeyDown( KeyCode.Mouse0 ) )	
		   {		   
				rayMouse = m_goMyCamera.camera.ScreenPointToRay(Input.mousePosition);   
				if( Physics.Raycast( rayMouse, out hit, 1000, Pickmask ) )
				{
					// Needs the hit collider to have a parent; a click on a direct child of this
					// tower counts.
					if( hit.transform.parent.gameObject.transform == gameObject.transform )
					{
						GetComponent<DF_TowerControl>().ShowUI();
					}
					else
					{
						GetComponent<DF_TowerControl>().HideUI();
					}
				}
				else
				{	
					GetComponent<DF_TowerControl>().HideUI();
				}

		   }
		}		
		// Touching the hero hides the UI on every frame.
		if( m_MyHero.GetTouching() == true )
		{
			GetComponent<DF_TowerControl>().HideUI();
		}
	}
}
