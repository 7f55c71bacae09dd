/*
 * Shows each StageIntro texture for about three seconds in order. After the last one it clears the
 * intro flags on MyMng and its UI, then destroys its own object.
 */
using UnityEngine;

public class DF_StageIntro : MonoBehaviour 
{
	public Texture2D [] StageIntro;
	
	int m_iMyTotalCount = 0;
	int m_iCurPicNum = 0;
	float m_fCurViewTime = 0.0f;
	bool m_bDestroy = false;
	
	public DF_MonsterManager MyMng;
	
	// Use this for initialization
	void Start () 
	{
		m_iMyTotalCount = StageIntro.Length;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!m_bDestroy)
		{
			m_fCurViewTime += Time.deltaTime;
			
			if(m_fCurViewTime > 3.0f)
			{
				m_fCurViewTime = 0.0f;
				m_iCurPicNum++;
				
				if(m_iCurPicNum >= m_iMyTotalCount)
				{
					m_bDestroy = true;
					
					MyMng.m_bIntro = false;
					MyMng.m_MyUI.m_bIntro = false;
					
					Destroy(this.gameObject);
				}
			}
		}
	}
	
	void OnGUI()
	{
		if(m_bDestroy)
		{
			return;	
		}
		
		GUI.depth = 0;
		
		float x = 960.0f;
		float y = 640.0f;
		// Draws in 960x640 design units scaled to the screen, so the Rect at y 233 with height 407
		// reaches the bottom edge.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / x, Screen.height / y, 1)); 	
		
		GUI.DrawTexture(new Rect(0,233,960,407),StageIntro[m_iCurPicNum]);
	}
}
