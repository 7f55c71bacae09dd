using UnityEngine;

public class DF_ShopScene : MonoBehaviour 
{
	public GameObject Inventroy; 
	public GameObject ItemInfo;
	
	public GameObject MyInventory;
	public GameObject MyItemInfo;

	// Use this for initialization
	void Start () 
	{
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
