/*
 * Creates the DF_Database object from Resources when none is found by name, and names it so later
 * lookups such as DF_PlayMain.InitDB can find it. Also sets the camera's field of view for two
 * exact resolutions.
 */
using UnityEngine;

public class DF_SceneCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject DFDB = GameObject.Find ("DF_DataBase");
		if(DFDB == null){
			DFDB = (GameObject) Instantiate(Resources.Load("DF_DataBase"));
			DFDB.name = "DF_DataBase";
		}
		
		if(Screen.width == 1280 && Screen.height == 720){
			this.gameObject.GetComponent<Camera>().fieldOfView = 57.0f;
		}else if(Screen.width == 1024 && Screen.height == 600){
			this.gameObject.GetComponent<Camera>().fieldOfView = 59.0f;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
