/*
 * Runs a cash shop popup that sells three potion packs and three boost packs through the Mobage
 * bank debit API. A click on a pack stores its index in m_iPuchaseNum and calls StartBankDebit,
 * which creates a one-item transaction. The create-success callback keeps that transaction in
 * lastTrans and calls OnCompleteBuyItem, which grants the pack through DF_DataBase, closes the
 * transaction and destroys the popup. A cancel or error during creation resets m_iPuchaseNum to
 * -1, so a pack can be picked again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CashItemPopup : MonoBehaviour
{
	/// <summary>
	/// Last status text written by the platform callbacks below.
	/// </summary>
	private string debugPrint;

	public	Texture2D Title;
	public	Texture2D BG;

	public 	GUIStyle btnPotionTear1;
	public 	GUIStyle btnPotionTear2;
	public 	GUIStyle btnPotionTear3;
	public 	GUIStyle btnBoostTear1;
	public 	GUIStyle btnBoostTear2;
	public 	GUIStyle btnBoostTear3;

	public 	GUIStyle btnOK;
	public 	GUIStyle btnCancel;

	public	DF_Lobby_Main m_MyMng;
	public	string		SuccessMsg;

	/// <summary>
	/// Screen state for OnGUI: 1 draws the shop itself, and 0 draws only an OK/Cancel pair, both of
	/// which set it back to 1.
	/// </summary>
	int		m_iStep = 1;
	/// <summary>
	/// Index of the pack being bought, or -1 while no purchase is pending. 0 to 2 are the potion
	/// packs and 3 to 5 the boost packs, in the same order StartBankDebit and OnCompleteBuyItem
	/// use. Any value other than -1 blocks every pack button and OK.
	/// </summary>
	int		m_iPuchaseNum = -1;

	/// @brief Login Complete Callback.
	public void onLoginComplete( string userID ) 
	{
		// This callback and the login, user and bank debit dialog callbacks after it only store a
		// status text in debugPrint, and some also print it to the log. They change no purchase
		// state.
		debugPrint = "SampleApp;LoginComplete:" + userID;
	}
	
	/// @breif Login Required Callback.
	public void onLoginRequired() 
	{
		debugPrint = "SampleApp;LoginRequired";
	}
	
	/// @breif Login Cancel Callback.
	public void LoginCancel() 
	{
		debugPrint="SampleApp;LoginCancel";
	}
	
	/// @breif Login Error Callback.
	public void onLoginError( MobageError error ) 
	{
		debugPrint=error.description;
	}
	
	/// @breif GetCurrentUser(controller) Complete Callback.
	public void onGetCurrentUserComplete( MobageUser user ) 
	{
		debugPrint=user.nickname;
	}
	/// @breif GetCurrentUser(controller) Error Callback.
	public void onGetCurrentUserError( MobageError error ) 
	{
		debugPrint=error.description;
	}

	/// @breif BankDebitDialog Bank middleware Dismiss Callback.
	public void BalanceDialogCompOnDismiss( string str ) 
	{
		debugPrint = " BalanceDialogCompOnDismiss :: " + str ;
	}

	/// @breif BankDebitDialog Bank middleware Error Callback.
	public void onBankDebitDialogError( MobageError error ) 
	{
		print("SampleApp; at C# BankDbtDlgOnError :: " + error.description);
		debugPrint=error.description;
	}
	
	/// @breif BankDebitDialog Bank middleware Cancel Callback.
	public void onBankDebitDialogCancel() 
	{
		print("SampleApp; at C# BankDbtDlgOnCancel :: ");
		debugPrint="BankDbtDlgOnCancel";
	}
	
	/// @breif BankDebitDialog Bank middleware Success Callback.
	public void onBankDebitComplete( MobageTransaction transaction ) 
	{
		print("SampleApp; at C# BankDbtOnSuccess :: " + transaction.ToString());
		debugPrint=transaction.id;
	}
	
	/// @breif BankDebit Error Callback.
	public void onBankDebitError( MobageError error ) 
	{
		print("SampleApp; at C# BankDbtOnError :: " + error.description);
		debugPrint=error.description;
	}
	
	/// @breif Portal Dialog Callback.
	public void onDialogComplete() 
	{
	}
	/// @breif Portal Dialog Callback.
	public void onPortalDismiss() 
	{
	}
	/// @breif Logout Complete Callback.
	public void onLogoutComplete()
	{
	}
	/// @breif Logout Cancel Callback.
	public void onLogoutCancel()
	{
	}

	
	void Start ()
	{
	}

	void Awake()
	{
		// Registers the login callbacks in Awake, so they are in place before Start and before the
		// first frame.
		MobagePlatform.addLoginListener(new AddLoginCallBackLib.onLoginComplete(onLoginComplete), new AddLoginCallBackLib.onLoginRequired(onLoginRequired), new AddLoginCallBackLib.onCancel(LoginCancel), new AddLoginCallBackLib.onError(onLoginError));
	}

	void Update ()
	{
	}

	void getCurrentUser(){
		// Fields requested for the current user; the result only reaches onGetCurrentUserComplete,
		// which keeps the nickname in debugPrint.
		List<string> fields = new List<string>();
		fields.Add( "id" );
		fields.Add( "age" );
		fields.Add( "displayName" );
		fields.Add( "thumbnailUrl" );
		fields.Add( "hasApp" );

		MobagePeople.getCurrentUser( fields, new PeopleUserCallBackLib.OnSuccess( onGetCurrentUserComplete ), new PeopleUserCallBackLib.OnError( onGetCurrentUserError ) );
	}

	/// <summary>
	/// Transaction from the latest successful create, open or close callback; OnCompleteBuyItem
	/// reads its id to open and then close the transaction.
	/// </summary>
	private	MobageTransaction	lastTrans;

	public void	OnCompleteBuyItem()
	{
		// Reached from onBillingCreateSuccess after lastTrans has been set; the open request is
		// sent before the pack is granted.
		MobageBankDebit.openTransaction(lastTrans.id, new BankTranCmpCallBackLib.OnSuccess(onBillingOpenSuccess), new BankTranCmpCallBackLib.OnError(onBillingOpenError));
		if(m_MyMng != null)
		{
			// With a lobby manager present, the pack goes to the manager's database; for example,
			// index 4 adds 12 boosts and logs BoostPack2.
			switch(m_iPuchaseNum)
			{
			case 0:
				m_MyMng.m_MyDB.UpdateMp(10);
				m_MyMng.m_MyDB.CashLog("PotionPack1");
				break;
			case 1:
				m_MyMng.m_MyDB.UpdateMp(40);
				m_MyMng.m_MyDB.CashLog("PotionPack2");
				break;
			case 2:
				m_MyMng.m_MyDB.UpdateMp(70);
				m_MyMng.m_MyDB.CashLog("PotionPack3");
				break;
			case 3:
				m_MyMng.m_MyDB.UpdateBoost(3);
				m_MyMng.m_MyDB.CashLog("BoostPack1");
				break;
			case 4:
				m_MyMng.m_MyDB.UpdateBoost(12);
				m_MyMng.m_MyDB.CashLog("BoostPack2");
				break;
			case 5:
				m_MyMng.m_MyDB.UpdateBoost(22);
				m_MyMng.m_MyDB.CashLog("BoostPack3");
				break;
			}

			GameObject	popup = Instantiate(m_MyMng.PopupBox) as GameObject;
			popup.GetComponent<DF_PopupBox>().SetPopup(40,250,
			                                           string.Empty,
			                                           SuccessMsg,2.0f);

			m_MyMng.m_bTutorial = false;
		}
		else
		{
			// Without a lobby manager, the pack is granted through the DF_DataBase object found by
			// name; in this branch index 4 adds 10 boosts.
			GameObject	lobby = GameObject.Find("DF_DataBase");
			DF_DataBase	lobbyDB = lobby.GetComponent<DF_DataBase>();
			
			switch(m_iPuchaseNum)
			{
			case 0:
				lobbyDB.UpdateMp(10);
				lobbyDB.CashLog("PotionPack1");
				break;
			case 1:
				lobbyDB.UpdateMp(40);
				lobbyDB.CashLog("PotionPack2");
				break;
			case 2:
				lobbyDB.UpdateMp(70);
				lobbyDB.CashLog("PotionPack3");
				break;
			case 3:
				lobbyDB.UpdateBoost(5);
				lobbyDB.CashLog("BoostPack1");
				break;
			case 4:
				lobbyDB.UpdateBoost(10);
				lobbyDB.CashLog("BoostPack2");
				break;
			case 5:
				lobbyDB.UpdateBoost(22);
				lobbyDB.CashLog("BoostPack3");
				break;
			}

			// Restores normal game speed in this context, as the OK button in OnGUI also does when
			// there is no manager.
			Time.timeScale = 1.0f;
		}

		// Unity destroys the object at the end of the frame, so the closeTransaction call below
		// still runs.
		Destroy(this.gameObject);

		MobageBankDebit.closeTransaction(lastTrans.id, new BankTranCmpCallBackLib.OnSuccess(onBillingCloseSuccess), new BankTranCmpCallBackLib.OnError(onBillingCloseError));
	}

	void OnGUI()
	{
		float fWidth = 960.0f;
		float fHeight = 640.0f;
		
		// Scales a fixed 960x640 layout to the screen; on a 1920x1280 screen both factors are 2,
		// so a rect at x 40 is drawn at x 80.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / fWidth, Screen.height / fHeight, 1.0f));
		GUI.depth = 0;

		if(m_iStep == 0)
		{
			if(GUI.Button(new Rect(300.0f,470.0f,168.0f,61.0f),string.Empty,btnOK))
			{
				m_iStep = 1;
			}
			
			if(GUI.Button(new Rect(450.0f,470.0f,191.0f,61.0f),string.Empty,btnCancel))
			{
				m_iStep = 1;
			}

			return;
		}

		GUI.DrawTexture(new Rect(8.0f,41.0f,945.0f,558.0f),BG);
		GUI.DrawTexture(new Rect(100.0f,90.0f,760.0f,36.0f),Title);

		// GUI.Button is evaluated first, so each pack button is still drawn while a purchase is
		// pending, but its click is ignored.
		if(GUI.Button(new Rect(40.0f,150.0f,436.0f,108.0f),string.Empty,btnPotionTear1) && m_iPuchaseNum == -1)
		{
			m_iPuchaseNum = 0;
			StartBankDebit();
		}
		if(GUI.Button(new Rect(40.0f,270.0f,436.0f,108.0f),string.Empty,btnPotionTear2) && m_iPuchaseNum == -1)
		{
			m_iPuchaseNum = 1;
			StartBankDebit();
		}
		if(GUI.Button(new Rect(40.0f,390.0f,436.0f,108.0f),string.Empty,btnPotionTear3) && m_iPuchaseNum == -1)
		{
			m_iPuchaseNum = 2;
			StartBankDebit();
		}
		if(GUI.Button(new Rect(480.0f,150.0f,436.0f,108.0f),string.Empty,btnBoostTear1) && m_iPuchaseNum == -1)
		{
			m_iPuchaseNum = 3;
			StartBankDebit();
		}
		if(GUI.Button(new Rect(480.0f,270.0f,436.0f,108.0f),string.Empty,btnBoostTear2) && m_iPuchaseNum == -1)
		{
			m_iPuchaseNum = 4;
			StartBankDebit();
		}
		if(GUI.Button(new Rect(480.0f,390.0f,436.0f,108.0f),string.Empty,btnBoostTear3) && m_iPuchaseNum == -1)
		{
			m_iPuchaseNum = 5;
			StartBankDebit();
		}
		// Closes the shop without buying: clears the lobby tutorial flag, or resets Time.timeScale
		// to 1 when there is no manager.
		if(GUI.Button(new Rect(396.0f,510.0f,168.0f,61.0f),string.Empty,btnOK) && m_iPuchaseNum == -1)
		{
			if(m_MyMng != null)
			{
				m_MyMng.m_bTutorial = false;
			}
			else
			{
				Time.timeScale = 1.0f;
			}
			Destroy(this.gameObject);
		}
	}

	void StartBankDebit()
	{
		// Builds the item for the current m_iPuchaseNum; both pack kinds cost 90, 320 and 450 for
		// tiers 1 to 3.
		MobageItemData item = new MobageItemData();
		
		switch(m_iPuchaseNum)
		{
		case 0:
			item.id = "pp1";
			item.name = "PotionPackage1";
			item.price = 90;
			break;
		case 1:
			item.id = "pp2";
			item.name = "PotionPackage2";
			item.price = 320;
			break;
		case 2:
			item.id = "pp3";
			item.name = "PotionPackage3";
			item.price = 450;
			break;
		case 3:
			item.id = "bp1";
			item.name = "GoldBooster1";
			item.price = 90;
			break;
		case 4:
			item.id = "bp2";
			item.name = "GoldBooster2";
			item.price = 320;
			break;
		case 5:
			item.id = "bp3";
			item.name = "GoldBooster3";
			item.price = 450;
			break;
		}

		item.description = "CashItem";

		MobageBillingItem billingItem = new MobageBillingItem();
		billingItem.item = item;
		billingItem.quantity = 1;
		
		List<MobageBillingItem> items = new List<MobageBillingItem>();
		items.Add(billingItem);

		// The outcome arrives through one of the three callbacks below: success continues the
		// purchase, and cancel or error frees the pack buttons.
		MobageBankDebit.createTransaction(items, "nothing", new BankTranDlgCmpCallBackLib.OnSuccess(onBillingCreateSuccess), new BankTranDlgCmpCallBackLib.OnError(onBillingCreateError), new BankTranDlgCmpCallBackLib.OnCancel(onBillingCreateCancel));


		debugPrint="transaction creating";
		Debug.Log("transaction creating");
	}

	public	void	onBillingCreateCancel()
	{
		// Back to -1 so the pack buttons react again.
		m_iPuchaseNum = -1;
	}

	public	void	onBillingCreateSuccess(MobageTransaction trans)
	{
		// Stored before OnCompleteBuyItem, which needs lastTrans.id to open and close the
		// transaction.
		lastTrans = trans;
		
		OnCompleteBuyItem();
	}
	
	public	void	onBillingCreateError(MobageError error )
	{
		m_iPuchaseNum = -1;
	}
	
	public	void	onBillingOpenSuccess(MobageTransaction trans)
	{
		lastTrans = trans;
	}
	
	public	void	onBillingOpenError(MobageError error )
	{
	}
	
	public	void	onBillingCloseSuccess(MobageTransaction trans)
	{
		lastTrans = trans;
	}
	
	public	void	onBillingCloseError(MobageError error )
	{
	}
}
