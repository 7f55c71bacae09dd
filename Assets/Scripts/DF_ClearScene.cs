/*
 * Shows a picture after a stage is cleared, then loads the DF_New_Lobby scene after 10 seconds or
 * when Skip is pressed.
 */
using UnityEngine;

public class DF_ClearScene : MonoBehaviour
{
	private	DF_DataBase m_MyDB;

	private	int		m_iCurOpenMap;

	private	float	m_fViewTime = 0.0f;

	public GameObject	Loading;
	public Texture2D[] PicList;

	public GUIStyle	btnSkip;

	private bool	m_bGotoLobby = false;
	
	// Use this for initialization
	void Start ()
	{
	}

	void InitDB()
	{
		GameObject db = GameObject.Find("DF_DataBase");
		
		if(db != null)
		{
			m_MyDB = db.GetComponent<DF_DataBase>();

			m_iCurOpenMap = m_MyDB.iStartStageNum;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The database object is looked up again every frame until it is found; the timer only
		// starts once it exists.
		if(m_MyDB == null)
		{
			InitDB();
			return;
		}

		m_fViewTime += Time.deltaTime;

		if(m_fViewTime >= 10.0f)
		{
			// m_bGotoLobby makes the scene load start only once, whether the timer or Skip gets
			// there first.
			if(!m_bGotoLobby)
			{
				m_bGotoLobby = true;
				Instantiate(Loading);
				Application.LoadLevelAsync("DF_New_Lobby");
			}
		}
	}

	void OnGUI()
	{
		float	fWidth = 960.0f;
		float	fHeight = 640.0f;
		
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / fWidth, Screen.height / fHeight, 1.0f));

		// The picture is chosen by the start stage number: 115, 215, 315 and 415 map to PicList 0
		// to 3, and any other number draws none.
		if(m_iCurOpenMap == 115)
			GUI.DrawTexture(new Rect(0.0f,0.0f,960.0f,640.0f),PicList[0]);
		if(m_iCurOpenMap == 215)
			GUI.DrawTexture(new Rect(0.0f,0.0f,960.0f,640.0f),PicList[1]);
		if(m_iCurOpenMap == 315)
			GUI.DrawTexture(new Rect(0.0f,0.0f,960.0f,640.0f),PicList[2]);
		if(m_iCurOpenMap == 415)
			GUI.DrawTexture(new Rect(0.0f,0.0f,960.0f,640.0f),PicList[3]);

		// Skip
		if(GUI.Button(new Rect(10.0f,10.0f,123.0f,62.0f),string.Empty,btnSkip) && !m_bGotoLobby)
		{
			m_bGotoLobby = true;

			Instantiate(Loading);
			Application.LoadLevelAsync("DF_New_Lobby");
		}
	}
}
