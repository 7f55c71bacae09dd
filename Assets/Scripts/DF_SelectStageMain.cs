/*
 * Runs the stage-select screen, where stages are numbered as category times 100 plus stage index
 * (101, 203, and so on). On start it reads the last open stage from the database object, selects
 * it, shows its map preview and fills the scroll list for its category. OnGUI draws a 960x640
 * layout scaled to the screen, with category tabs, the selected stage number and buttons that load
 * the lobby or stage scene. Picking a list item or tab updates m_iCurSelectMap, and a picked stage
 * is also written to the database as the stage to start.
 */
using UnityEngine;

public class DF_SelectStageMain : MonoBehaviour 
{
	DF_DataBase m_MyDB;
	
	public Texture Title;
	public Texture FrameBG;
	/// <summary>
	/// Animation frames drawn at the top of the screen; Update cycles the index through 0 to 35, so
	/// this array needs at least 36 entries.
	/// </summary>
	public Texture[] Ball;
	
	public GUIStyle[] IconList;
	public Texture[] SelectIconList;
	public Texture[] LockIconList;
	/// <summary>
	/// These stay at 1 here because nothing in this class changes them, so list items and stage
	/// digits keep their prefab size apart from the GUI matrix.
	/// </summary>
	float fUIScaleW = 1.0f;
	float fUIScaleH = 1.0f;
	
	int m_iCurBallFrame = 0;
	float m_fCurBallTick = 0;
	
	int m_iCurIconSelect = 0;
	int m_iCurOpenMap = 0;
	
	/// <summary>
	/// -1 means no stage is chosen, which is the state after a category tab is clicked;
	/// DrawCurMapTitle then draws no digits.
	/// </summary>
	int m_iCurSelectMap = -1;	// 100 200 300 단위로 들어감

	public GUIStyle btnPrev;
	public GUIStyle btnStart;

	public int FirstMapListCount;
	public GameObject[] FirstMapItemList;
	public int SecondMapListCount;
	public GameObject[] SecondMapItemList;
	public int ThirdMapListCount;
	public GameObject[] ThirdMapItemList;
	public GameObject Loading;
	
	public GameObject MapRock;
	
	public UIScrollList Maplist;
	
	public Texture[] CategoryTitle;
	public Texture[] StageNumList;
	/// <summary>
	/// Indexed by (category - 1) * 15 + stage - 1, so each category has 15 slots; for example,
	/// stage 203 uses entry 17.
	/// </summary>
	public GameObject[] MapViewList; // 맵 스테이지 번호에 맞게 100~200

	// Use this for initialization
	void Start () 
	{
		InitDB();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		m_fCurBallTick += Time.deltaTime;
		// Steps one frame every 0.03 seconds, so a full 36-frame loop takes about 1.08 seconds.
		if(m_fCurBallTick >= 0.03f)
		{
			m_fCurBallTick = 0;
			
			m_iCurBallFrame++;
			m_iCurBallFrame %= 36;
		}
	}
	
	/// <summary>
	/// Does nothing if no object named DF_DataBase exists, which leaves the screen with an empty
	/// list and no preview.
	/// </summary>
	void InitDB()
	{
		GameObject goTemp = GameObject.Find("DF_DataBase");
		
		if(goTemp != null)
		{
			m_MyDB = goTemp.GetComponent<DF_DataBase>();
			
			// Both the selection and the unlock limit start at the highest open stage, and stages
			// numbered above m_iCurOpenMap show as locked in SetList.
			m_iCurSelectMap = m_iCurOpenMap = m_MyDB.GetCurOpenStage();// 셀렉트맵과 오픈맵 설정하는 부분 일단 시작하는 떄는 갈수 있는 마지막 맵을 주는걸로 설정해두었음
			
			m_MyDB.iStartStageNum = m_iCurSelectMap;
			
			// Turns the stage number into a preview index, e.g. 112 gives category 1 and stage 12,
			// so (1 - 1) * 15 + 12 = 12 and entry 11 is shown.
			int iNum = m_iCurSelectMap / 100;
			int iNum2 = m_iCurSelectMap % 100;
			iNum2 = (iNum - 1 ) *15 + iNum2;
			// A stage number below 100 gives a zero or negative result here, and then no preview
			// is made.
			if( iNum2 > 0 )
			{
				GameObject obj = (GameObject)GameObject.Instantiate(MapViewList[iNum2 - 1]);
				obj.name ="MapViewer";
				obj.transform.parent = transform;
			}
		
			// For example, 112 gives tab 0 and 203 gives tab 1.
			m_iCurIconSelect = m_iCurSelectMap / 100 - 1;
			
			SetList();
		}
	}
	
	/// <summary>
	/// Unlocked list items carry their stage number as data and locked ones carry -1, so only
	/// clicks on unlocked stages change the selection.
	/// </summary>
	void IconClick()
	{
		int index = (int)Maplist.SelectedItem.Data;
		if( index > 0 )
		{
			m_iCurSelectMap = index;
			
			m_MyDB.iStartStageNum = m_iCurSelectMap;  // dataBase 에 선택스테이지 변수에 저장
			
			// 현재 스테이지 변경에 맞는 맵 뷰 변경
			Destroy(GameObject.Find("MapViewer"));
			// Same index rule as InitDB: the old preview, found by its "MapViewer" name, is
			// replaced with the new stage's entry.
			int iNum = m_iCurSelectMap / 100;
			int iNum2 = m_iCurSelectMap % 100;
			iNum2 = (iNum - 1 ) *15 + iNum2;
			GameObject obj = (GameObject)GameObject.Instantiate(MapViewList[iNum2 - 1]);
			obj.name ="MapViewer";
			obj.transform.parent = transform;
		}		
	}
	
	/// <summary>
	/// Builds one entry per slot of the current category: stage number category*100 + 1 + i is
	/// shown with its own prefab when it is no higher than m_iCurOpenMap, otherwise as the MapRock
	/// item.
	/// </summary>
	void SetList()
	{
		Maplist.ClearList(true);
		
		switch(m_iCurIconSelect)
		{
		case 0:
			for(int i = 0; i < FirstMapListCount; i++)
			{
				int iNum = 101 + i;
				// For example, with open stage 104, slots 101 to 104 can be picked and 105 onward
				// are locked.
				if(iNum <= m_iCurOpenMap )
				{
					UIListItem item = (UIListItem)Maplist.CreateItem(FirstMapItemList[i], "");
					
					item.data = iNum;
					
					// 스크린 해상도에 따른 스케일 조정
					Vector3 vOriScale = item.transform.localScale;
					item.transform.localScale = new Vector3( vOriScale.x * fUIScaleW, vOriScale.y * fUIScaleH, 1 );
				}
				else
				{
					// 더 보여지면 안되는 스테이지는 이 아이템을 이용
					UIListItem item = (UIListItem)Maplist.CreateItem(MapRock, "");
					
					// -1 is the value IconClick ignores, so a locked item cannot become the
					// selected stage.
					item.data = -1;
					
					// 스크린 해상도에 따른 스케일 조정
					Vector3 vOriScale = item.transform.localScale;
					item.transform.localScale = new Vector3( vOriScale.x * fUIScaleW, vOriScale.y * fUIScaleH, 1 );
				}
			}
			break;
		case 1:
			for(int i = 0; i < SecondMapListCount; i++)
			{
				int iNum = 201 + i;
				if(iNum <= m_iCurOpenMap )
				{
					UIListItem item = (UIListItem)Maplist.CreateItem(SecondMapItemList[i], "");
					
					item.data = iNum;
					
					// 스크린 해상도에 따른 스케일 조정
					Vector3 vOriScale = item.transform.localScale;
					item.transform.localScale = new Vector3( vOriScale.x * fUIScaleW, vOriScale.y * fUIScaleH, 1 );
				}
				else
				{
					// 더 보여지면 안되는 스테이지는 이 아이템을 이용
					UIListItem item = (UIListItem)Maplist.CreateItem(MapRock, "");
					
					item.data = -1;
					
					// 스크린 해상도에 따른 스케일 조정
					Vector3 vOriScale = item.transform.localScale;
					item.transform.localScale = new Vector3( vOriScale.x * fUIScaleW, vOriScale.y * fUIScaleH, 1 );
				}
			}
			break;
		case 2:
			for(int i = 0; i < ThirdMapListCount; i++)
			{
				int iNum = 301 + i;
				if(iNum <= m_iCurOpenMap )
				{
					UIListItem item = (UIListItem)Maplist.CreateItem(ThirdMapItemList[i], "");
					
					item.data = iNum;
					
					// 스크린 해상도에 따른 스케일 조정
					Vector3 vOriScale = item.transform.localScale;
					item.transform.localScale = new Vector3( vOriScale.x * fUIScaleW, vOriScale.y * fUIScaleH, 1 );
				}
				else
				{
					// 더 보여지면 안되는 스테이지는 이 아이템을 이용
					UIListItem item = (UIListItem)Maplist.CreateItem(MapRock, "");
					
					item.data = -1;
					
					// 스크린 해상도에 따른 스케일 조정
					Vector3 vOriScale = item.transform.localScale;
					item.transform.localScale = new Vector3( vOriScale.x * fUIScaleW, vOriScale.y * fUIScaleH, 1 );
				}
			}
			break;
		}
	}
	
	void OnGUI()
	{
		float fWidth = 960;
		float fHeight = 640;
		// Lets every Rect below use a fixed 960x640 layout; on a 1920x1280 screen each coordinate
		// is doubled.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero,Quaternion.identity,new Vector3(Screen.width/fWidth,Screen.height/fHeight,1)); 
		
		GUI.depth = 2;
		
		GUI.DrawTexture(new Rect(480 - FrameBG.width / 2, 100, FrameBG.width, FrameBG.height), FrameBG);
		
		GUI.DrawTexture(new Rect( 0, 10, Title.width, Title.height ), Title );
		GUI.DrawTexture(new Rect( 368, 7, Ball[m_iCurBallFrame].width * 0.78f, Ball[m_iCurBallFrame].height * 0.78f), Ball[m_iCurBallFrame] );

		this.DrawIcon();
		
		// 현재 스테이지 번호 표시
		this.DrawCurMapTitle();
		
		// Both buttons spawn the loading object first, then start loading the scene
		// asynchronously.
		if (GUI.Button (new Rect (550, 550, 173, 82) , "" , btnPrev ) ) 
		{
			Instantiate(Loading);
			Application.LoadLevelAsync("DF_New_Lobby");
		}
		
		if (GUI.Button (new Rect (730, 550, 173, 82) , "" , btnStart ) ) 
		{
			Instantiate(Loading);
			Application.LoadLevelAsync("Stage");
		}
	}
	
	/// <summary>
	/// Draws the category title, then the stage index within its category as digit textures, with
	/// the ones digit at x 350 and each further digit 16 units to its left.
	/// </summary>
	void DrawCurMapTitle()
	{
		GUI.DrawTexture(new Rect(150,250, CategoryTitle[m_iCurIconSelect].width, CategoryTitle[m_iCurIconSelect].height), CategoryTitle[m_iCurIconSelect]);
		
		if(m_iCurSelectMap < 0)
			return;
		
		int iTemp = m_iCurSelectMap % 100;
		int iNumCount = 0;
		
		int iMul = 1;
		// Counts the decimal digits: for 12, iMul goes 1, 10, 100, which gives two digits.
		for(;;)
		{
			if(iTemp < iMul)
				break;
			
			iNumCount++;
			iMul *= 10;
		}
		
		// A remainder of 0 counts no digits, so one digit is forced and "0" is drawn.
		if(iNumCount == 0)
			iNumCount	 = 1;
		int[] intArray = new int[iNumCount];
		
		// Takes digits from the lowest up: 12 draws StageNumList[2] at x 350 and StageNumList[1]
		// at x 334.
		for(int i = 0; i < iNumCount; i++)
		{
			intArray[i] = iTemp % 10;
			iTemp /= 10;
			
			// 스크린 해상도 조정 
			GUI.DrawTexture(new Rect((350 - i * 16) * fUIScaleW, 250 * fUIScaleH, 18 * fUIScaleW, 21 * fUIScaleH), StageNumList[intArray[i]]);
		}
	}
	
	/// <summary>
	/// The current tab is drawn as a plain texture, and other unlocked tabs are drawn as buttons
	/// that clear the selection and rebuild the list.
	/// </summary>
	void DrawIcon()
	{
		if(m_iCurIconSelect == 0)
		{
			GUI.DrawTexture(new Rect(115,115, 118, 109), SelectIconList[0]);
		}
		else if (GUI.Button (new Rect (115, 115, 118, 109) , "" , IconList[0] ) ) 
		{
				m_iCurIconSelect = 0;
				m_iCurSelectMap = -1;
				SetList();
		}
		
		// The second category unlocks once the open stage reaches 201, and the third once it
		// reaches 301.
		if(m_iCurOpenMap > 200)
		{
			if(m_iCurIconSelect == 1)
			{
				GUI.DrawTexture(new Rect(235,115, 118, 109), SelectIconList[1]);
			}
			else if (GUI.Button (new Rect (235, 115, 118, 109) , "", IconList[1] ) ) 
			{
				m_iCurIconSelect = 1;
				m_iCurSelectMap = -1;
				SetList();
			}
		}
		else
		{
			GUI.DrawTexture(new Rect(235,115, 118, 109), LockIconList[1]);
		}
		
		if(m_iCurOpenMap > 300)
		{
			if(m_iCurIconSelect == 2)
			{
				GUI.DrawTexture(new Rect(355,115, 118, 109), SelectIconList[2]);
			}
			else if (GUI.Button (new Rect (355, 115, 118, 109) , "" , IconList[2] ) ) 
			{
				m_iCurIconSelect = 2;
				m_iCurSelectMap = -1;
				SetList();
			}
		}
		else
		{
			GUI.DrawTexture(new Rect(355,115, 118, 109), LockIconList[2]);
		}
	}
	
}
