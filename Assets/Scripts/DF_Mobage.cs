using UnityEngine;

/// <summary>
/// Has no fields or logic; adding it changes nothing at runtime.
/// </summary>
public class DF_Mobage : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
