/*
 * Drives a story viewer, turning the page every 10 seconds and offering Prev and Next buttons when
 * the viewer allows them. It loads DF_New_Lobby once there is no next page or when Skip is
 * pressed.
 */
using UnityEngine;

public class DF_FirstStory : MonoBehaviour
{
	public GameObject	Loading;
	public DF_Story_Viewer	MyViewer;

	private float	m_fViewTime = 0.0f;
	private bool	m_bGotoLobby = false;

	public GUIStyle	btnSkip;

	public GUIStyle	btnNext;
	public GUIStyle	btnPrev;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_fViewTime += Time.deltaTime;

		if(m_fViewTime >= 10.0f)
		{
			// A button press does not reset this timer, so an automatic turn can follow a manual
			// one quickly.
			m_fViewTime = 0.0f;

			if(MyViewer.Nextable()) 
			{
				MyViewer.OnNext();
			}
			else if(!m_bGotoLobby)
			{
				// The flag keeps the lobby load from starting twice.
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

		// Skip
		if(GUI.Button(new Rect(10.0f,10.0f,123.0f,62.0f),string.Empty,btnSkip) && !m_bGotoLobby)
		{
			m_bGotoLobby = true;
			Instantiate(Loading);
			Application.LoadLevelAsync("DF_New_Lobby");
		}

		if(MyViewer.Prevable())
		{
			if(GUI.Button(new Rect(0.0f,461.0f,259.0f,179.0f),string.Empty,btnPrev))
			{
				MyViewer.OnPrev();
			}
		}

		if(MyViewer.Nextable())
		{
			if(GUI.Button(new Rect(701.0f,461.0f,259.0f,179.0f),string.Empty,btnNext))
			{
				MyViewer.OnNext();
			}
		}
	}
}
