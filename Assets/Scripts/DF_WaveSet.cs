using UnityEngine;

/// <summary>
/// Holds inspector data only and has no behaviour.
/// </summary>
public class DF_WaveSet : MonoBehaviour {

	public int m_iTotalCount;
	public float m_fCreateGap;
	public int[] m_iInvadorlist;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
