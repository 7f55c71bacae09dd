/*
 * Sets the camera's orthographic size to 8 only when the screen is exactly 960x640.
 */
using UnityEngine;

public class DF_SpriteCamera : MonoBehaviour 
{
	void Start () 
	{
		if(Screen.width == 960 && Screen.height == 640)
		{
			camera.orthographicSize = 8;
		}
	}
	
	void Update () 
	{
		
	}
}
