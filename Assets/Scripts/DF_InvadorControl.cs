using UnityEngine;

public class DF_InvadorControl : MonoBehaviour {
	
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnDestroy()
	{
	}
}
