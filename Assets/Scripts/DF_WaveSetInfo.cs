/*
 * Holds one wave's invader codes, spawn interval and stat multipliers; DF_WavePath reads them and
 * lowers TotalCount as it spawns.
 */
using UnityEngine;

public class DF_WaveSetInfo : MonoBehaviour {

	public int[] InvaderList;
	public int TotalCount;
	public float MyCreatTime;
	public float IncreaseGold=1.0f;
	public float IncreaseHp =1.0f;
	public float IncreaseSpeed = 1.0f;
	public float IncreaseDrop = 1.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetData(  int[] ListData, float CreateTime, float HpUp,float GoldUp,float SpeedUp,float DropUp )
	{
		
		TotalCount = 0;
		
		MyCreatTime = CreateTime;
		// Keeps the caller's array itself, not a copy.
		InvaderList = ListData;
		// Only non-negative codes count as monsters. Example: {2, -1, 5} gives TotalCount 2.
		foreach(int MonsterInfo in InvaderList)
		{
			if( MonsterInfo >= 0 )
				TotalCount++;
		}
		
		IncreaseHp = HpUp;
		IncreaseGold = GoldUp;
		IncreaseSpeed = SpeedUp;	
		IncreaseDrop = DropUp;
	}
}
