/*
 * Each frame puts the camera at the focus object's position plus m_vDistance. After EarthShake it
 * adds a random X/Y jitter of up to m_fShakePower each frame, for m_fShakeTime seconds.
 */
using UnityEngine;

// 스테이지 카메라: 히어로를 따라가고, EarthShake 로 잠깐 흔들린다.
public class CameraOrbit : MonoBehaviour
{
	public GameObject m_MySoundMng;
	public GameObject m_MyFocus;

	public Vector3 m_vDistance = new Vector3(0.0f, 10.0f, -7.0f);

	public float m_fShakeTime = 0.5f;
	public float m_fShakePower = 0.2f;

	private float m_fCurShakeTime = 0.0f;

	void Update()
	{
		if (m_MyFocus == null)
			return;

		Vector3 vPos = m_MyFocus.transform.position + m_vDistance;

		if (m_fCurShakeTime > 0.0f)
		{
			m_fCurShakeTime -= Time.deltaTime;
			// Z stays 0, so the shake moves the view sideways and up or down but never changes the
			// depth offset.
			vPos += new Vector3(Random.Range(-m_fShakePower, m_fShakePower), Random.Range(-m_fShakePower, m_fShakePower), 0.0f);
		}

		transform.position = vPos;
	}

	public void EarthShake()
	{
		m_fCurShakeTime = m_fShakeTime;
	}
}
