using UnityEngine;

public class DF_MapView : MonoBehaviour {
	public Texture ViewTexture;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnGUI()
	{
		float width = 960f;
		float height = 640f;
		// Maps the 960x640 layout to the screen; at 1920x1280 every coordinate doubles.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,
	                           new Vector3(Screen.width/width, Screen.height/height, 1));
		
		// Sits behind depth-0 GUI such as popups.
		GUI.depth = 1;
		GUI.DrawTexture(new Rect(553, 130, ViewTexture.width, ViewTexture.height), ViewTexture);
	}
}
