using UnityEngine;

// DF_InventoryScene 의 앞 버전: 인벤토리가 부모에서 찾는 매니저로 쓰인다
public class DF_ShopScene : DF_InventoryScene 
{

	// Use this for initialization
	void Start () 
	{
		// Both instances are parented to this scene. Their m_MyType is set right after
		// Instantiate, before their own Start runs.
		MyInventory = Instantiate(Inventroy) as GameObject;
		MyInventory.transform.parent = transform;
		MyInventory.GetComponent<DF_Inventory>().m_MyType = 1;
		
		MyItemInfo = Instantiate(ItemInfo) as GameObject;
		MyItemInfo.transform.parent = transform;
		MyItemInfo.GetComponent<DF_ItemInfo>().m_MyType = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
