/*
 * Shows shop items of one category in a scroll list, with a small BUY/CANCEL menu over the tapped
 * item. SetItemList rebuilds the list from that category's prefab array and stores each icon's Key
 * as the button data. ItemClick saves that key and the button's screen point, then opens the menu.
 * OnGUI draws the menu and, on BUY, adds the item to the inventory only if the scene manager
 * accepts the price. Update closes the menu once the list is dragged.
 */
using UnityEngine;

public class DF_ShopItemListCtrl : MonoBehaviour 
{
	public DF_ShopInventory m_MySceneManager;
	public DF_InventoryManager m_MyInventory;
	
	public UIScrollList list;
	public int WeaponItemCount;
	public int ShoesItemCount;
	public int RingItemCount;
	
	public GameObject [] WeaponList;
	public GameObject [] ShoesList;
	public GameObject [] RingList;
	
	string m_CurCategory = string.Empty;
	
	float fUIScaleW = 1.0f;
	float fUIScaleH	= 1.0f;

	// Use this for initialization
	void Start () 
	{
		// Scale factors against a 480x320 layout. A 960x640 screen gives 2.0 for both, doubling
		// the list buttons and the menu.
		fUIScaleW = Screen.width / 480.0f;
		fUIScaleH = Screen.height / 320.0f;
		
		
		if(Screen.width == 480 && Screen.height == 320)
		{
			list.itemSpacing = 0.05f;
			list.viewableArea.x = 3.0f;
		}
		if(Screen.width == 960 && Screen.height == 640)
		{
			list.viewableArea.x = 3.0f;
		}
		InitDB();
	}
	
	void InitDB()
	{
		GameObject DB = GameObject.Find("DF_DataBase");
		if(DB != null)
		{
			m_MyDB = DB.GetComponent<DF_DataBase>();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		float position = list.ScrollPosition;
		
		if(Input.GetKey(KeyCode.Mouse0))
		{
			// Adds this frame's scroll change while the button is held. It must run before
			// m_fListPosition is updated below, because that field still holds last frame's
			// position here.
			m_fMoveDist += (m_fListPosition - position);
		}
		if(Input.GetKeyUp(KeyCode.Mouse0))
		{
			m_fMoveDist = 0.0f;	
		}
		
		if(position != m_fListPosition)
		{
			m_fListPosition = position;
		}
		
		if(m_fMoveDist > 0.01f || m_fMoveDist < -0.01f)
		{
			m_bSubMenu = false;	
		}
	}
	
	/// <summary>
	/// Set when BUY or CANCEL is pressed. The next ItemClick then does not open the menu, and it
	/// clears the flag.
	/// </summary>
	bool m_bClickTest = false;
	bool m_bSubMenu = false;
	Vector2 m_vSubMenuPos = new Vector2(0.0f, 0.0f);
	float m_fMoveDist = 0.0f;
	float m_fListPosition = 0.0f;
	
	void OnGUI()
	{
		if(!m_bSubMenu)
		{
			return;	
		}
		
		// BUY spans from 26 to 2 scaled pixels above the item's point and CANCEL from 2 to 26
		// below, both centred on it.
		if(GUI.Button(new Rect(m_vSubMenuPos.x - 40.0f * fUIScaleW, m_vSubMenuPos.y - 26.0f * fUIScaleH, 80.0f * fUIScaleW, 24.0f * fUIScaleH), "B U Y"))
		{
			if(m_MyDB == null)
			{
				InitDB();	
			}
			
			GameObject curItem = m_MyDB.GetItem(m_CurSelItemKey);
			if(m_MySceneManager.BuyItem(curItem.GetComponent<DF_ItemIcon>().Price))
			{
				m_MyInventory.AddItem(m_CurCategory, m_CurSelItemKey);	
			}
			
			m_bClickTest = true;	
			m_bSubMenu = false;
		}
		
		if(GUI.Button(new Rect(m_vSubMenuPos.x - 40.0f * fUIScaleW, m_vSubMenuPos.y + 2.0f * fUIScaleH, 80.0f * fUIScaleW, 24.0f * fUIScaleH), "CANCEL"))
		{
			m_bClickTest = true;
			m_bSubMenu = false;	
		}
	
	}
	
	int m_CurSelItemKey = 0;
	
	void ItemClick()
	{
		m_CurSelItemKey = (int)list.SelectedItem.Data;
		
		Vector3 WorldPos = list.SelectedItem.gameObject.transform.position;
		Vector3 ScreenPos = Camera.mainCamera.WorldToScreenPoint(WorldPos);
			
		m_vSubMenuPos.x = ScreenPos.x;
		// WorldToScreenPoint counts y up from the bottom while OnGUI counts down from the top, so
		// y is flipped.
		m_vSubMenuPos.y = Screen.height - ScreenPos.y;
		
		if(!m_bClickTest)
		{
			m_bSubMenu = true;
		}
		
		m_bClickTest = false;
	}
	
	DF_DataBase m_MyDB;
	
	public void SetItemList(string Category)
	{
		// The list is cleared first. An unknown category leaves it empty and keeps the previous
		// category and menu state.
		list.ClearList(true);
		
		if(Category == "Weapon")
		{
			m_bClickTest = false;
			m_bSubMenu = false;
			
			m_CurCategory = Category;
			
			for(int i = 0 ; i < WeaponItemCount ; i ++)
			{
				UIListItem newButton = (UIListItem)list.CreateItem(WeaponList[i], string.Empty);
				newButton.data = WeaponList[i].GetComponent<DF_ItemIcon>().Key;
				
				Vector3 curScale = newButton.transform.localScale;
				newButton.transform.localScale = new Vector3(curScale.x * fUIScaleW, curScale.y * fUIScaleH, 1.0f);
			}
		}
		
		if(Category == "Shoes")
		{
			m_bClickTest = false;
			m_bSubMenu = false;
			
			m_CurCategory = Category;
			
			for(int i = 0 ; i < ShoesItemCount ; i ++)
			{
				UIListItem newButton = (UIListItem)list.CreateItem(ShoesList[i], string.Empty);
				newButton.data = ShoesList[i].GetComponent<DF_ItemIcon>().Key;
				Vector3 curScale = newButton.transform.localScale;
				newButton.transform.localScale = new Vector3(curScale.x * fUIScaleW, curScale.y * fUIScaleH, 1.0f);
			}
		}
		
		if(Category == "Ring")
		{
			m_bClickTest = false;
			m_bSubMenu = false;
			
			m_CurCategory = Category;
			
			for(int i = 0 ; i < RingItemCount ; i ++)
			{
				UIListItem newButton = (UIListItem)list.CreateItem(RingList[i], string.Empty);
				newButton.data = RingList[i].GetComponent<DF_ItemIcon>().Key;
				Vector3 curScale = newButton.transform.localScale;
				newButton.transform.localScale = new Vector3(curScale.x * fUIScaleW, curScale.y * fUIScaleH, 1.0f);
			}
		}
	}
}
