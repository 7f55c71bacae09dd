/*
 * Shows a sequence of full-screen story pictures with a timed transition between them, and
 * switches background music by picture index. OnNext and OnPrev move the index and start a
 * transition. OnGUI then draws the transition until it ends, after which the new picture becomes
 * the resting one.
 */
using UnityEngine;

public class DF_Story_Viewer : MonoBehaviour {
	public DF_StorySound MySound;
	
	public Texture2D[] PictureList;
	
	private int m_iCurViewNum;
	private int m_iPicCount = 0;
	
	private Texture2D m_MyOldPic;
	private Texture2D m_MyNewPic;
	
	private bool m_bChangePic = false;
	private int m_iChangeType = 0;
	
	private float m_fAlpha = 0f;
	
	private float m_fDist = 0f;
		
	// Use this for initialization
	void Start () {
		// The count ends up equal to PictureList.Length.
		foreach(Texture2D tmpTex in PictureList)
		{
			m_iPicCount ++;
		}
		
		// The index starts at zero, so PictureList must not be empty.
		m_MyNewPic = m_MyOldPic = PictureList[m_iCurViewNum];
		
		MySound.PlayBGM(0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
		// 각 해상도는 960 x 640 이 기본이다.
		float width = 960;
		float height = 640;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,
	                           new Vector3(Screen.width/width, Screen.height/height, 1));
		
		GUI.depth = 1;
		if(!m_bChangePic)
		{
			GUI.DrawTexture(new Rect(0, 0, 960, 640), m_MyOldPic);
		}
		else
		{
			ChangePic(m_iChangeType);
		}
		
	}
	
	void ChangePic(int iType)
	{
		switch(iType)
		{
			case 0 : //페이드 효과
				// Alpha grows only on Repaint, at 0.5 per second, so a fade takes about 2 s.
				if(Event.current.type == EventType.Repaint)
					m_fAlpha += Time.deltaTime * 0.5f;
				GUI.color = new Color(1f, 1f, 1f, 1f - m_fAlpha);
				GUI.DrawTexture(new Rect(0, 0, 960, 640), m_MyOldPic);
				GUI.color = new Color(1f, 1f, 1f, m_fAlpha);
				GUI.DrawTexture(new Rect(0, 0, 960, 640), m_MyNewPic);
				if(m_fAlpha >= 1.0f)
				{
					m_MyOldPic = m_MyNewPic;
					m_bChangePic = false;
					m_fAlpha = 0f;
				}
				break;
			
			case 1 : //Dist 효과
				if(Event.current.type == EventType.Repaint)
					m_fDist += 960 * Time.deltaTime;
				GUI.DrawTexture(new Rect(0, 0, 960, 640), m_MyOldPic);
				GUI.DrawTexture(new Rect(960 - m_fDist, 0, 960, 640), m_MyNewPic);
				if(m_fDist >= 960)
				{
					m_MyOldPic = m_MyNewPic;
					m_bChangePic = false;
					m_fDist = 0f;
				}
				break;
		}
	}
	
	public void OnNext()
	{
		m_iCurViewNum ++;
		m_bChangePic = true;
		// Starting a move mid-transition replaces only the incoming picture. The outgoing picture
		// and the current alpha stay as they are.
		m_MyNewPic = PictureList[m_iCurViewNum];
		
		m_iChangeType = 0;
		
		// Picture 2 uses track 1. Moving forward onto picture 3, or back onto picture 1, restores
		// track 0.
		if(m_iCurViewNum == 2)
		{
			MySound.PlayBGM(1);
		}
		
		if(m_iCurViewNum == 3)
		{
			MySound.PlayBGM(0);
		}
		
	}
	
	public void OnPrev()
	{
		m_iCurViewNum --;
		m_bChangePic = true;
		m_MyNewPic = PictureList[m_iCurViewNum];
		
		m_iChangeType = 0;
		
		if(m_iCurViewNum == 2)
		{
			MySound.PlayBGM(1);
		}
		
		if(m_iCurViewNum == 1)
		{
			MySound.PlayBGM(0);
		}
	}
	public bool Nextable(){
		bool bResult = false;
		if(m_iCurViewNum < m_iPicCount - 1){
			bResult = true;
		}
		
		return bResult;
	}
	public bool Prevable(){
		bool bResult = false;
		if(m_iCurViewNum > 0){
			bResult = true;
		}
		
		return bResult;
	}
}
