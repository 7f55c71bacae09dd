/*
 * Draws a titled message box at a given position in the 960x640 design space. It destroys its own
 * GameObject once the time passed to SetPopup has elapsed.
 */
using UnityEngine;

public class DF_PopupBox : MonoBehaviour {
	public Texture2D BG;
	public GUIStyle MyTitle;
	public GUIStyle MyContents;

	
	private bool m_bShow;
	private float m_fShowTime = 0f;
	
	private float m_fCurShowTime = 0f;
	private Vector2 m_vMyPos = new Vector2();
	
	private string m_strTitle;
	private string m_strContents;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Before SetPopup is called, the box still draws but never times out.
		if(m_bShow){
			m_fCurShowTime += Time.deltaTime;
			
			if(m_fCurShowTime >= m_fShowTime){
				Destroy(gameObject);
			}
		}
	}
	
	public void SetPopup(int x, int y, string strTitle, string strContents, float fShowTime){
		m_vMyPos.x = x;
		m_vMyPos.y = y;
		
		m_strTitle = strTitle;
		m_strContents = strContents;
		m_bShow = true;
		m_fShowTime = fShowTime;
		
		// Calling SetPopup again restarts the countdown from zero.
		m_fCurShowTime = 0f;
	}
	
	void OnGUI()
	{
		float width = 960;
		float height = 640;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,
	                           new Vector3(Screen.width/width, Screen.height/height, 1));
		
		// Depth 0 draws above GUI scripts that use depth 1, such as the story viewer.
		GUI.depth = 0;
		
		GUI.DrawTexture(new Rect(m_vMyPos.x, m_vMyPos.y, 296, 108), BG);
		GUI.Label(new Rect(m_vMyPos.x + 20, m_vMyPos.y + 10, 276, 24), m_strTitle, MyTitle);
		GUI.Label(new Rect(m_vMyPos.x + 20, m_vMyPos.y + 20 + 26, 276, 50), m_strContents, MyContents);
	}
}
