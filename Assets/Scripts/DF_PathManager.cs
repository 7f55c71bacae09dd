/*
 * Holds an ordered list of waypoint transforms and returns a waypoint's position by index.
 */
using UnityEngine;

public class DF_PathManager : MonoBehaviour 
{
	public GameObject Gate; // スタート、ゴールゲート
	public float fGateRotate;
	
	public Transform[] m_trPathlist;
	public int m_iMax;
	
	void Start () 
	{
		int iCount = 0;
		foreach( Transform pathpos in m_trPathlist)
		{
			iCount++;
		}
		// m_iMax is only filled in Start, and GetPosition relies on it for clamping.
		m_iMax = iCount;
	}
	
	void Update ()
	{
	}
	
	/// <summary>
	/// Out-of-range indices are clamped: with 5 points, -3 gives point 0 and 9 gives point 4.
	/// </summary>
	public Vector3 GetPosition(int iPath)
	{
		if(iPath < 0)
			iPath = 0;
		if(iPath >= m_iMax)
			iPath = m_iMax - 1;
		
		return m_trPathlist[iPath].position;
	}
}
