using UnityEngine;

public class StageInfo : MonoBehaviour {
	public GameObject[] WaveInfoList;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Waves follow the hierarchy order of active child WaveInfo objects, and the count equals
	/// tempList.Length.
	/// </summary>
	public void InitData()
	{
		WaveInfo[] tempList = GetComponentsInChildren<WaveInfo>();
		int iCount = 0;
		foreach( WaveInfo GetInfo in tempList )
			iCount++;
		
		WaveInfoList = new GameObject[iCount];
		
		for( int ii =0; ii < iCount; ii++ )
		{
			WaveInfoList[ii] = tempList[ii].MyObj();		
		}
	}
	
}
