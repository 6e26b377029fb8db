/*
 * Drives a friends menu: it fills three scrolling lists (installed Facebook friends, invitable
 * Facebook friends, and play requests built from pulled mail), switches between menu panels, and
 * relays a two-step challenge over AppWarp private updates. OnEnable routes callbacks from
 * Facebook, App42, AppWarp and the database kit into the handlers below, and OnDisable removes
 * them. Each list row's game object is named after its index, and PlayRequestsFacebook,
 * _PulledMailList and the _PlayRequestsList rows stay aligned index by index. A successful connect
 * leads to joining and then subscribing to the lobby. Opening the play requests panel asks for
 * live lobby info, whose user list marks each request row as online or offline.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.paas.sdk.csharp.user;
using MiniJSON;

public class SC_AddFriendLogic : MonoBehaviour
{
    /// <summary>
    /// Cached component references, resolved once in Awake by scene object name and then used by
    /// every handler.
    /// </summary>
    SC_DataBaseKit sc_DataBaseKit = null;
    SC_AddFriendController sc_AddFriendController = null;
    SC_GuiManager sc_GuiManager = null;
    SC_AppWarpKit sc_AppWarpKit = null;

    /// <summary>
    /// Outgoing private-update payload. The AcceptPlayInvitation branch fills "update", "RoomBet"
    /// and "to", and OnCreateRoomDone adds "RoomId" before sending it.
    /// </summary>
    Dictionary<string, object> privateUpdateDictionary = new Dictionary<string, object>();
    /// <summary>
    /// Data behind the three UI lists; entry i of each list describes row i of the matching
    /// UIScrollList.
    /// </summary>
    public List<FacebookFriendInfo> InstalledFacebook = new List<FacebookFriendInfo>();
    public List<FacebookFriendInfo> InvitableFacebook = new List<FacebookFriendInfo>();
    public List<FacebookFriendInfo> PlayRequestsFacebook = new List<FacebookFriendInfo>();
    /// <summary>
    /// Replaced as a whole by onGetAllUsers.
    /// </summary>
    List<User> _app42Users = new List<User>();
    public GameObject _InstalledFriendsItemContainer = null, _InvitableFriendsItemContainer = null, _PlayRequestsItemContainer = null;
    public UIScrollList _InstalledFriendsList = null, _InvitableFriendsList = null, _PlayRequestsList = null;

    /// <summary>
    /// Pulled mail kept in step with PlayRequestsFacebook; it stays null until the first nonempty
    /// mail pull.
    /// </summary>
    List<PulledMail> _PulledMailList;
    /// <summary>
    /// User names from the latest live lobby info, compared against Facebook IDs in
    /// checkOnlineFriends.
    /// </summary>
    List<string> _LobbyUsers = new List<string>();
    List<string> rooms;
    /// <summary>
    /// lastState records the panel most recently left; currentState changes only when a panel is
    /// shown.
    /// </summary>
    DefinedVars.MenuState lastState;
    DefinedVars.MenuState currentState;

    /// <summary>
    /// When true, lobby joining and live lobby queries are skipped.
    /// </summary>
    bool IsGuest;
    /// <summary>
    /// Set by Input_PlayInvitation_PlayLogic and consumed by the next OnCreateRoomDone, so only
    /// that one room creation sends the stored update.
    /// </summary>
    bool SendUpdateAfterRoomCreation;

    /// <summary>
    /// Each subscription has a matching removal in OnDisable, so a disabled object gets no
    /// callbacks and re-enabling does not subscribe twice.
    /// </summary>
    void OnEnable()
    {
        SC_GuiManager.OnFinishedInitGameObjects += OnFinishedInitGameObjects;
        SC_Listener_App42.onGetAllUsers += onGetAllUsers;
        SC_Listener_AppWarp.OnJoinLobbyDone += onJoinLobbyDone;
        SC_Listener_AppWarp.OnSubscribeLobbyDone += onSubscribeLobbyDone;
        SC_Listener_AppWarp.OnLeaveLobbyDone += onLeaveLobbyDone;
        SC_Listener_AppWarp.OnGetLiveLobbyInfoDone += onGetLiveLobbyInfoDone;
        SC_Listener_AppWarp.onConnectToAppWarp += onConnectToAppWarp;
        SC_Listener_AppWarp.OnCreateRoomDone += OnCreateRoomDone;
        SC_Listener_AppWarp.onDisconnectFromAppWarp += onDisconnectFromAppWarp;
        SC_Listener_AppWarp.OnPrivateUpdateReceived += OnPrivateUpdateReceived;
        FacebookKit.OnLoginCallBack += OnLoginCallBack;
        FacebookKit.OnInstalledFriendsGraphCallBack += OnInstalledFriendsGraphCallBack;
        FacebookKit.OnInvitableFriendsGraphCallBack += OnInvitableFriendsGraphCallBack;
        SC_DataBaseKit.OnMailPulled += OnMailPulled;
        SC_DataBaseKit.OnDeleteMail += OnDeleteMail;
    }

    void OnDisable()
    {
        SC_GuiManager.OnFinishedInitGameObjects -= OnFinishedInitGameObjects;
        SC_Listener_App42.onGetAllUsers -= onGetAllUsers;
        SC_Listener_AppWarp.OnJoinLobbyDone -= onJoinLobbyDone;
        SC_Listener_AppWarp.OnSubscribeLobbyDone -= onSubscribeLobbyDone;
        SC_Listener_AppWarp.OnLeaveLobbyDone -= onLeaveLobbyDone;
        SC_Listener_AppWarp.OnGetLiveLobbyInfoDone -= onGetLiveLobbyInfoDone;
        SC_Listener_AppWarp.onConnectToAppWarp -= onConnectToAppWarp;
        SC_Listener_AppWarp.OnCreateRoomDone -= OnCreateRoomDone;
        SC_Listener_AppWarp.onDisconnectFromAppWarp -= onDisconnectFromAppWarp;
        SC_Listener_AppWarp.OnPrivateUpdateReceived -= OnPrivateUpdateReceived;
        FacebookKit.OnLoginCallBack -= OnLoginCallBack;
        FacebookKit.OnInstalledFriendsGraphCallBack -= OnInstalledFriendsGraphCallBack;
        FacebookKit.OnInvitableFriendsGraphCallBack -= OnInvitableFriendsGraphCallBack;
        SC_DataBaseKit.OnMailPulled -= OnMailPulled;
        SC_DataBaseKit.OnDeleteMail -= OnDeleteMail;
    }

    /// <summary>
    /// Unity runs Awake before OnEnable and Start, so the references are ready before any
    /// subscribed callback can reach the handlers.
    /// </summary>
    void Awake()
    {
        lastState = DefinedVars.MenuState.Default;

        #region Reference Checker
        // GameObject.Find only sees active objects, so these must exist and be active when Awake
        // runs.
        if (sc_GuiManager == null)
        {
            sc_GuiManager = GameObject.Find("SC_Managers").GetComponent<SC_GuiManager>();
        }

        if (sc_DataBaseKit == null)
        {
            sc_DataBaseKit = GameObject.Find("SC_Managers").GetComponent<SC_DataBaseKit>();
        }

        if (sc_AddFriendController == null)
        {
            sc_AddFriendController = GameObject.Find("SC_AddFriendController").GetComponent<SC_AddFriendController>();
        }

        if (sc_AppWarpKit == null)
        {
            sc_AppWarpKit = GameObject.Find("SC_AppWarpKit").GetComponent<SC_AppWarpKit>();
        }
        #endregion
    }

    /// <summary>
    /// Starts both clients and requests all App42 users; the reply arrives later in onGetAllUsers.
    /// </summary>
    void Start()
    {
        //Test This Scene without connecting to Main Menu
        SC_AppWarpKit.WarpInit("YOUR_API_KEY", "YOUR_SECRET_KEY");
        SC_App42Kit.App42Init("YOUR_API_KEY", "YOUR_SECRET_KEY");
        SC_App42Kit.GetAllUsers();
    }

    /// <summary>
    /// Shows only the Friends Lounge panel. It runs after the GUI manager has filled unityObjects,
    /// which every panel toggle indexes by name.
    /// </summary>
    public void OnFinishedInitGameObjects()
    {
        Debug.Log("SC_MenuLogic");
        FriendsLounge(true);
        InviteFriends(false);
        PlayRequests(false);
        PlayInvitation(false);
        lastState = DefinedVars.MenuState.Default;
    }

    public void onGetAllUsers(object response)
    {
        // The cast throws InvalidCastException if the response is not a List<User>.
        _app42Users = (List<User>)response;
        Debug.Log("onGetAllUsers done, _app42Users List size = " + _app42Users.Count);
    }

    /// <summary>
    /// Only a successful connect continues the chain: JoinToLobby, then onJoinLobbyDone,
    /// SubscribeToLobby and onSubscribeLobbyDone. A failed connect is ignored here.
    /// </summary>
    public void onConnectToAppWarp(ConnectEvent eventObj)
    {
        if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
        {
            Debug.Log("onConnectToAppWarp Success : " + eventObj.getResult());
            if (!IsGuest)
            {
                sc_AppWarpKit.JoinToLobby();
            }
        }
    }

    public void onDisconnectFromAppWarp(ConnectEvent eventObj)
    {
        Debug.Log("onDisconnectFromAppWarp: " + eventObj.getResult() + ", user Successfully disconnected from AppWarp ");
    }

    public void OnCreateRoomDone(RoomEvent eventObj)
    {
        Debug.Log("Room created, result code: " + eventObj.getResult() + " room Owner: " + eventObj.getData().getRoomOwner() + ", room ID: " + eventObj.getData().getId());

        // The flag is cleared before sending, so a later room event does not resend the same
        // update.
        if (SendUpdateAfterRoomCreation)
        {
            SendUpdateAfterRoomCreation = false;
            // Add needs "RoomId" to be absent; the AcceptPlayInvitation branch clears the
            // dictionary before refilling it.
            privateUpdateDictionary.Add("RoomId", eventObj.getData().getId());
            // The recipient is the stored "to" entry, which is the accepting player's Facebook ID.
            sc_AppWarpKit.sendPrivateUpdate((string)privateUpdateDictionary["to"], DefinedVars.GetBytes(Json.Serialize(privateUpdateDictionary)));
        }
    }

    /// <summary>
    /// Handles two message types: AcceptPlayInvitation reaches the challenger, and
    /// AfterAcceptPlayInvitation goes back to the player who accepted.
    /// </summary>
    private void OnPrivateUpdateReceived(string sender, byte[] update, bool fromUdp)
    {
        Debug.Log("OnPrivateUpdateReceived MenuLogic, update: " + DefinedVars.GetString(update));

        // The payload is a JSON object with an "update" key.
        var str = DefinedVars.GetString(update);
        var dict = Json.Deserialize(str) as Dictionary<string, object>;

        // A payload that is not a JSON object leaves dict null, and a missing "update" key throws,
        // so only these two message types are expected.
        switch ((string)dict["update"])
        {
            case ("AcceptPlayInvitation"):
                // The invitation is shown only when both currency states match as strings;
                // otherwise the message is just logged.
                if (((string)dict["currencyState"]).Equals(sc_GuiManager.currentUser.CurState.ToString()))
                {
                    sc_GuiManager.unityObjects["Txt_PlayInvitation"].GetComponent<SpriteText>().Text = (string)dict["senderName"] + " just accepted your challenge!";

                    // Clearing first removes any earlier "RoomId", so the Add calls here and in
                    // OnCreateRoomDone cannot hit an existing key.
                    privateUpdateDictionary.Clear();
                    privateUpdateDictionary.Add("update", "AfterAcceptPlayInvitation");
                    privateUpdateDictionary.Add("RoomBet", (string)dict["BetAmount"]);
                    privateUpdateDictionary.Add("to", (string)dict["senderFacebookId"]);
                    PlayInvitation(true);
                }
                else
                    Debug.Log("Your currency state is different from the inviters currency state");
                break;
            // Carries the room the challenger created; joining it completes the handshake on the
            // accepting side.
            case ("AfterAcceptPlayInvitation"):

                sc_AppWarpKit.JoinToRoom((string)dict["RoomId"]);

                break;
            default:
                Debug.Log("OnPrivateUpdateReceived default");
                break;
        }
    }

    public void onJoinLobbyDone(LobbyEvent eventObj)
    {
        if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
        {
            Debug.Log("onJoinLobbyDone Success: " + eventObj.getResult());
            sc_AppWarpKit.SubscribeToLobby();
        }
        else
        {
            Debug.Log("onJoinLobbyDone Failed: " + eventObj.getResult());
        }
    }

    /// <summary>
    /// Mirrors the join chain: a successful leave is followed by unsubscribing.
    /// </summary>
    public void onLeaveLobbyDone(LobbyEvent eventObj)
    {
        if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
        {
            Debug.Log("onLeaveLobbyDone Success: " + eventObj.getResult());
            sc_AppWarpKit.UnSubscribeLobby();
        }
        else
        {
            Debug.Log("onLeaveLobbyDone Failed: " + eventObj.getResult());
        }
    }

    public void onSubscribeLobbyDone(LobbyEvent eventObj)
    {
        if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
        {
            Debug.Log("OnSubscribeLobbyDone Success: " + eventObj.getResult());
        }
        else
        {
            Debug.Log("OnSubscribeLobbyDone Failed: " + eventObj.getResult());
        }
    }

    /// <summary>
    /// Requested by PlayRequests(true); the joined users feed the online check for play request
    /// rows.
    /// </summary>
    public void onGetLiveLobbyInfoDone(LiveRoomInfoEvent eventObj)
    {
        if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
        {
            Debug.Log("onGetLiveLobbyInfo Success: " + eventObj.getResult() +
                        ", Lobby Users: " + eventObj.getJoinedUsers().Length);

            StartCoroutine(LobbyUsersList(eventObj.getJoinedUsers()));
        }
        else
        {
            Debug.Log("onGetLiveLobbyInfo Failed: " + eventObj.getResult());
        }
    }

    /// <summary>
    /// Copies one name per frame, so a lobby of 50 users takes 50 frames before checkOnlineFriends
    /// starts.
    /// </summary>
    IEnumerator LobbyUsersList(string[] joinedUsers)
    {
        _LobbyUsers.Clear();
        for (int i = 0; i < joinedUsers.Length; i++)
        {
            _LobbyUsers.Add(joinedUsers[i]);
            yield return null;
        }
        StartCoroutine(checkOnlineFriends());
    }

    /// <summary>
    /// Row i of _PlayRequestsList is taken to belong to PlayRequestsFacebook[i], and lobby user
    /// names are matched against Facebook IDs. Each row ends up with either the play button or the
    /// offline marker active, never both.
    /// </summary>
    IEnumerator checkOnlineFriends()
    {
        Debug.Log("checkOnlineFriends, lobby users: " + _LobbyUsers.Count +
            ", play requests: " + PlayRequestsFacebook.Count);
        for (int i = 0; i < PlayRequestsFacebook.Count; i++)
        {
            if (_LobbyUsers.Contains(PlayRequestsFacebook[i].FacebookID))
            {
                _PlayRequestsList.GetItem(i).gameObject.transform.FindChild("OfflineDisplayPrefab").gameObject.SetActive(false);
                _PlayRequestsList.GetItem(i).gameObject.transform.FindChild("PlayButtonPrefab").gameObject.SetActive(true);
            }
            else
            {
                _PlayRequestsList.GetItem(i).gameObject.transform.FindChild("PlayButtonPrefab").gameObject.SetActive(false);
                _PlayRequestsList.GetItem(i).gameObject.transform.FindChild("OfflineDisplayPrefab").gameObject.SetActive(true);
            }
            // Updates one row per frame.
            yield return null;
        }
    }

    /// <summary>
    /// An empty pull clears every play request list and row at once; a nonempty pull is rebuilt
    /// over several frames.
    /// </summary>
    public void OnMailPulled(List<PulledMail> _mailList)
    {
        Debug.Log("OnMailPulled: List size = " + _mailList.Count);

        if (_mailList.Count > 0)
        {
            StartCoroutine(IEnumeratorOnMailPulled(_mailList));
        }
        else
        {
            // The list is null until a nonempty pull has happened.
            if (_PulledMailList != null)
            {
                _PulledMailList.Clear();
            }
            PlayRequestsFacebook.Clear();
            _PlayRequestsList.ClearList(true);
        }
    }

    /// <summary>
    /// Rebuilds play requests from scratch, keeping only mail whose inviterId matches an installed
    /// friend. Example: with 3 mails, one of them from a non-friend, 2 rows and 2 kept mails
    /// result; if one of those has havePulled false, the counter reads "+1".
    /// </summary>
    IEnumerator IEnumeratorOnMailPulled(List<PulledMail> _pmList)
    {
        Debug.Log("IEnumeratorOnMailPulled");
        PlayRequestsFacebook.Clear();
        _PlayRequestsList.ClearList(true);

        _PulledMailList = new List<PulledMail>();
        int count = 0;
        foreach (PulledMail _pm in _pmList)
        {
            // A negative index is treated as no matching installed friend, and that mail is
            // dropped.
            int _index = FacebookFriendInfo.findInList(InstalledFacebook, _pm.inviterId);
            // Only mail that gets a row is kept here, so the two lists share their indexes.
            if (_index >= 0)
            {
                _PulledMailList.Add(_pm);
                if (!_pm.havePulled)
                {
                    count++;
                }

                FacebookFriendInfo _fi = InstalledFacebook[_index];
                PlayRequestsFacebook.Add(_fi);
                IUIListObject obj = _PlayRequestsList.CreateItem(_PlayRequestsItemContainer);
                // Names the row after its position, so the third row is "2".
                // Input_PlayRequests_DeleteMailLogic renames rows after a removal to keep this
                // true.
                obj.gameObject.name = (_PlayRequestsList.Count - 1).ToString();

                //////User Name
                obj.gameObject.transform.FindChild("UserNamePrefab").GetComponent<SpriteText>().Text = _fi.UserName;

                //////Play Button
                obj.gameObject.transform.FindChild("PlayButtonPrefab").GetComponent<UIButton>().AddInputDelegate(sc_AddFriendController.Input_PlayRequests_Play);

                //////Decline Button
                obj.gameObject.transform.FindChild("DeleteMailPrefab").GetComponent<UIButton>().AddInputDelegate(sc_AddFriendController.Input_PlayRequests_DeleteMail);
            }
            else
            {
                Debug.Log("_index = " + _index);
            }
            yield return null;
        }

        // Only mail not yet pulled counts toward the lobby badge; with none, the badge is blanked.
        if (count > 0)
        {
            sc_GuiManager.unityObjects["Txt_Lobby_MessageCount"].GetComponent<SpriteText>().Text = "+" + count;
        }
        else
        {
            sc_GuiManager.unityObjects["Txt_Lobby_MessageCount"].GetComponent<SpriteText>().Text = string.Empty;
        }
        Debug.Log("_PulledMailList size: " + _PulledMailList.Count);
    }

    public void OnDeleteMail()
    {
        Debug.Log("OnDeleteMail Done");
    }

    /// <summary>
    /// Both friend lists are requested whatever _IsLogged says.
    /// </summary>
    public void OnLoginCallBack(bool _IsLogged, string _UserID)
    {
        Debug.Log("FacebookLoginCallBack In AddFriendLogic; _IsLogged: " + _IsLogged + ", _UserID: " + _UserID);
        FacebookKit.GetInstalledFriendsGraph();
        FacebookKit.GetInvitableFriendsGraph();
    }

    /// <summary>
    /// Rebuilds the installed list within a single frame, unlike the invitable list, which is
    /// spread over several frames.
    /// </summary>
    public void OnInstalledFriendsGraphCallBack(Dictionary<string, object> _Result)
    {
        Debug.Log("OnInstalledFriendsGraphCallBack");
        var dataList = _Result["data"] as List<object>;
        // List and rows are cleared together so that indexes stay aligned.
        if (InstalledFacebook.Count > 0)
        {
            InstalledFacebook.Clear();
            _InstalledFriendsList.ClearList(true);
        }

        // Each entry carries id, name, installed and picture.data.url.
        foreach (Dictionary<string, object> d in dataList)
        {
            var _picDict = d["picture"] as Dictionary<string, object>;
            var _picData = _picDict["data"] as Dictionary<string, object>;
            // Each entry must carry id, name, picture.data.url and installed with these types, or
            // the casts throw.
            FacebookFriendInfo fi = new FacebookFriendInfo((string)d["id"], (string)d["name"], (string)_picData["url"], (bool)d["installed"]);
            InstalledFacebook.Add(fi);
            IUIListObject obj = _InstalledFriendsList.CreateItem(_InstalledFriendsItemContainer);
            obj.gameObject.name = (_InstalledFriendsList.Count - 1).ToString();

            //////User Name
            obj.gameObject.transform.FindChild("UserNamePrefab").GetComponent<SpriteText>().Text = fi.UserName;

            //////Play Button
            obj.gameObject.transform.FindChild("PlayButtonPrefab").GetComponent<UIButton>().AddInputDelegate(sc_AddFriendController.Input_FriendsLounge_PlayFriend);

        }
        Debug.Log("InstalledFacebookID List size: " + InstalledFacebook.Count);
    }

    /// <summary>
    /// Clears synchronously, then builds one row per frame in InvitableFriendsIEnumerator.
    /// </summary>
    public void OnInvitableFriendsGraphCallBack(Dictionary<string, object> _Result)
    {
        Debug.Log("OnInvitableFriendsGraphCallBack");
        var dataList = _Result["data"] as List<object>;
        if (InvitableFacebook.Count > 0)
        {
            InvitableFacebook.Clear();
            _InvitableFriendsList.ClearList(true);
        }

        StartCoroutine(InvitableFriendsIEnumerator(dataList));
    }

    IEnumerator InvitableFriendsIEnumerator(List<object> _dataList)
    {
        Debug.Log("InvitableFriendsIEnumerator");
        foreach (Dictionary<string, object> d in _dataList)
        {
            var _picDict = d["picture"] as Dictionary<string, object>;
            var _picData = _picDict["data"] as Dictionary<string, object>;
            // Invitable friends are stored with installed set to false.
            FacebookFriendInfo fi = new FacebookFriendInfo((string)d["id"], (string)d["name"], (string)_picData["url"], false);
            InvitableFacebook.Add(fi);
            IUIListObject obj = _InvitableFriendsList.CreateItem(_InvitableFriendsItemContainer);
            obj.gameObject.name = (_InvitableFriendsList.Count - 1).ToString();

            //////User Name
            obj.gameObject.transform.FindChild("UserNamePrefab").GetComponent<SpriteText>().Text = fi.UserName;

            //////Invite Button
            obj.gameObject.transform.FindChild("InviteButtonPrefab").GetComponent<UIButton>().AddInputDelegate(sc_AddFriendController.Input_InviteFriends_Invite);

            yield return null;
        }
    }

    public void Input_FriendsLounge_BackLogic()
    {
        Debug.Log("Input_FriendsLounge_BackLogic");
    }

    public void Input_FriendsLounge_InviteFriendsLogic()
    {
        Debug.Log("Input_FriendsLounge_InviteFriendsLogic");

        lastState = DefinedVars.MenuState.FriendsLounge;

        FriendsLounge(false);
        InviteFriends(true);
    }

    /// <summary>
    /// _selectedItem is a row index into InstalledFacebook. The notice pop-up stays up for 4
    /// seconds.
    /// </summary>
    public void Input_FriendsLounge_PlayFriendsLogic(int _selectedItem)
    {
        Debug.Log("Input_FriendsLounge_PlayFriendsLogic");
        sc_GuiManager.unityObjects["Txt_FriendsLounge_PopUpMessage"].GetComponent<SpriteText>().Text = "A notice has been sent to " + InstalledFacebook[_selectedItem].UserName + ", if he accepts, You will be informed.";
        StartCoroutine(PopUpMessage("Gui_FriendsLounge_PopUpMessage", 4));
    }

    /// <summary>
    /// Same panel switch as Input_InviteFriends_FriendsLoungeLogic.
    /// </summary>
    public void Input_InviteFriends_BackLogic()
    {
        Debug.Log("Input_InviteFriends_BackLogic");

        lastState = DefinedVars.MenuState.InviteFriends;
        InviteFriends(false);
        FriendsLounge(true);
    }

    public void Input_InviteFriends_FriendsLoungeLogic()
    {
        Debug.Log("Input_InviteFriends_FriendsLoungeLogic");
        lastState = DefinedVars.MenuState.InviteFriends;

        InviteFriends(false);
        FriendsLounge(true);
    }

    /// <summary>
    /// _selectedItem indexes InvitableFacebook; the friend's Facebook ID is passed to
    /// FacebookKit.InviteFriend.
    /// </summary>
    public void Input_InviteFriends_Invite(int _selectedItem)
    {
        Debug.Log("Input_InviteFriends_Invite");
        Debug.Log("FB Id to invite: " + InvitableFacebook[_selectedItem].FacebookID);
        FacebookKit.InviteFriend(InvitableFacebook[_selectedItem].FacebookID);
    }

    public void Input_PlayRequests_BackLogic()
    {
        Debug.Log("Input_PlayRequests_BackLogic");
    }

    /// <summary>
    /// Shows the pop-up for 3 seconds, then removes the request row and its data.
    /// </summary>
    public void Input_PlayRequests_Play(int _selectedItem)
    {
        Debug.Log("Input_PlayRequests_Play");
        Debug.Log("FB Id to Play: " + PlayRequestsFacebook[_selectedItem].FacebookID);

        var dict = new Dictionary<string, object>();
        dict.Add("update", "AcceptPlayInvitation");

        StartCoroutine(PopUpMessage("Gui_PlayRequests_PopUpMessage", 3));

        Input_PlayRequests_DeleteMailLogic(_selectedItem);
    }

    /// <summary>
    /// Activates the named object, waits delay seconds, then deactivates it.
    /// </summary>
    IEnumerator PopUpMessage(string gameObjectName, float delay)
    {
        sc_GuiManager.unityObjects[gameObjectName].SetActive(true);
        yield return new WaitForSeconds(delay);
        sc_GuiManager.unityObjects[gameObjectName].SetActive(false);
    }

    /// <summary>
    /// Removes the index from the rows, PlayRequestsFacebook and _PulledMailList together, then
    /// renames the later rows. Example: deleting row 1 of 4 renames the former rows "2" and "3" to
    /// "1" and "2".
    /// </summary>
    public void Input_PlayRequests_DeleteMailLogic(int _selectedItem)
    {
        Debug.Log("Input_PlayRequests_DeleteMailLogic, mail to delete: " + _PulledMailList[_selectedItem].id);
        _PlayRequestsList.RemoveItem(_selectedItem, true, true);
        PlayRequestsFacebook.RemoveAt(_selectedItem);
        _PulledMailList.RemoveAt(_selectedItem);

        for (int i = _selectedItem; i < _PlayRequestsList.Count; i++)
        {
            _PlayRequestsList.GetItem(i).gameObject.name = i.ToString();
        }
    }

    public void Input_PlayInvitation_IgnoreLogic()
    {
        Debug.Log("Input_PlayInvitation_IgnoreLogic");
        PlayInvitation(false);
    }

    /// <summary>
    /// Arms the flag so the next room creation sends privateUpdateDictionary. It reads "RoomBet",
    /// so an AcceptPlayInvitation must have been handled first.
    /// </summary>
    public void Input_PlayInvitation_PlayLogic()
    {
        Debug.Log("Input_PlayInvitation_PlayLogic");
        var dict = new Dictionary<string, object>();
        SendUpdateAfterRoomCreation = true;
        dict.Add("RoomBet", privateUpdateDictionary["RoomBet"]);
        dict.Add("MinUser", "1");
        dict.Add("Maxuser", "2");
        dict.Add("IsPrivate", "true");
        PlayInvitation(false);
    }

    /// <summary>
    /// Hiding starts the out animation on Input_FriendsLounge, and showing sets currentState.
    /// Either way the pop-up is closed first.
    /// </summary>
    public void FriendsLounge(bool _IsActive)
    {
        if (!_IsActive)
        {
            sc_GuiManager.unityObjects["Input_FriendsLounge"].GetComponent<Animation>().Play("ButtonAnimation_Out");
        }
        else
        {
            currentState = DefinedVars.MenuState.FriendsLounge;
        }

        ////for not closing while popup is out
        sc_GuiManager.unityObjects["Gui_FriendsLounge_PopUpMessage"].SetActive(false);

        sc_GuiManager.unityObjects["Gui_FriendsLounge"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_FriendsLounge"].SetActive(_IsActive);
    }

    public void InviteFriends(bool _IsActive)
    {
        if (_IsActive)
        {
            currentState = DefinedVars.MenuState.InviteFriends;
        }

        sc_GuiManager.unityObjects["Gui_InviteFriends"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_InviteFriends"].SetActive(_IsActive);
    }

    /// <summary>
    /// Showing blanks the unread badge and, for non-guests, requests live lobby info, which drives
    /// the online markers.
    /// </summary>
    public void PlayRequests(bool _IsActive)
    {
        if (_IsActive)
        {
            currentState = DefinedVars.MenuState.PlayRequests;
            sc_GuiManager.unityObjects["Txt_Lobby_MessageCount"].GetComponent<SpriteText>().Text = string.Empty;

            if (!IsGuest)
            {
                sc_AppWarpKit.GetLiveLobbyInfo();
            }
        }

        sc_GuiManager.unityObjects["Gui_PlayRequests_PopUpMessage"].SetActive(false);
        sc_GuiManager.unityObjects["Gui_PlayRequests"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_PlayRequests"].SetActive(_IsActive);
    }

    /// <summary>
    /// Toggles the invitation panel and its input without touching currentState.
    /// </summary>
    public void PlayInvitation(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_PlayInvitation"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_PlayInvitation"].SetActive(_IsActive);
    }
}
