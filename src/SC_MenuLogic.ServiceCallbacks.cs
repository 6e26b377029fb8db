/*
 * Turns replies from the game-room, backend, mail and Facebook services into menu state changes,
 * currency updates and filled scroll lists. The callbacks write shared fields (the current user,
 * the friend and mail lists, currentState and lastState), and coroutines spread list building and
 * picture downloads over frames. Login starts CheckIfDownloadIsOver, which waits until
 * OnMeGraphCallBack and OnPictureProfileGraphCallBack have both set their flags. Mail rows are
 * kept only for inviters found in InstalledFacebook, so that list must be filled before mail is
 * pulled. Several callbacks return early unless currentState is still Loading, so a late reply
 * does not change screens.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public partial class SC_MenuLogic : MonoBehaviour
{
	#region GameStopped
	
	/// <summary>
	/// Ends a networked match: sets the menu to the game-over screen, shows the win, draw or lose
	/// text, credits winnings, and deletes the room when fewer than two players remain.
	/// </summary>
	public void OnGameStopped(string sender, string roomId)
	{
		Debug.Log("OnGameStopped " + sender + " " + roomId);
		
		lastState = DefinedVars.MenuState.Lobby;
        currentState = DefinedVars.MenuState.GameOver;
        
        sc_GuiManager.currentUser.GameStarted = false;
		
		GameOver(true);
		Game(false);
		
		// Draw is tested before win, so a user with both IsDraw and IsWon set gets the draw text
		// and the draw payout.
		if(sc_GuiManager.currentUser.IsDraw)
		{
			Debug.Log("Draw");
			sc_GuiManager.unityObjects["Gui_Game_Over_WinText"].SetActive(false);
			sc_GuiManager.unityObjects["Gui_Game_Over_LoseDrawText"].SetActive(true);
			sc_GuiManager.unityObjects["Gui_Game_Over_LoseDrawText"].GetComponent<SpriteText>().Text = "Draw";
			
			// addedMoney lets only one payout through, so a repeated stop callback adds nothing
			// while the flag stays true. A draw credits the stake back once, e.g. RoomBet 50 adds
			// 50.
			if(!addedMoney)
			{
				addedMoney = true;
				UpdateUserCurrency(sc_GuiManager.currentUser.RoomBet, SC_DataBaseKit.CurrencyAction.Addition);
			}
		}
		else if(sc_GuiManager.currentUser.IsWon)
		{
			Debug.Log("You Won");
			sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Win");
			sc_GuiManager.unityObjects["Gui_Game_Over_WinText"].SetActive(true);
			sc_GuiManager.unityObjects["Gui_Game_Over_LoseDrawText"].SetActive(false);
			sc_GuiManager.unityObjects["Gui_Game_Over_WinText"].GetComponent<SpriteText>().Text = "You Win";
			
			if(!addedMoney)
			{
				Debug.Log("Added Money");
				addedMoney = true;
                // A win credits twice the stake, e.g. RoomBet 50 adds 100.
                UpdateUserCurrency(sc_GuiManager.currentUser.RoomBet * 2, SC_DataBaseKit.CurrencyAction.Addition);
			}
		}
		else
		{
			// No currency update is made on a loss.
			Debug.Log("You Lost");
			sc_GuiManager.unityObjects["Gui_Game_Over_WinText"].SetActive(false);
			sc_GuiManager.unityObjects["Gui_Game_Over_LoseDrawText"].SetActive(true);
			sc_GuiManager.unityObjects["Gui_Game_Over_LoseDrawText"].GetComponent<SpriteText>().Text = "You Lose";
		}
		
		// With 0 or 1 players left, no one else is using the room, so it is deleted here.
		if(sc_GuiManager.currentUser.NumberPlayersInRoom < 2)
		{
			sc_AppWarpKit.DeleteRoom(sc_GuiManager.currentUser.RoomID);
		}
	}
	
	// Simulates OnGameStopped when playing against the AI
	public void GameStoppedAI()
	{	
		// Same steps, payouts and room deletion as OnGameStopped, for an AI match where no server
		// stop event arrives.
		Debug.Log("GameStoppedAI");
		
		lastState = DefinedVars.MenuState.Lobby;
        currentState = DefinedVars.MenuState.GameOver;
        
        sc_GuiManager.currentUser.GameStarted = false;
		
		GameOver(true);
		Game(false);
		
		if(sc_GuiManager.currentUser.IsDraw)
		{
			Debug.Log("Draw");
			sc_GuiManager.unityObjects["Gui_Game_Over_WinText"].SetActive(false);
			sc_GuiManager.unityObjects["Gui_Game_Over_LoseDrawText"].SetActive(true);
			sc_GuiManager.unityObjects["Gui_Game_Over_LoseDrawText"].GetComponent<SpriteText>().Text = "Draw";
			
			if(!addedMoney)
			{
				addedMoney = true;
				UpdateUserCurrency(sc_GuiManager.currentUser.RoomBet, SC_DataBaseKit.CurrencyAction.Addition);
			}
		}
		else if(sc_GuiManager.currentUser.IsWon)
		{
			Debug.Log("You Won");
			sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Win");
			sc_GuiManager.unityObjects["Gui_Game_Over_WinText"].SetActive(true);
			sc_GuiManager.unityObjects["Gui_Game_Over_LoseDrawText"].SetActive(false);
			sc_GuiManager.unityObjects["Gui_Game_Over_WinText"].GetComponent<SpriteText>().Text = "You Win";
			
			if(!addedMoney)
			{
				Debug.Log("Added Money");
				addedMoney = true;
                UpdateUserCurrency(sc_GuiManager.currentUser.RoomBet * 2, SC_DataBaseKit.CurrencyAction.Addition);
			}
		}
		else
		{
			Debug.Log("You Lost");
			sc_GuiManager.unityObjects["Gui_Game_Over_WinText"].SetActive(false);
			sc_GuiManager.unityObjects["Gui_Game_Over_LoseDrawText"].SetActive(true);
			sc_GuiManager.unityObjects["Gui_Game_Over_LoseDrawText"].GetComponent<SpriteText>().Text = "You Lose";
		}
		
		// Same room deletion rule as the networked path: fewer than two players means the room is
		// removed.
		if(sc_GuiManager.currentUser.NumberPlayersInRoom < 2)
		{
			sc_AppWarpKit.DeleteRoom(sc_GuiManager.currentUser.RoomID);
		}
	}
	
	#endregion
	
	#region Mail
	
	/// <summary>
	/// Takes the pulled invites. A non-empty list is handed to a coroutine that builds rows over
	/// several frames. An empty list resets both unread counters to "0" and clears the stored mail,
	/// the matching friend list and the rows.
	/// </summary>
	public void OnMailPulled(List<PulledMail> _mailList)
	{
		Debug.Log("OnMailPulled: List size = "+_mailList.Count );
		
		if(_mailList.Count > 0)
		{	
			sc_GuiManager.unityObjects["Gui_PlayRequests_NoInvites"].SetActive(false);
			
			// Only the "no invites" banner is hidden here. The counters and rows are set later by
			// the coroutine.
			StartCoroutine(IEnumeratorOnMailPulled( _mailList ));
		}
		else
		{
			sc_GuiManager.unityObjects["Gui_PlayRequests_NoInvites"].SetActive(true);

            if(sc_GuiManager.userConnection == DefinedVars.UserConnection.Facebook)
            {
                sc_AppWarpKit.GetLiveLobbyInfo();
            }
			
			sc_GuiManager.unityObjects["Gui_Lobby_MessageCount"].GetComponent<SpriteText>().Text = "0";
			sc_GuiManager.unityObjects["Gui_GameMenu_MessageCount"].GetComponent<SpriteText>().Text = "0";
			
			// _PulledMailList stays null until IEnumeratorOnMailPulled first creates it, so the
			// clear is skipped before the first non-empty pull.
			if(_PulledMailList != null)
				_PulledMailList.Clear();
			
			PlayRequestsFacebook.Clear();
			_PlayRequestsList.ClearList(true);

            if(sc_GuiManager.userConnection == DefinedVars.UserConnection.Facebook)
            {
                sc_AppWarpKit.GetLiveLobbyInfo();
            }
		}
	}
	
	/// <summary>
	/// Rebuilds the play-request list. Each mail whose inviter is an installed friend adds one
	/// entry to _PulledMailList, one to PlayRequestsFacebook and one row, so all three share an
	/// index.
	/// </summary>
	IEnumerator IEnumeratorOnMailPulled( List<PulledMail> _pmList )
	{
		
		Debug.Log("IEnumeratorOnMailPulled");
		
		_PlayRequestsList.ClearList(true);
		
		// A new list is made instead of clearing, so a list reference handed out earlier keeps its
		// old items.
		_PulledMailList = new List<PulledMail>();
		PlayRequestsFacebook.Clear();
		
		int count = 0;
		
		foreach( PulledMail pm in _pmList )
		{
			// findInList returns a negative index when the inviter is not in InstalledFacebook.
			// Such mail gets no row and is not counted.
			int _index = FacebookFriendInfo.findInList( InstalledFacebook, pm.inviterId);
			
			if(_index >= 0)
			{
				_PulledMailList.Add( pm );

				// Only mail not yet pulled counts toward the unread badge. Already-pulled mail
				// still gets a row.
				if(!pm.havePulled)
				{
					count++;
				}
				
				FacebookFriendInfo fi = InstalledFacebook[_index];
				PlayRequestsFacebook.Add(fi);
				
				IUIListObject obj =  _PlayRequestsList.CreateItem( _PlayRequestsItemContainer );
	        	// The row is named after its index, e.g. the third row is "2". That index points
	        	// into _PulledMailList and PlayRequestsFacebook.
	        	obj.gameObject.name = (_PlayRequestsList.Count - 1).ToString();
	        	
		        obj.gameObject.transform.FindChild("Gui_Friend_Text").GetComponent<SpriteText>().Text = fi.UserName;
		        obj.gameObject.transform.FindChild("Gui_PlayRequests_Bet").GetComponent<SpriteText>().Text = "Bet: "+ pm.betAmount.ToString() +"$";
		        // Only the part of inviteDate before the first space is shown, e.g. "A B" shows as
		        // "A". A date with no space is shown whole.
		        obj.gameObject.transform.FindChild("Gui_PlayRequests_Date").GetComponent<SpriteText>().Text = pm.inviteDate.Split(new char[] {' '})[0];
				
				obj.gameObject.transform.FindChild("Input_PlayFriend").GetComponent<UIButton>().AddInputDelegate(sc_MenuController.Input_PlayRequests_Play);
				obj.gameObject.transform.FindChild("Input_DeleteEmail").GetComponent<UIButton>().AddInputDelegate(sc_MenuController.Input_PlayRequests_DeleteMail);
			}
			else
			{
				Debug.Log("_index = "+_index);
			}
		
			// Waits 0.1 s after every mail, matched or not, so 10 mails take about one second to
			// list.
			yield return new WaitForSeconds(0.1f);
		}
		
		// Both badges get the same unread count. Zero is written as "0".
		if(count > 0)
		{
			sc_GuiManager.unityObjects["Gui_Lobby_MessageCount"].GetComponent<SpriteText>().Text = count.ToString();
			sc_GuiManager.unityObjects["Gui_GameMenu_MessageCount"].GetComponent<SpriteText>().Text = count.ToString();
		}
		else
		{
			sc_GuiManager.unityObjects["Gui_Lobby_MessageCount"].GetComponent<SpriteText>().Text = "0";
			sc_GuiManager.unityObjects["Gui_GameMenu_MessageCount"].GetComponent<SpriteText>().Text = "0";
		}
			
		
		
		// For Facebook users the live lobby info is requested once the rows are built.
		if(sc_GuiManager.userConnection == DefinedVars.UserConnection.Facebook)
        {
		    sc_AppWarpKit.GetLiveLobbyInfo();
        }

		
		Debug.Log("_PulledMailList size: "+_PulledMailList.Count );

	}
	
	public void OnDeleteMail()
	{
		Debug.Log("OnDeleteMail Done");
	}
	
	#endregion
	
	#region Installed Friends
	
	/// <summary>
	/// Parses the installed-friends graph reply. Each entry under "data" must hold "id", "name" and
	/// "picture" → "data" → "url". The list is sorted by name and then rows are built over frames.
	/// </summary>
	public void OnInstalledFriendsGraphCallBack(Dictionary<string, object> _Result)
	{
		Debug.Log("OnInstalledFriendsGraphCallBack: ");

		List<object> _FriendsInfo = _Result["data"] as List<object>;
		
		// The list and its rows are cleared only when entries exist, so a refresh replaces the old
		// friends instead of appending to them.
		if(InstalledFacebook.Count > 0)
		{
			InstalledFacebook.Clear();
			_InstalledFriendsList.ClearList(true);
		}
		
		// Each entry is cast to a dictionary. A non-dictionary entry makes the foreach throw
		// InvalidCastException.
		foreach(Dictionary<string, object> fi in _FriendsInfo)
		{
			Dictionary<string, object> pictureInfo = fi["picture"] as Dictionary<string, object>;
			Dictionary<string, object> pictureInfo2 = pictureInfo["data"] as Dictionary<string, object>;
			
			FacebookFriendInfo result =
				new FacebookFriendInfo((string)fi["id"],(string)fi["name"], (string)pictureInfo2["url"], false);
			
			InstalledFacebook.Add( result );
		}
		
		// Sorts by UserName with null names first, e.g. [null, "Ann", "Bob"], and the rest in
		// string CompareTo order.
		InstalledFacebook.Sort((FacebookFriendInfo x, FacebookFriendInfo y) => { 

	        if (x.UserName == null && y.UserName == null) return 0;
	        else if (x.UserName == null) return -1;
	        else if (y.UserName == null) return 1;
	        else return x.UserName.CompareTo(y.UserName);
	    });
		
		StartCoroutine(InstalledFriendsIEnumerator());
		
	}
	
	/// <summary>
	/// Adds one row per installed friend, one per frame. Row names are the friend's index in the
	/// sorted InstalledFacebook, so the play button's handler can map a row back to its friend.
	/// </summary>
	IEnumerator InstalledFriendsIEnumerator()
	{
		Debug.Log("InstalledFriendsIEnumerator");
		
		foreach(FacebookFriendInfo fi in InstalledFacebook)
		{
			IUIListObject obj =  _InstalledFriendsList.CreateItem( _InstalledFriendsItemContainer );
	        obj.gameObject.name = (_InstalledFriendsList.Count - 1).ToString();
		        
	        obj.gameObject.transform.FindChild("Gui_Friend_Text").GetComponent<SpriteText>().Text = fi.UserName;
			obj.gameObject.transform.FindChild("Input_PlayFriend").GetComponent<UIButton>().AddInputDelegate(sc_MenuController.Input_FriendsLounge_PlayFriend);
			
			yield return null;
		}
		
		Debug.Log("InstalledFacebookID List size: "+ InstalledFacebook.Count);
	}
	
	#endregion
	
	#region Invitable Frineds
	
	/// <summary>
	/// Same parsing, clearing and null-first sort as the installed-friends callback, for friends
	/// who can be invited. Rows get the invite handler.
	/// </summary>
	public void OnInvitableFriendsGraphCallBack(Dictionary<string, object> _Result)
	{	
		Debug.Log("OnInvitableFriendsGraphCallBack: ");
		
		List<object> _FriendsInfo = _Result["data"] as List<object>;
		
		if(InvitableFacebook.Count > 0)
		{
			InvitableFacebook.Clear();
			_InvitableFriendsList.ClearList(true);
		}
		
		foreach(Dictionary<string, object> fi in _FriendsInfo)
		{
			Dictionary<string, object> pictureInfo = fi["picture"] as Dictionary<string, object>;
			Dictionary<string, object> pictureInfo2 = pictureInfo["data"] as Dictionary<string, object>;
			
			FacebookFriendInfo result =
				new FacebookFriendInfo((string)fi["id"],(string)fi["name"], (string)pictureInfo2["url"], false);
			
			InvitableFacebook.Add( result );
		}
		
		InvitableFacebook.Sort((FacebookFriendInfo x, FacebookFriendInfo y) => { 

	        if (x.UserName == null && y.UserName == null) return 0;
	        else if (x.UserName == null) return -1;
	        else if (y.UserName == null) return 1;
	        else return x.UserName.CompareTo(y.UserName);
	    });
				
		StartCoroutine(InvitableFriendsIEnumerator());
	}
	
	IEnumerator InvitableFriendsIEnumerator()
	{
		Debug.Log("InvitableFriendsIEnumerator");
		
		foreach(FacebookFriendInfo fi in InvitableFacebook)
		{
			IUIListObject obj =  _InvitableFriendsList.CreateItem( _InvitableFriendsItemContainer );
	        obj.gameObject.name = (_InvitableFriendsList.Count - 1).ToString();
		        
	        obj.gameObject.transform.FindChild("Gui_Friend_Text").GetComponent<SpriteText>().Text = fi.UserName;
			obj.gameObject.transform.FindChild("Input_PlayFriend").GetComponent<UIButton>().AddInputDelegate(sc_MenuController.Input_InviteFriends_Invite);
			
			yield return null;
		}
		
		Debug.Log("InvitableFacebook List size: "+ InvitableFacebook.Count);
	}
	
	/// <summary>
	/// Searches the list that belongs to the current screen. A non-empty msg swaps the full list
	/// for a list of matches. An empty msg restores the placeholder text and the full list.
	/// </summary>
	public void FindFriends(string msg)
	{
		if(!String.IsNullOrEmpty(msg))
		{
			// The coroutine is started by its string name below, which lets this string-based stop
			// end a search still filling rows.
			StopCoroutine("FindFriends_IEnumerator");
			
			List<int> matchedFriends = new List<int>();
			
			switch(currentState)
			{
			case DefinedVars.MenuState.FriendsLounge:
				
				for(int i = 0; i < InstalledFacebook.Count; i++)
				{
					// Matching is a case-insensitive substring test, e.g. "an" matches "Dana" and
					// "ANNE". Indices into the source list are stored, not copies of friends.
					if(InstalledFacebook[i].UserName.ToLower().Contains(msg.ToLower()))
					{
						matchedFriends.Add(i);
					}
				}
				
				// In any state other than the two handled here, nothing is matched or hidden, but
				// the empty match list is still shown.
				sc_GuiManager.unityObjects["Input_FriendsLounge_ScrollList"].SetActive(false);
				
				break;
				
			case DefinedVars.MenuState.InviteFriends:
				
				for(int i = 0; i < InvitableFacebook.Count; i++)
				{
					if(InvitableFacebook[i].UserName.ToLower().Contains(msg.ToLower()))
					{
						matchedFriends.Add(i);
					}
				}
				
				sc_GuiManager.unityObjects["Input_InviteFriends_ScrollList"].SetActive(false);
				
				break;
			}
			
			_MatchedFriendslist.ClearList(true);
			// The index list is passed as the coroutine's single argument, which the string form
			// of StartCoroutine allows.
			StartCoroutine("FindFriends_IEnumerator", matchedFriends);
			
			sc_GuiManager.unityObjects["Input_MatchedFriends"].SetActive(true);
		}
		else
		{	
			switch(currentState)
			{
			case DefinedVars.MenuState.FriendsLounge:
				
				sc_GuiManager.unityObjects["Gui_FriendsLounge_Search_Text"].GetComponent<SpriteText>().Text = "Search Friend...";
				sc_GuiManager.unityObjects["Input_FriendsLounge_ScrollList"].SetActive(true);
				
				break;
				
			case DefinedVars.MenuState.InviteFriends:
				
				sc_GuiManager.unityObjects["Gui_InviteFriends_Search_Text"].GetComponent<SpriteText>().Text = "Search Friend...";			
				sc_GuiManager.unityObjects["Input_InviteFriends_ScrollList"].SetActive(true);
				
				break;
			}
			
			sc_GuiManager.unityObjects["Input_MatchedFriends"].SetActive(false);
		}
	}
	
	/// <summary>
	/// Adds one matched row per frame. Each row is named with the friend's index in the full list,
	/// so the same click handlers as the full lists can be used.
	/// </summary>
	IEnumerator FindFriends_IEnumerator(List<int> matchedFriends)
	{
		for(int i = 0; i < matchedFriends.Count; i++)
		{
			IUIListObject obj;
			
			switch(currentState)
			{
			case DefinedVars.MenuState.FriendsLounge:
				
				obj =  _MatchedFriendslist.CreateItem( _InstalledFriendsItemContainer );
				obj.gameObject.name = matchedFriends[i].ToString();
		
				obj.gameObject.transform.FindChild("Gui_Friend_Text").GetComponent<SpriteText>().Text = InstalledFacebook[matchedFriends[i]].UserName;
				obj.gameObject.transform.FindChild("Input_PlayFriend").GetComponent<UIButton>().AddInputDelegate(sc_MenuController.Input_FriendsLounge_PlayFriend);
				
				break;
				
			case DefinedVars.MenuState.InviteFriends:
				
				obj =  _MatchedFriendslist.CreateItem( _InvitableFriendsItemContainer );
				obj.gameObject.name = matchedFriends[i].ToString();
		        
		        obj.gameObject.transform.FindChild("Gui_Friend_Text").GetComponent<SpriteText>().Text = InvitableFacebook[matchedFriends[i]].UserName;
				obj.gameObject.transform.FindChild("Input_PlayFriend").GetComponent<UIButton>().AddInputDelegate(sc_MenuController.Input_InviteFriends_Invite);
				
				break;
				
			}

			yield return null;
		}
	}
	
	#endregion
	
	/// <summary>
	/// On success, clears the two download flags, starts the watcher and requests the profile,
	/// picture, installed friends and invitable friends. On failure, returns to the login screen.
	/// </summary>
	public void OnLoginCallBack(bool _IsLogged, string _UserID)
	{
		Debug.Log("_IsLogged: "+_IsLogged +", _UserID: "+_UserID);
		
		if(_IsLogged)
		{
            finishedMeGraph = false;
            finishedPictureGraph = false;

            // The watcher starts after the flags are cleared and before the requests go out, so a
            // reply that comes back quickly is still seen.
            StartCoroutine(CheckIfDownloadIsOver());

            FacebookKit.GetMeGraph();
			FacebookKit.GetMyPictureGraph();
			FacebookKit.GetInstalledFriendsGraph();
			FacebookKit.GetInvitableFriendsGraph();	
		}
		else
		{
			sc_GuiManager.currentUser.IsConnectedToApp42 = false;
			
			currentState = DefinedVars.MenuState.Login;

            Loading( false );
			Login(true);
		}
	}
	
	/// <summary>
	/// Runs after the Facebook SDK initialises. A session that is already logged in goes straight
	/// to loading and fetches the same four graphs as OnLoginCallBack. Otherwise the login screen
	/// is shown.
	/// </summary>
	public void OnFBInitComplete( bool _IsLogged )
	{
		Debug.Log("OnFBInitComplete: ");
		
		if(_IsLogged)
		{
			sc_GuiManager.userConnection = DefinedVars.UserConnection.Facebook;
			
			finishedMeGraph = false;
            finishedPictureGraph = false;

            StartCoroutine(CheckIfDownloadIsOver());

            FacebookKit.GetMeGraph();
			FacebookKit.GetMyPictureGraph();
			FacebookKit.GetInstalledFriendsGraph();
			FacebookKit.GetInvitableFriendsGraph();
			
			lastState = DefinedVars.MenuState.Login;
			currentState = DefinedVars.MenuState.Loading;
			loadingType = DefinedVars.LoadingType.Loading;
			
			Login(false);
			Loading(true);
		}
		else
		{
			lastState = DefinedVars.MenuState.Default;
			currentState = DefinedVars.MenuState.Login;

			Login( true );
			Loading( false );
		}
	}
	
	public void OnFriendsInviteCallBack(bool _HaveError, string _Result)
	{
		Debug.Log("_HaveError: "+_HaveError +", _Result: "+_Result);
	}

	/// <summary>
	/// Copies the profile reply into the current user. "id", "name", "first_name" and "last_name"
	/// must be present as strings, or the lookup or cast throws.
	/// </summary>
	public void OnMeGraphCallBack(Dictionary<string, object> _Result)
	{
		Debug.Log("OnMeGraphCallBack:  " + _Result.ToString());
		
		foreach(string s1 in _Result.Keys)
		{
			Debug.Log(s1+" "+_Result[s1]);
		}
		
		// If we didn't get the user's email we register the user email as 'tempemail@gmail.com'
		if(_Result.ContainsKey("email"))
		{
			sc_GuiManager.currentUser.UserEmail = (string)_Result["email"];
		}
		else
		{
			sc_GuiManager.currentUser.UserEmail = "tempemail@gmail.com";
		}
		
		// The Facebook id is used both as the user name and as FacebookId.
		sc_GuiManager.currentUser.UserName = (string)_Result["id"];
		sc_GuiManager.currentUser.FacebookName = (string)_Result["name"];
		sc_GuiManager.currentUser.FirstName = (string)_Result["first_name"];
		sc_GuiManager.currentUser.LastName = (string)_Result["last_name"];
		sc_GuiManager.currentUser.FacebookId = (string)_Result["id"];
        sc_GuiManager.currentUser.FacebookAccessToken = string.Empty;
        sc_GuiManager.currentUser.UserPWD = "FacebookUser";
        // The device identifier is set to the email chosen above, so a fallback email gives every
        // such user the same identifier.
        sc_GuiManager.currentUser.DeviceUniqueIdentifier = sc_GuiManager.currentUser.UserEmail;

        // One of the two flags CheckIfDownloadIsOver waits for.
        finishedMeGraph = true;

		// The backend user lookup uses the Facebook id, and it is started only after the user's
		// fields are filled in.
		SC_App42Kit.getUser(sc_GuiManager.currentUser.FacebookId);
	}
	
	/// <summary>
	/// Stores the profile picture URL, sets the second flag the watcher waits for, then downloads
	/// the image.
	/// </summary>
	public void OnPictureProfileGraphCallBack(string _Url)
	{
		Debug.Log("_Url: "+_Url);
		
		sc_GuiManager.currentUser.PictureUrl = _Url;

        finishedPictureGraph = true;

        StartCoroutine(DownloadMyPicture(_Url));
	}
	
	/// <summary>
	/// Downloads an image and puts it as the main texture of the scene object named _PutIn, which
	/// must be a key in unityObjects that has a MeshRenderer.
	/// </summary>
	public IEnumerator DownloadFacebookPic(string _Url, string _PutIn)
	{
		Debug.Log("DownloadFacebookPic");
		
		// Yielding the WWW makes the coroutine resume only after the request finishes.
		WWW w = new WWW(_Url);
    	yield return w;
		
		sc_GuiManager.unityObjects[_PutIn].GetComponent<MeshRenderer>().material.mainTexture = w.texture;
	}
	
	/// <summary>
	/// Downloads the user's own picture, stores the texture, rebuilds facebookPicURL and shows the
	/// picture in the lobby.
	/// </summary>
	public IEnumerator DownloadMyPicture(string _Url)
	{
        Debug.Log("setting my profile picture");

        WWW w = new WWW(_Url);
    	yield return w;

        userFacebookTexture = w.texture;


        // Dictionary.Add throws on a key that already exists, so the map is cleared before the
        // four keys are added again.
        facebookPicURL.Clear();
        facebookPicURL.Add("app42User", sc_GuiManager.currentUser.UserName);
        facebookPicURL.Add("UserName", sc_GuiManager.currentUser.FirstName);
        facebookPicURL.Add("UserProfilePic", _Url);
        facebookPicURL.Add("IsGuest", false);
		
		sc_GuiManager.unityObjects["Gui_Lobby_ProfilePic"].GetComponent<MeshRenderer>().material.mainTexture = userFacebookTexture;
        
        Debug.Log("Got Picture");
	}
	
	/// <summary>
	/// Downloads the opponent's picture, shows it on the red player's slot, then clears
	/// GotURLFromOpoonent so a new URL can be taken.
	/// </summary>
	public IEnumerator DownloadOpponentPicture(string _Url)
	{
		WWW w = new WWW(_Url);
    	yield return w;
		
		Debug.Log("opponent sent his fb pic");

		OpponentPic = w.texture;
		
		Debug.Log("OpponentPicture: " + (OpponentPic != null));

		sc_GuiManager.unityObjects["Gui_RedPic"].GetComponent<MeshRenderer>().material.mainTexture = OpponentPic;
		
		GotURLFromOpoonent = false;
		
        Debug.Log("Got Opponent Picture");
	}
	
	/// <summary>
	/// Checks once a second until both the profile and the picture callbacks have set their flags.
	/// It then clears them and switches on Facebook registration mode. If a reply never arrives, it
	/// keeps waiting.
	/// </summary>
	public IEnumerator CheckIfDownloadIsOver()
    {
        Debug.Log("in CheckIfDownloadIsOver");

        while ((!finishedMeGraph) || (!finishedPictureGraph))
        {
            Debug.Log("downloading");
            yield return new WaitForSeconds(1);
        }
        Debug.Log("done downloading");
        
        finishedMeGraph = false;
        finishedPictureGraph = false;
        
        isInRegisterFacebookMode = true;
    }
	
	/************************************************************/
	// SignToServer
	/************************************************************/
	
	public void OnSignToServer(bool _IsLogged, string _Reply)
	{
		Debug.Log("OnSignToServer:  " + _IsLogged +" "+ _Reply);

        // A reply that arrives after leaving Loading marks the user as not connected and forces
        // the login screen.
        if(currentState != DefinedVars.MenuState.Loading)
        {
            sc_GuiManager.currentUser.IsConnectedToApp42 = false;

            currentState = DefinedVars.MenuState.Login;

            Loading(false);
            Login( true );

            return;
        }
		
		if(_IsLogged)
		{
			// If the login was successful, connect to AppWarp
			sc_AppWarpKit.connectToAppWarp(sc_GuiManager.currentUser.UserName);
			
			/************************************************************/
			// On App42 login data contains currency info
			/************************************************************/
			
			Dictionary<string, object> json = MiniJSON.Json.Deserialize(_Reply) as Dictionary<string, object>;
            
            // Both balances arrive as JSON strings. A missing key or a non-string value throws
            // before the balances are set.
            sc_GuiManager.currentUser.VirtualCurrency = long.Parse((string)json["CurrentVirtualCurrency"]);
            sc_GuiManager.currentUser.RealCurrency = int.Parse((string)json["CurrentRealCurrency"]);
			
			if(sc_GuiManager.userConnection == DefinedVars.UserConnection.Facebook)
			{
				sc_GuiManager.currentUser.DeviceUniqueIdentifier = sc_GuiManager.currentUser.UserEmail;
			}
		}
		else
		{
			lastState = DefinedVars.MenuState.Default;
			currentState = DefinedVars.MenuState.Login;

            Loading( false );
            Login( true );
		}
	}
	
	/************************************************************/
	// UpdateCurrency
	/************************************************************/
	
	public void OnUpdateCurrency(string value)
	{
		Debug.Log("OnUpdateCurrency responce, current currency: " + value);
		sc_GuiManager.currentUser.VirtualCurrency = int.Parse(value);
		
		if(currentState == DefinedVars.MenuState.Lobby)
		{
			sc_GuiManager.unityObjects["Gui_Lobby_MoneyTxt"].GetComponent<SpriteText>().Text = value + "$";
		}
		else if(currentState == DefinedVars.MenuState.InApp)
		{
			sc_GuiManager.unityObjects["Gui_InApp_Money_Text"].GetComponent<SpriteText>().Text = value + "$";
		}
	}
	
	public void OnUpdateRealCurrency(string value)
	{
		Debug.Log("OnUpdateRealCurrency responce, current currency: " + value);
		// The real balance is shown in the same lobby money text as the virtual one.
		sc_GuiManager.currentUser.RealCurrency = int.Parse(value);
		
		if(currentState == DefinedVars.MenuState.Lobby)
		{
			sc_GuiManager.unityObjects["Gui_Lobby_MoneyTxt"].GetComponent<SpriteText>().Text = value + "$";
		}
	}
	
	/// <summary>
	/// Handles the real-money email login. IsSuccess is compared with the literal "True", so any
	/// other text, including "true", counts as a failure.
	/// </summary>
	public void OnEmailLoginResponse(string IsSuccess, string RealCurrency, string Error)	
	{
		
		Debug.Log("OnEmailLoginResponse, current real currency: " + RealCurrency);

        // A late reply that arrives outside Loading is dropped with no screen change.
        if (currentState != DefinedVars.MenuState.Loading)
        {
            return;
        }
		
		if(IsSuccess == "True")
		{
			sc_GuiManager.currentUser.RealCurrency = int.Parse(RealCurrency);
			
			// Credit cards are fetched for the email stored in realMoney_UserDetails, and the
			// lobby opens before they arrive.
			sc_DataBaseKit.GetCreditCards(realMoney_UserDetails["Email"]);
			
            currentState = DefinedVars.MenuState.Lobby;
			lastState = DefinedVars.MenuState.CurrencyPick;
			
			Loading( false );
			Lobby(true);
		}
		else
		{
			Debug.Log("OnEmailLoginResponse, Error: " + Error);
			
			lastState = DefinedVars.MenuState.CurrencyPick;
			currentState = DefinedVars.MenuState.EmailLoggin;

			Real_Currency_Login(true);
			Loading( false );
			
			sc_GuiManager.unityObjects["Gui_Real_Currency_Login_Incorrect"].SetActive(true);
		}
	}
	
	/// <summary>
	/// Radio-button handler for a card row. On tap it stores the tapped object's name, which
	/// OnGetCreditCards set to the card's key, as selectedCC.
	/// </summary>
	private void Btn_Buttons_RealMoney_ChooseCC(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			selectedCC = ptr.targetObj.transform.gameObject.name;
		}
	}
	
	
	/// <summary>
	/// Handles real-money registration. It works only while loading. On success it stores the email
	/// and logs in at once with the temporary credentials. On failure it returns to the register
	/// screen with the email-exists message.
	/// </summary>
	public void OnRegisterRealCurrencyUser	(bool IsSuccess, string info)
	{
		Debug.Log("OnRegisterRealCurrencyUser: " + IsSuccess);
				
		if(currentState != DefinedVars.MenuState.Loading)
        {
            return;
        }

		if(IsSuccess)
		{	
			realMoney_UserDetails["Email"] = tempEmail;
			// Guests are identified by their device identifier. Other users are identified by
			// their email.
			if(sc_GuiManager.userConnection == DefinedVars.UserConnection.Guest)
			{
				sc_DataBaseKit.LoginEmail(sc_GuiManager.currentUser.DeviceUniqueIdentifier, tempEmail, tempPass);
			}
			else
			{
				sc_DataBaseKit.LoginEmail(sc_GuiManager.currentUser.UserEmail, tempEmail, tempPass);
			}
			
			// The temporary credentials are cleared right after the login request takes them.
			tempEmail = String.Empty;
			tempPass = String.Empty;
		}
		else
		{
			Debug.Log("Register Error: " + info);
			
			currentState = DefinedVars.MenuState.Register;
			lastState = DefinedVars.MenuState.EmailLoggin;
			
			Register(true);
			Loading( false );
			
			sc_GuiManager.unityObjects["Gui_Register_EmailExists"].SetActive(true);
		}
	}
	
	/// <summary>
	/// Builds a row for each card in the reply, copies each card's value into realMoney_UserDetails
	/// under its key, and enables both card buttons whether or not the request succeeded.
	/// </summary>
	public void OnGetCreditCards(bool isSuccess, Dictionary<string,object> _CreditCardDictionary)
	{
		Debug.Log("OnGetCreditCards " + isSuccess +" cc: " + _CreditCardDictionary.Count);
		
		if(isSuccess)
		{
            // The template is turned on so the cloned rows start active, and it is turned off
            // again after the loop.
            NewCCPrefab.SetActive(true);

            // The list is rebuilt whole, so each card gets its row again, a known one too.
            scrolList.ClearList(true);
            numCreditCards = 0;
			IUIListObject obj;
				
			foreach(string s1 in _CreditCardDictionary.Keys)
			{	
				Debug.Log("Card:" + s1 + " " + _CreditCardDictionary[s1]);

				obj =  scrolList.CreateItem( NewCCPrefab );
				numCreditCards++;
				realMoney_UserDetails[s1] = _CreditCardDictionary[s1].ToString();
				// Rows are numbered from 1 in the dictionary's order, e.g. three cards give CC1,
				// CC2 and CC3.
				obj.gameObject.name = "CC"+(numCreditCards).ToString();
				
				obj.gameObject.transform.FindChild("CC_Number").GetComponent<SpriteText>().Text = realMoney_UserDetails[s1];
				// The radio child is renamed to the card key, so the tap handler reads the key.
				// The next line finds it again by that new name.
				obj.gameObject.transform.FindChild("CC_RadioBth").gameObject.name = s1;
				
				obj.gameObject.transform.FindChild(s1).gameObject.GetComponent<UIRadioBtn>().AddInputDelegate(Btn_Buttons_RealMoney_ChooseCC);

            }

            NewCCPrefab.SetActive(false);

		}
		else
		{
			sc_GuiManager.unityObjects["ErrorMessage"].GetComponent<SpriteText>().Text = "Error Getting Creditcard List";
		}
		
		ChangeBackGroundButtonsState("Input_CreditCard",true);
		ChangeBackGroundButtonsState("Input_NewCreditCard",true);
        Debug.Log("ChangeBackGroundButtonsState true");
	}
}
