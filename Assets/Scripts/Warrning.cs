/*
 * Shows m_MyContents across the screen centre for two seconds. It then fades over one second while
 * rising 100 pixels per second, and the object destroys itself once alpha drops below zero.
 */
using UnityEngine;

public class Warrning : MonoBehaviour {
	
	public GUIStyle m_MyStyle;	//사용하는 폰트는 동일하다.

	public string m_MyContents;
	
	Rect			m_MyRect;
	float			m_fWaittingTime;
	float 			m_fAlpha = 1;
	bool			m_bAutoDestroy = false;
	
	// Use this for initialization
	void Start () 
	{
		m_MyRect = new Rect(50,(Screen.height)/2-25,Screen.width-100,50);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(m_bAutoDestroy == false)
		{
			m_fWaittingTime+=Time.deltaTime;
			if(m_fWaittingTime>= 2)
			{
				m_bAutoDestroy = true;
			}
		}
		else
		{
			m_fAlpha-=(Time.deltaTime/1);
			m_MyRect.y -= Time.deltaTime * 100;
			if(m_fAlpha<0)
			{
				Destroy(gameObject);
			}
		}
		 
	}
	
	void OnGUI()
	{
		GUI.color = new Color(1,1,1,m_fAlpha);
		GUI.Label(m_MyRect, m_MyContents, m_MyStyle );
	}
	
	public void SetColor(string strColor)
	{
		// Any other name leaves the style colour unchanged.
		if(strColor == "Blue")
			m_MyStyle.normal.textColor = new Color(0,0,1,1);
		
		if(strColor=="Green")
			m_MyStyle.normal.textColor = new Color(0,1,0,1);
	}
}
