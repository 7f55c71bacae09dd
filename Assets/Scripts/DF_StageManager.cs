/*
 * Loads the start stage prefab from Resources/Stage by the database's stage number and swaps
 * stages. ChangeScene destroys the current stage object. Update then instantiates the next stage,
 * keeping the prefab's name, once the old object reads as null after Unity's end-of-frame
 * destruction.
 */
using UnityEngine;

public class DF_StageManager : MonoBehaviour 
{
	bool m_bChange = false;
	
	GameObject m_goClearScene;
	GameObject m_goNextScene;
	
	DF_DataBase m_MyDB;
	
	public int TestStageNum = 0;

	// Use this for initialization
	void Start () 
	{
		InitDB();
	}
	
	void InitDB()
	{
		GameObject DB = GameObject.Find("DF_DataBase");
		if(DB != null)
		{
			m_MyDB = DB.GetComponent<DF_DataBase>();
			
			// TestStageNum applies only while the database start stage is 0.
			if(m_MyDB.iStartStageNum == 0 && TestStageNum != 0)
			{
				m_MyDB.iStartStageNum = TestStageNum;
			}
			
			GameObject FirstStage = Resources.Load("Stage/"+m_MyDB.iStartStageNum) as GameObject;
			ChangeScene(null, FirstStage);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_bChange)
		{
			if(m_goClearScene == null)
			{
			 	GameObject newScene = Instantiate(m_goNextScene) as GameObject;
			 	newScene.name = m_goNextScene.name;
				m_bChange = false;
			}
		}
	}
	
	public void ChangeScene(GameObject CurrentScene, GameObject NextScene)
	{
		m_goClearScene = CurrentScene;
		m_goNextScene = NextScene;
	
		Destroy(m_goClearScene);
		
		m_bChange = true;
	}
}
