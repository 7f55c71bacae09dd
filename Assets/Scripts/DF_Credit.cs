/*
 * Scrolls 13 stacked 960x640 credit pages up over a background. It waits 5 seconds after the end
 * and then loads the Start scene; Skip loads that scene at once.
 */
using UnityEngine;

public class DF_Credit : MonoBehaviour
{
	private float	m_fHeight = 0.0f;

	private bool	m_bEnd = false;
	private bool	m_bToTitle = false;

	private float	m_fEndTime = 0.0f;

	public GUIStyle m_btnTitle;
	public GameObject	Loading;

	public Texture2D	BG;
	public Texture2D[]	CreditList;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_bToTitle)
			return;

		if(m_bEnd)
		{
			m_fEndTime += Time.deltaTime;

			if(m_fEndTime >= 5.0f)
			{
				Instantiate(Loading);
				Application.LoadLevelAsync("Start");

				m_bToTitle = true;
			}
		}
		else
		{
			// Moves up 100 units per second; -7680 is 12 pages of 640, reached after 76.8 seconds
			// when the last page sits at the top.
			m_fHeight -= Time.deltaTime * 100.0f;
			
			if(m_fHeight < -7680.0f)
				m_bEnd = true;
		}
	}
	
	void OnGUI()
	{
		float	fWidth = 960.0f;
		float	fHeight = 640.0f;
		
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / fWidth, Screen.height / fHeight, 1.0f));

		GUI.DrawTexture(new Rect(0.0f,0.0f,960.0f,640.0f),BG);

		float	fViewY = m_fHeight;

		for(int i = 0;i < 13; i++)
		{
			fViewY = m_fHeight + (i * 640.0f);

			// Only pages that overlap the 640-high view are drawn.
			if(fViewY > -640 && fViewY < 640)
				GUI.DrawTexture(new Rect(0.0f,fViewY,960.0f,640.0f),CreditList[i]);
		}

		// Skip
		if(GUI.Button(new Rect(10.0f,10.0f,123.0f,62.0f),string.Empty,m_btnTitle) && !m_bToTitle)
		{
			Instantiate(Loading);
			Application.LoadLevelAsync("Start");

			m_bToTitle = true;
		}
	}
}
