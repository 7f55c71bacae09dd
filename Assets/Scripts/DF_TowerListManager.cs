/*
 * Sends destroy and freeze commands to every active DF_TowerControl on this object and its
 * children; DF_Boss's frozen-tower skill calls Frozen.
 */
using UnityEngine;

public class DF_TowerListManager : MonoBehaviour {
	

	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {	
		
	}

	public void Reset()
	{
	DF_TowerControl[] TowerList = GetComponentsInChildren<DF_TowerControl>();		
		foreach(DF_TowerControl Tower in TowerList)
		{
			Tower.DestroyObject();
		}
	}
	
	public void Frozen()
	{
	DF_TowerControl[] TowerList = GetComponentsInChildren<DF_TowerControl>();		
		foreach(DF_TowerControl Tower in TowerList)
		{
			Tower.Frozen();
		}
	}
}
