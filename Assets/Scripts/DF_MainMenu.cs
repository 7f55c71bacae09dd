/*
 * Runs a four-tab main menu laid out in a 960x640 design space. Start centers a selection marker
 * on the current tab and spawns that tab's scene prefab. Update steps the marker's ball animation.
 * OnGUI draws the tabs, swaps the spawned scene object when another tab is clicked, and slides the
 * marker to that tab. The two bottom buttons show a loading object and load another level.
 */
using UnityEngine;

public class DF_MainMenu : MonoBehaviour {
	private const float MainMenuStartPosX = 50;
	private const float MainMenuStartPosY = 30;
	private const float MainMenuDist	  = 80;
	
	public GameObject Loading;
	
	public GameObject[] SceneList;
	
	public GUIStyle[] MainMenu;
	public Vector2[] MainMenuSize;
	
	public Texture[] MainMenuSelList;
	
	public Texture MainMenuSelBox;
	public Texture[] MainMenuSelBoxBall;
	/// <summary>
	/// Cycles from 0 to 35, so MainMenuSelBoxBall needs at least 36 textures.
	/// </summary>
	private int m_iCurBallFrame = 0;
	private float m_fCurBallTick = 0f;
	
	private int m_iCurMainMenu = 0;
	private Vector2 m_MyMainmenuTargetPos;
	private Vector2 m_MyMainmenuCurPos;
	private float m_fMainMenuMoveDist;
	
	private GameObject m_MyScene;
	
	public GUIStyle m_btnPrev;
	public GUIStyle NextBtn;
	
	public AudioSource MySndSource;
	
	public AudioClip ClickSound;
	
	//UI 스케일 부분
	float fUIScaleW = 1.0f;
	float fUIScaleH = 1.0f;
	
	// Use this for initialization
	void Start () {
		float DistX = MainMenuStartPosX;
		// Sums the widths and gaps of the tabs left of the current one. For index 0 the loop
		// breaks at once, so DistX stays 50.
		for(int i=0; i<4; i++){
			if(m_iCurMainMenu == i){
				break;
			}
			
			DistX += MainMenuSize[i].x + MainMenuDist;
		}
		
		
		
		// The marker starts exactly at the tab center, so no slide plays at startup. For example,
		// a 120-wide first tab gives x = 50 + 60 = 110.
		m_MyMainmenuTargetPos.x = m_MyMainmenuCurPos.x = DistX + (MainMenuSize[m_iCurMainMenu].x / 2);
		m_MyMainmenuTargetPos.y = m_MyMainmenuCurPos.y = MainMenuStartPosY + (MainMenuSize[m_iCurMainMenu].y / 2);
		
		m_MyScene = Instantiate(SceneList[m_iCurMainMenu]) as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
		m_fCurBallTick += Time.deltaTime;
		// The ball advances one frame every 0.03 s over 36 frames, so a full cycle takes about
		// 1.08 s. Resetting the tick to zero drops any overshoot.
		if(m_fCurBallTick >= 0.03f){
			m_fCurBallTick = 0f;
			
			m_iCurBallFrame ++;
			
			m_iCurBallFrame %= 36;
		}
	}
	
	void OnGUI()
	{
		// 각 해상도는 960 x 640 이 기본이다.
		float width = 960;
		float height = 640;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,
	                           new Vector3(Screen.width/width, Screen.height/height, 1));
	
	
		
		//선택박스
		Rect TmpSelBox = new Rect(0, 0, 0, 0);
		TmpSelBox.x = (m_MyMainmenuCurPos.x - (MainMenuSelBox.width / 2)) * fUIScaleW;
		TmpSelBox.y = (m_MyMainmenuCurPos.y - (MainMenuSelBox.height / 2)) * fUIScaleH;
		TmpSelBox.width = MainMenuSelBox.width * fUIScaleW;
		TmpSelBox.height = MainMenuSelBox.height * fUIScaleH;
		
		GUI.DrawTexture(TmpSelBox, MainMenuSelBox);
		
		TmpSelBox.x = (m_MyMainmenuCurPos.x - (MainMenuSelBoxBall[m_iCurBallFrame].width / 2)) * fUIScaleW;
		TmpSelBox.y = (m_MyMainmenuCurPos.y - (MainMenuSelBoxBall[m_iCurBallFrame].height / 2)) * fUIScaleH;
		TmpSelBox.width = MainMenuSelBoxBall[m_iCurBallFrame].width * fUIScaleW;
		TmpSelBox.height = MainMenuSelBoxBall[m_iCurBallFrame].height * fUIScaleH;
		
		GUI.DrawTexture( TmpSelBox, MainMenuSelBoxBall[m_iCurBallFrame]);
		
		float DistX = MainMenuStartPosX;
		// There are four tabs, so MainMenuSize, MainMenu, MainMenuSelList and SceneList each need
		// four entries.
		for(int i=0; i<4; i++){
			if(m_iCurMainMenu == i){
				GUI.DrawTexture(new Rect(DistX * fUIScaleW, MainMenuStartPosY * fUIScaleH, MainMenuSize[i].x * fUIScaleW, MainMenuSize[i].y * fUIScaleH), MainMenuSelList[i]);
			}
			else{
				if(GUI.Button(new Rect(DistX * fUIScaleW, MainMenuStartPosY * fUIScaleH, MainMenuSize[i].x * fUIScaleW, MainMenuSize[i].y * fUIScaleH), "", MainMenu[i])){
					MySndSource.PlayOneShot(ClickSound);
					m_iCurMainMenu = i;
					
					m_MyMainmenuTargetPos.x = DistX + (MainMenuSize[i].x / 2);
					m_fMainMenuMoveDist = m_MyMainmenuTargetPos.x - m_MyMainmenuCurPos.x;
					// The old scene object is removed before the new one spawns, so only one is
					// present at a time.
					DestroyObject(m_MyScene);
					m_MyScene = Instantiate(SceneList[m_iCurMainMenu]) as GameObject;
				}
			}
			DistX += (MainMenuSize[i].x + MainMenuDist) * fUIScaleW;
		}
		
		// OnGUI runs for several events per frame, so moving only on Repaint advances the marker
		// once per frame. Example: a slide from 110 to 410 stores a distance of 300, so x grows by
		// 600 units per second, arrives in about 0.5 s and is then clamped to the target.
		if(Event.current.type == EventType.Repaint && m_MyMainmenuCurPos.x > m_MyMainmenuTargetPos.x){
			m_MyMainmenuCurPos.x += Time.deltaTime * m_fMainMenuMoveDist * 2f;
			if(m_MyMainmenuCurPos.x < m_MyMainmenuTargetPos.x){
				m_MyMainmenuCurPos.x = m_MyMainmenuTargetPos.x;
			}
		}
		
		if(Event.current.type == EventType.Repaint && m_MyMainmenuCurPos.x < m_MyMainmenuTargetPos.x){
			m_MyMainmenuCurPos.x += Time.deltaTime * m_fMainMenuMoveDist * 2f;
			if(m_MyMainmenuCurPos.x > m_MyMainmenuTargetPos.x){
				m_MyMainmenuCurPos.x = m_MyMainmenuTargetPos.x;
			}
		}
		
		// 버튼 부분
		
		if(GUI.Button(new Rect(595, 544, 173, 82), "", m_btnPrev)){
			
			MySndSource.PlayOneShot(ClickSound);
			
			//타이틀로 가는 구문
			Instantiate(Loading);
			Application.LoadLevelAsync("Start");
		}
		
		if(GUI.Button(new Rect(760, 544, 173, 82), "", NextBtn)){
			
			MySndSource.PlayOneShot(ClickSound);
			
			//뱆틀 고르는 구문
			Instantiate(Loading);
			Application.LoadLevelAsync("DF_SelectStage");
			
		}
	}
}
