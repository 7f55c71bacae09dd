using UnityEngine;

public class DF_InvadorListManager : MonoBehaviour
{

	public int m_iTotalCount = 0;

	void Start()
	{
	
	}

	
	// Update is called once per frame
	void Update()
	{
	
	}

	public void Reset()
	{
		// GetComponentsInChildren also checks this object itself but skips inactive children, so
		// disabled monsters survive the reset.
		DF_Monster[] monsterList = GetComponentsInChildren<DF_Monster>();

		foreach( DF_Monster monsterScript in monsterList )
		{
			monsterScript.DestroyObject();
		}
	}
}
