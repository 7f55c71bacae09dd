using UnityEngine;

[AddComponentMenu("DF_Script/MapManager")]
public class DF_MapManager : MonoBehaviour {
	public Texture MiniMap;
	
	/// <summary>
	/// Filled in the Inspector; this class has no logic of its own.
	/// </summary>
	public GameObject[] MyPathList;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
