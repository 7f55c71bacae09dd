using UnityEngine;

/// <summary>
/// Carries a single Name string, and its Start and Update are empty.
/// </summary>
public class DF_TowerIcon : MonoBehaviour 
{
	public string Name;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
