/*
 * Pages through tutorial images with Prev and Next buttons and a page counter, and OK saves a
 * "don't show tutorial" choice in PlayerPrefs. In in-game mode, OK stays disabled next to a
 * pulsing light until the last page is reached. Closing clears the tutorial flag on the lobby
 * manager and on the PlayUI object when they exist.
 */
using UnityEngine;

public class DF_LobbyTutorial : MonoBehaviour
{
	public GUIStyle MyFont;

	public	DF_Lobby_Main m_MyMain;

	public	Texture2D		BG;
	public	Texture2D[]		TutorialContents;
	public	GUIStyle		btnOK;
	public	Texture2D		DeActiveOK;
	public	GUIStyle		btnCheck;

	public	GUIStyle		btnNext;
	public	GUIStyle		btnPrev;

	public	Texture2D		tCheck;
	private	bool			m_bCheck;
	public	int				m_iStartNum = 0;
	private	int				m_iMaxPage = 0;
	
	public	bool			m_bIngame;

	public Texture2D		AlamLight;
	private int iCount = 0;
	private float	fAlpha = 1.0f;
	private float	fDir		= 1.0f;
	
	// Use this for initialization
	void Start ()
	{
		// Counts the tutorial pages, which gives the array length.
		foreach(Texture2D s in TutorialContents)
		{
			m_iMaxPage++;
		}

		{
			// A missing key reads as 0, so the checkbox starts ticked; a stored 1 means it was
			// left unticked last time.
			int boost = PlayerPrefs.GetInt("DF_Tutorial");
			if(boost == 1)
			{
				m_bCheck = false;
			}
			else
			{
				m_bCheck = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Reaching the last page, for example page 5 of 5, ends in-game mode and enables OK.
		if(m_iMaxPage == m_iStartNum + 1)
		{
			m_bIngame = false;
		}
	}
	
	void OnGUI()
	{
		float	fWidth = 960.0f;
		float	fHeight = 640.0f;
		
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / fWidth, Screen.height / fHeight, 1.0f));
		GUI.depth = 0;
		
		GUI.DrawTexture(new Rect(130.0f,85.0f,740.0f,532.0f),BG);

		GUI.DrawTexture(new Rect(130.0f,85.0f,740.0f,532.0f),TutorialContents[m_iStartNum]);

		if(m_bIngame)
		{
			GUI.color = new Color(1.0f,1.0f,1.0f,fAlpha);

			fAlpha -= Time.deltaTime * fDir;
			
			// Alpha bounces between 0.3 and 1.0, changing direction at each limit.
			if(fAlpha < 0.3f)
			{
				fAlpha = 0.3f;
				fDir *= -1.0f;
			}
			
			if(fAlpha > 1.0f)
			{
				fAlpha = 1.0f;
				fDir *= -1.0f;
			}

			GUI.DrawTexture(new Rect(705.0f,535.0f,60.0f,60.0f),AlamLight);
			GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
		}

		// OK
		if(m_bIngame)
		{
			GUI.DrawTexture(new Rect(750.0f,90.0f,118.0f,118.0f),DeActiveOK);
		}
		else if(GUI.Button(new Rect(750.0f,90.0f,118.0f,118.0f),string.Empty,btnOK))
		{
			// A ticked box stores 0 and an unticked box stores 1, matching how Start reads the
			// key.
			if(m_bCheck)
			{
				PlayerPrefs.SetInt("DF_Tutorial",0);
			}
			else
			{
				PlayerPrefs.SetInt("DF_Tutorial",1);
			}
			
			if(m_MyMain != null)
			{
				m_MyMain.m_bTutorial = false;
			}
			Destroy(this.gameObject);

			GameObject ui = GameObject.Find("PlayUI");
			if(ui != null)
			{
				ui.GetComponent<TestPlayUI>().m_bTutorial = false;
			}
		}
		
		// Do not Show Again
		if(GUI.Button(new Rect(230.0f,540.0f,54.0f,52.0f),string.Empty,btnCheck)) 
		{
			m_bCheck = !m_bCheck;
		}
		
		if(m_bCheck)
		{
			GUI.DrawTexture(new Rect(230.0f,540.0f,54.0f,52.0f),tCheck);
		}
		
		GUI.Label(new Rect(300.0f,535.0f,200.0f,60.0f),"Don't show tutorial",MyFont);

		// Next,Prev Btn
		if(m_iStartNum > 0) // Prev Btn
		{
			if(GUI.Button(new Rect(600.0f,535.0f,41.0f,60.0f),string.Empty,btnPrev))
			{
				m_iStartNum--;
			}
		}

		// Shows the page number counting from one, so index 2 of 5 pages reads 3/5.
		GUI.Label(new Rect(645.0f,535.0f,70.0f,60.0f),(m_iStartNum+1) + "/" + m_iMaxPage,MyFont);

		if(m_iStartNum < m_iMaxPage - 1) // Next Btn
		{
			if(GUI.Button(new Rect(720.0f,535.0f,41.0f,60.0f),string.Empty,btnNext))
			{
				m_iStartNum++;
			}
		}
	}
}
