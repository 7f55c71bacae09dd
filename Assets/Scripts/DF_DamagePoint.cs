/*
 * Shows a floating damage number. SetDamage stores a world position and a value and starts the
 * clock. Update destroys the object once m_fShowTime has passed. OnGUI draws the label above the
 * projected point, rising m_fRiseSpeed pixels per second.
 */
using UnityEngine;

// 맞은 곳 위에 데미지 숫자를 잠깐 보여주고 사라진다.
public class DF_DamagePoint : MonoBehaviour
{
	public GUIStyle MyFont;

	public float m_fShowTime = 1.0f;
	public float m_fRiseSpeed = 40.0f;

	private Vector3 m_vMyPos;
	private int m_iDamage;
	private float m_fCurTime = 0.0f;
	private bool m_bShow = false;

	public void SetDamage(Vector3 vPos, int iDamage)
	{
		m_vMyPos = vPos;
		m_iDamage = iDamage;
		m_fCurTime = 0.0f;
		m_bShow = true;
	}

	void Update()
	{
		if (!m_bShow)
			return;

		m_fCurTime += Time.deltaTime;
		if (m_fCurTime >= m_fShowTime)
		{
			Destroy(gameObject);
		}
	}

	void OnGUI()
	{
		if (!m_bShow || Camera.main == null)
			return;

		Vector3 vScreen = Camera.main.WorldToScreenPoint(m_vMyPos);
		// Screen y counts up from the bottom and GUI y counts down from the top, so y is flipped
		// with Screen.height. The label is centred on the point by the -30 offsets.
		GUI.Label(new Rect(vScreen.x - 30, Screen.height - vScreen.y - 30 - m_fCurTime * m_fRiseSpeed, 60, 24), m_iDamage.ToString(), MyFont);
	}
}
