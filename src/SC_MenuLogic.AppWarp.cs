/*
 * Handles the AppWarp multiplayer callbacks for the menu: lobby join and subscribe, matchmaking by
 * bet, room join and leave notices, chat, peer updates, the private JSON messages that negotiate
 * draw, rematch and double-the-bet, and the start of a game. Matchmaking runs as a loop:
 * OnGetMatchedRoomsDone asks for live info on each matched room, and OnGetLiveRoomInfo either
 * joins a room whose RoomBet equals the user's bet or restarts GetRoomRange, which waits
 * refreshRateTime and searches again; from the second search result on, a turn-based room is
 * created instead. Shared state lives on sc_GuiManager.currentUser (RoomID, RoomBet, opponent
 * names, player count, GameStarted) and in this class's waiting...Responce flags and the
 * currentState/lastState pair. A private update is dispatched on its "update" key, and whether it
 * ends a negotiation or opens a new offer depends on which waiting flag is already true.
 * OnGameStarted then assigns turn and sides, sets portraits and deducts the bet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.command;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.message;

using MiniJSON;

public partial class SC_MenuLogic : MonoBehaviour
{
    #region AppWarp Implementation
    /// <summary>
    /// On success, resets the player count to 0 and the state to Nothing, then unregisters using
    /// RoomID; RoomID itself keeps the old id afterwards. On failure the user state is left
    /// unchanged and only a log line is written.
    /// </summary>
    public void OnLeaveFromRoom(RoomEvent eventObj)
    {
        Debug.Log("OnLeaveFromRoom " + eventObj.getResult());
        if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
        {
            Debug.Log("user has left the room");
            sc_GuiManager.currentUser.NumberPlayersInRoom = 0;
            sc_GuiManager.currentUser.CurrentUserState = DefinedVars.UserState.Nothing;
            sc_AppWarpKit.UnRegisterFromRoom(sc_GuiManager.currentUser.RoomID);
        }
        else
            Debug.Log("could not leave room");
    }

    /// <summary>
    /// Handles the live-info replies to the GetLiveRoomInfo requests made per matched room in
    /// OnGetMatchedRoomsDone. Replies that arrive when the user is disconnected or no longer
    /// searching (isSearchingForOpponent false) are dropped, so late answers cannot start a second
    /// join.
    /// </summary>
    public void OnGetLiveRoomInfo(LiveRoomInfoEvent eventObj)
    {
        // The null check in this log mirrors the empty-room case handled below, where
        // getJoinedUsers returns null.
        Debug.Log("OnGetLiveRoomInfo " + eventObj.getResult() + " " + eventObj.getData().getId() + " " + (eventObj.getJoinedUsers() == null ? 0 : eventObj.getJoinedUsers().Length));
        if (!sc_GuiManager.currentUser.IsConnectedToAppWarp || !isSearchingForOpponent)
        {
            // User isn't connected or isn't searching, Do nothing
            return;
        }
        if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
        {
            // An empty room is deleted, and this branch starts no new search, so the search only
            // continues if another reply or result restarts it.
            if (eventObj.getJoinedUsers() == null)
            {
                // delete other user rooms, because the user can only be in 1 room.
                sc_AppWarpKit.DeleteRoom(eventObj.getData().getId());
                return;
            }
            string[] joinedUsers = eventObj.getJoinedUsers();

            // The reply only leads to a join or a new search while the user is not yet in a room;
            // once connected, every further reply is ignored.
            if (!sc_GuiManager.currentUser.IsConnectedToRoom)
            {
                Debug.Log(eventObj.getData().getId() + " " + eventObj.getJoinedUsers().Length);
                // Example: a room holding only its owner gives Length 1, so after joining
                // NumberPlayersInRoom becomes 1 + 1 = 2. An empty non-null array takes the else
                // branch and restarts the search.
                if (joinedUsers.Length >= 1)
                {
                    // RoomBet is read from the room properties through ToString and int.Parse, so
                    // a room without that key throws KeyNotFoundException and a non-numeric value
                    // throws FormatException.
                    int roomBet = int.Parse(eventObj.getProperties()["RoomBet"].ToString());
                    // Example: user bet 100 and room RoomBet 100 leads to a join as Client; room
                    // RoomBet 200 restarts the delayed search instead.
                    if (roomBet == sc_GuiManager.currentUser.RoomBet)
                    {

                        sc_GuiManager.currentUser.CurrentUserState = DefinedVars.UserState.Client;
                        // Set user as client
                        sc_GuiManager.currentUser.Opponent = joinedUsers[0];
                        sc_GuiManager.currentUser.OpponentApp42Name = joinedUsers[0];
                        sc_GuiManager.currentUser.RoomID = eventObj.getData().getId();
                        sc_GuiManager.currentUser.NumberPlayersInRoom = joinedUsers.Length + 1;
                        // Connect to realtime room
                        sc_AppWarpKit.JoinToRoom(sc_GuiManager.currentUser.RoomID);
                    }
                    else
                    {
                        // Stopping by name before starting by name leaves at most one
                        // string-started GetRoomRange pending. The string form of StopCoroutine
                        // does not stop a run started with the IEnumerator overload, as in
                        // OnGetMatchedRoomsDone.
                        StopCoroutine("GetRoomRange");
                        StartCoroutine("GetRoomRange");
                    }
                }
                else
                {
                    // Same restart as the bet-mismatch case, here used when the room has no users
                    // in its array.
                    StopCoroutine("GetRoomRange");
                    StartCoroutine("GetRoomRange");
                }
            }
        }
    }

    /// <summary>
    /// Delays the next search by refreshRateTime seconds, then requests rooms in range with both
    /// bounds set to 1.
    /// </summary>
    public IEnumerator GetRoomRange()
    {
        yield return new WaitForSeconds(refreshRateTime);
        sc_AppWarpKit.GetRoomsInRange(1, 1);
    }

    /// <summary>
    /// Leaves RoomPropeties holding exactly one entry, RoomBet set to the current bet; both
    /// branches end in the same state, since a Clear on an empty collection changes nothing. This
    /// collection is what CreateTurnBaseRoom receives in OnGetMatchedRoomsDone, and
    /// OnGetLiveRoomInfo on other clients compares their bet against it, so a bet changed after
    /// this call is not reflected until it runs again.
    /// </summary>
    public void setRoomProperties()
    {
        if (sc_GuiManager.currentUser.RoomPropeties.Count == 0)
        {
            sc_GuiManager.currentUser.RoomPropeties.Add("RoomBet", sc_GuiManager.currentUser.RoomBet);
        }
        else
        {
            sc_GuiManager.currentUser.RoomPropeties.Clear();
            sc_GuiManager.currentUser.RoomPropeties.Add("RoomBet", sc_GuiManager.currentUser.RoomBet);
        }
    }

    #region Lobby

    /// <summary>
    /// On success the lobby subscription follows; on failure the join is retried at once, with no
    /// count or delay, so each failure sends another join request.
    /// </summary>
    public void onJoinLobbyDone(LobbyEvent eventObj)
    {
        if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
        {
            Debug.Log("onJoinLobbyDone Success: " + eventObj.getResult());
            // now we need to subscribe to lobby - this subscribes us to listen to any updates that are send to all lobby users
            sc_AppWarpKit.SubscribeToLobby();
        }
        else
        {
            Debug.Log("onJoinLobbyDone Failed: " + eventObj.getResult());
            sc_AppWarpKit.JoinToLobby();
        }
    }

    /// <summary>
    /// The unsubscribe is only sent after a successful leave; a failed leave keeps the subscription
    /// and only logs.
    /// </summary>
    public void onLeaveLobbyDone(LobbyEvent eventObj)
    {
        if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
        {
            Debug.Log("onLeaveLobbyDone Success: " + eventObj.getResult());
            // now we need to unsubscribe from the lobby - this stops listening to updates that are send to all lobby users
            sc_AppWarpKit.UnSubscribeLobby();
        }
        else
        {
            Debug.Log("onLeaveLobbyDone Failed: " +  eventObj.getResult());
        }
    }

    /// <summary>
    /// Only logs the outcome; no state changes either way.
    /// </summary>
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
    /// The success log and the coroutine both read getJoinedUsers, so a null array here would throw
    /// before LobbyUsersList starts.
    /// </summary>
    public void onGetLiveLobbyInfoDone(LiveRoomInfoEvent eventObj)
    {
        if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
        {
            Debug.Log("onGetLiveLobbyInfo Success: " + eventObj.getResult() + ", Lobby Users: " + eventObj.getJoinedUsers().Length);
            StartCoroutine(LobbyUsersList(eventObj.getJoinedUsers()));
        }
        else
        {
            Debug.Log("onGetLiveLobbyInfo Failed: " + eventObj.getResult());
        }
    }

    /// <summary>
    /// Rebuilds _LobbyUsers from the lobby's joined users, skipping the user's own FacebookId and
    /// adding one entry per frame, then refreshes the friend rows. Example: joined [A, self, B]
    /// gives _LobbyUsers [A, B] after three frames, and only then does checkOnlineFriends run.
    /// </summary>
    private IEnumerator LobbyUsersList(string[] joinedUsers)
    {
        _LobbyUsers.Clear();

        for (int i = 0; i < joinedUsers.Length; i++)
        {
            if (!sc_GuiManager.currentUser.FacebookId.Equals(joinedUsers[i]))
                _LobbyUsers.Add(joinedUsers[i]);
            yield return null;
        }
		// The friend rows are updated only after the whole list is copied, so online status is
		// never checked against a partly built list.
		StartCoroutine(checkOnlineFriends());
    }

	/// <summary>
	/// Walks PlayRequestsFacebook and InstalledFacebook by index and pairs index i with row i of
	/// _PlayRequestsList and _InstalledFriendsList, so each data list and its UI list must have the
	/// same order and length, or GetItem(i) addresses the wrong row or none. A friend is online
	/// when their FacebookID is in _LobbyUsers, and one row is handled per frame.
	/// </summary>
	private IEnumerator checkOnlineFriends()
	{
		Debug.Log("checkOnlineFriends, lobby users: " + _LobbyUsers.Count + ", play requests: " + PlayRequestsFacebook.Count);
		for(int i = 0; i < PlayRequestsFacebook.Count; i++)
		{
			if(_LobbyUsers.Contains(PlayRequestsFacebook[i].FacebookID))
			{
				// Online play-request row: the play input collider is enabled, Online and Play are
				// shown, and the name text gets the narrower width 2.17 while the Play button is
				// visible.
				_PlayRequestsList.GetItem(i).gameObject.transform.FindChild("Input_PlayFriend").GetComponent<BoxCollider>().enabled = true;
                _PlayRequestsList.GetItem(i).gameObject.transform.FindChild("Gui_PlayRequests_Offline").gameObject.SetActive(false);
                _PlayRequestsList.GetItem(i).gameObject.transform.FindChild("Gui_PlayRequests_Online").gameObject.SetActive(true);
				_PlayRequestsList.GetItem(i).gameObject.transform.FindChild("Gui_PlayRequests_Play").gameObject.SetActive(true);
                _PlayRequestsList.GetItem(i).gameObject.transform.FindChild("Gui_Friend_Text").GetComponent<SpriteText>().maxWidth = 2.17f;
            }
			else
			{
				// Offline play-request row: the collider is disabled so it cannot be tapped,
				// Offline is shown, Online and Play are hidden, and the name text width grows to
				// 3.27.
				_PlayRequestsList.GetItem(i).gameObject.transform.FindChild("Input_PlayFriend").GetComponent<BoxCollider>().enabled = false;
                _PlayRequestsList.GetItem(i).gameObject.transform.FindChild("Gui_PlayRequests_Offline").gameObject.SetActive(true);
                _PlayRequestsList.GetItem(i).gameObject.transform.FindChild("Gui_PlayRequests_Online").gameObject.SetActive(false);
				_PlayRequestsList.GetItem(i).gameObject.transform.FindChild("Gui_PlayRequests_Play").gameObject.SetActive(false);
                _PlayRequestsList.GetItem(i).gameObject.transform.FindChild("Gui_Friend_Text").GetComponent<SpriteText>().maxWidth = 3.27f;
            }
			yield return null;
		}
		// Installed-friend rows only switch between the Online and Offline badges; they have no
		// play input to enable.
		for(int i = 0; i < InstalledFacebook.Count; i++)
		{
			if(_LobbyUsers.Contains(InstalledFacebook[i].FacebookID))
			{
                _InstalledFriendsList.GetItem(i).gameObject.transform.FindChild("Gui_FriendsLounge_Offline").gameObject.SetActive(false);
                _InstalledFriendsList.GetItem(i).gameObject.transform.FindChild("Gui_FriendsLounge_Online").gameObject.SetActive(true);
            }
			else
            {
                _InstalledFriendsList.GetItem(i).gameObject.transform.FindChild("Gui_FriendsLounge_Offline").gameObject.SetActive(true);
                _InstalledFriendsList.GetItem(i).gameObject.transform.FindChild("Gui_FriendsLounge_Online").gameObject.SetActive(false);
            }
            // One row per frame, as in the loop above.
            yield return null;
		}
    }

    #endregion Lobby

    /// <summary>
    /// Callback when returning getMatchedRooms. Returns array of RoomData of matched rooms.
    /// </summary>
    /// <param name="eventObj">MatchedRoomsEvent object. This object contains the arguements passed by AppWarp server. eventObj contains the array of RoomData object with success status code and other details.</param>
    public void OnGetMatchedRoomsDone(MatchedRoomsEvent eventObj)
    {
        // Results that arrive while disconnected are dropped before the search counter moves.
        Debug.Log("OnGetMatchedRoomsDone : " + eventObj.getResult());
        if (!sc_GuiManager.currentUser.IsConnectedToAppWarp)
        {
            // return because the user is not connected to AppWarp
            return;
        }
        timesLookedForRoom++;   // count the searches, so after 2 of them stop looking and create a room

        // Example: the first result (count 1) inspects the matched rooms; the second (count 2)
        // creates a room and ignores the rooms returned. This method never resets
        // timesLookedForRoom, so once it reaches 2 every later result also takes the create
        // branch.
        if (timesLookedForRoom >= 2)
            StopLookingAndCreate = true;
        if (StopLookingAndCreate)   // stop looking for and create new room
        {
            // The flag is cleared before creating, so each true value leads to one creation.
            StopLookingAndCreate = false;
            // The room name joins the owner id, "Room" and the current DateTime, so repeated
            // creations by one user get different names. The owner is FacebookId for Facebook
            // users and UserName for guests; 2, RoomPropeties (filled by setRoomProperties) and
            // turnTimeForPlayer are passed along. With any other connection type nothing is
            // created.
            if (sc_GuiManager.userConnection == DefinedVars.UserConnection.Facebook)
                sc_AppWarpKit.CreateTurnBaseRoom(sc_GuiManager.currentUser.FacebookId + "Room" + System.DateTime.Now, sc_GuiManager.currentUser.FacebookId, 2, sc_GuiManager.currentUser.RoomPropeties, turnTimeForPlayer);
            else if (sc_GuiManager.userConnection == DefinedVars.UserConnection.Guest)
                sc_AppWarpKit.CreateTurnBaseRoom(sc_GuiManager.currentUser.UserName + "Room" + System.DateTime.Now, sc_GuiManager.currentUser.UserName, 2, sc_GuiManager.currentUser.RoomPropeties, turnTimeForPlayer);
        }
        else
        {
            // A failed result starts no retry, so the search loop stops here.
            if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
            {
                if (eventObj.getRoomsData().Length > 0)
                {
                    Debug.Log("Rooms Amount: " + eventObj.getRoomsData().Length);
                    // Every matched room gets a live-info request, and each reply is judged
                    // separately in OnGetLiveRoomInfo.
                    foreach (RoomData _roomData in eventObj.getRoomsData())
                    {
                        Debug.Log("Room ID:" + _roomData.getId() + ", " + _roomData.getRoomOwner());
                        sc_AppWarpKit.GetLiveRoomInfo(_roomData.getId());
                    }
                }
                else
                {
                    // An empty result schedules another delayed search. This uses the IEnumerator
                    // overload, so StopCoroutine("GetRoomRange") in OnGetLiveRoomInfo does not
                    // cancel it.
                    StartCoroutine(GetRoomRange());
                }
            }
        }
    }

    /// <summary>
    /// Only logs; the room is not recorded here.
    /// </summary>
    public void OnRoomCreated(RoomData eventObj)
    {
        Debug.Log("OnRoomCreated : " + eventObj.getName());
    }

    public void OnUserLeftRoom(RoomData eventObj, string nameOfUser)
    {
        // Departures from rooms other than the current RoomID are ignored.
        if (eventObj.getId().Equals(sc_GuiManager.currentUser.RoomID))
        {
            Debug.Log("OnUserLeftRoom : " + eventObj.getName());
            sc_GuiManager.currentUser.NumberPlayersInRoom--;
            // Before the game has started, or after it has ended, the remaining player sees the
            // opponent-left notice. The rematch and double-the-bet buttons are hidden since no
            // opponent is left to answer them, and the room is deleted before rejoining the lobby.
            if (!sc_GuiManager.currentUser.GameStarted)
            {
                sc_GuiManager.unityObjects["Gui_Game_Over_Opponent_Left"].SetActive(true);
                sc_GuiManager.unityObjects["Input_Game_Over_Rematch"].SetActive(false);
                sc_GuiManager.unityObjects["Input_Game_Over_Double_The_Bet"].SetActive(false);
                sc_AppWarpKit.DeleteRoom(sc_GuiManager.currentUser.RoomID);
                sc_AppWarpKit.JoinToLobby();
            }
            else
            {
                // During a running game, the player who stays wins by forfeit: IsWon is set before
                // StopGame so the ending reads it.
                sc_GuiManager.currentUser.IsWon = true;
                sc_AppWarpKit.StopGame();
            }
        }
    }

    public void OnUserJoinRoom(RoomData eventObj, string userName)
    {
        // The user's own join is also delivered and is skipped by comparing names; only a
        // different user in the current room counts as the opponent.
        if (eventObj.getId().Equals(sc_GuiManager.currentUser.RoomID) && !userName.Equals(sc_GuiManager.currentUser.UserName))
        {
            Debug.Log("OnUserJoinRoom " + eventObj.getRoomOwner() + " User connected" + userName);
            // The display name stays "Guest" until a peer update in OnUpdatePeersReceived replaces
            // it with the real name; the App42 name is exact from the start.
            sc_GuiManager.currentUser.Opponent = "Guest";
            sc_GuiManager.currentUser.OpponentApp42Name = userName;
            sc_GuiManager.currentUser.NumberPlayersInRoom++;
        }
    }

    public void OnChatReceived(ChatEvent eventObj)
    {
        Debug.Log("OnChatReceived " + eventObj.getMessage());
        // The sender's own messages come back too and are skipped, so only the opponent's lines
        // are shown.
        if (!sc_GuiManager.currentUser.UserName.Equals(eventObj.getSender()))
        {
            // The NewChatAnim color alpha is reset to 0 before the Animation plays, and the line
            // is shown with the opponent's display name as prefix.
            sc_GuiManager.unityObjects["Input_Game_NewChatRecieved"].GetComponent<NewChatAnim>().animColor.a = 0;
            sc_GuiManager.unityObjects["Input_Game_NewChatRecieved"].GetComponent<Animation>().Play();
            UpdateChat(sc_GuiManager.currentUser.Opponent + ": " + eventObj.getMessage());
        }
    }

    public void OnUpdatePeersReceived(UpdateEvent eventObj)
    {
        Debug.Log("OnUpdatePeersReceived");
        Debug.Log("sc_GuiManager.currentUser.UserName: " + sc_GuiManager.currentUser.UserName);
        // The payload is the facebookPicURL dictionary that the other side sends from
        // OnGameStarted, encoded as bytes and read back here as JSON with MiniJSON.
        string jsonString = DefinedVars.GetString(eventObj.getUpdate());
        Dictionary<string, object> _Json = MiniJSON.Json.Deserialize(jsonString) as Dictionary<string, object>;

        // These logs read UserName, UserProfilePic and app42User before the sender check, so a
        // payload missing any of them throws KeyNotFoundException here. A payload that is not a
        // JSON object leaves _Json null.
        Debug.Log("UserName: " + (string)_Json["UserName"]);
        Debug.Log("UserProfilePic: " + (string)_Json["UserProfilePic"]);
        Debug.Log("sender: " + (string)_Json["app42User"]);
        // If the json isn't from the current user
        if (!((string)_Json["app42User"]).Equals(sc_GuiManager.currentUser.UserName))
        {
            // The copy this user sent to the room also arrives, so app42User is compared with the
            // user's own name and only the opponent's data is applied; GotURLFromOpoonent records
            // that the opponent's data has come in.
            GotURLFromOpoonent = true;
            sc_GuiManager.currentUser.OpponentApp42Name = (string)_Json["app42User"];
            sc_GuiManager.currentUser.Opponent = (string)_Json["UserName"];
            sc_GuiManager.unityObjects["View_OpponentBox_Name"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.Opponent;
            StartCoroutine(DownloadOpponentPicture((string)_Json["UserProfilePic"]));
        }
        Debug.Log("Username: " + sc_GuiManager.currentUser.Opponent + " URL of Pic: " + (string)_Json["UserProfilePic"]);
    }

    public void OnPrivateUpdateReceived(string sender, byte[] update, bool fromUdp)
    {
        // Each private update is a JSON object whose "update" key names the message type; an
        // unknown type reaches default and is ignored.
        string message = DefinedVars.GetString(update);
        Debug.Log("OnPrivateUpdateReceived " + message);
        Dictionary<string, object> _Json = MiniJSON.Json.Deserialize(message) as Dictionary<string, object>;
        switch ((string)_Json["update"])
        {
            case "AcceptPlayInvitation":
                {
                    // The invitation is only shown when the inviter's currencyState string equals
                    // this user's CurState.ToString(); otherwise it is logged and dropped without
                    // a reply.
                    if (!((string)_Json["currencyState"]).Equals(sc_GuiManager.currentUser.CurState.ToString()))
                    {
                        Debug.Log("Your currency state is different from the inviters currency state");
                    }
                    else
                    {
                        Debug.Log("AcceptPlayInvitation" + _Json);
                        StartCoroutine(DownloadFacebookPic((string)_Json["picUrl"], "Gui_PlayInvitation_ProfilePic"));
                        sc_GuiManager.unityObjects["Txt_PlayInvitation"].GetComponent<SpriteText>().Text = (string)_Json["senderName"];
                        sc_GuiManager.unityObjects["Txt_Bet_PlayInvitation"].GetComponent<SpriteText>().Text = "Bet: " + (string)_Json["BetAmount"] + "$";
                        // privateUpdateDictionary is rebuilt as an AfterAcceptPlayInvitation reply
                        // carrying the bet (kept as a string) and the inviter's senderFacebookId
                        // under "to", before PlayInvitation(true) shows the invitation panel.
                        privateUpdateDictionary.Clear();
                        privateUpdateDictionary.Add("update", "AfterAcceptPlayInvitation");
                        privateUpdateDictionary.Add("RoomBet", (string)_Json["BetAmount"]);
                        privateUpdateDictionary.Add("to", (string)_Json["senderFacebookId"]);
                        PlayInvitation(true);
                    }
                }
                break;
            case "AfterAcceptPlayInvitation":
                {
                    // The invited user's device names the room in RoomId; the sender's name fills
                    // both opponent fields, and RoomBet is parsed from its string form, e.g. "50"
                    // gives 50, while a non-numeric value throws FormatException.
                    sc_AppWarpKit.JoinToRoom((string)_Json["RoomId"]);
                    sc_GuiManager.currentUser.Opponent = sender;
                    sc_GuiManager.currentUser.OpponentApp42Name = sender;
                    // Room when connected automaticly joins to the room
                    sc_GuiManager.currentUser.RoomID = (string)_Json["RoomId"];
                    sc_GuiManager.currentUser.RoomBet = int.Parse((string)_Json["RoomBet"]);
                }
                break;
            case "Surrender":
                {
                    // The opponent gave up, so this side wins; IsWon is set before StopGame.
                    sc_GuiManager.currentUser.IsWon = true;
                    sc_AppWarpKit.StopGame();
                }
                break;
            case "Draw":
                {
                    // Draw messages only count during a running game. If this side already offered
                    // a draw (waitingForDrawResponce true), the incoming Draw is taken as
                    // agreement; otherwise it is a new offer and the Draw panel is shown.
                    if (sc_GuiManager.currentUser.GameStarted)
                    {
                        if (waitingForDrawResponce)
                        {
                            waitingForDrawResponce = false;
                            // On agreement both roles set IsDraw and switch to the GameOver state,
                            // but only the Host calls GameOver(true) and StopGame; the Client only
                            // removes its loading screen.
                            if (sc_GuiManager.currentUser.CurrentUserState == DefinedVars.UserState.Client)
                            {
                                currentState = DefinedVars.MenuState.GameOver;
                                lastState = DefinedVars.MenuState.Lobby;
                                sc_GuiManager.currentUser.IsDraw = true;
                                Loading(false);
                            }
                            if (sc_GuiManager.currentUser.CurrentUserState == DefinedVars.UserState.Host)
                            {
                                currentState = DefinedVars.MenuState.GameOver;
                                lastState = DefinedVars.MenuState.Lobby;
                                sc_GuiManager.currentUser.IsDraw = true;
                                Loading(false);
                                GameOver(true);
                                if (sc_GuiManager.currentUser.GameStarted)
                                {
                                    sc_AppWarpKit.StopGame();
                                }
                            }
                        }
                        else
                        {
                            waitingForDrawResponce = false;
                            Draw(true);
                        }
                    }
                }
                break;
            case "Rematch":
                {
                    // Rematch messages only count after the game has ended. Three cases: both
                    // sides asked for a rematch (waitingForRematchResponce true), this side asked
                    // to double the bet instead, or no request is pending and the rematch offer is
                    // shown.
                    if (!sc_GuiManager.currentUser.GameStarted)
                    {
                        // User and Opponent Pressed The Rematch Button
                        if (waitingForRematchResponce)
                        {
                            waitingForRematchResponce = false;

                            // When both asked, the Client only removes its loading screen, while
                            // the Host hides the rematch panel and starts the game if it has not
                            // started.
                            if (sc_GuiManager.currentUser.CurrentUserState == DefinedVars.UserState.Client)
                            {
                                currentState = DefinedVars.MenuState.GameOver;
                                lastState = DefinedVars.MenuState.Lobby;
                                Loading(false);
                            }
                            if (sc_GuiManager.currentUser.CurrentUserState == DefinedVars.UserState.Host)
                            {
                                currentState = DefinedVars.MenuState.Game;
                                lastState = DefinedVars.MenuState.Lobby;
                                Rematch(false);
                                if (!sc_GuiManager.currentUser.GameStarted)
                                {
                                    sc_AppWarpKit.StartGame();
                                }
                            }
                        }
                        // User Pressed The Double The Bet Button
                        else if (waitingForDoubleTheBetResponce)
                        {
                            // The requests differ (this side asked to double, the opponent to
                            // rematch), so this side falls back to the game-over state.
                            currentState = DefinedVars.MenuState.GameOver;
                            lastState = DefinedVars.MenuState.Lobby;
                            Loading(false);
                        }
                        else
                        {
                            // No pending request: other menus are turned off and the rematch offer
                            // is shown, with GameOver as the state to go back to.
                            waitingForRematchResponce = false;
                            currentState = DefinedVars.MenuState.Rematch;
                            lastState = DefinedVars.MenuState.GameOver;
                            TurnOffMenus();
                            Rematch(true);
                        }
                    }
                }
                break;
            case "DoubleTheBet":
                {
                    // Mirrors Rematch for double-the-bet, again only after the game has ended.
                    if (!sc_GuiManager.currentUser.GameStarted)
                    {
                        if (waitingForDoubleTheBetResponce)
                        {
                            waitingForDoubleTheBetResponce = false;
                            // When both asked to double, each side doubles its own RoomBet (100
                            // becomes 200) and shows the game-over screen; this branch does not
                            // call StartGame.
                            sc_GuiManager.currentUser.RoomBet *= 2;
                            currentState = DefinedVars.MenuState.GameOver;
                            lastState = DefinedVars.MenuState.Lobby;
                            Loading(false);
                            GameOver(true);
                        }
                        else if (waitingForRematchResponce)
                        {
                            // The opponent asked to double while this side asked for a rematch, so
                            // the game-over screen comes back.
                            currentState = DefinedVars.MenuState.GameOver;
                            lastState = DefinedVars.MenuState.Lobby;
                            Loading(false);
                            GameOver(true);
                        }
                        else
                        {
                            waitingForDoubleTheBetResponce = false;
                            currentState = DefinedVars.MenuState.DoubleTheBet;
                            lastState = DefinedVars.MenuState.GameOver;
                            TurnOffMenus();
                            DoubleTheBet(true);
                        }
                    }
                }
                break;
            case "AcceptDraw":
                {
                    // Only acted on if this side made the draw offer; the game ends as a draw and
                    // is stopped if still running.
                    if (waitingForDrawResponce)
                    {
                        waitingForDrawResponce = false;
                        currentState = DefinedVars.MenuState.GameOver;
                        lastState = DefinedVars.MenuState.Lobby;
                        sc_GuiManager.currentUser.IsDraw = true;
                        Loading(false);
                        GameOver(true);
                        if (sc_GuiManager.currentUser.GameStarted)
                        {
                            sc_AppWarpKit.StopGame();
                        }
                    }
                }
                break;
            case "DeclineDraw":
                {
                    // The offer was refused: IsDraw is cleared and the state goes back to Game
                    // with the loading screen removed.
                    if (waitingForDrawResponce)
                    {
                        waitingForDrawResponce = false;
                        sc_GuiManager.currentUser.IsDraw = false;
                        currentState = DefinedVars.MenuState.Game;
                        lastState = DefinedVars.MenuState.Loading;
                        Loading(false);
                    }
                }
                break;
            case "AcceptRematch":
                {
                    if (waitingForRematchResponce)
                    {
                        // Random.Range with int bounds excludes the upper bound, so it yields 0 or
                        // 1, giving shouldStartGame a 50% chance of true; OnGameStarted reads it
                        // to decide whether to send the opening "NoMove".
                        waitingForRematchResponce = false;
                        // Create random Game Side
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            shouldStartGame = true;
                        }
                        else
                        {
                            shouldStartGame = false;
                        }
                        sc_AppWarpKit.StartGame();
                    }
                }
                break;
            case "DeclineRematch":
                {
                    if (waitingForRematchResponce)
                    {
                        // The opponent refused the rematch, so this user leaves the room and
                        // returns to the lobby.
                        waitingForRematchResponce = false;
                        currentState = DefinedVars.MenuState.Lobby;
                        lastState = DefinedVars.MenuState.CurrencyPick;
                        sc_AppWarpKit.LeaveFromRoom(sc_GuiManager.currentUser.RoomID);
                        Loading(false);
                        Lobby(true);
                    }
                }
                break;
            case "AcceptDoubleTheBet":
                {
                    // Opoonent Accepted to double the bet
                    if (waitingForDoubleTheBetResponce)
                    {
                        // The bet is doubled (e.g. 100 becomes 200) before StartGame, so the
                        // currency subtraction and money text in OnGameStarted use the doubled
                        // value.
                        waitingForDoubleTheBetResponce = false;
                        sc_GuiManager.currentUser.RoomBet *= 2;
                        // Create random Game Side
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            shouldStartGame = true;
                        }
                        else
                        {
                            shouldStartGame = false;
                        }
                        sc_AppWarpKit.StartGame();
                    }
                }
                break;
            case "DeclineDoubleTheBet":
                {
                    // Opoonent Declined to double the bet
                    if (waitingForDoubleTheBetResponce)
                    {
                        // The opponent refused, so the bet stays as it was and the game-over
                        // screen comes back.
                        waitingForDoubleTheBetResponce = false;
                        currentState = DefinedVars.MenuState.GameOver;
                        lastState = DefinedVars.MenuState.Lobby;
                        Loading(false);
                        GameOver(true);
                    }
                }
                break;
            case "CancelDraw":
                {
                    // Opoonent cancelled the draw offer
                    sc_GuiManager.currentUser.IsDraw = false;
                    Draw(false);
                }
                break;
            case "CancelRematch":
                {
                    // Opoonent cancelled the rematch offer
                    currentState = DefinedVars.MenuState.GameOver;
                    lastState = DefinedVars.MenuState.Lobby;
                    GameOver(true);
                    Rematch(false);
                }
                break;
            case "CancelDoubleTheBet":
                {
                    // Opoonent cancelled the double the bet offer
                    currentState = DefinedVars.MenuState.GameOver;
                    lastState = DefinedVars.MenuState.Lobby;
                    GameOver(true);
                    DoubleTheBet(false);
                }
                break;
            case "StartGame":
                {
                    // Create random Game Side
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        shouldStartGame = true;
                    }
                    else
                    {
                        shouldStartGame = false;
                    }
                    if (!sc_GuiManager.currentUser.GameStarted)
                    {
                        sc_AppWarpKit.StartGame();
                    }
                }
                break;
            default:
                break;
        }
    }

    public void OnPrivateChatReceived(string sender, string message)
    {
        // Only logs; private chat is not shown in the UI.
        Debug.Log("OnPrivateChatReceived (" + sender + ") " + message);
    }

    public void OnStartGameDone(byte result)
    {
        Debug.Log("OnStartGameDone : " + result);
        // Only logs; all game setup happens in OnGameStarted.
        if (result == WarpResponseResultCode.SUCCESS)
        {
            Debug.Log("Game Started");
        }
    }

    public void OnGameStarted(string sender, string roomId, string nextTurn)
    {
        Debug.Log("OnGameStarted " + sender + " " + roomId + " " + nextTurn);
        Debug.Log("Player: " + sc_GuiManager.currentUser.UserName);
        Debug.Log("App42Opponent: " + sc_GuiManager.currentUser.OpponentApp42Name);
        // The opponent name resets to "Guest" until the opponent's peer update replaces it. From
        // here on the room counts as full with 2 players and the game as started.
        sc_GuiManager.currentUser.Opponent = "Guest";
        sc_GuiManager.currentUser.NumberPlayersInRoom = 2;
        sc_gameLogic.gameMode = DefinedVars.GameMode.Multiplayer;
        sc_GuiManager.currentUser.GameStarted = true;
        currentState = DefinedVars.MenuState.Game;
        lastState = DefinedVars.MenuState.Lobby;
        addedMoney = false;
        Game(true);
        TurnOffMenus();
        ignoreLoading = false;
        // RoomBet is taken from the user's currency at each game start, rematches included; e.g.
        // after doubling to 200, 200 is subtracted.
        UpdateUserCurrency(sc_GuiManager.currentUser.RoomBet, SC_DataBaseKit.CurrencyAction.Subtraction);

        // Send URL (Name and picture) to the opponent. If we're dealing with facebook
        if (sc_GuiManager.userConnection == DefinedVars.UserConnection.Facebook && facebookPicURL.ContainsKey("UserName") && !((string)facebookPicURL["UserName"]).Equals(string.Empty))
        {
            Debug.Log("SendUpdateToUsersInRoom Json sent");
            sc_AppWarpKit.SendUpdateToUsersInRoom(DefinedVars.GetBytes(MiniJSON.Json.Serialize(facebookPicURL)));
        }

        // The user named in nextTurn moves first and plays Black, with player-box animation 0 and
        // their own turn box shown; the other player is Red. Example: nextTurn equal to this
        // UserName sets IsMyTurn true and Black.
        if (sc_GuiManager.currentUser.UserName == nextTurn)
        {
            sc_GuiManager.currentUser.IsMyTurn = true;
            sc_GuiManager.unityObjects["SC_GameLogic"].GetComponent<SC_GameLogic>().playerGameSide = DefinedVars.GameSide.Black;
            sc_GuiManager.unityObjects["SC_GameLogic"].GetComponent<SC_GameLogic>().aiGameSide = DefinedVars.GameSide.Red;

            sc_GuiManager.unityObjects["View_PlayerBox"].GetComponent<PackedSprite>().PlayAnim(0);
            sc_GuiManager.unityObjects["View_OpponentBox"].GetComponent<PackedSprite>().PlayAnim(1);
            sc_GuiManager.unityObjects["View_PlayerTurnBox"].SetActive(true);
            sc_GuiManager.unityObjects["View_OpponentTurnBox"].SetActive(false);
        }
        else
        {
            sc_GuiManager.currentUser.IsMyTurn = false;
            sc_GuiManager.unityObjects["SC_GameLogic"].GetComponent<SC_GameLogic>().playerGameSide = DefinedVars.GameSide.Red;
            sc_GuiManager.unityObjects["SC_GameLogic"].GetComponent<SC_GameLogic>().aiGameSide = DefinedVars.GameSide.Black;

            sc_GuiManager.unityObjects["View_PlayerBox"].GetComponent<PackedSprite>().PlayAnim(1);
            sc_GuiManager.unityObjects["View_OpponentBox"].GetComponent<PackedSprite>().PlayAnim(0);
            sc_GuiManager.unityObjects["View_PlayerTurnBox"].SetActive(false);
            sc_GuiManager.unityObjects["View_OpponentTurnBox"].SetActive(true);
        }

        if(sc_GuiManager.userConnection == DefinedVars.UserConnection.Facebook)
        {
            // The player's own picture and name go on the Black slots whichever side they play;
            // guests get userGuestTexture and the name "Guest".
            sc_GuiManager.unityObjects["Gui_BlackPic"].GetComponent<MeshRenderer>().material.mainTexture = userFacebookTexture;
            sc_GuiManager.unityObjects["View_PlayerTurnBox_Name"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.FacebookName;
        }
        else if(sc_GuiManager.userConnection == DefinedVars.UserConnection.Guest)
        {
            sc_GuiManager.unityObjects["Gui_BlackPic"].GetComponent<MeshRenderer>().material.mainTexture = userGuestTexture;
            sc_GuiManager.unityObjects["View_PlayerTurnBox_Name"].GetComponent<SpriteText>().Text = "Guest";
        }
        // OpponentPic is whatever texture it holds at this moment, and the opponent box shows the
        // current display name.
        sc_GuiManager.unityObjects["Gui_RedPic"].GetComponent<MeshRenderer>().material.mainTexture = OpponentPic;
        sc_GuiManager.unityObjects["View_OpponentBox_Name"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.Opponent;
        sc_GuiManager.unityObjects["Gui_Game_Money_Text"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.RoomBet.ToString() + "$";
        // The game logic receives actualTurnTimeForPlayer, not the turnTimeForPlayer passed when a
        // room is created, together with GameRules.
        sc_GuiManager.unityObjects["SC_GameLogic"].GetComponent<SC_GameLogic>().InitStartGame(actualTurnTimeForPlayer, GameRules);
        // "NoMove" is sent only when this user has the first turn and the last coin flip set
        // shouldStartGame; e.g. a flip of 1 leaves shouldStartGame false and nothing is sent even
        // on this user's turn.
        if (sc_GuiManager.currentUser.UserName == nextTurn && shouldStartGame)
        {
            sc_AppWarpKit.sendMove("NoMove");
        }
    }
    #endregion AppWarp Implementation
}
