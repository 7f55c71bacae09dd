using UnityEngine;

public class TestObject : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	void Update () {
	}

	/// <summary>
	/// Public so other scripts or UI events can remove this object.
	/// </summary>
	public void Delete( ){
		Destroy( gameObject ) ;
	}
}
