/*
 * In Awake, registers four login callbacks with MobagePlatform. Each callback stores a status
 * string in debugPrint, built from the user ID or the error description, and a cancelled login
 * quits the application.
 */
using UnityEngine;

public class MobageLoginCheck : MonoBehaviour {
	private string debugPrint;
	
	public void onLoginComplete(string userID)
	{
		debugPrint = "SampleApp;LoginComplete:" + userID;
	}	
	
	
	public void onLoginRequired()
	{
		debugPrint = "SampleApp;LoginRequired";
	}
	
	
	/// <summary>
	/// Application.Quit has no effect in the editor.
	/// </summary>
	public void LoginCancel()
	{
		debugPrint = "SampleApp;LoginCancel";
		Application.Quit();
	}
	
	
	public void onLoginError(MobageError error)
	{
		debugPrint = error.description;
	}	
	
	
	void Awake()
	{
		MobagePlatform.addLoginListener(
			new AddLoginCallBackLib.onLoginComplete(     onLoginComplete     ),
			new AddLoginCallBackLib.onLoginRequired(     onLoginRequired     ),
			new AddLoginCallBackLib.onCancel(     LoginCancel     ),
			new AddLoginCallBackLib.onError(     onLoginError     )
			);
	}
	
	void Start ()
	{
	}
	
	void Update()
	{
	}
}
