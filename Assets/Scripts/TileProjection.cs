/*
 * Controls a Projector on this object by enabling or disabling it, tinting its material pure red
 * or green, moving it, and setting its orthographic size.
 */
using UnityEngine;

public class TileProjection : MonoBehaviour 
{
	private Projector m_MyProject;
	
	public bool m_bShow = false;
	public int m_iTileNum = 0;
	
	// Use this for initialization
	void Start () 
	{
		m_MyProject = GetComponent<Projector>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Fetches the component again whenever it is missing.
		if(m_MyProject == null)
		{
			m_MyProject = GetComponent<Projector>();
		}
	}
	
	/// <summary>
	/// Only Show changes m_bShow; this leaves the flag as it is.
	/// </summary>
	public void Hidden()
	{
		if(m_MyProject != null)
		{
			m_MyProject.enabled = false;
		}
	}
	
	public void Show()
	{
		if(m_MyProject != null)
		{
			m_MyProject.enabled = true;
		}
		m_bShow = true;
	}
	
	public float GetHeight()
	{
		return transform.position.y;
	}
	
	public void SetPosition(Vector3 vPos)
	{
		transform.position = vPos;
	}
	
	public void SetColor(string strColor)
	{
		if(strColor == "RED")
		{
			// Keeps the alpha, clears RGB, then sets one channel to 1; any string other than RED
			// or GREEN changes nothing.
			Color myColor = m_MyProject.material.color;
			myColor.r = myColor.g = myColor.b = 0;
			myColor.r = 1;
			
			m_MyProject.material.SetColor("_Color", myColor);
		}
		
		if(strColor =="GREEN")
		{
			Color myColor = m_MyProject.material.color;
			myColor.r = myColor.g = myColor.b = 0;
			myColor.g = 1;
			
			m_MyProject.material.SetColor("_Color", myColor);
		}
	}
	
	//타워의 사이즈에 따라서..하기로 함..
	public void SetSize(int iSize)
	{
		// The value becomes the projector's orthographic size, which Unity treats as half the
		// projected height.
		GetComponent<Projector>().orthographicSize = iSize;
	}
}
