using UnityEngine;

public class DF_BallanceTable : MonoBehaviour {
	
	/// <summary>
	/// Set in the Inspector; nothing in this class reads or changes it.
	/// </summary>
	public int 	m_MonsterHealth;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
