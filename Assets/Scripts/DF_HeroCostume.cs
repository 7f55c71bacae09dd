/*
 * The lobby hero model shows the equipped weapon and short effects. EquipWeapon rebuilds the
 * weapon from the saved equip code and parents its model to m_MyDummy. PlayEffect keeps one effect
 * at a time under this object, and Update destroys it after m_fEffectTime seconds.
 */
using UnityEngine;

// 로비의 히어로 모델: 장착 무기를 손에 들고, 스탯/스킬을 올릴 때 이펙트를 보여준다.
public class DF_HeroCostume : MonoBehaviour
{
	public Transform m_MyDummy;

	public GameObject Eff_Power;
	public GameObject Eff_Agility;
	public GameObject Eff_Speed;
	public GameObject Eff_LevelUp;

	public float m_fEffectTime = 2.0f;

	private GameObject m_goMyWeapon;
	private GameObject m_goMyEffect;
	private float m_fCurEffectTime = 0.0f;

	void Update()
	{
		if (m_goMyEffect != null)
		{
			m_fCurEffectTime += Time.deltaTime;
			if (m_fCurEffectTime >= m_fEffectTime)
			{
				Destroy(m_goMyEffect);
			}
		}
	}

	// DF_Knight 와 같이 장착 무기의 모델을 더미에 붙인다
	public void EquipWeapon()
	{
		GameObject goDB = GameObject.Find("DF_DataBase");
		if (goDB == null)
			return;

		DF_DataBase MyDB = goDB.GetComponent<DF_DataBase>();

		if (m_goMyWeapon != null)
		{
			Destroy(m_goMyWeapon);
		}

		// Dividing by 10 drops the grade, so 11010 becomes 1101. An empty slot gives 0, GetItem
		// returns null, and the old weapon stays removed.
		GameObject goItem = MyDB.GetItem(MyDB.GetHeroEquip("Weapon") / 10);
		if (goItem == null)
			return;

		m_goMyWeapon = Instantiate(goItem.GetComponent<DF_ItemIcon>().MyObject) as GameObject;
		m_goMyWeapon.transform.position = m_MyDummy.position;
		m_goMyWeapon.transform.rotation = m_MyDummy.rotation;
		m_goMyWeapon.transform.parent = m_MyDummy;

		// The DF_ItemIcon holder is needed only to reach the model, so it is destroyed once the
		// model is copied.
		Destroy(goItem);
	}

	public void PlayEffect(string strEffect)
	{
		GameObject goEffect = null;
		switch (strEffect)
		{
		case "Power": goEffect = Eff_Power; break;
		case "Agility": goEffect = Eff_Agility; break;
		case "Speed": goEffect = Eff_Speed; break;
		case "LevelUp": goEffect = Eff_LevelUp; break;
		}

		if (goEffect == null)
			return;

		if (m_goMyEffect != null)
		{
			// Replacing an effect destroys the old one first, and the timer restarts below.
			Destroy(m_goMyEffect);
		}

		m_goMyEffect = Instantiate(goEffect) as GameObject;
		m_goMyEffect.transform.position = transform.position;
		m_goMyEffect.transform.parent = transform;
		m_fCurEffectTime = 0.0f;
	}
}
