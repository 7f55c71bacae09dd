/*
 * At start, when the screen is exactly 960x540 or 960x640, sets this object's local scale to (1,
 * 1, 1); at any other resolution the scale set in the scene is kept.
 */
using UnityEngine;

public class DF_LobbyBG : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(Screen.width == 960 && Screen.height == 540)
		{	
			Vector3 enterInitScale = transform.localScale;
			
			enterInitScale.x = 1.0f;
			enterInitScale.y = 1.0f;
			enterInitScale.z = 1.0f;
			
			transform.localScale = enterInitScale;
		}
		
		if(Screen.width == 960 && Screen.height == 640)
		{	
			Vector3 enterInitScale = transform.localScale;
			
			enterInitScale.x = 1.0f;
			enterInitScale.y = 1.0f;
			enterInitScale.z = 1.0f;
			
			transform.localScale = enterInitScale;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
