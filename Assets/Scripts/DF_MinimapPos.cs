/*
 * Draws a small marker on the minimap each OnGUI call. Its place comes from this object's world x
 * and z, offset and scaled into a 960x640 layout that the GUI matrix stretches to the real screen.
 */
using UnityEngine;

public class DF_MinimapPos : MonoBehaviour 
{
	public Texture m_tMini;
	private Vector2 m_vPosition;
	
	public int iWidth = 6;
	public int iHeight = 6;
	
	private float fUIScaleW = 1.0f;
	private float fUIScaleH = 1.0f;
	
	private float fX = 1;
	private float fY = 1;
	
	void Start () 
	{
		fX = 8.75f;
		fY = 10.625f;
	}
	
	void Update () {
		m_vPosition.x = transform.position.x + 12.0f;
		m_vPosition.y = 16 - (transform.position.z + 8);
	}
	
	void OnGUI()
	{
		// UI 출력
		float refWidth = 960f;
		float refHeight = 640f;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / refWidth, Screen.height / refHeight, 1));

		// The marker is hidden while mapped x is not positive, which means world x is at or below
		// -12.
		if(m_vPosition.x > 0)
		GUI.DrawTexture( new Rect((732-iWidth/2) + fX*m_vPosition.x, 
										(12-iHeight/2) + fY*m_vPosition.y,
										iWidth, iHeight), m_tMini);
	}
}
