/*
 * Loading animation that advances one frame every fTick seconds, wraps after iMaxFrame frames, and
 * draws the current frame centred on a 960x640 layout scaled to the real screen.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	public Texture[] m_MyImg ;

	private int m_iCur ;
	private float m_fCur ;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
		m_fCur += Time.deltaTime ;

		if( m_fCur >= fTick ){
			m_fCur = 0 ;
			m_iCur++ ;
			m_iCur %= iMaxFrame ;
		}
	}

	void OnGUI( ){
		GUI.depth = 0 ;
		
		float fWidth = 960.0f;
		float fHeight = 640.0f;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3( Screen.width/fWidth, Screen.height/fHeight, 1));

		// 480, 320 is the centre of the 960x640 layout; m_MyImg needs at least iMaxFrame textures.
		GUI.DrawTexture( new Rect(480-m_MyImg[ m_iCur ].width/2,320-m_MyImg[ m_iCur ].height/2,
		                          m_MyImg[ m_iCur ].width, m_MyImg[ m_iCur ].height), m_MyImg[m_iCur] ) ;
	}

	public int iMaxFrame = 8 ;
	public float fTick = 1.0f ;
}
