/*
 * Plain data for one item: Key identifies it in the inventory lists, Price sets the buy cost and
 * the one-tenth sell refund, and Icon, which must be a Texture2D, is drawn as its button.
 */
using UnityEngine;

public class DF_ItemIcon : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public bool Equip;
	public string Name = string.Empty;
	public string Category = string.Empty;
	public int Grade;
	public int Price;
	public int Key;
	public int iOption1;
	public float fOption1;
	public int iOption2;
	public float fOption2;
	public int iLevel;
	public string Data01 = string.Empty;
	public string Data02 = string.Empty;
	public int iData01;
	public int iData02;
	public float fData01;
	public float fData02;
	
	public Texture Icon;
	
	public GameObject MyObject;
}
