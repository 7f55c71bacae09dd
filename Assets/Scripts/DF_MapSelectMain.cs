/*
 * Builds three scrolling stage lists from a progress value held by a scene object named
 * DF_DataBase. It shows the picked stage and either loads the stage level or goes back. Stage ids
 * are the world times 100 plus the stage's position, so the lists start at 101, 201 and 301. Each
 * id at or below the open stage gets its own item prefab with the id as its data. The rest get the
 * MapRock prefab with data -1.
 */
using UnityEngine;

public class DF_MapSelectMain : MonoBehaviour {
	public GameObject Loading;
	
	public GameObject MapRock;
	
	public int FirstMapListCount;
	public GameObject[] FirstMapItemList;
	
	public int SecondMapListCount;
	public GameObject[] SecondMapItemList;
	
	public int ThirdMapListCount;
	public GameObject[] ThirdMapItemList;
	
	public UIScrollList FirstMaplist;
	public UIScrollList SecondMaplist;
	public UIScrollList ThirdMaplist;	
	
	//DB에서 클리어 여부를 얻어서 확인하고 클리어 한 스테이지만 보여준다.
	private DF_DataBase m_MyDB;

	/// <summary>
	/// Holds the picked stage id. Any value not above zero means nothing is picked.
	/// </summary>
	private int m_iCurSelectMap = -1;
	private int m_iCurOpenMap = -1;
	
	public GUIStyle m_btnPrev;
	public GUIStyle m_btnStart;
	
	//UI 스케일 부분
	float fUIScaleW = 1.0f;
	float fUIScaleH = 1.0f;
	
	// Use this for initialization
	void Start () {
		// The UI is sized for a 480x320 layout and scaled to the screen.
		fUIScaleW = Screen.width / 480f;
		fUIScaleH = Screen.height / 320f;
		
		InitDB();
	}
	
	void MapSelect1(){
		// A locked item carries -1, so picking it leaves OnGUI showing "Select Stage".
		m_iCurSelectMap = (int)FirstMaplist.SelectedItem.Data;
	}
	void MapSelect2(){
		m_iCurSelectMap = (int)SecondMaplist.SelectedItem.Data;
	}
	void MapSelect3(){
		m_iCurSelectMap = (int)ThirdMaplist.SelectedItem.Data;
	}
	
	void InitDB()
	{
		GameObject tmpObj = GameObject.Find("DF_DataBase");
		// Until the database object exists in the scene, Update calls this every frame. Once it is
		// found the lists fill, and then no further calls happen.
		if(tmpObj != null){
			m_MyDB = tmpObj.GetComponent<DF_DataBase>();
			SetData();
		}
	}
	
	void SetData(){
		m_iCurOpenMap = m_MyDB.GetCurOpenStage();
		
		for(int i=0; i<FirstMapListCount; i++){
			int tmpval = 101+i;
			// The check compares whole ids. So an open stage of 203 unlocks every first-world
			// entry and 201 to 203 in the second world, but nothing in the third.
			if(tmpval <= m_iCurOpenMap){
				UIListItem tmpItem = (UIListItem)FirstMaplist.CreateItem(FirstMapItemList[i], "");
				tmpItem.data = tmpval;
				Vector3 tmpScale = tmpItem.transform.localScale;
				// X and Y follow the screen ratio, while Z scale is fixed at 1.
				tmpItem.transform.localScale = new Vector3(tmpScale.x * fUIScaleW, tmpScale.y * fUIScaleH,1f);
			}
			else{
				UIListItem tmpItem = (UIListItem)FirstMaplist.CreateItem(MapRock, "");
				tmpItem.data = -1;
				Vector3 tmpScale = tmpItem.transform.localScale;
				tmpItem.transform.localScale = new Vector3(tmpScale.x * fUIScaleW, tmpScale.y* fUIScaleH,1f);
			}
		}
		
		for(int i=0; i<SecondMapListCount; i++){
			int tmpval = 201+i;
			if(tmpval <= m_iCurOpenMap){
				UIListItem tmpItem = (UIListItem)SecondMaplist.CreateItem(SecondMapItemList[i], "");
				tmpItem.data = tmpval;
				Vector3 tmpScale = tmpItem.transform.localScale;
				tmpItem.transform.localScale = new Vector3(tmpScale.x * fUIScaleW, tmpScale.y * fUIScaleH,1f);
			}
			else{
				UIListItem tmpItem = (UIListItem)SecondMaplist.CreateItem(MapRock, "");
				tmpItem.data = -1;
				Vector3 tmpScale = tmpItem.transform.localScale;
				tmpItem.transform.localScale = new Vector3(tmpScale.x * fUIScaleW, tmpScale.y* fUIScaleH,1f);
			}
		}
		
		for(int i=0; i<ThirdMapListCount; i++){
			int tmpval = 301+i;
			if(tmpval <= m_iCurOpenMap){
				UIListItem tmpItem = (UIListItem)ThirdMaplist.CreateItem(ThirdMapItemList[i], "");
				tmpItem.data = tmpval;
				Vector3 tmpScale = tmpItem.transform.localScale;
				tmpItem.transform.localScale = new Vector3(tmpScale.x * fUIScaleW, tmpScale.y * fUIScaleH,1f);
			}
			else{
				UIListItem tmpItem = (UIListItem)ThirdMaplist.CreateItem(MapRock, "");
				tmpItem.data = -1;
				Vector3 tmpScale = tmpItem.transform.localScale;
				tmpItem.transform.localScale = new Vector3(tmpScale.x * fUIScaleW, tmpScale.y * fUIScaleH,1f);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(m_MyDB == null){
			InitDB();
		}
	}
	
	void OnGUI()
	{
		
		//선택한 맵을 보여준다.
		if(m_iCurSelectMap > 0){
			// For example, 203 splits into world 2, stage 3 and is shown as "Map : 2-3".
			int iWorld = m_iCurSelectMap / 100;
			int iStage = m_iCurSelectMap % 100;
			GUI.Box(new Rect(10 * fUIScaleW, Screen.height - (42 * fUIScaleH), 200 * fUIScaleW, 32 * fUIScaleH), "Map : " + iWorld + "-" + iStage);
			
			//선택한 맵에 들어가기
			if(GUI.Button(new Rect(Screen.width - (110 * fUIScaleW), Screen.height - (50 * fUIScaleH), 85 * fUIScaleW, 41 * fUIScaleH), "", m_btnStart)){
				// A start stage already set in the database is kept. Only a value of zero is
				// replaced by the pick.
				if(m_MyDB.iStartStageNum == 0){
					m_MyDB.iStartStageNum = m_iCurSelectMap;
				}
				Instantiate(Loading);
				Application.LoadLevelAsync("Stage");
			}
		}
		else{
			GUI.Box(new Rect(10 * fUIScaleW, Screen.height - (42 * fUIScaleH), 200 * fUIScaleW, 32 * fUIScaleH), "Select Stage");
		}
		
		// 전 단계
		if(GUI.Button(new Rect(Screen.width - (200 * fUIScaleW), Screen.height - (50 * fUIScaleH), 85 * fUIScaleW, 41 * fUIScaleH), "", this.m_btnPrev)){
			Instantiate(Loading);
			Application.LoadLevelAsync("DF_TowerShop");
		}
	}
}
