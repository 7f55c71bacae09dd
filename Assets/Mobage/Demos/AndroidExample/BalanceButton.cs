/*
 * Each GUI pass, draws a skinned balance button while MobageBalanceButton.BalanceButtonStatus is
 * true, and opens the bank UI when it is clicked.
 */
using UnityEngine;

public class BalanceButton : MonoBehaviour {
	public GUISkin customSkin;
	/// <summary>
	/// Passed to showBankUI as the callback for when the dialog is dismissed.
	/// </summary>
	public void DialogCompOnDismiss()
	{ 
				//not used
	}

	void Awake ()
	{

	}

	void OnGUI () {
		if (MobageBalanceButton.BalanceButtonStatus) 
		{
			GUI.skin = customSkin;
			if (MobageBalanceButton.AndroidBalanceButton())
			{
				//show bank UI
				MobageService.showBankUI(DialogCompOnDismiss);
			}
		}
	}
}
