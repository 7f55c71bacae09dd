using UnityEngine;

public class TestStart : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnGUI()
	{
		// Buttons are 200 wide and start at Screen.width/2-100, so they stay centred at any screen
		// width.
		if(GUI.Button(new Rect(Screen.width/2-100,100,200,50),"Test01"))
		{
			Application.LoadLevel("Test");
		}
		
		if(GUI.Button(new Rect(Screen.width/2-100,200,200,50),"Test02"))
		{
			Application.LoadLevel("TestPlay");
		}
		
		
	}
}
