/*
 * When SPLIT is set, destroying this object spawns SplitCount copies of SplitObject at its
 * position under the same parent. Each copy is named after it plus "_Split".
 */
using UnityEngine;

public class DF_MonsterAI : MonoBehaviour {
	public GameObject SplitObject;
	public bool SPLIT;
	public int SplitCount;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnDestroy()
	{
		if(SPLIT)
		{
			for(int i = 0; i < SplitCount; i ++)
			{
				GameObject tmpObj = Instantiate(SplitObject) as GameObject;
				tmpObj.name = this.name + "_Split";
				tmpObj.transform.parent = this.gameObject.transform.parent;
				tmpObj.transform.position = this.transform.position;
			}
		}
		
		
	}
}
