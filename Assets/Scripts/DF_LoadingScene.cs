/*
 * Loading screen that reads the target scene from the PlayerPrefs key LoadScene, falling back to
 * Start when it is empty. It clears the key, spawns the Loading object, loads the scene
 * asynchronously, and draws a full-screen background meanwhile.
 */
using UnityEngine;

public class DF_LoadingScene : MonoBehaviour 
{
    public Texture2D BG;
    public GameObject Loading;

	// Use this for initialization
	void Start () 
    {
        string LoadingScene = PlayerPrefs.GetString( "LoadScene" );
        if ( LoadingScene == string.Empty )
            LoadingScene = "Start";
        // Clearing the key sends a later visit without a newly stored name to Start.
        PlayerPrefs.SetString( "LoadScene", string.Empty );
        Instantiate(Loading);
        Application.LoadLevelAsync( LoadingScene );
	}
	
	// Update is called once per frame
	void Update () 
    {

	}

    void OnGUI()
    {
        float ResW = 960.0f;
        float ResH = 640.0f;
        GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, new Vector3( Screen.width / ResW, Screen.height / ResH, 1.0f ) );
        GUI.DrawTexture( new Rect(0.0f, 0.0f, 960.0f, 640.0f), BG );
    }
}
