/*
 * Shows two test-map buttons; a click looks up the StageManager object and asks its
 * DF_StageManager to change from this object to the chosen map object.
 */
using UnityEngine;

public class MapSelectMain : MonoBehaviour {
	public GameObject TestMap01 ;
	public GameObject TestMap02 ;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

	void OnGUI(){
		if( GUI.Button( new Rect( 150, 100, 180, 50 ), "Test map 01" ) ){
			GameObject.Find("StageManager").GetComponent<DF_StageManager>().ChangeScene(gameObject, TestMap01);
		}
		if( GUI.Button( new Rect( 150, 200, 180, 50 ), "Test map 02" ) ){
			GameObject.Find("StageManager").GetComponent<DF_StageManager>().ChangeScene(gameObject, TestMap02);
		}
	}
}
