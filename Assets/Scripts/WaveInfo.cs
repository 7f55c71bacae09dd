using UnityEngine;

public class WaveInfo : MonoBehaviour {
	public int iStageNum;
	public int iWaveNum;
	public int MyPathNum;
	
	public float CreateTime;
	public int[] InvaderList;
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
	
	/// <summary>
	/// Returns the host object so StageInfo can collect each wave's GameObject.
	/// </summary>
	public GameObject MyObj()
	{
		return gameObject;
	}
}
