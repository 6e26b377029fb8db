/*
 * Drives the menu side of a checkers client as a Unity component. Awake finds the shared manager
 * components by GameObject name, and Start then uses them to bind GUI scroll lists, initialize the
 * App42, AppWarp, Facebook, notification and purchase kits, and seed default textures and
 * preferences. OnEnable attaches handlers to static events from those kits and OnDisable removes
 * each one again. Many handlers only set flags or fields, and Update polls them every frame to
 * recover from a disconnect, retry picture downloads, time out opponent search and send a pending
 * sign-up. Connection and room state are shared through sc_GuiManager.currentUser.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.customcode;
using com.shephertz.app42.paas.sdk.csharp.user;
using System.Linq;
using PreviewLabs;


public partial class SC_MenuLogic : MonoBehaviour {
	
	const int connectTries = 2;
	/// <summary>
	/// Filled in Awake by name lookup; Start and every later method assume they are non-null.
	/// </summary>
	SC_MenuController sc_MenuController;
	SC_AppWarpKit	sc_AppWarpKit;
	SC_DataBaseKit	sc_DataBaseKit;
	SC_GuiManager	sc_GuiManager;
	SC_GameLogic	sc_gameLogic;
	
	

    //Current States
    private DefinedVars.MenuState lastState = DefinedVars.MenuState.Login;
    /// <summary>
    /// Starts at Login and is forced back to Login by Update whenever the disconnected flag is
    /// seen.
    /// </summary>
    private DefinedVars.MenuState currentState = DefinedVars.MenuState.Login;

    DefinedVars.LoadingType loadingType;

    ////Gui Lists
    public GameObject _InstalledFriendsItemContainer;
	/// <summary>
	/// Scroll list components are bound in Start from sc_GuiManager.unityObjects, while the public
	/// item containers are assigned in the inspector.
	/// </summary>
	UIScrollList _InstalledFriendsList;

	public GameObject _InvitableFriendsItemContainer;
	UIScrollList _InvitableFriendsList;

	public GameObject _PlayRequestsItemContainer;
	UIScrollList _PlayRequestsList;

	UIScrollList _MatchedFriendslist;
	UIScrollList _CreditsList;
    public GameObject _CreditsContainer;
	
	
	//Lists
	public List<FacebookFriendInfo>  InstalledFacebook = new List<FacebookFriendInfo>();
	public List<FacebookFriendInfo>  InvitableFacebook = new List<FacebookFriendInfo>();
	public List<FacebookFriendInfo>  PlayRequestsFacebook = new List<FacebookFriendInfo>();

    List<PulledMail> _PulledMailList = new List<PulledMail>();
	List<User> 	 _app42Users = new List<User>();
    List<string> _LobbyUsers = new List<string>();


    //CC Vars
    private string selectedCC = String.Empty;
    private GameObject NewCCPrefab;
    private UIScrollList scrolList;
    private int numCreditCards = 0;

    //Vars
    int challengeSelected;
    int acceptChallengeSelected;
    int deleteSelected;
	string tempEmail = string.Empty;
	string tempPass = string.Empty;
	bool emailOk;
	bool passOk;
	bool rePassOk;	
	bool addedMoney;
	int reconnectTriesCount;
    int timesLookedForRoom = 0;  
	bool StopLookingAndCreate = false;

    //Money Vars
    List<int> _amountToBet = new List<int> { 1, 5, 10 };
    int moneySliderIndex = 0;

    //Vars between Client And Host
    Dictionary<string, object> privateUpdateDictionary = new Dictionary<string, object>();

    //Facebook Picture download 
    Dictionary<string, object> facebookPicURL = new Dictionary<string, object>();

    //Vars for Bots
    Dictionary<string, object> botsData = new Dictionary<string, object>();
    bool ignoreLoading;
    public bool startingLoading = false;
    public bool playWithBots = true;
    bool disconnected = false;
    /// <summary>
    /// Seconds since the last picture refresh; Update adds Time.deltaTime and acts only once it
    /// exceeds maxPicCount, then resets it to 0, so with the default of 5 a retry happens at most
    /// about every 5 seconds.
    /// </summary>
    float picCount = 0;
    public float maxPicCount = 5;

    bool SendUpdateAfterRoomCreation = false;

    //GUI Search For Somebody Vars   
    public int maxTimeSearchingForOpponent = 20;
    float timeSearchedForOpponent = 0;
    bool isSearchingForOpponent = false;


    bool waitingForRematchResponce = false;
    bool waitingForDoubleTheBetResponce = false;
	bool waitingForDrawResponce = false;


	//Register Method 
	bool isInRegisterMode = false;
	bool isInRegisterFacebookMode = false;

	//Game Methods
	int turnTimeForPlayer = 600;
	/// <summary>
	/// turnTimeForPlayer is the game server room's turn time; actualTurnTimeForPlayer is the game's
	/// own turn clock.
	/// </summary>
	int actualTurnTimeForPlayer = 20;
	float refreshRateTime = 2;
	bool shouldStartGame = false;

	//Facebook Pture download
	bool finishedMeGraph = false;
	bool finishedPictureGraph= false;
	bool GotURLFromOpoonent = false;

	//Key Board Vars
	DefinedVars.KeyboardState keyboardState;

	//Game Rules Vars
	public DefinedVars.CheckersRules GameRules = DefinedVars.CheckersRules.Official;

	//Pictures 
	public Texture2D userFacebookTexture;


    Texture2D OpponentPic;
	public Texture2D userGuestTexture;
	
	
    //Real Money Details 
    static Dictionary<string, string> realMoney_UserDetails = new Dictionary<string, string>();
	
	
	#region Application
	/// <summary>
	/// Each step is guarded by a currentUser flag so only the room and connection actually held are
	/// released; leaving and deleting the room come before the disconnect because both calls go
	/// through the AppWarp connection.
	/// </summary>
	void OnApplicationQuit() {
		
		Debug.Log("OnApplicationQuit");
		
		if (sc_GuiManager.currentUser.IsConnectedToRoom) {
			sc_AppWarpKit.LeaveFromRoom(sc_GuiManager.currentUser.RoomID);
		}
		
		if (sc_GuiManager.currentUser.IsRoomCreated) {
			sc_AppWarpKit.DeleteRoom(sc_GuiManager.currentUser.RoomID);
		}
		
		if (sc_GuiManager.currentUser.IsConnectedToAppWarp) {
			sc_AppWarpKit.DisconnectFromAppWarp();
		}
	}
	#endregion
	
	#region Events

	/// <summary>
	/// The events are static, so each subscription keeps a reference to this instance; each handler
	/// added here is removed again in OnDisable, and changing one list without the other leaves
	/// stale or missing handlers.
	/// </summary>
	void OnEnable() {
		//GUI Events
		SC_GuiManager.OnFinishedInitGameObjects += OnFinishedInitGameObjects;
		SC_GuiManager.OnKeyboardDone 			+= OnKeyboardDone;
		SC_GuiManager.OnKeyboardTextChanged 	+= OnKeyboardTextChanged;
		
		//SC_App42Kit
		SC_Listener_App42.onCreatedUserApp42			+= onCreatedUserApp42;
		SC_Listener_App42.OnExceptionFromApp42   		+= OnExceptionFromApp42;
		SC_Listener_App42.onGetUser 					+= onGetUser;

		//SC_AppWarpKit Lobby Methods
		SC_Listener_AppWarp.OnJoinLobbyDone 			+= onJoinLobbyDone;
		SC_Listener_AppWarp.OnSubscribeLobbyDone 		+= onSubscribeLobbyDone;
		SC_Listener_AppWarp.OnLeaveLobbyDone 			+= onLeaveLobbyDone;
		SC_Listener_AppWarp.OnGetLiveLobbyInfoDone		+= onGetLiveLobbyInfoDone;
	
		//SC_AppWarpKit Connect
		SC_Listener_AppWarp.onConnectToAppWarp 			+= onConnectToAppWarp;
		SC_Listener_AppWarp.onDisconnectFromAppWarp		+= onDisconnectFromAppWarp;
		SC_Listener_AppWarp.OnMatchedRooms				+= OnGetMatchedRoomsDone;
			
		//SC_AppWarpKit Room Methods
		SC_Listener_AppWarp.OnSubscribeToRoom 			+= onSubscribeToRoom;
		SC_Listener_AppWarp.OnUnSubscribeToRoom 		+= onUnSubscribeToRoom;
		SC_Listener_AppWarp.OnJoinToRoom				+= OnJoinToRoom;
		SC_Listener_AppWarp.OnLeaveFromRoom				+= OnLeaveFromRoom;
		SC_Listener_AppWarp.OnCreateRoomDone			+= OnCreateRoomDone;
		SC_Listener_AppWarp.OnDeleteRoomDone 			+= OnDeleteRoomDone;
		SC_Listener_AppWarp.onGetLiveRoomInfo			+= OnGetLiveRoomInfo;
        SC_Listener_AppWarp.OnRoomCreated               += OnRoomCreated;
        SC_Listener_AppWarp.OnStartGameDone             += OnStartGameDone;
	
		//SC_AppWarpKit Get Room
		SC_Listener_AppWarp.OnUserJoinRoom 				+= OnUserJoinRoom;
		SC_Listener_AppWarp.OnUserLeftRoom 				+= OnUserLeftRoom;
		SC_Listener_AppWarp.OnChatReceived 				+= OnChatReceived;
		SC_Listener_AppWarp.OnUpdatePeersReceived 		+= OnUpdatePeersReceived;
		SC_Listener_AppWarp.OnPrivateUpdateReceived 	+= OnPrivateUpdateReceived;
		SC_Listener_AppWarp.OnPrivateChatReceived 		+= OnPrivateChatReceived;
		
		//SC_AppwarpKit game Acte
		SC_Listener_AppWarp.OnGameStarted				+= OnGameStarted;
		SC_Listener_AppWarp.OnGameStopped 				+= OnGameStopped;
		
		//SC_FacebookKit 
		FacebookKit.OnLoginCallBack 					+= OnLoginCallBack;
		FacebookKit.OnInstalledFriendsGraphCallBack		+= OnInstalledFriendsGraphCallBack;
		FacebookKit.OnInvitableFriendsGraphCallBack		+= OnInvitableFriendsGraphCallBack;
		FacebookKit.OnFriendsInviteCallBack				+= OnFriendsInviteCallBack;
		FacebookKit.OnPictureProfileGraphCallBack		+= OnPictureProfileGraphCallBack;
		FacebookKit.OnMeGraphCallBack					+= OnMeGraphCallBack;
		FacebookKit.OnFBInitComplete			    	+= OnFBInitComplete;
		
		
		//SC_DataBaseKit
		SC_DataBaseKit.OnSignToServer   		 		+= OnSignToServer;
		SC_DataBaseKit.UpdateCurrency 					+= OnUpdateCurrency;
		SC_DataBaseKit.UpdateRealCurrency 				+= OnUpdateRealCurrency;
		SC_DataBaseKit.OnEmailLoginResponse 			+= OnEmailLoginResponse;
		SC_DataBaseKit.OnRegisterRealCurrencyUser		+= OnRegisterRealCurrencyUser;
		SC_DataBaseKit.OnGetCreditCards					+= OnGetCreditCards;
		SC_DataBaseKit.OnDepositMoney					+= OnDepositMoney;
		SC_DataBaseKit.OnCreditCardInsert				+= OnCreditCardInsert;
		SC_DataBaseKit.OnMailPulled						+= OnMailPulled;
		SC_DataBaseKit.OnDeleteMail						+= OnDeleteMail;
		

		//Payments
		SC_InAppPurchaseKit.onMarketPurchase 				+= OnMarketPurchase;
		SC_InAppPurchaseKit.onCurrencyBalanceChanged 		+= OnCurrencyBalanceChanged;
		SC_InAppPurchaseKit.onSoomlaStoreInitialized 		+= OnSoomlaStoreInitialized;
		SC_InAppPurchaseKit.onUnexpectedErrorInStore 		+= OnUnexpectedErrorInStore;
		SC_InAppPurchaseKit.onMarketPurchaseStarted 		+= OnMarketPurchaseStarted;
		SC_InAppPurchaseKit.onMarketPurchaseCancelled   	+= OnMarketPurchaseCancelled;
	}
	
	
	/// <summary>
	/// Must mirror OnEnable one for one so a disabled or destroyed component is no longer called by
	/// the kits.
	/// </summary>
	void OnDisable() {
		
		//GUI Events
		SC_GuiManager.OnFinishedInitGameObjects -= OnFinishedInitGameObjects;
		SC_GuiManager.OnKeyboardDone 			-= OnKeyboardDone;
		SC_GuiManager.OnKeyboardTextChanged 	-= OnKeyboardTextChanged;

		//SC_App42Kit
		SC_Listener_App42.onCreatedUserApp42			-= onCreatedUserApp42;
		SC_Listener_App42.OnExceptionFromApp42   		-= OnExceptionFromApp42;
		SC_Listener_App42.onGetUser 					-= onGetUser;

		//SC_AppWarpKit Lobby Methods
		SC_Listener_AppWarp.OnJoinLobbyDone 			-= onJoinLobbyDone;
		SC_Listener_AppWarp.OnSubscribeLobbyDone 		-= onSubscribeLobbyDone;
		SC_Listener_AppWarp.OnLeaveLobbyDone 			-= onLeaveLobbyDone;
		SC_Listener_AppWarp.OnGetLiveLobbyInfoDone		-= onGetLiveLobbyInfoDone;
		
		//SC_AppWarpKit Connect
		SC_Listener_AppWarp.onConnectToAppWarp 			-= onConnectToAppWarp;
		SC_Listener_AppWarp.onDisconnectFromAppWarp		-= onDisconnectFromAppWarp;
		SC_Listener_AppWarp.OnMatchedRooms				-= OnGetMatchedRoomsDone;
		
		//SC_AppWarpKit Room Methods
		SC_Listener_AppWarp.OnSubscribeToRoom 			-= onSubscribeToRoom;
		SC_Listener_AppWarp.OnUnSubscribeToRoom 		-= onUnSubscribeToRoom;
		SC_Listener_AppWarp.OnJoinToRoom				-= OnJoinToRoom;
		SC_Listener_AppWarp.OnLeaveFromRoom				-= OnLeaveFromRoom;
		SC_Listener_AppWarp.OnCreateRoomDone			-= OnCreateRoomDone;
		SC_Listener_AppWarp.OnDeleteRoomDone 			-= OnDeleteRoomDone;
		SC_Listener_AppWarp.onGetLiveRoomInfo			-= OnGetLiveRoomInfo;
        SC_Listener_AppWarp.OnRoomCreated               -= OnRoomCreated;
		SC_Listener_AppWarp.OnStartGameDone             -= OnStartGameDone;
		
		//SC_AppWarpKit Get Room
		SC_Listener_AppWarp.OnUserJoinRoom 				-= OnUserJoinRoom;
		SC_Listener_AppWarp.OnUserLeftRoom 				-= OnUserLeftRoom;
		SC_Listener_AppWarp.OnChatReceived 				-= OnChatReceived;
		SC_Listener_AppWarp.OnUpdatePeersReceived 		-= OnUpdatePeersReceived;
		SC_Listener_AppWarp.OnPrivateUpdateReceived 	-= OnPrivateUpdateReceived;
		SC_Listener_AppWarp.OnPrivateChatReceived 		-= OnPrivateChatReceived;
		
		//SC_AppwarpKit game Acte
		SC_Listener_AppWarp.OnGameStarted				-= OnGameStarted;
		SC_Listener_AppWarp.OnGameStopped 				-= OnGameStopped;
		
		//SC_FacebookKit
		FacebookKit.OnLoginCallBack 					-= OnLoginCallBack;
		FacebookKit.OnFriendsInviteCallBack				-= OnFriendsInviteCallBack;
		FacebookKit.OnPictureProfileGraphCallBack		-= OnPictureProfileGraphCallBack;
		FacebookKit.OnMeGraphCallBack					-= OnMeGraphCallBack;
		FacebookKit.OnInstalledFriendsGraphCallBack		-= OnInstalledFriendsGraphCallBack;
		FacebookKit.OnInvitableFriendsGraphCallBack		-= OnInvitableFriendsGraphCallBack;
		FacebookKit.OnFBInitComplete			    	-= OnFBInitComplete;
		
		
		//SC_DataBaseKit
		SC_DataBaseKit.OnSignToServer   		 		-= OnSignToServer;
		SC_DataBaseKit.UpdateCurrency 					-= OnUpdateCurrency;
		SC_DataBaseKit.UpdateRealCurrency 				-= OnUpdateRealCurrency;
		SC_DataBaseKit.OnEmailLoginResponse 			-= OnEmailLoginResponse;
		SC_DataBaseKit.OnRegisterRealCurrencyUser		-= OnRegisterRealCurrencyUser;
		SC_DataBaseKit.OnGetCreditCards					-= OnGetCreditCards;
		SC_DataBaseKit.OnDepositMoney					-= OnDepositMoney;
		SC_DataBaseKit.OnCreditCardInsert				-= OnCreditCardInsert;
		SC_DataBaseKit.OnMailPulled						-= OnMailPulled;
		SC_DataBaseKit.OnDeleteMail						-= OnDeleteMail;
		

		//Payments
		SC_InAppPurchaseKit.onMarketPurchase 			-= OnMarketPurchase;
		SC_InAppPurchaseKit.onCurrencyBalanceChanged 	-= OnCurrencyBalanceChanged;
		SC_InAppPurchaseKit.onSoomlaStoreInitialized 	-= OnSoomlaStoreInitialized;
		SC_InAppPurchaseKit.onUnexpectedErrorInStore 	-= OnUnexpectedErrorInStore;
		SC_InAppPurchaseKit.onMarketPurchaseStarted 	-= OnMarketPurchaseStarted;
		SC_InAppPurchaseKit.onMarketPurchaseCancelled   -= OnMarketPurchaseCancelled;

	}
	#endregion
	#region Methods

	// Use this for initialization
	void Awake() {
		// References are looked up by GameObject name.
		if (sc_GuiManager == null) { 
			// GameObject.Find returns null when no active object has that name, and the
			// GetComponent call would then throw a NullReferenceException; the database and
			// AppWarp kits are taken from the same object.
			sc_GuiManager = GameObject.Find("SC_Managers").GetComponent<SC_GuiManager>(); 
		}	
		
		if (sc_DataBaseKit == null) { 
			sc_DataBaseKit = GameObject.Find("SC_Managers").GetComponent<SC_DataBaseKit>(); 
		}
		
		if (sc_AppWarpKit == null) { 
			sc_AppWarpKit = GameObject.Find("SC_Managers").GetComponent<SC_AppWarpKit>(); 
		}
		
		// The game and menu controllers live on their own objects, looked up by their own names.
		if (sc_gameLogic == null) { 
			sc_gameLogic = GameObject.Find("SC_GameLogic").GetComponent<SC_GameLogic>(); 
		}
		if (sc_MenuController == null) { 
			sc_MenuController = GameObject.Find("SC_MenuController").GetComponent<SC_MenuController>(); 
		}
	}

    /// <summary>
    /// Relies on Awake having already set sc_GuiManager, and on unityObjects holding every key used
    /// below; a missing key makes the dictionary lookup throw KeyNotFoundException and stops the
    /// rest of Start.
    /// </summary>
    void Start() {
        // Init Variables
        scrolList = sc_GuiManager.unityObjects["CC_List"].GetComponent<UIScrollList>();
        NewCCPrefab = sc_GuiManager.unityObjects["IPhone5_CreditCard"];
        // Kept hidden as a template for credit card entries in the CC_List scroll list.
        NewCCPrefab.SetActive(false);

        _InstalledFriendsList = sc_GuiManager.unityObjects["Input_FriendsLounge_ScrollList"].GetComponent<UIScrollList>();
        _InvitableFriendsList = sc_GuiManager.unityObjects["Input_InviteFriends_ScrollList"].GetComponent<UIScrollList>();
        _PlayRequestsList = sc_GuiManager.unityObjects["Input_PlayRequests_ScrollList"].GetComponent<UIScrollList>();
        _MatchedFriendslist = sc_GuiManager.unityObjects["Input_MatchedFriends_ScrollList"].GetComponent<UIScrollList>();
        _CreditsList = sc_GuiManager.unityObjects["Gui_Credits_ScrollList"].GetComponent<UIScrollList>();
        // The credits list gets a single item built from the inspector-assigned container.
        _CreditsList.CreateItem(_CreditsContainer);
        // Init services
        SC_App42Kit.App42Init(User.apiKey, User.secretKey);
        SC_AppWarpKit.WarpInit(User.apiKey, User.secretKey);
		// The device identifier is stored on the current user; the guest sign-up in Update passes
		// SystemInfo.deviceUniqueIdentifier directly.
		sc_GuiManager.currentUser.DeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
		FacebookKit.InitFacebook();

		SC_NotificationKit.Initialize();
		SC_InAppPurchaseKit.Initialize("com.telnelia.checkers4friends");

		
		//Init Array's
		initBots();

        // All three textures start as the same guest texture from Gui_GuestPic; Update treats
        // userFacebookTexture being equal to userGuestTexture as a sign that the Facebook picture
        // has not downloaded yet.
        userFacebookTexture = sc_GuiManager.unityObjects["Gui_GuestPic"].GetComponent<MeshRenderer>().material.mainTexture as Texture2D;
		
		OpponentPic = sc_GuiManager.unityObjects["Gui_GuestPic"].GetComponent<MeshRenderer>().material.mainTexture as Texture2D;
		
        userGuestTexture = sc_GuiManager.unityObjects["Gui_GuestPic"].GetComponent<MeshRenderer>().material.mainTexture as Texture2D;

        // Sets the default only on first run, so a value saved earlier is never overwritten.
        if (!KeyExistsInPlayerPrefs("Muted"))
        {
            UpdatePlayerPrefs("Muted", "false");
        }
        
	}
	
	
	// Update is called once per frame
	void Update() {
		
		//update GUI with current state
		CheckState();

		//if after connection the user have Disconnected from the server - lets try to conect him again 
		if (disconnected) {
			// The flag is cleared first so the recovery below runs once for each disconnect
			// notice. It then resets an AI game if one was running, closes the game view and
			// menus, shows Login, and shows a popup for 3 seconds.
			disconnected = false;
			currentState = DefinedVars.MenuState.Login;
			
			if (sc_gameLogic.gameMode == DefinedVars.GameMode.AI) {
				DisconnectedFromAIGame();
			} 
			Game(false);
			TurnOffMenus();
			Login(true);
			sc_GuiManager.unityObjects["Txt_PopUpMessage"].GetComponent<SpriteText>().Text = "Disconnected From Server , Try Again."; 
			StartCoroutine(PopUpMessage("Gui_PopUpMessage",3.0f));			
		}

		// Counts up every frame; both picture checks below share this counter, so a reset by one
		// also delays the other.
		picCount += Time.deltaTime;
		if (sc_GuiManager.userConnection == DefinedVars.UserConnection.Facebook) {
			//if user did not downloaded the facebook picture - lets try again
			if (userFacebookTexture == userGuestTexture ||  userFacebookTexture == null) {
				// A retry needs a known picture URL and more than maxPicCount seconds since the
				// last attempt; the counter is reset before the coroutine starts so the next retry
				// waits a full interval.
				if (sc_GuiManager.currentUser.PictureUrl != null && picCount > maxPicCount ) {
					picCount = 0;
					StartCoroutine(DownloadMyPicture(sc_GuiManager.currentUser.PictureUrl));
				} 
			} 
		}
		
		//if the user is playing with a facebook user - allways update the GUI with his picture
		if(sc_GuiManager.userConnection == DefinedVars.UserConnection.Facebook && sc_GuiManager.currentUser.GameStarted && picCount > maxPicCount && sc_GuiManager.unityObjects["Gui_BlackPic"].GetComponent<MeshRenderer>().material.mainTexture != userFacebookTexture) {
			// Runs only during a started Facebook game, and only while Gui_BlackPic does not
			// already show the user's Facebook texture, so once the texture is applied this block
			// stops firing.
			picCount = 0;
			sc_GuiManager.unityObjects["View_PlayerTurnBox_Name"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.FacebookName;
			sc_GuiManager.unityObjects["Gui_BlackPic"].GetComponent<MeshRenderer>().material.mainTexture = userFacebookTexture;
		}
		
		//if the time for searching a opponent has reached it's zlimit stop searching
		if(isSearchingForOpponent ){
			// The timer only grows while searching; reaching the limit hands control to
			// couldNotFindOpponent.
			timeSearchedForOpponent += Time.deltaTime;
			if (timeSearchedForOpponent >= maxTimeSearchingForOpponent) {
				couldNotFindOpponent();
			}
		}



		// Guest sign-up uses the device identifier as the account key and leaves the token,
		// Facebook and name fields empty.
		if (isInRegisterMode) {
			Debug.Log("Registered " + SC_NotificationKit.GetDeviceToken());
			isInRegisterMode = false;
			sc_DataBaseKit.SignUp("Checkers4Friends", 
			                      SystemInfo.deviceUniqueIdentifier, 
			                      100,
			                      string.Empty,
			                      string.Empty,
			                      string.Empty,
			                      string.Empty,
			                      string.Empty,
			                      string.Empty, 0);
		} else if (isInRegisterFacebookMode && sc_GuiManager.currentUser.IsConnectedToApp42) {
			
			// The Facebook branch waits until App42 reports a connection, so the flag stays set
			// and is checked again each frame until then. StopCoroutine with a string stops only
			// coroutines that were started by that name.
			Debug.Log("Registered " + SC_NotificationKit.GetDeviceToken());
			StopCoroutine("CheckIfDownloadIsOver");
			isInRegisterFacebookMode = false;
			sc_DataBaseKit.SignUp("Checkers4Friends", 
			                      sc_GuiManager.currentUser.UserEmail, 
			                      100,
			                      SC_NotificationKit.GetDeviceToken(),
			                      sc_GuiManager.currentUser.FacebookId,
			                      sc_GuiManager.currentUser.FacebookName,
			                      sc_GuiManager.currentUser.FirstName,
			                      sc_GuiManager.currentUser.LastName,
			                      sc_GuiManager.currentUser.PictureUrl, 0);
		}
    }
	
	#region BACKEND
    /// <summary>
    /// Saves right away so the value is kept even if the app is closed before Unity writes
    /// preferences on its own.
    /// </summary>
    void UpdatePlayerPrefs(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    string GetPlayerPrefs(string key)
    {
        // PlayerPrefs.GetString returns an empty string when the key is absent;
        // KeyExistsInPlayerPrefs tells that case apart from a stored empty value.
        return PlayerPrefs.GetString(key);
    }

    bool KeyExistsInPlayerPrefs(string key) {
        return PlayerPrefs.HasKey(key);
    }

	void DisconnectedFromAIGame() {
		ResetGameVars();
	}

	/// <summary>
	/// Called from Update once the search time limit is reached. With playWithBots set, any room
	/// this user created is deleted, the user becomes a client with no room, and StartWithBot takes
	/// over. Otherwise the user is sent back to the Lobby with CurrencyPick as the previous state,
	/// searching stops, the room ID and flags are cleared, and the lobby error text asks them to
	/// try again.
	/// </summary>
	void couldNotFindOpponent() {
        Debug.Log("couldNotFindOpponent playwithbots:" + playWithBots);
		if (playWithBots) {
			if (sc_GuiManager.currentUser.IsRoomCreated) { 
				sc_AppWarpKit.DeleteRoom(sc_GuiManager.currentUser.RoomID); 
			}
			sc_GuiManager.currentUser.CurrentUserState = DefinedVars.UserState.Client  ; 
			sc_GuiManager.currentUser.IsRoomCreated = false; 
			sc_GuiManager.currentUser.IsConnectedToRoom = false; 
			StartWithBot();
		} else {
			currentState = DefinedVars.MenuState.Lobby;
			lastState = DefinedVars.MenuState.CurrencyPick;
			isSearchingForOpponent = false; 
			Lobby(true);
			Loading(false); 
			if (sc_GuiManager.currentUser.IsRoomCreated) { 
				sc_AppWarpKit.DeleteRoom(sc_GuiManager.currentUser.RoomID); 
			}
			sc_GuiManager.currentUser.RoomID = string.Empty;
			sc_GuiManager.currentUser.IsRoomCreated = false; 
			sc_GuiManager.currentUser.IsConnectedToRoom = false; 
			sc_GuiManager.currentUser.CurrentUserState = DefinedVars.UserState.Client  ; 
			sc_GuiManager.unityObjects["Gui_Lobby_Error"].GetComponent<SpriteText>().Text = "Could Not Find Opponent\nTry Again";
		}
	}

	/// <summary>
	/// Runs once, from Start.
	/// </summary>
	void initBots() {
		// Dictionary.Add throws ArgumentException on a duplicate key, so calling this a second
		// time on the same instance would throw.
		botsData.Add("Name","Guest");
		botsData.Add("URL",string.Empty);
	}
	#endregion
	#endregion 
}
