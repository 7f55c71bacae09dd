using UnityEngine;

public class DF_Lobby_TowerShow : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		// Turns 80 degrees per second about the local up axis.
		transform.Rotate(Vector3.up * 80f * Time.deltaTime);
	}
}
