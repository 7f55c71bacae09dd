/*
 * Purchase popup for potions at 9900 gold each, with the count kept between 1 and 99. Buy spends
 * gold through the database and the lobby's cached total, then adds the count with UpdateMp, but
 * only when the gold read at Start covers the price. Otherwise Buy opens the in-app purchase flow.
 * Every button that closes the popup also clears the lobby's tutorial flag.
 */
using UnityEngine;

public class PotionPopup : MonoBehaviour {
	public Texture2D BG ;
	public GUIStyle btnMinus ;
	public GUIStyle btnPlus ;
	public GUIStyle btnBuy ;
	public GUIStyle btnCancel ;
	public Texture2D[ ] NumList ;

	private DF_Lobby_Main m_MyMain ;
	private int m_iCurMyGold ;
	private int m_iMyCount = 1 ;
	private int m_iCurBuyGold ;
	// Use this for initialization
	void Start () {
		m_MyMain = GameObject.Find( "Lobby_Main" ).GetComponent<DF_Lobby_Main>( ) ;
		// Gold is read once, when the popup starts.
		m_iCurMyGold = m_MyMain.m_MyDB.GetCurGold( ) ;
		m_iCurBuyGold = m_iMyCount * 9900 ;
	}

	void Update () {
	    
	}

	void OnGUI( ){
		GUI.depth = 0 ;
		
		float fWidth = 960.0f;
		float fHeight = 640.0f;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3( Screen.width/fWidth, Screen.height/fHeight, 1));

		GUI.DrawTexture( new Rect( 165,60, 631, 521 ), BG ) ;
	
		if( GUI.Button( new Rect(340,375,74,76), string.Empty, btnMinus ) ){
			m_iMyCount -- ;
			if( m_iMyCount < 1 ){
				m_iMyCount = 1 ;
			}
			m_iCurBuyGold = m_iMyCount * 9900 ;
		}
		
		if( GUI.Button( new Rect(560,375,74,76), string.Empty, btnPlus ) ){
			m_iMyCount ++ ;
			if( m_iMyCount > 99 ){
				m_iMyCount = 99 ;
			}
			m_iCurBuyGold = m_iMyCount * 9900 ;
		}

		if( GUI.Button( new Rect(520,480,168,61), string.Empty, btnBuy ) ){
			if( m_iCurMyGold >= m_iCurBuyGold ){
				m_MyMain.m_MyDB.UpdateGold( -m_iCurBuyGold ) ;
				m_MyMain.m_iMyGold -= m_iCurBuyGold ;
				m_MyMain.m_MyDB.UpdateMp( m_iMyCount ) ;
				m_MyMain.m_bTutorial = false ;
				m_MyMain.m_MyDB.CodeLog( "ManaPotion" ) ;
				Destroy(gameObject);
			}else{
				m_MyMain.m_bTutorial = false ;
				m_MyMain.OnInAppPurches( ) ;
				Destroy(gameObject);
			}
		}
		
		if( GUI.Button( new Rect(240,480,191,61), string.Empty, btnCancel ) ){
			m_MyMain.m_bTutorial = false ;
			Destroy(gameObject);
		}
		DrawCount( 460,394, m_iMyCount ) ;
	}
	
	/// <summary>
	/// Draws iNum right-aligned with one digit texture per digit, least significant first, stepping
	/// 22 px left each time. For 25 at x 460, iX becomes 480, so 5 is drawn at 480 and 2 at 458.
	/// </summary>
	void DrawCount( int iX , int iY , int iNum ){
		int iArrayValue = 0 ;
		int iMul = 1 ;
		while( true ){
			if( iNum >= iMul ){
				iArrayValue ++ ;
				iMul *= 10 ;
			}else{
				break ;
			}
		}
		
		// The loop above counts no digits for zero, so one digit is forced and 0 is drawn.
		if( iArrayValue == 0 ){
			iArrayValue = 1 ;
		}
		
		iX += ( iArrayValue - 1 ) * 8 + 12 ;
		int[] iValueArray = new int[iArrayValue] ;
		
		for( int i=0 ; i<iArrayValue ; i++ ){
			iValueArray[i]=iNum%10 ;
			iNum /= 10 ;
			GUI.DrawTexture( new Rect(iX - i * (22),iY,35,38), NumList[ iValueArray[i] ] ) ;
		}
	}
}
