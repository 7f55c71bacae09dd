/*
 * Keeps one scene object at a time under this transform: each Load call destroys the current one
 * and instantiates a prefab from Resources, starting with the start scene.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {
	private GameObject m_goCurScene ;
	// Use this for initialization
	void Start () {
		LoadStartScene( );
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

	public void LoadStartScene( ){
		Destroy( m_goCurScene ) ;
		m_goCurScene = Instantiate(Resources.Load("Scenes/Scene_Start")) as GameObject ;
		m_goCurScene.name = "StartScene" ;
		m_goCurScene.transform.parent = transform;
	}

	public void LoadLobbyScene( ){
		Destroy( m_goCurScene ) ;
		m_goCurScene = Instantiate(Resources.Load("Scenes/Lobby")) as GameObject ;
		m_goCurScene.name = "Lobby" ;
		m_goCurScene.transform.parent = transform;
	}
}
