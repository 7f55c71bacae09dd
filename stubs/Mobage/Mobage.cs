// Stand-in for the Mobage (DeNA) SDK. Sign-in and billing are not rebuilt: a login listener is signed in as
// the local user; billing answers unpaid (createTransaction calls OnError) until a test's own call sets
// DeNA.Web.MobageBilling.Paid; documents and the bank UI are dismissed at once; the SDK's callback
// receiver logs what it is handed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DeNA.Web
{
	public static class MobageBilling
	{
		/// <summary>False: every purchase is refused. Only a test sets it.</summary>
		public static bool Paid;
		internal static readonly List<string> Transactions = new List<string>();
	}
}

public class MobageError { public string description; }
public class MobageUser { public string nickname; }
public struct MobageTransaction { public string id; }
public struct MobageItemData { public string id, name, description; public int price; }
public struct MobageBillingItem { public MobageItemData item; public int quantity; }

public class AddLoginCallBackLib
{
	public delegate void onLoginComplete(string userId);
	public delegate void onLoginRequired();
	public delegate void onCancel();
	public delegate void onError(MobageError error);
}
public class PeopleUserCallBackLib
{
	public delegate void OnSuccess(MobageUser user);
	public delegate void OnError(MobageError error);
}
public class BankTranCmpCallBackLib
{
	public delegate void OnSuccess(MobageTransaction transaction);
	public delegate void OnError(MobageError error);
}
public class BankTranDlgCmpCallBackLib
{
	public delegate void OnSuccess(MobageTransaction transaction);
	public delegate void OnError(MobageError error);
	public delegate void OnCancel();
}
public class DialogCompleteCallBackLib
{
	public delegate void onDismiss();
}

public static class MobagePlatform
{
	internal static string s_UserId;
	public static void addLoginListener(AddLoginCallBackLib.onLoginComplete onComplete, AddLoginCallBackLib.onLoginRequired onRequired,
		AddLoginCallBackLib.onCancel onCancel, AddLoginCallBackLib.onError onError)
	{
		s_UserId = "local:" + Environment.UserName;
		Debug.Log("Mobage: signed in as " + s_UserId);
		onComplete(s_UserId);
	}
}

public static class MobagePeople
{
	public static void getCurrentUser(List<string> fields, PeopleUserCallBackLib.OnSuccess onSuccess, PeopleUserCallBackLib.OnError onError)
	{
		if (MobagePlatform.s_UserId == null) onError(new MobageError { description = "not logged in" });
		else onSuccess(new MobageUser { nickname = Environment.UserName });
	}
}

public static class MobageBankDebit
{
	public static void createTransaction(List<MobageBillingItem> items, string comment, BankTranDlgCmpCallBackLib.OnSuccess onSuccess,
		BankTranDlgCmpCallBackLib.OnError onError, BankTranDlgCmpCallBackLib.OnCancel onCancel)
	{
		if (!DeNA.Web.MobageBilling.Paid) { onError(new MobageError { description = "payment refused: billing is unpaid" }); return; }
		MobageTransaction t = new MobageTransaction { id = Guid.NewGuid().ToString("N") };
		DeNA.Web.MobageBilling.Transactions.Add(t.id);
		onSuccess(t);
	}
	public static void openTransaction(string id, BankTranCmpCallBackLib.OnSuccess onSuccess, BankTranCmpCallBackLib.OnError onError) { Answer(id, onSuccess, onError); }
	public static void closeTransaction(string id, BankTranCmpCallBackLib.OnSuccess onSuccess, BankTranCmpCallBackLib.OnError onError) { Answer(id, onSuccess, onError); }
	static void Answer(string id, BankTranCmpCallBackLib.OnSuccess onSuccess, BankTranCmpCallBackLib.OnError onError)
	{
		if (DeNA.Web.MobageBilling.Transactions.Contains(id)) onSuccess(new MobageTransaction { id = id });
		else onError(new MobageError { description = "no such transaction: " + id });
	}
}

public static class MobageKRService
{
	public static void openDocument(int type, DialogCompleteCallBackLib.onDismiss onDismiss)
	{
		Debug.Log("Mobage: document " + type + " opened");
		onDismiss();
	}
}

public static class MobageService
{
	public static void showBankUI(DialogCompleteCallBackLib.onDismiss onDismiss)
	{
		Debug.Log("Mobage: bank UI opened");
		onDismiss();
	}
}

public static class MobageBalanceButton
{
	public static bool BalanceButtonStatus = true;
	/// <summary>Draws the balance button; true when it is pressed.</summary>
	public static bool AndroidBalanceButton() { return GUI.Button(new Rect(10, 10, 200, 50), "Balance"); }
}

public class MobageCallback
{
	static void Log(string handler, string payload) { Debug.Log("MobageCallback." + handler + ": " + payload); }
	public void LogoutComp(string payload) { Log("LogoutComp", payload); }
	public void AuthorizeTokenSuccess(string payload) { Log("AuthorizeTokenSuccess", payload); }
	public void GetItemCompleteSuccess(string payload) { Log("GetItemCompleteSuccess", payload); }
	public void GetvcNameStr(string payload) { Log("GetvcNameStr", payload); }
	public void JPOnGetBalanceCompleteSuccess(string payload) { Log("JPOnGetBalanceCompleteSuccess", payload); }
	public void OnCheckBlacklistCompleteSuccess(string payload) { Log("OnCheckBlacklistCompleteSuccess", payload); }
	public void OnCheckProfanityCompleteSuccess(string payload) { Log("OnCheckProfanityCompleteSuccess", payload); }
	public void OnDeleteEntriesCompleteSuccess(string payload) { Log("OnDeleteEntriesCompleteSuccess", payload); }
	public void OnDeleteUserScoreCompleteSuccess(string payload) { Log("OnDeleteUserScoreCompleteSuccess", payload); }
	public void OnDialogComplete(string payload) { Log("OnDialogComplete", payload); }
	public void OnFriendPickerCompleteDismiss(string payload) { Log("OnFriendPickerCompleteDismiss", payload); }
	public void OnFriendPickerCompletePicked(string payload) { Log("OnFriendPickerCompletePicked", payload); }
	public void OnGetAllLeaderBoardsCompleteSuccess(string payload) { Log("OnGetAllLeaderBoardsCompleteSuccess", payload); }
	public void OnGetEntriesCompleteSuccess(string payload) { Log("OnGetEntriesCompleteSuccess", payload); }
	public void OnGetFriendScorelistCompleteSuccess(string payload) { Log("OnGetFriendScorelistCompleteSuccess", payload); }
	public void OnGetLeaderBoardCompleteSuccess(string payload) { Log("OnGetLeaderBoardCompleteSuccess", payload); }
	public void OnGetLeaderBoardsCompleteSuccess(string payload) { Log("OnGetLeaderBoardsCompleteSuccess", payload); }
	public void OnGetScoreCompleteSuccess(string payload) { Log("OnGetScoreCompleteSuccess", payload); }
	public void OnGetTopScorelistCompleteSuccess(string payload) { Log("OnGetTopScorelistCompleteSuccess", payload); }
	public void OnGetUserCompleteSuccess(string payload) { Log("OnGetUserCompleteSuccess", payload); }
	public void OnGetUsersCompleteSuccess(string payload) { Log("OnGetUsersCompleteSuccess", payload); }
	public void OnPushGetEnableCompleteSuccess(string payload) { Log("OnPushGetEnableCompleteSuccess", payload); }
	public void OnPushHandleReceivedComplete(string payload) { Log("OnPushHandleReceivedComplete", payload); }
	public void OnPushSendCompleteSuccess(string payload) { Log("OnPushSendCompleteSuccess", payload); }
	public void OnPushSetEnableCompleteSuccess(string payload) { Log("OnPushSetEnableCompleteSuccess", payload); }
	public void OnTextDataCreateEntriesCompleteSuccess(string payload) { Log("OnTextDataCreateEntriesCompleteSuccess", payload); }
	public void OnTextDataGetEntriesCompleteSuccess(string payload) { Log("OnTextDataGetEntriesCompleteSuccess", payload); }
	public void OnTextDataUpdateEntriesCompleteSuccess(string payload) { Log("OnTextDataUpdateEntriesCompleteSuccess", payload); }
	public void OnUpdateEntriesCompleteSuccess(string payload) { Log("OnUpdateEntriesCompleteSuccess", payload); }
	public void OnUpdateUserScoreCompleteSuccess(string payload) { Log("OnUpdateUserScoreCompleteSuccess", payload); }
	public void TransactionCompleteSuccess(string payload) { Log("TransactionCompleteSuccess", payload); }
	public void TransactionWithDialogCompleteSuccess(string payload) { Log("TransactionWithDialogCompleteSuccess", payload); }
}
