/*
 * Equips the hero's knight with the weapon stored in the database under "Weapon", attaching its
 * model to the dummy transform and copying its damage range and chance, with damage scaled by
 * upgrade level. It also forwards the attack animation event to the parent hero controller. Setup
 * runs in Start and is retried from Update every frame until the database object exists.
 */
using UnityEngine;

public class DF_Knight : MonoBehaviour
{
	public Transform m_MyDummy;
	
	private DF_DataBase m_MyDB;
	private GameObject m_goMyWeapon;
	
	public int iMinDamage = 0;
	public int iMaxDamage = 0;
	public int iWeaponType = 0;
	public float fChance = 0.0f;
	
	void Start () 
	{
		InitDB();
	}
	
	void InitDB()
	{
		GameObject goDB = GameObject.Find("DF_DataBase");
		if(goDB != null)
		{
			m_MyDB = goDB.GetComponent<DF_DataBase>();
			
			// The stored value packs two numbers: for example, 11025 splits into item type 1102
			// and upgrade level 5.
			int iMyItem = m_MyDB.GetHeroEquip("Weapon");
			int iMyItemType = iMyItem / 10; // 武器種類
			int iUpLevel = iMyItem % 10; //現在強化レベル
			
			
			GameObject goItem = m_MyDB.GetItem(iMyItemType);
			
			m_goMyWeapon = Instantiate(goItem.GetComponent<DF_ItemIcon>().MyObject) as GameObject;
			m_goMyWeapon.transform.position = m_MyDummy.position;
			m_goMyWeapon.transform.rotation = m_MyDummy.rotation;
			m_goMyWeapon.transform.parent = m_MyDummy;
			
			iMinDamage = goItem.GetComponent<DF_ItemIcon>().iData01;
			iMaxDamage = goItem.GetComponent<DF_ItemIcon>().iData02;
			fChance = goItem.GetComponent<DF_ItemIcon>().fData01;
			// The scale factor is 1 + 20L / (2L + 100) for level L. At level 5 it is 1 + 100/110 ≈
			// 1.909, so a base of 10 becomes 19 after the int cast truncates. Level 0 leaves the
			// damage unchanged.
			iMinDamage = (int)(iMinDamage * (1 + (iUpLevel * 2f * 10f) / (iUpLevel * 2f + 100f)));
			iMaxDamage = (int)(iMaxDamage * (1 + (iUpLevel * 2f * 10f) / (iUpLevel * 2f + 100f)));
			
			iMyItemType = iMyItemType / 100; // 종류별 타입 
			// Continuing the example, 1102 / 100 = 11 gives iWeaponType 1. Any other code leaves
			// iWeaponType at its previous value.
			switch(iMyItemType)
			{
			// 한손검
			case 11: iWeaponType = 1;
				break;
			// 대검
			case 12 : iWeaponType = 2;
				break;
			// 대도
			case 13 : iWeaponType = 3;
				break;
			}
			
			// The object returned by GetItem is destroyed only after its prefab and stats have
			// been read.
			Destroy(goItem);
		}
	}
	
	void Update() {
		if(m_MyDB == null)
			InitDB();
	
	}
	
	void AttackTarget() // 에니메이션 이벤트에서 호출
	{
		// Works only while the knight is parented under an object that carries DF_HeroCtrl.
		gameObject.transform.parent.gameObject.GetComponent<DF_HeroCtrl>().AttackTarget();
	}
}
