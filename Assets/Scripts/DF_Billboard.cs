/*
 * Each frame turns the object toward the main camera's up vector, using the axis chosen by
 * m_iType; other values do nothing, and so does a missing main camera.
 */
using UnityEngine;

public class DF_Billboard : MonoBehaviour {
	
	public int m_iType;
	
	void Start () {
	}
	
	void Update () {
		if(Camera.main == null){
			return;	
		}
		switch(m_iType){
		case 0:
			transform.forward = Camera.main.transform.up;
			break;
		case 1:
			transform.right = Camera.main.transform.up;
			break;
		case 2:
			transform.up = -Camera.main.transform.up;
			transform.Rotate(Vector3.forward*180.0f, Space.Self);
			break;
		case 3:
			transform.up = Camera.main.transform.up;
			break;
		}
	}
}
