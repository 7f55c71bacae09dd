/*
 * Equipment panel of the inventory scene, drawn with OnGUI on a 960x640 canvas scaled to the
 * screen. It keeps one DF_ItemIcon object per slot (weapon, shoes, ring), built from the saved
 * equip codes; it tries again each frame until the DF_DataBase object exists. Clicking a filled
 * slot clears the manager's item view, marks the slot and shows that item's info.
 */
using UnityEngine;

// 장비 화면의 착용 장비: 무기, 신발, 반지. 누르면 아이템 정보(SetInfo(key, 0))에서 해제할 수 있다.
public class DF_HeroEquip : MonoBehaviour
{
	private DF_DataBase m_MyDB;
	private DF_InventoryScene m_MyManager;

	public Texture EquipBG;
	public Texture m_tBlankSlot;
	public Texture m_tSelectBox;

	public int m_iCurSel = -1;

	private string[] m_Category = { "Weapon", "Shoes", "Ring" };
	private GameObject[] m_EquipList = new GameObject[3];

	void Start()
	{
		m_MyManager = transform.parent.gameObject.GetComponent<DF_InventoryScene>();
		InitDB();
	}

	void InitDB()
	{
		GameObject DataBase = GameObject.Find("DF_DataBase");
		if (DataBase == null)
			return;

		m_MyDB = DataBase.GetComponent<DF_DataBase>();
		for (int i = 0; i < 3; i++)
		{
			OnChangeEquip(m_Category[i], m_MyDB.GetHeroEquip(m_Category[i]));
		}
	}

	void Update()
	{
		if (m_MyDB == null)
			InitDB();
	}

	void OnGUI()
	{
		float UIWidth = 960;
		float UIheight = 640;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / UIWidth, Screen.height / UIheight, 1));

		GUI.DrawTexture(new Rect(30, 20, 560, 270), EquipBG);

		for (int i = 0; i < 3; i++)
		{
			// Slots sit 170 units apart: x = 80, 250 and 420.
			Rect rcSlot = new Rect(80 + 170 * i, 100, 120, 120);
			GUI.DrawTexture(rcSlot, m_tBlankSlot);

			if (m_EquipList[i] == null)
				continue;

			DF_ItemIcon ItemInfo = m_EquipList[i].GetComponent<DF_ItemIcon>();
			GUIStyle Item_Style = new GUIStyle();
			Item_Style.normal.background = (Texture2D)ItemInfo.Icon;

			if (GUI.Button(rcSlot, string.Empty, Item_Style))
			{
				m_MyManager.ResetItemView();
				m_iCurSel = i;
				m_MyManager.GetItemViewManager().SetInfo(ItemInfo.Key, 0);
			}
		}

		if (m_iCurSel > -1)
			GUI.DrawTexture(new Rect(80 + 170 * m_iCurSel, 100, 120, 120), m_tSelectBox);
	}

	public void OnChangeEquip(string Category)
	{
		// Category must be one of m_Category. The old icon object is destroyed because GetItem
		// builds a new one on every call.
		int iSlot = System.Array.IndexOf(m_Category, Category);
		if (m_EquipList[iSlot] != null)
		{
			Destroy(m_EquipList[iSlot]);
		}
		m_EquipList[iSlot] = null;
		m_iCurSel = -1;
	}

	public void OnChangeEquip(string Category, int iKey)
	{
		OnChangeEquip(Category);
		// GetItem returns null for 0 or an unknown code, and the slot then draws as blank.
		m_EquipList[System.Array.IndexOf(m_Category, Category)] = m_MyDB.GetItem(iKey);
	}
}
