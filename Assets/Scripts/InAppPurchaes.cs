/*
 * Draws a gold-pack shop with OnGUI and runs each purchase through the Mobage bank-debit API.
 * Clicking a pack stores its index in m_iPuchaseNum, which locks the other buttons, and
 * StartBankDebit sends a one-item billing list for that pack. When creation succeeds, the
 * transaction is opened and the matching gold, MP and boost rewards go to the lobby manager and
 * database. A popup then shows, Destroy is requested and the transaction is closed. A cancel or an
 * error during creation resets m_iPuchaseNum to -1 so another pack can be chosen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InAppPurchaes : MonoBehaviour {
	
	/// <summary>
	/// Holds the latest callback status or error text.
	/// </summary>
	string debugPrint;
	
	public string SuccessMsg;

	public Texture2D BG;
	public GUIStyle btnTear1;
	public GUIStyle btnTear2;
	public GUIStyle btnTear3;
	public GUIStyle btnTear4;
	public GUIStyle btnTear5;
	public GUIStyle btnTear6;
	public GUIStyle btnTear7;
	public GUIStyle btnTear8;
	
	public GUIStyle btnOK;
	public GUIStyle btnCancel;
	
	public DF_Lobby_Main m_MyMng;
	
	/// <summary>
	/// -1 means no purchase is pending; 0 to 7 index the packs, and StartBankDebit and
	/// OnCompleteBuyItem must use the same numbering.
	/// </summary>
	int m_iPuchaseNum = -1;
	/// <summary>
	/// Set by the create callback and replaced again by the open and close callbacks.
	/// </summary>
	MobageTransaction lastTrans;	
	
	/// <summary>
	/// When 0, OnGUI draws only the OK/Cancel pair; any other value draws the pack list.
	/// </summary>
	int m_iStep = 1;
	
	#region [callback] login....................................................................
	public void onLoginComplete( string userID )
	{		
		debugPrint = "SampleApp;LoginComplete:" + userID;
	}

	public void onLoginRequired()
	{
		debugPrint = "SampleApp;LoginRequired";
	}

	public void LoginCancel()
	{
		debugPrint  = "SampleApp;LoginCancel";
	}

	public void onLoginError( MobageError error )
	{
		debugPrint = error.description;
	}
	#endregion
	
	#region getcurrentuser...........................................................................

	public void onGetCurrentUserComplete(MobageUser user)
	{
		debugPrint = user.nickname;
	}

	public void onGetCurrentUserError(MobageError error)
	{
		debugPrint = error.description;
	}
	#endregion
	#region [callback] balanceinfo............................................................


	public void BalanceDialogCompOnDismiss( string str)
	{
		debugPrint =" BalanceDialogCompOnDismiss :: " + str;
	}
	#endregion
	#region [callback] billing..................
	public void onBankDebitDialogError(MobageError error)
	{
		print ("SampleApp; at C# BankDbtDlgOnError :: " + error.description);
		debugPrint = error.description;
	}

	public void onBankDebitDialogCancel()
	{
		print ("SampleApp; at C# BankDbtDlgOnCancel :: ");
		debugPrint = "BankDbtDlgOnCancel";
	}

	public void onBankDebitComplete(MobageTransaction transaction)
	{
		print ("SampleApp; at C# BankDbtOnSuccess :: " + ((ValueType)transaction).ToString());
		debugPrint = transaction.id;
	}

	public void onBankDebitError(MobageError error)
	{
		print ("SampleApp; at C# BankDbtOnError :: " + error.description);
		debugPrint = error.description;
	}
	#endregion
	#region portalcallback......................................
	//[callback] platform dialog.....................
	public void onDialogComplete()
	{
		
	}
	public void onPortalDismiss()
	{
		
	}


	
	#endregion
	#region [callback] logout...............................

	public void onLogoutComplete()
	{
		
	}
	public void onLogoutCancel()
	{
		
	}
	#endregion
	void Start () {
		
	}
	
	void Awake()
	{
		// Registered in Awake so the login callbacks are in place before this object's Start.
		MobagePlatform.addLoginListener( 
				new AddLoginCallBackLib.onLoginComplete( onLoginComplete ), 
				new AddLoginCallBackLib.onLoginRequired ( onLoginRequired ), 
				new AddLoginCallBackLib.onCancel ( LoginCancel ), 
				new AddLoginCallBackLib.onError( onLoginError ) );
	}
	
	void OnDestroy()
	{
	}
	
	// Update is called once per frame
	void Update () {
		
	}	
	
	/// <summary>
	/// Requests the listed profile fields; the reply arrives in onGetCurrentUserComplete or
	/// onGetCurrentUserError.
	/// </summary>
	void getCurrentUser()
	{
		List<string> fields = new List<string>();
		fields.Add("id");
		fields.Add("age");
		fields.Add("displayName");
		fields.Add("thumbnailUrl");
		fields.Add("hasApp");
		
		MobagePeople.getCurrentUser(fields, 
				new PeopleUserCallBackLib.OnSuccess( onGetCurrentUserComplete ), 
				new PeopleUserCallBackLib.OnError( onGetCurrentUserError ) );
	}
	
	public void OnCompleteBuyItem()
	{
		// lastTrans must already hold the created transaction; onBillingCreateSuccess sets it just
		// before calling here.
		MobageBankDebit.openTransaction( lastTrans.id, 
				new BankTranCmpCallBackLib.OnSuccess( onBillingOpenSuccess ), 
				new BankTranCmpCallBackLib.OnError( onBillingOpenError ) );
		
		// Rewards by pack index. Example: index 2 adds 250000 gold, 5 MP and 3 boosts. The gold
		// goes to the local m_iMyGold and the same amount through UpdateGold.
		switch(m_iPuchaseNum)
		{
			case 0:
				m_MyMng.m_iMyGold += 22000;
				m_MyMng.m_MyDB.UpdateGold(22000);
				m_MyMng.m_MyDB.CashLog("GoldPack1");
				break;
			case 1:
				m_MyMng.m_iMyGold += 85000;
				m_MyMng.m_MyDB.UpdateGold(85000);
				m_MyMng.m_MyDB.CashLog("GoldPack2");
				break;
			case 2:
				m_MyMng.m_iMyGold += 250000;
				m_MyMng.m_MyDB.UpdateGold(250000);
				m_MyMng.m_MyDB.CashLog("GoldPack3");
				m_MyMng.m_MyDB.UpdateMp(5);
				m_MyMng.m_MyDB.UpdateBoost(3);
				break;
			case 3:
				m_MyMng.m_iMyGold += 825000;
				m_MyMng.m_MyDB.UpdateGold(825000);
				m_MyMng.m_MyDB.CashLog("GoldPack4");
				break;
			case 4:
				m_MyMng.m_iMyGold += 2240000;
				m_MyMng.m_MyDB.UpdateGold(2240000);
				m_MyMng.m_MyDB.CashLog("GoldPack5");
				break;
			case 5:
				m_MyMng.m_iMyGold += 145000;
				m_MyMng.m_MyDB.UpdateGold(145000);
				m_MyMng.m_MyDB.CashLog("GoldPack2-1");
				break;
			case 6:
				m_MyMng.m_iMyGold += 462000;
				m_MyMng.m_MyDB.UpdateGold(462000);
				m_MyMng.m_MyDB.CashLog("GoldPack3-1");
				m_MyMng.m_MyDB.UpdateMp(10);
				m_MyMng.m_MyDB.UpdateBoost(3);
				break;
			case 7:
				m_MyMng.m_iMyGold += 4000000;
				m_MyMng.m_MyDB.UpdateGold(4000000);
				m_MyMng.m_MyDB.CashLog("GoldPack6");
				break;
		}
		
		// Shows SuccessMsg in a popup made from the lobby manager's prefab.
		GameObject PopupBox = Instantiate( m_MyMng.PopupBox ) as GameObject;
		PopupBox.GetComponent<DF_PopupBox>().SetPopup(40,250,"",SuccessMsg, 2.0f);               		
		
		m_MyMng.m_bTutorial = false;
		// Destroy takes effect at the end of the frame, so the close call below still runs.
		Destroy(gameObject);
		
		MobageBankDebit.closeTransaction( lastTrans.id, 
				new BankTranCmpCallBackLib.OnSuccess( onBillingCloseSuccess ), 
				new BankTranCmpCallBackLib.OnError( onBillingCloseError ) );
	}
	
	void OnGUI() {
		// The GUI is laid out for 960x640 and scaled to the screen. Example: on 1920x1280, every
		// rect is drawn twice as large.
		float widthRatio = 960.0f;
		float heightRatio = 640.0f;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity
		                           , new Vector3(Screen.width / widthRatio, Screen.height / heightRatio, 1));		
		
		GUI.depth = 0;
		
		if( m_iStep ==0 )
		{
			if( GUI.Button( new Rect( 300, 470, 168, 61 ), "", btnOK) )
			{
				m_iStep = 1;
				StartBankDebit();
			}
			if( GUI.Button( new Rect( 450, 470, 191, 61 ), "", btnCancel) )
			{
				m_iStep = 1;
			}
			
			// Returning here keeps the pack list hidden while the confirm pair is shown.
			return;
		}
		
		GUI.DrawTexture( new Rect( 8, 41, 945, 558 ), BG );	
		
		if( GUI.Button( new Rect( 30, 80, 461, 104 ), "", btnTear1) )
		{	
			// Clicks are ignored while a purchase is pending.
			if( m_iPuchaseNum == -1 )
			{
				m_iPuchaseNum = 0;
				StartBankDebit();			
			}
		}
		if( GUI.Button( new Rect( 480, 80, 461, 104 ), "", btnTear2) )
		{	
			if( m_iPuchaseNum == -1 )
			{
				m_iPuchaseNum = 1;				
				
				StartBankDebit();
			}			
		}
		// Style names and indexes differ: btnTear6 buys index 5, btnTear7 index 6 and btnTear8
		// index 7.
		if( GUI.Button( new Rect( 30, 190, 461, 104 ), "", btnTear6) )
		{	
			if( m_iPuchaseNum == -1 )
			{
				m_iPuchaseNum = 5;
				StartBankDebit();
			}
		}
		if( GUI.Button( new Rect( 480, 190, 461, 104 ), "", btnTear3) )
		{
			if( m_iPuchaseNum == -1 )
			{
				m_iPuchaseNum = 2;
				StartBankDebit();
			}
		}
		if( GUI.Button( new Rect( 30, 300, 461, 104 ), "", btnTear7) )
		{
			if( m_iPuchaseNum == -1 )
			{
				m_iPuchaseNum = 6;
				StartBankDebit();				
			}		
		}
		if( GUI.Button( new Rect( 480, 300, 461, 104 ), "", btnTear4) )
		{
			if( m_iPuchaseNum == -1 )
			{
				m_iPuchaseNum = 3;
				StartBankDebit();				
			}
		}
		if( GUI.Button( new Rect( 30, 410, 461, 104 ), "", btnTear5) )
		{
			if( m_iPuchaseNum == -1 )
			{	
				m_iPuchaseNum = 4;
				StartBankDebit();
			}
		}
		if( GUI.Button( new Rect( 480, 410, 461, 104 ), "", btnTear8) )
		{
			if( m_iPuchaseNum == -1 )
			{
				m_iPuchaseNum = 7;
				StartBankDebit();
			}
		}
		// OK closes the shop only when no purchase is pending.
		if( GUI.Button( new Rect( 396, 510, 168, 61 ), "", btnOK) )
		{
			if( m_iPuchaseNum == -1 )
			{	
				m_MyMng.m_bTutorial = false;
				
				Destroy( gameObject );
			}
		}
    }
	
	void StartBankDebit()
	{
		MobageItemData md = default(MobageItemData);
		// Each index maps to a store id, name and price that must match the reward case with the
		// same number in OnCompleteBuyItem.
		switch( m_iPuchaseNum )
		{
			case 0:
				md.id = "gp1";
				md.name = "GoldPackage1";
				md.price = 90;
				break;
			case 1:
				md.id = "gp2";
				md.name = "GoldPackage2";
				md.price = 320;
				break;
			case 2:
				md.id = "gp3";
				md.name = "GoldPackage3";
				md.price = 900;
				break;
			case 3:
				md.id = "gp4";
				md.name = "GoldPackage4";
				md.price = 2250;
				break;
			case 4:
				md.id = "gp5";
				md.name = "GoldPackage5";
				md.price = 5400;
				break;
			case 5:
				md.id = "gp2_1";
				md.name = "GoldPackage2_1";
				md.price = 500;
				break;
			case 6:
				md.id = "gp3_1";
				md.name = "GoldPackage3-1";
				md.price = 1350;
				break;
			case 7:
				md.id = "gp6";
				md.name = "GoldPackage6";
				md.price = 8550;
				break;
		}
		
		md.description = "Goldpackage";
		MobageBillingItem bi = default(MobageBillingItem);
		
		bi.item = md;
		// One unit of one item per transaction.
		bi.quantity = 1;

		List<MobageBillingItem> buyList = new List<MobageBillingItem>();
		buyList.Add(bi);
			
		
		// The result arrives later, in one of the three onBillingCreate callbacks.
		MobageBankDebit.createTransaction(buyList,"nothing", 
				new BankTranDlgCmpCallBackLib.OnSuccess( onBillingCreateSuccess ),
				new BankTranDlgCmpCallBackLib.OnError( onBillingCreateError ),
				new BankTranDlgCmpCallBackLib.OnCancel( onBillingCreateCancel ) );
		
		debugPrint = "transaction creating";
		Debug.Log("transaction creating");
	}

	public void onBillingCreateCancel()
	{
		
		// Unlocks the pack buttons.
		m_iPuchaseNum = -1;
	}

	public void onBillingCreateSuccess(MobageTransaction trans)
	{
		
		
		lastTrans = trans;
		
		// The reward is granted right after creation, from inside this callback.
		OnCompleteBuyItem();
	}

	public void onBillingCreateError(MobageError error)
	{
		m_iPuchaseNum = -1;
	}

	public void onBillingOpenSuccess(MobageTransaction trans)
	{		
		lastTrans = trans;
	}


	public void onBillingOpenError(MobageError error)
	{
	}

	public void onBillingCloseSuccess(MobageTransaction trans)
	{
		lastTrans = trans;
		
		
	}

	public void onBillingCloseError(MobageError error)
	{
	}
}
