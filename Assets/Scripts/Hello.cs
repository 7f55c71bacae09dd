/*
 * Component with empty Start, Update and OnGUI, so attaching it changes nothing.
 */
using UnityEngine;

public class Hello : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	}

	void OnGUI(){
	}
}
