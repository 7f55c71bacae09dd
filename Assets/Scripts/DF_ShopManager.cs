/*
 * Runs the shop panel of the inventory scene. OnGUI draws three category tabs: the active one as
 * an icon, the others as buttons that switch category and rebuild the scroll list from that
 * category's prefabs. Each list entry stores its prefab's key, and ItemClick reads the selected
 * entry's key to open the item info view. The database lookup is retried each frame until found,
 * and the first list build happens at that point.
 */
using UnityEngine;

public class DF_ShopManager : MonoBehaviour {
	
	private DF_DataBase m_MyDB;	
	
	private DF_InventoryScene m_MyManager;	
	private DF_ItemInfo m_ItemInfoView;	
	
	public GameObject SelectBox;		
	public UIScrollList list;

	public int WeaponItemCount;		
	public int ShoesItemCount;		
	public int RingItemCount;		
	
	public GameObject[] WeaponList;		
	public GameObject[] ShoesList;		
	public GameObject[] RingList;		
		
	public Texture FrameBG;		
	public GUIStyle[] BtnList;		
	public Texture[] SelectIcon;		
	
	private string m_CurCategory = "Weapon";
	
	// ortho대응
	private float fUIScaleW = 1.0f;
	private float fUIScaleH = 1.0f;

	void Start () {
		// Requires a parent with DF_InventoryScene whose MyItemInfo holds a DF_ItemInfo.
		m_MyManager = transform.parent.gameObject.GetComponent<DF_InventoryScene>();
		m_ItemInfoView = m_MyManager.MyItemInfo.GetComponent<DF_ItemInfo>();
		
		InitDB();
	}
	
	void InitDB()
	{
		GameObject goDB = GameObject.Find("DF_DataBase");
		if(goDB != null)
		{
			m_MyDB = goDB.GetComponent<DF_DataBase>();
			
			// The list stays empty until the database object is found.
			SetItemList(m_CurCategory);
		}
	}
	
	void Update () {
		if(m_MyDB == null)
			InitDB();
	}
	
	void OnGUI()
	{
		float refWidth = 960f;
		float refHeight = 640f;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / refWidth, Screen.height / refHeight, 1));
		
		GUI.DrawTexture(new Rect(30, 135, FrameBG.width, FrameBG.height), FrameBG);
		
		// A tab click sets the category and rebuilds the list. The next OnGUI call then draws that
		// tab as the selected icon instead of a button.
		if(m_CurCategory == "Weapon")
			GUI.DrawTexture(new Rect(80, 110, 154,55), SelectIcon[0]);
		else
			if(GUI.Button(new Rect(80, 110, 154,55), "", BtnList[0]))
			{
				m_CurCategory = "Weapon";
				SetItemList(m_CurCategory);
			}
		
		if(m_CurCategory == "Shoes")
			GUI.DrawTexture(new Rect(240, 110, 154,55), SelectIcon[1]);
		else
			if(GUI.Button(new Rect(240, 110, 154,55), "", BtnList[1]))
			{
				m_CurCategory = "Shoes";
				SetItemList(m_CurCategory);
			}
		
		if(m_CurCategory == "Ring")
			GUI.DrawTexture(new Rect(400, 110, 154,55), SelectIcon[2]);
		else
			if(GUI.Button(new Rect(400, 110, 154,55), "", BtnList[2]))
			{
				m_CurCategory = "Ring";
				SetItemList(m_CurCategory);
			}
		
	}
	
	void ItemClick()
	{
		
		m_MyManager.ResetItemView();
		// The key comes from the DF_ItemIcon on the selected entry's object, not from item.data.
		int itemkey = list.SelectedItem.gameObject.GetComponent<DF_ItemIcon>().Key;
		
		m_ItemInfoView.SetInfo(itemkey, 3);
	}
	
	public void SetItemList(string Category)
	{
		// The list is cleared first. An unrecognised category therefore leaves it empty and keeps
		// m_CurCategory unchanged.
		list.ClearList(true);
		
		if(Category == "Weapon")
		{
			m_CurCategory = Category;
			
			// The loop runs to the count field, not the array length, so each count must not
			// exceed its array's length.
			for(int ri=0; ri<WeaponItemCount; ri++)
			{
				UIListItem item = list.CreateItem(WeaponList[ri]);
				item.data = WeaponList[ri].GetComponent<DF_ItemIcon>().Key;			// 원본 인덱스 키값 저장
				
				// fUIScaleW and fUIScaleH are private and never change from 1, so this keeps the x
				// and y scale and sets z to 1.
				item.transform.localScale = new Vector3(item.transform.localScale.x * fUIScaleW, item.transform.localScale.y * fUIScaleH, 1.0f);
			}
		}
		
		if(Category == "Shoes")
		{
			m_CurCategory = Category;
			
			for(int ri=0; ri<ShoesItemCount; ri++)
			{
				UIListItem item = list.CreateItem(ShoesList[ri]);
				item.data = ShoesList[ri].GetComponent<DF_ItemIcon>().Key;			// 원본 인덱스 키값 저장
				
				item.transform.localScale = new Vector3(item.transform.localScale.x * fUIScaleW, item.transform.localScale.y * fUIScaleH, 1.0f);
			}
		}
		
		if(Category == "Ring")
		{
			m_CurCategory = Category;
			
			for(int ri=0; ri<RingItemCount; ri++)
			{
				UIListItem item = list.CreateItem(RingList[ri]);
				item.data = RingList[ri].GetComponent<DF_ItemIcon>().Key;			// 원본 인덱스 키값 저장
				
				item.transform.localScale = new Vector3(item.transform.localScale.x * fUIScaleW, item.transform.localScale.y * fUIScaleH, 1.0f);
			}	
		}
	}
	
	public void ResetSelect()
	{
		// Destroys whatever object is named "SelectBox", found by name rather than through the
		// SelectBox field.
		Destroy (GameObject.Find("SelectBox")); // 에러 방지
	}
	
}
