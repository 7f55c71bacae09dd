/*
 * Runs the start screen as an immediate-mode GUI: each OnGUI pass scales a 960x640 virtual layout
 * to the screen, draws the main menu buttons, and then layers the name-entry, option,
 * reset-warning and exit popups according to a few boolean flags. Start and Update look up the
 * scene's DF_DataBase object, retrying every frame until it is found, and read the music, effect
 * and tutorial settings from PlayerPrefs. Menu choices that change scene go through DF_Loading and
 * store the target scene name under the "LoadScene" key. Option toggles write their new values to
 * PlayerPrefs at once.
 */
using UnityEngine;

	
public class DF_StartScene : MonoBehaviour {

	public Camera MyCamera;

	private DF_DataBase m_MyDB;
	/// <summary>
	/// 1 shows the New button and 0 shows the Continue button; any other value shows neither.
	/// </summary>
	private int m_iFirstJoin = 0;
	/// <summary>
	/// 1 means music on and 0 means off. The value also indexes m_btnSound, so index 0 holds the
	/// off style and index 1 the on style.
	/// </summary>
	private int m_iCurSoundState = 1;
	private int m_iCurEffectState = 1;
	
	public GUIStyle m_btnQnA;
	public GUIStyle m_btnStory;
	public GUIStyle m_btnNew;
	public GUIStyle m_btnContinue;
	public GUIStyle m_btnOption;
	public GUIStyle m_btnCredit;
	public GUIStyle m_btnReset;
	public GUIStyle AllowGrade;
	public GUIStyle[] m_btnSound;
	public GUIStyle[] m_btnEffect;
	public Texture2D NameLine;
	
	public Texture2D OptionBG;
	public Texture2D ResetBG;	
	public Texture2D CloseBG;	
	
	/// <summary>
	/// m_bExit matters only while m_bOption is set, and then shows the quit dialog instead of the
	/// options panel.
	/// </summary>
	private bool m_bHeroNameSelectView = false;
	private bool m_bOption = false;
	private bool m_bExit = false;
	private bool m_bCredit = false;
	private bool m_bReset = false;		
	
	public Texture m_NameBG;
	public Texture m_NameBG2;
	public GUIStyle m_NameField;
	public GUIStyle m_btnOK;
	public GUIStyle m_btnCancel;
	public GUIStyle m_btnCheck;
	public Texture2D m_tCheck;
	/// <summary>
	/// True means "Don't show tutorial" is ticked, which is stored as DF_Tutorial = 0.
	/// </summary>
	private bool m_bCheck = false;
	
	public string m_InputText = string.Empty;
	public GUIStyle MyFont;
	
	public AudioSource MySndSource;
	public AudioClip ClickSound;
	
private string debugPrint;

	float fUIScaleW = 1.0f;	
	float fUIScaleH = 1.0f;
	
	public void onDialogComplete(){}

	void openDocument(int type) {
		// onDialogComplete is passed as the dismiss callback and does nothing.
		MobageKRService.openDocument (type, new DialogCompleteCallBackLib.onDismiss(onDialogComplete));
	}
	
	void Start() {
		InitDataBase();
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh install the box starts
		// ticked.
		int iShow = PlayerPrefs.GetInt("DF_Tutorial");
		if( iShow == 0) {
			m_bCheck = true;
		}
		else {
			m_bCheck = false;
		}
		
		// Only these three exact resolutions get a tuned camera size. Any other resolution keeps
		// the size set in the scene.
		if( Screen.width == 1024 && Screen.height == 768 ) {
			MyCamera.orthographicSize = 0.315f;
		}
		
		if( Screen.width == 1280 && Screen.height == 720 ) {
			MyCamera.orthographicSize = 0.27f;
		}		
		
		if( Screen.width == 1024 && Screen.height == 600 ) {
			MyCamera.orthographicSize = 0.28f;
		}		
	}
		
	void InitDataBase() {
		GameObject obj = GameObject.Find("DF_DataBase");
		if( obj != null ) {
			m_MyDB = obj.GetComponent<DF_DataBase>();
			m_iFirstJoin = m_MyDB.GetFirstJoin();
			// A missing DF_Music key reads as 0, which disables this object's AudioSource.
			m_iCurSoundState = PlayerPrefs.GetInt("DF_Music");
			if( m_iCurSoundState == 1 ) {
				audio.enabled = true;
			}
			else {
				audio.enabled = false;
			}
			m_iCurEffectState = PlayerPrefs.GetInt("DF_Sound");		
		}
	}

	void Update() {
		// If the database object did not exist at Start, the lookup is retried every frame until
		// it succeeds.
		if( m_MyDB == null ) {
			InitDataBase();
		}
	}


	void OnGUI() {
		var fW = 960.0f;
		var fH = 640.0f;
		
		// Example: on a 1280x720 screen the scale is 1.333 x 1.125, so the Q&A button at (876,2)
		// lands near (1168,2.25). Width and height scale separately, so the aspect ratio is not
		// kept.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width/fW, Screen.height/fH,1));		
		
		
		if( GUI.Button(new Rect(876,2,82,93),"",m_btnQnA) ) {
			openDocument(4);
		}
		
		// The main buttons are hidden while the options panel is open, and each one ignores clicks
		// while the name popup is open.
		if( m_bOption == false ) {
			if( GUI.Button(new Rect(50,510,276,98),"", m_btnStory) )
			{
				if( m_bHeroNameSelectView == false ) {
					Application.LoadLevel("DF_Loading");
					PlayerPrefs.SetString("LoadScene", "DF_Story");
				}
			}
		}
		
		if( m_bOption == false ) {
			if( m_iFirstJoin == 1 ) {
				if( GUI.Button(new Rect(300,510,276,98),"", m_btnNew) ) 
				{
					if( m_bHeroNameSelectView == false ) {
						if( m_iCurEffectState == 1 ) {
							MySndSource.PlayOneShot(ClickSound);
						}							
						
						m_bHeroNameSelectView =true;							
					}				
				}
			}
			else if( m_iFirstJoin == 0 ) {
				if( GUI.Button(new Rect(300,510,276,98),"", m_btnContinue) ) 
				{
					if( m_bHeroNameSelectView == false ) {
						m_MyDB.JoinLog("continue");
						
						if( m_iCurEffectState == 1 ) {
							MySndSource.PlayOneShot(ClickSound);
						}						
						
						Application.LoadLevel("DF_Loading");
						PlayerPrefs.SetString("LoadScene", "DF_New_Lobby");
					}	
				}
			}
		}		
			
		if( m_bOption == false ) {
			if( GUI.Button(new Rect(550,510,276,98),"",m_btnCredit) )
			{
				if( m_bHeroNameSelectView == false ) {
					if( m_iCurEffectState == 1 ) {
						MySndSource.PlayOneShot(ClickSound);
					}					
					
					Application.LoadLevel("DF_Loading");
					PlayerPrefs.SetString("LoadScene", "DF_Credit");	
				}
			}
		}		
		
		if( m_bOption == false ) {
			if( GUI.Button(new Rect(820,510,101,103),"",m_btnOption ) )
			{
				if( m_bHeroNameSelectView == false ) {
					if( m_iCurEffectState == 1 ) {
						MySndSource.PlayOneShot(ClickSound);
					}					
					
					m_bOption = true;	
				}
			}
		}
		
		if( m_bOption == false ) {
			// OnGUI runs several times per frame, once per event, while GetKeyDown stays true for
			// the whole frame. Checking only on Repaint handles the press once.
			if( Input.GetKeyDown(KeyCode.Escape) && Event.current.type == EventType.Repaint ) {
				m_bExit = true;
				m_bOption = true;			
			}
		}
		
				
		// Popups are drawn after the main buttons so they appear on top of them.
		if( m_bHeroNameSelectView ) {
			DrawHeroNameSelectView();
		}
		
		if( m_bOption ) {
			if( m_bExit ) {
				DrawClose();
			}
			else {
				DrawOption();
			}
		}
		
		if( m_bCredit ) {
			DrawCredit();
		}
	}
	
	
	void DrawHeroNameSelectView() {
		GUI.DrawTexture(new Rect(50,100,569,268), m_NameBG);
		GUI.DrawTexture(new Rect(50,100,569,268), m_NameBG2);		
		
		// TextField stops typing at 17 characters, and this guard stops the field being drawn if
		// the text already exceeds that.
		if( m_InputText.Length < 18 ) {
			m_InputText = GUI.TextField(new Rect(100,185,400,60), m_InputText, 17, m_NameField);	
		}
		
		if( GUI.Button(new Rect(250,280,168,61),"", m_btnOK) ) {
			// A click with an empty name is ignored.
			if( m_InputText == string.Empty ) {
			}
			else {
				if( m_iCurEffectState == 1 ) {
					MySndSource.PlayOneShot(ClickSound);
				}			
				
				m_MyDB.SetHeroName(m_InputText);
					
				m_MyDB.JoinLog( "new");
						
				Application.LoadLevel("DF_Loading");
				PlayerPrefs.SetString("LoadScene", "DF_StoryView");
			}				
		}
						
		if( GUI.Button(new Rect(400,280,191,61),"", m_btnCancel) ) {
			if( m_iCurEffectState == 1 ) {
				MySndSource.PlayOneShot(ClickSound);
			}			
			
			m_bHeroNameSelectView =false;
		}
	}	
	
	
	void DrawResetWarning() {
		GUI.DrawTexture(new Rect(105,170,746,316), ResetBG);
		
		if( GUI.Button(new Rect(300,400,168,61),"", m_btnOK) ) {
			if( m_iCurEffectState == 1 ) {
				MySndSource.PlayOneShot(ClickSound);
			}			
			
			// The object is looked up afresh here rather than using m_MyDB. After the log and
			// database are reset, reloading Start runs this script again with the new values.
			GameObject obj = GameObject.Find("DF_DataBase");
			if( obj != null ) {
				DF_DataBase temp = obj.GetComponent<DF_DataBase>();
				temp.ResetLog();	
				
				temp.InitDB();
				
				Application.LoadLevel("Start");					
			}			
		}
		
		if( GUI.Button(new Rect(480,400,191,61),"", m_btnCancel) ) {
			if( m_iCurEffectState == 1 ) {
				MySndSource.PlayOneShot(ClickSound);
			}			
			
			m_bReset =false;
		}
	}
	
	void DrawClose() {
		GUI.DrawTexture(new Rect(105,200,746,270), CloseBG);
		
		if( GUI.Button(new Rect(300,350,168,61),"", m_btnOK) ) {
			if( m_iCurEffectState == 1 ) {
				MySndSource.PlayOneShot(ClickSound);
			}			
			
			Application.Quit();
		}
		
		if( GUI.Button(new Rect(450,350,191,61),"", m_btnCancel) ) {
			if( m_iCurEffectState == 1 ) {
				MySndSource.PlayOneShot(ClickSound);
			}			
			
			m_bOption = false;
			m_bExit = false;
		}		
	}	
	
	void DrawOption() {
		GUI.DrawTexture(new Rect(94,117,771,405), OptionBG);
		GUI.DrawTexture(new Rect(200,380,630,25), NameLine);
		
		// The style is picked from the state before the click. The increment and modulo flip the
		// state: 1 becomes 2 % 2 = 0, and 0 becomes 1.
		if( GUI.Button(new Rect(185,220,123,123),"", m_btnSound[m_iCurSoundState]) ) {
			if( m_iCurEffectState == 1 ) {
				MySndSource.PlayOneShot(ClickSound);
			}				
			m_iCurSoundState++;
			m_iCurSoundState = m_iCurSoundState%2;
			PlayerPrefs.SetInt("DF_Music", m_iCurSoundState);
			if( m_iCurSoundState == 1 ) {
				audio.enabled = true; 
			}
			else {
				audio.enabled = false; 
			}
		}
				
		// The click sound plays after the toggle, so it is heard only when effects are switched
		// on.
		if( GUI.Button(new Rect(360,220,123,123),"", m_btnEffect[m_iCurEffectState]) ) {
			m_iCurEffectState++;
			m_iCurEffectState = m_iCurEffectState%2;
			PlayerPrefs.SetInt("DF_Sound", m_iCurEffectState);		
			
			if( m_iCurEffectState == 1 ) {
				MySndSource.PlayOneShot(ClickSound);
			}				
		}
		
		// The warning opens through m_bReset and is drawn at the end of this method, over the
		// options panel.
		if( GUI.Button(new Rect(550,220,123,123),"", m_btnReset) ) {
			if( m_bReset == false ) {
				if( m_iCurEffectState == 1 ) {
					MySndSource.PlayOneShot(ClickSound);
				}					
				
				m_bReset = true; 	
			}
		}
		
		if(GUI.Button(new Rect(700,230,119,102),"", AllowGrade) ) {
			if( m_bReset == false ) {

			}
		}	
		
		// OK or Escape closes the panel, but not while the reset warning is open.
		if( GUI.Button(new Rect(670,430,168,61),"", m_btnOK) || (Input.GetKeyDown(KeyCode.Escape) && Event.current.type == EventType.Repaint) ) {
			if( m_bReset == false ) {
				if( m_iCurEffectState == 1 ) {
					MySndSource.PlayOneShot(ClickSound);
				}					
				
				m_bOption = false;
			}
		}		
		
		if( GUI.Button(new Rect(200,450,54,52),"", m_btnCheck) ) {
			// The stored value is the inverse of the tick: ticked writes 0 and unticked writes 1.
			m_bCheck = !m_bCheck;
			if( m_bCheck ) {
				PlayerPrefs.SetInt("DF_Tutorial", 0);
			}
			else {
				PlayerPrefs.SetInt("DF_Tutorial", 1);
			}
		}
		
		if( m_bCheck ) {
			GUI.DrawTexture(new Rect(200,450,54,52), m_tCheck);
		}
		GUI.Label(new Rect(260,460,250,30), "Don't show tutorial", MyFont);
		
		
		if( m_bReset ) {
			DrawResetWarning();
		}
	}
	
	void DrawCredit() {

	}
}
