/*
 * Wraps a PackedSprite and its renderer: it toggles the object active, raises it in world space,
 * forwards animation names, and tints the material.
 */
using UnityEngine;

public class DF_SpriteControl : MonoBehaviour 
{
	private PackedSprite m_MySprite;
	
	private Color		m_MyOrgColor;
	private bool		m_bStart;
	
	void Start () 
	{
	}
	
	public void OnHidden()
	{
		gameObject.active = false ;
	}
	
	public void OnShow()
	{
		gameObject.active = true ;
	}
	
	void Awake()
	{
		m_MySprite = GetComponent<PackedSprite>();
		// The original color is cached before any tint so that "Normal" can restore it.
		m_MyOrgColor = renderer.material.color;
	}
	
	void Update() 
	{
	 
	}
	
	public void SetHeight(float fHeight)
	{
		transform.Translate(Vector3.up * fHeight, Space.World);
	}
	
	public void PlayAnim(string strAni)
	{
		m_MySprite.PlayAnim(strAni);
	}
	
	public void SetEffectColor(string strColor)
	{
		if(strColor == "Normal")
		{
			renderer.material.SetColor("_Color", m_MyOrgColor);
		}
		if(strColor == "Blue")
		{
			// The blue tint keeps the current alpha and overwrites only red, green and blue.
			Color MyColor = renderer.material.color;
			MyColor.r = 0.2f; 
			MyColor.g = 0.2f;
			MyColor.b = 1.0f;
			renderer.material.SetColor("_Color", MyColor);
		}
		if(strColor == "Red")
		{
		}
	}
}
