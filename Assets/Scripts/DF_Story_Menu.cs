/*
 * Draws the story screen's buttons over the viewer. One button returns to the Start level behind a
 * loading object. The prev and next buttons appear only when the viewer reports another picture in
 * that direction.
 */
using UnityEngine;

public class DF_Story_Menu : MonoBehaviour {
	public GameObject Loading;
	
	public GUIStyle btnSkip;
	public GUIStyle btnTitle;
	public GUIStyle btnLobby;
	public GUIStyle btnPrev;
	public GUIStyle btnNext;
	public DF_Story_Viewer MyViewer;
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
		float width = 960;
		float height = 640;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,
	                           new Vector3(Screen.width/width, Screen.height/height, 1));
		
		// Depth 0 keeps these buttons above the viewer's picture, which draws at depth 1.
		GUI.depth = 0;
		
		if(GUI.Button(new Rect(10, 10, 123, 62), "", btnTitle)){
			//제목 화면으로 이동
			Instantiate(Loading);
			Application.LoadLevelAsync("Start");
		}
		
		if(MyViewer.Prevable())
		{
			if(GUI.Button(new Rect(0, 461, 259, 179), "", btnPrev))
			{
				MyViewer.OnPrev();
			}
		}
		
		if(MyViewer.Nextable())
		{
			if(GUI.Button(new Rect(701, 461, 259, 179), "", btnNext))
			{
				MyViewer.OnNext();
			}
		}
	}
}
