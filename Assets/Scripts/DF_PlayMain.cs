/*
 * Runs tower placement during play. Update records left clicks made while the game is not paused
 * and grows the popup. FixedUpdate consumes each click, raycasts to a tile and, for an unused tile
 * inside an aura, opens a four-tower popup over it. OnGUI lays out and draws the popup, charges
 * energy and spawns the chosen tower. It also closes the popup when the hero is being controlled
 * or a press lands in the bottom 40-pixel strip. On early stages an auto tutorial image shows from
 * 45 to 55 seconds.
 */
using UnityEngine;

public class DF_PlayMain : MonoBehaviour {

	/// <summary>
	/// m_MyMS is private and Start sets it to MS_NORMAL; FixedUpdate, OnGUI and GetNormalState act
	/// only in that state.
	/// </summary>
	enum Main_State{
		MS_NORMAL,
		MS_BUILD,
		MS_SKILL,
	}
	// Wave Manager
	public DF_MonsterManager WaveManager;
	
	// Skill, Map, Arrow Click Button;
	public GUIStyle m_btnLeftArrow;
	public GUIStyle m_btnRightArrow;
	public GUIStyle m_btnUpArrow;
	public GUIStyle m_btnDownArrow;
	public GUIStyle m_btnSkill1;
	public GUIStyle m_btnSkill2;
	public GUIStyle m_btnSkill3;	
	// Scene Process
	public GameObject MyScene;
	
	// Sound Manager	
	public DF_SoundManager m_MySndMng;
	// Connect Object
	public GameObject m_goTowerList;
	public GameObject m_goMyGird;
	public GameObject m_goMyTile;
	public DF_HeroCtrl m_MyHero;
	public DF_Castle m_MyCastle;
	
	// Tower Use Button
	bool m_bTowerCreateUI = false;
	/// <summary>
	/// Grows from 0 to fUIScale; tower buttons accept a click only once it equals fUIScale exactly.
	/// </summary>
	float m_fTowerUIScale = 0.0f;
	Vector2 m_TowerUIPos;
	Vector3 m_TowerLandPos;
	/// <summary>
	/// These arrays, like m_rcTowerUIList, are indexed 0 arrow, 1 ice, 2 cannon, 3 thunder;
	/// TowerUICheck reads four rects.
	/// </summary>
	public GUIStyle[] m_TowerUIList;
	public Texture[] m_TowerUnableList;
	public Texture m_TowerUIBG;
	public Rect[] m_rcTowerUIList;
	
	// Skill UI Area
	public Rect m_rcUI_Skill01;
	public Rect m_rcUI_LeftArrow;
	public Rect m_rcUI_RightArrow;
	public Rect m_rcUI_Invador01;
	public Rect m_rcUI_Invador02;
	public Rect m_rcUI_Invador03;
	
	//mouse position
	public GameObject m_goMyCarmera;
	public LayerMask Pickmask;
	private Ray rayMouse ;
	RaycastHit hit;

	public GameObject METEO;
	public GameObject WARRNING;
	public GameObject NormalTower;
	public GameObject IceTower;
	public GameObject CannonTower;
	public GameObject ThunderTower;
	
	//Main State
	Main_State m_MyMS;
	
	GameObject m_goMyObj;
	GameObject m_goMyHit;
	
	bool m_bLandCheck;
	public TestPlayUI m_MyUI;
	int m_iUseGold;
	
	DF_DataBase m_MyDB;
	
	/// <summary>
	/// Grades come from the database. A grade of 0 hides that tower's button; otherwise grade minus
	/// one indexes its energy price list.
	/// </summary>
	int m_iArrow, m_iIce, m_iBomb, m_iThunder;
	bool m_bTowerUIAble = true;
	
	/// <summary>
	/// Width and height factors against a 960x640 reference layout.
	/// </summary>
	float fUIScaleW = 1.0f;
	float fUIScaleH = 1.0f;
	/// <summary>
	/// Final popup scale and its growth rate per second, both overridden for a few exact
	/// resolutions in Start.
	/// </summary>
	float fUIScale = 1.3f;
	float fUIScaleUpSpeed = 2.0f;
	
	bool m_bAutoTutorial = false;
	public Texture2D AutoTutorialTexture;
	float m_fAutoTutorialTime = 0.0f;
	public bool m_bAutoTutorialShow = false;
	/// <summary>
	/// Carries a click from Update to the next FixedUpdate.
	/// </summary>
	bool m_bMouseDown = false;
	// Init Fuction-----------------------------------------
	void Start () {
		// For example, 1280x720 gives factors of about 1.33 and 1.125.
		fUIScaleW = Screen.width / 960f;
		fUIScaleH = Screen.height / 640f;
		
		// Exact matches only. At 960x640 the popup grows to 2.0 at 3 per second, taking about 0.67
		// s; at 1024x768 it grows to 1.3 at 4 per second, taking about 0.33 s.
		if(Screen.width == 960 && Screen.height == 640){
			fUIScale = 2.0f;
			fUIScaleUpSpeed = 3.0f;
		}
		if(Screen.width == 480 && Screen.height == 320){
			fUIScale = 0.8f;
		}
		if(Screen.width == 1024 && Screen.height == 768){
			fUIScaleUpSpeed = 4.0f;
		}
		// May find no database; FixedUpdate retries while m_MyDB is null.
		InitDB();
		
		m_MyMS = Main_State.MS_NORMAL;
        m_goMyGird.active = false;
        m_goMyTile.active = false;
		// Rects are anchored to the bottom and right edges because GUI y grows downward.
		m_rcUI_Skill01 = new Rect (276, Screen.height-40, 60, 38);
		
		m_rcUI_LeftArrow = new Rect (2, Screen.height-40, 38, 38);
		m_rcUI_RightArrow = new Rect (42, Screen.height-40, 38, 38);
		
		m_rcUI_Invador01 = new Rect (Screen.width-160, Screen.height-60, 64, 64);
		m_rcUI_Invador02 = new Rect (Screen.width-160+50, Screen.height-60, 64, 64);
		m_rcUI_Invador03 = new Rect (Screen.width-160+100, Screen.height-60, 64, 64);
		
		Vector3 castlePos = m_MyCastle.GetCreatePosition();
		// The hero starts at the castle's create position.
		m_MyHero.SetPosition(castlePos);
		
	}
	void InitDB(){
		GameObject DB = GameObject.Find("DF_DataBase");
		if(DB != null){
			m_MyDB = DB.GetComponent<DF_DataBase>();
			
			m_iArrow = m_MyDB.GetTowerGrade("Arrow");
			m_iIce = m_MyDB.GetTowerGrade("Ice");
			m_iBomb = m_MyDB.GetTowerGrade("Bomb");
			m_iThunder = m_MyDB.GetTowerGrade("Thunder");
			
			// The auto tutorial is enabled only while the open stage value is below 104.
			if(m_MyDB.GetCurOpenStage() < 104){
				m_bAutoTutorial = true;	
			}
		}
	}
	// Process--------------------------------------------
		
	bool TowerUICheck(){
		// Touch on tower UI check
		if(m_bTowerCreateUI){
			Vector2 RayPos = (Vector2)Input.mousePosition;
			// Mouse y counts up from the bottom but GUI rects count down from the top. On a
			// 640-pixel screen, mouse y 600 becomes 40.
			RayPos.y = Screen.height - RayPos.y;
			// Uses the rects from the last OnGUI layout, so a click on a popup button is left to
			// GUI.Button instead of starting a new tile raycast.
			for(int i=0;i<4;i++){
				if(RayPos.x >= m_rcTowerUIList[i].x
				&& RayPos.x <= m_rcTowerUIList[i].x + m_rcTowerUIList[i].width
				&& RayPos.y >= m_rcTowerUIList[i].y
				&& RayPos.y <= m_rcTowerUIList[i].y + m_rcTowerUIList[i].height){
					return true;
				}
			}
		}
		return false;
	}
		
	// Update Fuction----------------------------------------------

	void Update() {
		
		// A tap is kept for the next physics step; one made while paused is not.
		if(Input.GetKeyDown(KeyCode.Mouse0) && Time.timeScale > 0){
			m_bMouseDown = true;
		}
		if(m_bTowerCreateUI){
			if(m_fTowerUIScale < fUIScale){
				m_fTowerUIScale += fUIScaleUpSpeed * Time.deltaTime;
				// Clamped so that the exact equality test in OnGUI can pass.
				if(m_fTowerUIScale > fUIScale){
					m_fTowerUIScale = fUIScale;	
				}				
			}
		}
	}

	void FixedUpdate () {
		
		bool bMouseDown = m_bMouseDown;
		// Clearing the copy here means each click is handled once, even when several fixed steps
		// run in one frame.
		m_bMouseDown = false;
		if(m_MyDB == null){
			InitDB();	
		}
		
		// The click has already been cleared, so taps made during the UI tutorial are dropped, not
		// queued.
		if(m_MyUI.m_bTutorial){
			return;	
		}
		
		if(m_bAutoTutorial){
			m_fAutoTutorialTime += Time.deltaTime;
			// The image shows from 45 s and the auto tutorial ends for good at 55 s. Opening the
			// popup ends it sooner.
			if(m_fAutoTutorialTime >= 45.0f){
				m_bAutoTutorialShow = true;	
			}
			if(m_fAutoTutorialTime >= 55.0f){
				m_bAutoTutorial = false;
				m_bAutoTutorialShow = false;
			}
		}
        if(m_MyMS == Main_State.MS_NORMAL)
        {
            if (bMouseDown)
            {
				if(!TowerUICheck()){
					rayMouse = m_goMyCarmera.camera.ScreenPointToRay (Input.mousePosition);
                	// Casts up to 1000 units against Pickmask; whatever it hits must carry a
                	// DF_Tile.
                	if(Physics.Raycast(rayMouse, out hit, 1000.0f, Pickmask.value))
                	{
                		m_goMyHit = hit.collider.gameObject;
						// m_bAurazone is set by an aura trigger, and use type 0 is required to
						// open the popup.
						if (m_goMyHit.GetComponent<DF_Tile>().m_bAurazone && m_goMyHit.GetComponent<DF_Tile>().GetUseType () == 0)
						{
							// UI On
							InitTowerUI();
							
							Vector3 tilePos;
                    		// The highlight tile floats at y 10 over the tile, and the tower lands
                    		// at y -0.5.
                    		tilePos.y = 10.0f;
                    		tilePos.x = m_goMyHit.transform.position.x;
                    		tilePos.z = m_goMyHit.transform.position.z;
							
                    		m_goMyTile.transform.position = tilePos;
							m_goMyTile.GetComponent<DF_TileControl>().SetColor("GREEN");
							tilePos.x = m_goMyHit.transform.position.x;
							tilePos.z = m_goMyHit.transform.position.z;
							tilePos.y = -0.5f;
							m_TowerLandPos = tilePos;
							
							m_bAutoTutorial = false;
							m_bAutoTutorialShow = false;
						}else{
							// Clicking an unsuitable tile closes the popup; a click that hits
							// nothing leaves it as it is.
							m_bTowerCreateUI = false;
						}
                	}
				}
            }
        }
	}	

	void InitTowerUI(){
		Vector3 WorldToPosition = Camera.mainCamera.WorldToScreenPoint(m_goMyHit.transform.position);
		m_TowerUIPos.x = WorldToPosition.x;
		// Converted to GUI coordinates so the popup centres on the tile.
		m_TowerUIPos.y = Screen.height - WorldToPosition.y;
		
		
		// Bottom Left Check (skill icon position control)
		if(m_TowerUIPos.x < Screen.width * 0.3f && m_TowerUIPos.y > Screen.height * 0.7f)
			return;
		
		m_bTowerCreateUI = true;
		// Restarts the grow animation from zero.
		m_fTowerUIScale = 0.0f;
		
	}
	
	void OnGUI(){
		GUI.depth = 0;
		if(m_MyMS == Main_State.MS_NORMAL)
		{
			// Tower Make Position, 
			
			if(!m_MyHero.UsingCtrl() && m_bTowerUIAble && m_bTowerCreateUI){
				// At scale 1.3 each button is 104 pixels and the background is 156 pixels.
				Vector2 uiSize = new Vector2(80.0f * m_fTowerUIScale, 80.0f * m_fTowerUIScale);
				
				// BG
				GUI.DrawTexture(new Rect(m_TowerUIPos.x-uiSize.x*1.5f/2, m_TowerUIPos.y-uiSize.y*1.5f/2, uiSize.x*1.5f, uiSize.y*1.5f), m_TowerUIBG);
					
				// 1. Arrow
				m_rcTowerUIList[0].x = m_TowerUIPos.x - uiSize.x/2;
				// Arrow sits above the tile centre, ice to its left, cannon to its right and
				// thunder below, each with a gap of 10 pixels scaled.
				m_rcTowerUIList[0].y = m_TowerUIPos.y - uiSize.y - 10.0f*fUIScaleH;
				m_rcTowerUIList[0].width = uiSize.x;
				m_rcTowerUIList[0].height = uiSize.y;
				
				// UI Scale Check --------------
				if(m_iArrow > 0){
					// The price is indexed by grade, so grade 2 reads entry 1.
					float HillPrice = m_MyDB.TowerArrowEnergyList[m_iArrow-1];
					if( m_MyUI.m_fMyEnergy >= HillPrice){
						// Cost GREEN
						if (GUI.Button(m_rcTowerUIList[0], "", m_TowerUIList[0]) && m_fTowerUIScale == fUIScale)
						{
		                    m_goMyObj = (GameObject)Instantiate(NormalTower);
							// Energy is taken once. The new tower is parented under m_goTowerList,
							// linked to the hero, put into its wait state and bound to the clicked
							// tile.
							m_MyUI.m_fMyEnergy -= HillPrice;
			                m_goMyObj.name = "Tower01";
			                m_goMyObj.transform.position = m_TowerLandPos;
			                m_goMyObj.transform.parent = m_goTowerList.transform;
			                m_goMyObj.GetComponent<DF_TowerControl> ().RefMyHero (m_MyHero.GetComponent<DF_HeroCtrl> ());
			                m_goMyObj.GetComponent<DF_TowerControl>().OnWait();
							m_goMyObj.GetComponent<DF_TowerControl>().SetMyTile(m_goMyHit.GetComponent<DF_Tile>());
			                m_bTowerCreateUI = false;
            			}
					}else{
						// Cost Red
						GUI.DrawTexture(m_rcTowerUIList[0], m_TowerUnableList[0]);
					}
				}		
				
				// 2. Ice
				m_rcTowerUIList[1].x = m_TowerUIPos.x - uiSize.x - 10.0f*fUIScaleW;
				m_rcTowerUIList[1].y = m_TowerUIPos.y - uiSize.y/2;
				m_rcTowerUIList[1].width = uiSize.x;
				m_rcTowerUIList[1].height = uiSize.y;
				
				if(m_iIce > 0){
					float HillPrice = m_MyDB.TowerIceEnergyList[m_iIce-1];
					if( m_MyUI.m_fMyEnergy >= HillPrice){
						// Cost GREEN
						if (GUI.Button(m_rcTowerUIList[1], "", m_TowerUIList[1]) && m_fTowerUIScale == fUIScale)
		    			{
		                    m_goMyObj = (GameObject)Instantiate(IceTower);
							m_MyUI.m_fMyEnergy -= HillPrice;
			                m_goMyObj.name = "IceTower01";
			                m_goMyObj.transform.position = m_TowerLandPos;
			                m_goMyObj.transform.parent = m_goTowerList.transform;
			                m_goMyObj.GetComponent<DF_TowerControl> ().RefMyHero (m_MyHero.GetComponent<DF_HeroCtrl> ());
			                m_goMyObj.GetComponent<DF_TowerControl>().OnWait();
							m_goMyObj.GetComponent<DF_TowerControl>().SetMyTile(m_goMyHit.GetComponent<DF_Tile>());
			                m_bTowerCreateUI = false;
		    			}
					}else{
						// Cost Red
						GUI.DrawTexture(m_rcTowerUIList[1], m_TowerUnableList[1]);
					}	
				}		
				
				// 3. Cannon
				m_rcTowerUIList[2].x = m_TowerUIPos.x + 10.0f*fUIScaleW;
				m_rcTowerUIList[2].y = m_TowerUIPos.y - uiSize.y/2;
				m_rcTowerUIList[2].width = uiSize.x;
				m_rcTowerUIList[2].height = uiSize.y;
				// UI Scale Check --------------
				if(m_iBomb > 0){
					float CannonPrice = m_MyDB.TowerBombEnergyList[m_iBomb-1];
					// This add-on lowers the cannon price by 10, for example from 60 to 50;
					// thunder has the same discount with its own add-on.
					if(m_MyDB.GetAddonState("Bomb", 3) == 1){
						CannonPrice -= 10.0f;	
					}
					if( m_MyUI.m_fMyEnergy >= CannonPrice){
						// Cost GREEN
						if (GUI.Button(m_rcTowerUIList[2], "", m_TowerUIList[2]) && m_fTowerUIScale == fUIScale)
		                {
		                    m_goMyObj = (GameObject)Instantiate(CannonTower);
							m_MyUI.m_fMyEnergy -= CannonPrice;
			                m_goMyObj.name = "Cannon";
			                m_goMyObj.transform.position = m_TowerLandPos;
			                m_goMyObj.transform.parent = m_goTowerList.transform;
			                m_goMyObj.GetComponent<DF_TowerControl> ().RefMyHero (m_MyHero.GetComponent<DF_HeroCtrl> ());
			                m_goMyObj.GetComponent<DF_TowerControl>().OnWait();
							m_goMyObj.GetComponent<DF_TowerControl>().SetMyTile(m_goMyHit.GetComponent<DF_Tile>());
			                m_bTowerCreateUI = false;
		                }
					}else{
						// Cost Red
						GUI.DrawTexture(m_rcTowerUIList[2], m_TowerUnableList[2]);
					}						
				}
				
				// 4. Thunder
				m_rcTowerUIList[3].x = m_TowerUIPos.x - uiSize.x/2;
				m_rcTowerUIList[3].y = m_TowerUIPos.y + 10.0f*fUIScaleH;
				m_rcTowerUIList[3].width = uiSize.x;
				m_rcTowerUIList[3].height = uiSize.y;
				// UI Scale Check --------------
				if(m_iThunder > 0){
					float ThunderPrice = m_MyDB.TowerThunderEnergyList[m_iThunder-1];
					if(m_MyDB.GetAddonState("Thunder", 2) == 1){
						ThunderPrice -= 10.0f;	
					}
					if( m_MyUI.m_fMyEnergy >= ThunderPrice){
						// Cost GREEN
						if (GUI.Button(m_rcTowerUIList[3], "", m_TowerUIList[3]) && m_fTowerUIScale == fUIScale)
					    {
					    	m_goMyObj = (GameObject)Instantiate(ThunderTower);
							m_MyUI.m_fMyEnergy -= ThunderPrice;
						    m_goMyObj.name = "ThunderTower";
						    m_goMyObj.transform.position = m_TowerLandPos;
						    m_goMyObj.transform.parent = m_goTowerList.transform;
						    m_goMyObj.GetComponent<DF_TowerControl> ().RefMyHero (m_MyHero.GetComponent<DF_HeroCtrl> ());
						    m_goMyObj.GetComponent<DF_TowerControl> ().OnWait ();
							m_goMyObj.GetComponent<DF_TowerControl>().SetMyTile(m_goMyHit.GetComponent<DF_Tile>());
						    m_bTowerCreateUI = false;
							// Only the thunder branch also hides the highlight tile.
							m_goMyTile.active = false;
					    }
					}else{
						// Cost Red
						GUI.DrawTexture(m_rcTowerUIList[3], m_TowerUnableList[3]);
					}					
				}
					
			}
				
			// Drag Check-----
			if(Input.GetKey(KeyCode.Mouse0)){
				// Down
				Vector3 ScreenPos = Input.mousePosition;
				ScreenPos.y = Screen.height - ScreenPos.y;
				// On a 640-pixel screen, a press with GUI y above 600 falls in the bottom strip.
				// It closes the popup and hides the highlight until a press lands higher up.
				if(ScreenPos.y <= Screen.height-40){
						// On
				    m_bTowerUIAble = true;
				}else{
						// Off
				    m_goMyTile.active = false;
				    m_bTowerCreateUI = false;
				    m_bTowerUIAble = false;						
				}
			}
				
			// Controlling the hero closes the popup in every frame where it happens.
			if(m_MyHero.UsingCtrl()){
				m_goMyTile.active = false;
				m_bTowerCreateUI = false;
				m_bTowerUIAble = false;				
			}
			// -----------------
		}
		
		if(m_bAutoTutorialShow){
			// Placed in 960x640 reference units scaled to the screen.
			GUI.DrawTexture(new Rect(500.0f*fUIScaleW, 200.0f*fUIScaleH, 321.0f*fUIScaleW, 222.0f*fUIScaleH), AutoTutorialTexture);
		}
	}
	
	/// <summary>
	/// Returns true only while the left button is held and the flipped pointer lies strictly inside
	/// the rect.
	/// </summary>
	bool RectCheck(Rect rcData){
		if(!Input.GetKey(KeyCode.Mouse0))
			return false;
		Vector3 ScreenPos = Input.mousePosition;
		ScreenPos.y = Screen.height - ScreenPos.y;
		if(ScreenPos.x > rcData.left && ScreenPos.x < rcData.left+rcData.width && ScreenPos.y > rcData.yMin && ScreenPos.y < rcData.yMin+rcData.height){
			return true;
		}else{
			return false;
		}
	}
	
	
	public bool GetNormalState()
	{
		// Reports whether the main state is MS_NORMAL.
		if(m_MyMS == Main_State.MS_NORMAL)
		{
			return true;
		}
		return false;
	}
}
