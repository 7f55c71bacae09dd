using UnityEngine;
//★ダミーデータを呼び出す全てのAPIをここで再定義。
//★本物のAPIとかぶらない限り、関数名などは本物と一緒にしておくと良い。
//★返答はレスポンスにひも付いた関数をよぶ形で。
public class dummydataForIDEEditor : MonoBehaviour
{
	/// <summary>
	/// Rather than waiting for a login event, this loads the "dummydata" asset and reports it at
	/// once through LogoutComp on a new callback object. MobageSocialRequestDispatcherAuth feeds
	/// the same asset to AuthorizeTokenSuccess, so editing that file changes both responses.
	/// </summary>
	public static void MobageaddLoginListener(){
				print("Dummytext; at C# MobageaddLoginListener:");
		
						// dummytext is replaced only after a successful load. On failure the
						// method returns before any callback, so the caller sees no reply at all
						// rather than an empty one.
						string dummytext = string.Empty;
			// Resources.Load looks the asset up by its path under a Resources folder, without the
			// file extension. Passing typeof(TextAsset) means the result is either a TextAsset or
			// null, so the cast cannot throw.
			TextAsset jsonAsset= (TextAsset)Resources.Load("dummydata", typeof(TextAsset));
			// Every loading method in this class uses this same guard. A missing or misnamed asset
			// therefore shows up only as this log line and a callback that never fires.
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			// .text is the whole file as one string. Nothing is parsed here, so malformed JSON
			// only surfaces inside the callback that receives it.
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageaddLoginListener:"+ dummytext);		
		// A fresh callback object is built for each call and dropped afterwards, so no state
		// carries from one dummy call to the next through this class.
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.LogoutComp(dummytext);
	}


	/// <summary>
	/// The dots in resource names such as "Appdata.getEntries" are part of the asset's file name,
	/// for example Appdata.getEntries.txt. The reply is fixed by that asset alone, so every request
	/// gets the same JSON whatever keys holds.
	/// </summary>
	public static void MobageSocialRequestDispatcherGetEntries(string keys){
				print("Dummytext; at C# MobageSocialRequestDispatcherGetEntries:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Appdata.getEntries", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcherGetEntries:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnGetEntriesCompleteSuccess(dummytext);
	}

	/// <summary>
	/// This follows the same load-then-callback shape as the get variant, with its own asset and
	/// OnUpdateEntriesCompleteSuccess.
	/// </summary>
	public static void MobageSocialRequestDispatcherUpdateEntries(string keys){
				print("Dummytext; at C# MobageSocialRequestDispatcherUpdateEntries:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Appdata.updateEntries", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcherUpdateEntries:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnUpdateEntriesCompleteSuccess(dummytext);
	}

	/// <summary>
	/// This is the delete counterpart, reading Appdata.deleteEntries and answering through
	/// OnDeleteEntriesCompleteSuccess.
	/// </summary>
	public static void MobageSocialRequestDispatcherDeleteEntries(string keys){
						print("Dummytext; at C# MobageSocialRequestDispatcherDeleteEntries:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Appdata.deleteEntries", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcherDeleteEntries:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnDeleteEntriesCompleteSuccess(dummytext);
	}

	/// <summary>
	/// GetCurrentUser and GetUser both answer through OnGetUserCompleteSuccess but read different
	/// assets (People.getcurrent and People.getUser), so the two can return different users.
	/// </summary>
	public static void MobageSocialRequestDispatcherGetCurrentUser(string keys){
				print("Dummytext; at C# MobageSocialRequestDispatcherGetCurrentUser:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("People.getcurrent", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcherGetCurrentUser:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnGetUserCompleteSuccess(dummytext);
	}
	
	/// <summary>
	/// GetFriends, GetFriendsWithGame and GetUsers all end in OnGetUsersCompleteSuccess. Only the
	/// asset name differs between the three, so each file is handed to the same list callback.
	/// </summary>
	public static void MobageSocialRequestDispatcherGetFriends(string keys){
				print("Dummytext; at C# MobageSocialRequestDispatcherGetFriends:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("People.getFriends", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcherGetFriends:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnGetUsersCompleteSuccess(dummytext);
	}
	
	public static void MobageSocialRequestDispatcherGetFriendsWithGame(string keys){
						print("Dummytext; at C# MobageSocialRequestDispatcherGetFriendsWithGame:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("People.getFriendsWithGame", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcherGetFriendsWithGame:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnGetUsersCompleteSuccess(dummytext);
	}

	public static void MobageSocialRequestDispatcherGetUser(string keys){
		print("Dummytext; at C# MobageSocialRequestDispatcherGetUser:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("People.getUser", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcherGetUser:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnGetUserCompleteSuccess(dummytext);
	}

	public static void MobageSocialRequestDispatcherGetUsers(string keys){
				print("Dummytext; at C# MobageSocialRequestDispatcherGetUsers:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("People.getUsers", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcherGetUsers:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnGetUsersCompleteSuccess(dummytext);
	}

	/// <summary>
	/// The asset is read from Blacklist.checkBlacklist and the verdict it holds is returned
	/// unchanged for any input.
	/// </summary>
	public static void MobageSocialRequestDispatcherCheckBlackList(string keys){
						print("Dummytext; at C# MobageSocialRequestDispatcherCheckBlackList:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Blacklist.checkBlacklist", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcherCheckBlackList:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnCheckBlacklistCompleteSuccess(dummytext);
	}

	/// <summary>
	/// The reply comes from Profanity.checkProfanity as stored, so the result does not depend on
	/// any text being checked.
	/// </summary>
	public static void MobageSocialRequestDispatchercheckProfanity(string keys){
						print("Dummytext; at C# MobageSocialRequestDispatchercheckProfanity:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Profanity.checkProfanity", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatchercheckProfanity:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnCheckProfanityCompleteSuccess(dummytext);
	}

	/// <summary>
	/// No asset is read: the profile dialog counts as closed immediately, with an empty string
	/// passed to OnDialogComplete. Because there is no load, this path cannot hit the failure
	/// return.
	/// </summary>
	public static void MobageSocialRequestDispatcheropenUserProfile(string keys){
						print("Dummytext; at C# MobageSocialRequestDispatcheropenUserProfile:");
		
						string dummytext = string.Empty;
			MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnDialogComplete(dummytext);
	}

	/// <summary>
	/// The friend picker is imitated by loading Service.friendspick and then firing two callbacks
	/// in a row.
	/// </summary>
	public static void MobageSocialRequestDispatcheropenFriendPicker(string keys){
		
		print("Dummytext; at C# MobageSocialRequestDispatcheropenFriendPicker:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Service.friendspick", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcheropenFriendPicker:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		// The picked callback comes first with the asset text, and the dismiss follows with an
		// empty string, matching a user who picks and then sees the picker close. If the asset is
		// missing, neither callback fires.
		dummyComponent.OnFriendPickerCompletePicked(dummytext);
		dummyComponent.OnFriendPickerCompleteDismiss(string.Empty);
	}

	public static void MobageSocialRequestDispatchershowBankUI(){

		print("Dummytext; at C# MobageSocialRequestDispatchershowBankUI:");
						string dummytext = string.Empty;
			MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnDialogComplete(dummytext);
	}
	
	/// <summary>
	/// The balance dialog completes immediately in the same way, with no asset and an empty result
	/// string.
	/// </summary>
	public static void MobageSocialRequestDispatcheropenshowBalanceDialog(){

		print("Dummytext; at C# MobageSocialRequestDispatcheropenshowBalanceDialog:");
		
						string dummytext = string.Empty;
			MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnDialogComplete(dummytext);
	}


	/// <summary>
	/// Launching the portal app is reduced to an immediate OnDialogComplete with an empty string.
	/// </summary>
	public static void MobageSocialRequestDispatcherlaunchPortalApp(){

		print("Dummytext; at C# MobageSocialRequestDispatcherlaunchPortalApp:");
		
						string dummytext = string.Empty;
			MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnDialogComplete(dummytext);
	}
	
	/// <summary>
	/// This reuses the "dummydata" asset that MobageaddLoginListener also reads, passing its text
	/// to AuthorizeTokenSuccess.
	/// </summary>
	public static void MobageSocialRequestDispatcherAuth(string keys){
						print("Dummytext; at C# MobageSocialRequestDispatcherAuth:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("dummydata", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcherAuth:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.AuthorizeTokenSuccess(dummytext);
	}


	/// <summary>
	/// Opening a document completes immediately through OnDialogComplete, with an empty string and
	/// no asset.
	/// </summary>
	public static void MobageSocialRequestDispatcheropenDocument(string keys){
						print("Dummytext; at C# MobageSocialRequestDispatcheropenDocument:");
		
						string dummytext = string.Empty;
			MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnDialogComplete(dummytext);
	}
	
	/// <summary>
	/// The item lookup reads BankInventory.getItem and reports it through GetItemCompleteSuccess,
	/// whatever keys contains.
	/// </summary>
	public static void MobageSocialRequestDispatcherBankInventorygetItem(string keys){
		
		print("Dummytext; at C# MobageSocialRequestDispatcherBankInventorygetItem:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("BankInventory.getItem", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcherBankInventorygetItem:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.GetItemCompleteSuccess(dummytext);
	}	

	/// <summary>
	/// Creating a transaction reads BankDebit.createTransaction and answers through
	/// TransactionWithDialogCompleteSuccess.
	/// </summary>
	public static void MobageSocialRequestDispatchercreateTransaction(string keys){
						print("Dummytext; at C# MobageSocialRequestDispatchercreateTransaction:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("BankDebit.createTransaction", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatchercreateTransaction:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.TransactionWithDialogCompleteSuccess(dummytext);
	}
	
	/// <summary>
	/// Continuing reads the same BankDebit.createTransaction asset and calls the same callback as
	/// create, so the two calls give identical responses.
	/// </summary>
	public static void MobageSocialRequestDispatchercontinueTransaction(string keys){
						print("Dummytext; at C# MobageSocialRequestDispatchercontinueTransaction:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("BankDebit.createTransaction", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatchercontinueTransaction:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.TransactionWithDialogCompleteSuccess(dummytext);
	}
	
	/// <summary>
	/// Cancel, close, get, getPending and open all pass string.Empty as the resource path and
	/// answer through TransactionCompleteSuccess. They go through the same null guard as the named
	/// loads.
	/// </summary>
	public static void MobageSocialRequestDispatchercancelTransaction(string keys){
						print("Dummytext; at C# MobageSocialRequestDispatchercancelTransaction:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load(string.Empty, typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatchercancelTransaction:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.TransactionCompleteSuccess(dummytext);
	}

	public static void MobageSocialRequestDispatchercloseTransaction(string keys){
						print("Dummytext; at C# MobageSocialRequestDispatchercloseTransaction:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load(string.Empty, typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatchercloseTransaction:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.TransactionCompleteSuccess(dummytext);
	}

	public static void MobageSocialRequestDispatchergetTransaction(string keys){
						print("Dummytext; at C# MobageSocialRequestDispatchergetTransaction:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load(string.Empty, typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatchergetTransaction:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.TransactionCompleteSuccess(dummytext);
	}

	/// <summary>
	/// Unlike its siblings, this takes no arguments, but otherwise follows the same empty-path load
	/// and TransactionCompleteSuccess reply.
	/// </summary>
	public static void MobageSocialRequestDispatchergetPendingTransactions(){
						print("Dummytext; at C# MobageSocialRequestDispatchergetPendingTransactions:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load(string.Empty, typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatchergetPendingTransactions:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.TransactionCompleteSuccess(dummytext);
	}

	public static void MobageSocialRequestDispatcheropenTransaction(string keys){
						print("Dummytext; at C# MobageSocialRequestDispatcheropenTransaction:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load(string.Empty, typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcheropenTransaction:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.TransactionCompleteSuccess(dummytext);
	}
	
	/// <summary>
	/// The balance comes from the "getbalance" asset and is handed to
	/// JPOnGetBalanceCompleteSuccess, so changing that file is how a different balance is shown.
	/// </summary>
	public static void MobageSocialRequestDispatchergetBalance(){
		print("Dummytext; at C# MobageSocialRequestDispatchergetBalance:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("getbalance", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatchergetBalance:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.JPOnGetBalanceCompleteSuccess(dummytext);
	}

	/// <summary>
	/// This accepts the same five arguments as the real setup call but stores and checks none of
	/// them, so calling it has no effect.
	/// </summary>
	public static void Mobageinitialization(int region,int serverMode,string consumerKey,string consumerSecret,string appId){
	}

	/// <summary>
	/// There is no body, so no login dialog appears and no callback fires. The only login-style
	/// reply in this class comes from MobageaddLoginListener.
	/// </summary>
	public static void MobageshowLoginDialog(){
	}
	
	/// <summary>
	/// The body is empty, so nothing reports a login status and no callback follows.
	/// </summary>
	public static void MobagecheckLoginStatus(){
	}
	/// <summary>
	/// The body is empty, so calling it every frame costs nothing and triggers nothing.
	/// </summary>
	public static void Mobagetick(){
	}
	/// <summary>
	/// The logout completes at once through LogoutComp with an empty string, whereas
	/// MobageaddLoginListener passes asset text to the same callback.
	/// </summary>
	public static void MobageshowLogoutDialog(){
				print("Dummytext; at C# MobageshowLogoutDialog:");
		
						string dummytext = string.Empty;
			MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.LogoutComp(dummytext);
	}
	/// <summary>
	/// A fixed literal is passed straight to GetvcNameStr on the callback. With no asset load, this
	/// cannot fail.
	/// </summary>
	public static void GetvcNameStr(){
				print("Dummytext; at C# GetvcNameStr:");
		

		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.GetvcNameStr("MobaCoin");
	}
	
	/// <summary>
	/// This is the only method here that returns a value directly. It always returns 1, logging the
	/// value before returning it.
	/// </summary>
	public static int GetMarketCode(){
		int marketCode=1;
		print("Dummytext; at C# GetMarketCode:" + marketCode);
		return marketCode;
	}
	public static void TextDataGetEntries(){
				print("Dummytext; at C# MobageSocialRequestDispatcherTextDataGetEntries:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Textdata.getEntries", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcherTextDataGetEntries:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnTextDataGetEntriesCompleteSuccess(dummytext);
	}

	/// <summary>
	/// Creation reads Textdata.createEntry, a singular asset name, and answers through
	/// OnTextDataCreateEntriesCompleteSuccess.
	/// </summary>
	public static void TextDataCreateEntries(){
				print("Dummytext; at C# MobageSocialRequestDispatcherTextDataCreateEntries:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Textdata.createEntry", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcherTextDataCreateEntries:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnTextDataCreateEntriesCompleteSuccess(dummytext);
	}

	public static void TextDataUpdateEntries(){
				print("Dummytext; at C# MobageSocialRequestDispatcherTextDataUpdateEntries:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Textdata.updateEntry", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcherTextDataUpdateEntries:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnTextDataUpdateEntriesCompleteSuccess(dummytext);
	}
	
	public static void TextDataDeleteEntries(){
				print("Dummytext; at C# MobageSocialRequestDispatcherTextDataDeleteEntries:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Textdata.deleteEntry", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# MobageSocialRequestDispatcherTextDataDeleteEntries:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnTextDataUpdateEntriesCompleteSuccess(dummytext);
	}

	public static void PushSend(){
				print("Dummytext; at C# PushSend:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("RemoteNotification.send", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# PushSend:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnPushSendCompleteSuccess(dummytext);
	}
	
	/// <summary>
	/// The enabled flag is whatever RemoteNotification.getRemoteNotificationsEnabled contains,
	/// delivered through OnPushGetEnableCompleteSuccess.
	/// </summary>
	public static void getPushEnabled(){
				print("Dummytext; at C# getPushEnabled:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("RemoteNotification.getRemoteNotificationsEnabled", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# getPushEnabled:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnPushGetEnableCompleteSuccess(dummytext);
	}

	/// <summary>
	/// Setting the flag stores nothing, so a later getPushEnabled still returns its own asset's
	/// contents, not the value just set.
	/// </summary>
	public static void setPushEnabled(){
				print("Dummytext; at C# setPushEnabled:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("RemoteNotification.setRemoteNotificationsEnabled", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# setPushEnabled:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnPushSetEnableCompleteSuccess(dummytext);
	}
	
	/// <summary>
	/// Each call delivers one canned notification from RemoteNotification.setListener straight to
	/// OnPushHandleReceivedComplete. Calling it twice delivers it twice.
	/// </summary>
	public static void HandleListener(){
				print("Dummytext; at C# HandleListener:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("RemoteNotification.setListener", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# HandleListener:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnPushHandleReceivedComplete(dummytext);
	}

	public static void getLeaderboard(){
				print("Dummytext; at C# getLeaderboard:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Leaderboard.getLeaderboard", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# getLeaderboard:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnGetLeaderBoardCompleteSuccess(dummytext);
	}

	/// <summary>
	/// This reads Leaderboard.getLeaderboards and reports it through
	/// OnGetLeaderBoardsCompleteSuccess.
	/// </summary>
	public static void getLeaderboards(){
				print("Dummytext; at C# getLeaderboards:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Leaderboard.getLeaderboards", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# getLeaderboards:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnGetLeaderBoardsCompleteSuccess(dummytext);
	}

	/// <summary>
	/// This reads Leaderboard.getAllLeaderboards; the reply is the same list on every call.
	/// </summary>
	public static void getAllLeaderboards(){
				print("Dummytext; at C# getAllLeaderboards:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Leaderboard.getAllLeaderboards", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# getAllLeaderboards:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnGetAllLeaderBoardsCompleteSuccess(dummytext);
	}
	
	/// <summary>
	/// This reads Leaderboard.getTopScoresList and passes it to OnGetTopScorelistCompleteSuccess.
	/// </summary>
	public static void getTopScoresList(){
				print("Dummytext; at C# getTopScoresList:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Leaderboard.getTopScoresList", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# getTopScoresList:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnGetTopScorelistCompleteSuccess(dummytext);
	}

	/// <summary>
	/// Friends' scores come from Leaderboard.getFriendsScoresList, unaffected by any friend data
	/// loaded elsewhere in this class.
	/// </summary>
	public static void getFriendsScoresList(){
				print("Dummytext; at C# getFriendsScoresList:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Leaderboard.getFriendsScoresList", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# getFriendsScoresList:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnGetFriendScorelistCompleteSuccess(dummytext);
	}
	
	/// <summary>
	/// The score reply comes from Leaderboard.getScore and takes no leaderboard or user argument.
	/// </summary>
	public static void getScore(){
				print("Dummytext; at C# getScore:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Leaderboard.getScore", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# getScore:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnGetScoreCompleteSuccess(dummytext);
	}

	/// <summary>
	/// No score value is passed in, so the response reflects the Leaderboard.updateCurrentUserScore
	/// asset rather than any submitted score.
	/// </summary>
	public static void updateCurrentUserScore(){
				print("Dummytext; at C# updateCurrentUserScore:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Leaderboard.updateCurrentUserScore", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# updateCurrentUserScore:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnUpdateUserScoreCompleteSuccess(dummytext);
	}
	
	public static void deleteCurrentUserScore(){
				print("Dummytext; at C# deleteCurrentUserScore:");
		
						string dummytext = string.Empty;
			TextAsset jsonAsset= (TextAsset)Resources.Load("Leaderboard.deleteCurrentUserScore", typeof(TextAsset));
			if(jsonAsset == null) {
				print("Dummytext; fail to load raw data:");
				return;
			}
			dummytext = jsonAsset.text;
		print("Dummytext; at C# deleteCurrentUserScore:"+ dummytext);		
		MobageCallback dummyComponent=new MobageCallback();
		dummyComponent.OnDeleteUserScoreCompleteSuccess(dummytext);
	}
}
