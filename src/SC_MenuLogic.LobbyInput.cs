/*
 * Button and slider handlers for the menu screens of the partial SC_MenuLogic MonoBehaviour. Most
 * handlers play the click sound, set the currentState/lastState pair, and switch screens with
 * paired calls such as Lobby(true) and GameMenu(false). Play requests are tracked in three
 * collections that share the same index: PlayRequestsFacebook, _PulledMailList and the
 * _PlayRequestsList UI list. Betting works in two steps. Opening a bet screen sets
 * moneySliderIndex to the highest affordable entry of _amountToBet, and each later slider event
 * maps its value onto entries up to that index and stores the result in currentUser.RoomBet.
 * Network work goes through sc_AppWarpKit, sc_DataBaseKit and FacebookKit, and a small coroutine
 * shows timed pop-up messages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System;

public partial class SC_MenuLogic : MonoBehaviour
{
	#region Input Called From Objects
	
	#region Gui_AcceptChallenge
	/// <summary>
	/// Accepts the request at acceptChallengeSelected, an index that Input_PlayRequests_Play sets
	/// before it opens this dialog. It sends the sender an AcceptPlayInvitation private update with
	/// this user's details and the bet, records the bet and opponent on currentUser, and then
	/// removes the request from the server and from all three local lists.
	/// </summary>
	public void Input_AcceptChallenge_Accept()
	{
		Debug.Log("Input_AcceptChallenge_Accept");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		Debug.Log ("FB Id to Play: " + PlayRequestsFacebook[acceptChallengeSelected].FacebookID);
		// The dictionary is serialised to JSON and turned into bytes by DefinedVars.GetBytes
		// before sending. Every value is put in as a string, including the bet and the currency
		// state.
		Dictionary<string, object> _privateUpdateDictionary = new Dictionary<string, object> ();
		_privateUpdateDictionary.Add ("update", "AcceptPlayInvitation");
		_privateUpdateDictionary.Add ("picUrl", sc_GuiManager.currentUser.PictureUrl);
		_privateUpdateDictionary.Add ("currencyState", sc_GuiManager.currentUser.CurState.ToString());
		_privateUpdateDictionary.Add ("senderFacebookId", sc_GuiManager.currentUser.FacebookId);
		_privateUpdateDictionary.Add ("senderName", sc_GuiManager.currentUser.FacebookName);
		_privateUpdateDictionary.Add ("BetAmount", _PulledMailList[acceptChallengeSelected].betAmount.ToString());
		// RoomBet takes the same bet as the message, cast to int, so the local stake matches the
		// one the sender is told about.
		sc_GuiManager.currentUser.RoomBet = (int)_PulledMailList[acceptChallengeSelected].betAmount;
		sc_GuiManager.currentUser.Opponent = PlayRequestsFacebook [acceptChallengeSelected].UserName;

		sc_AppWarpKit.sendPrivateUpdate (PlayRequestsFacebook[acceptChallengeSelected].FacebookID, DefinedVars.GetBytes(Json.Serialize(_privateUpdateDictionary)));
		
		sc_GuiManager.unityObjects["Txt_PlayRequests_PopUpMessage"].GetComponent<SpriteText>().Text = "A notice has been sent to " +PlayRequestsFacebook[acceptChallengeSelected].UserName+", if he accepts, the match will begin automatically.";
		StartCoroutine (PopUpMessage("Gui_PlayRequests_PopUpMessage", 3.0f));
		
		// The UI item is removed first, then the server mail, then the two backing lists. The mail
		// id for DeleteMail must be read from _PulledMailList before the RemoveAt calls below
		// shift every later entry down by one.
		_PlayRequestsList.RemoveItem(acceptChallengeSelected, true /*callback*/, true /*forceRemoval*/);
		
		sc_DataBaseKit.DeleteMail (sc_GuiManager.currentUser.FacebookId, _PulledMailList [acceptChallengeSelected].id, "Checkers4Friends");
		
		PlayRequestsFacebook.RemoveAt (acceptChallengeSelected);
		_PulledMailList.RemoveAt(acceptChallengeSelected);
		
		// Items after the removed one have moved down a place, so their GameObjects are renamed to
		// their new index. Example: with items 0 to 3 and item 1 accepted, the items now at 1 and
		// 2 are renamed "1" and "2".
		for(int i = acceptChallengeSelected; i < _PlayRequestsList.Count; i++)
		{
			_PlayRequestsList.GetItem(i).gameObject.name = "" + i;
		}
		// ignoreLoading and loadingType are set before Loading(true) is called, so both are
		// already in place when the loading screen opens.
		AcceptChallenge (false);
		ignoreLoading = true;
		loadingType = DefinedVars.LoadingType.Loading;		 
		Loading (true);
	}
	
	/// <summary>
	/// Declining only closes the dialog. The request stays in the lists and on the server.
	/// </summary>
	public void Input_AcceptChallenge_Decline()
	{
		Debug.Log("Input_AcceptChallenge_Decline");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		AcceptChallenge (false);
	}
	#endregion
	
	#region Gui_Challenge
	/// <summary>
	/// Stores the challenge as mail for the friend at challengeSelected, which
	/// Input_FriendsLounge_PlayFriendsLogic sets. It uses the current RoomBet and currency state as
	/// strings, shows a 4-second notice, and closes the dialog.
	/// </summary>
	public void Input_Challenge_Send()
	{
		Debug.Log("Input_Challenge_Send");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		sc_GuiManager.unityObjects["Txt_FriendsLounge_PopUpMessage"].GetComponent<SpriteText>().Text = "A notice has been sent to " +InstalledFacebook[challengeSelected].UserName+", if he accepts, You will be informed.";
		StartCoroutine (PopUpMessage("Gui_FriendsLounge_PopUpMessage", 4.0f));
		sc_DataBaseKit.PushMail (sc_GuiManager.currentUser.FacebookId, InstalledFacebook [challengeSelected].FacebookID, sc_GuiManager.currentUser.RoomBet.ToString(), "Checkers4Friends",  sc_GuiManager.currentUser.CurState.ToString());
		Challenge (false);
	}
	
	public void Input_Challenge_Cancel()
	{
		Debug.Log("Input_Challenge_Cancel");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		Challenge (false);
	}
	
	/// <summary>
	/// Maps the challenge dialog's slider onto _amountToBet and updates both the label and RoomBet.
	/// Nothing changes when the balance in the current currency is below 1.
	/// </summary>
	public void Input_Challenge_MoneySlider(float _Value)
	{		
		
		Debug.Log("Input_Challenge_MoneySlider " + _Value);
		// userMoney stays 0 for any currency state other than virtual or real, so the guard below
		// skips the update.
		long userMoney = 0;
		if (sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.VirtualCurrency) {
			userMoney = sc_GuiManager.currentUser.VirtualCurrency;
		} else if (sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.RealCurrency) {
			userMoney = sc_GuiManager.currentUser.RealCurrency;
		}
		if ( userMoney >= 1) {
			Debug.Log (moneySliderIndex);
			Debug.Log (_amountToBet[moneySliderIndex]);
			// Each step of the slider covers 1/moneySliderIndex of its travel, so divided equals
			// _Value * moneySliderIndex. Example: moneySliderIndex 2, _Value 0.6 gives divided
			// 1.2, rounded to 1, so the stake is _amountToBet[1]. When moneySliderIndex is 0,
			// divided is 0 and the first amount is chosen.
			float sliderDivision = (1.0f/(moneySliderIndex)); 
			float divided = _Value / sliderDivision;
			int value = Mathf.RoundToInt(divided);
			Debug.Log(moneySliderIndex + " " + sliderDivision + " " +  divided + " " + value + " " + _amountToBet[value] + ", Currency: " +sc_GuiManager.currentUser.CurState + " Amount: " + userMoney);
			
			// The label and RoomBet are set together, so the amount shown is the one
			// Input_Challenge_Send later puts in the mail.
			sc_GuiManager.unityObjects["Gui_Challenge_MoneyTxt"].GetComponent<SpriteText>().Text = _amountToBet[value]+"$";
			sc_GuiManager.currentUser.RoomBet =  _amountToBet[value];
		}
	}
	#endregion
	#region Gui_FriendsLounge
	/// <summary>
	/// Returns to the screen named by lastState, then rewrites lastState for that screen's own back
	/// button: CurrencyPick for the lobby, Lobby for the game menu. For any other lastState only
	/// currentState is changed and the lounge is hidden.
	/// </summary>
	public void Input_FriendsLounge_BackLogic()
	{
		Debug.Log("Input_FriendsLounge_BackLogic");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		
		// currentState has to be copied here, before the switch overwrites lastState.
		currentState = lastState;
		switch(lastState)
		{
		case DefinedVars.MenuState.Lobby:
			lastState = DefinedVars.MenuState.CurrencyPick;
			Lobby(true);
			break;
		case DefinedVars.MenuState.GameMenu:
			lastState = DefinedVars.MenuState.Lobby;
			GameMenu(true);
			break;
		}		
		
		FriendsLounge(false);
	}
	
	/// <summary>
	/// Opens the invite screen, resets its search label to the placeholder text and re-enables its
	/// scroll list so the full list shows again.
	/// </summary>
	public void Input_FriendsLounge_Invite()
	{
		Debug.Log("Input_FriendsLounge_Invite");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		currentState = DefinedVars.MenuState.InviteFriends;
		lastState = DefinedVars.MenuState.FriendsLounge;
		InviteFriends (true);
		FriendsLounge (false);
		sc_GuiManager.unityObjects["Gui_InviteFriends_Search_Text"].GetComponent<SpriteText>().Text = "Search Friend...";
		sc_GuiManager.unityObjects["Input_InviteFriends_ScrollList"].SetActive (true);
	}
	
	public void Input_FriendsLounge_Received()
	{
		Debug.Log("Input_FriendsLounge_Received");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		// lastState is set to Lobby rather than FriendsLounge, so back from play requests goes to
		// the lobby.
		currentState = DefinedVars.MenuState.PlayRequests;
		lastState = DefinedVars.MenuState.Lobby;
		PlayRequests (true);
		FriendsLounge (false);
	}
	
	/// <summary>
	/// Records the chosen friend, opens the challenge dialog, and limits the slider to bets the
	/// current balance can cover. challengeSelected must be set here because Input_Challenge_Send
	/// reads it.
	/// </summary>
	public void Input_FriendsLounge_PlayFriendsLogic(int _selectedItem)
	{
		Debug.Log("Input_FriendsLounge_PlayFriendsLogic");
		challengeSelected = _selectedItem;
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		Challenge (true);		
		long userMoney = 0;
		if (sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.VirtualCurrency) {
			userMoney = sc_GuiManager.currentUser.VirtualCurrency;
		} else if (sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.RealCurrency) {
			userMoney = sc_GuiManager.currentUser.RealCurrency;
		}
		// Finds the last index whose amount is not above the balance, assuming _amountToBet is in
		// ascending order. Example: amounts 1, 5, 10 and a balance of 7 stop at i = 2, so
		// moneySliderIndex is 1.
		if (userMoney > 1) {
			// If every amount is affordable, the loop finishes with moneySliderIndex on the last
			// index. If the first amount is already above the balance, the index becomes -1. A
			// balance of exactly 1 skips the loop and takes the else branch, giving 0.
			for (int i = 0; i < _amountToBet.Count; i++) {
				if (userMoney < _amountToBet [i]) {
					moneySliderIndex = i - 1;
					break;
				} else {
					moneySliderIndex = i;
				}
			}
		}else {
			moneySliderIndex = 0;
		}
		// The label shows the RoomBet already stored, not an amount computed from the new index.
		// Only slider events change it afterwards.
		sc_GuiManager.unityObjects["Gui_Challenge_MoneyTxt"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.RoomBet+"$";
		
		setRoomProperties ();
	}
	
	public void Input_FriendsLounge_PlayFriend(int _Index)
	{
		// _Index is only logged. The handler just moves from the lounge to the loading screen.
		Debug.Log("Input_FriendsLounge_PlayFriend: " + _Index);
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		currentState = DefinedVars.MenuState.Loading;
		lastState = DefinedVars.MenuState.FriendsLounge;
		FriendsLounge (false);
		Loading (true);
	}
	#endregion
	#region Gui_InviteFriends
	/// <summary>
	/// Goes back to the lounge and sets lastState to Lobby, so the lounge's own back button then
	/// returns to the lobby.
	/// </summary>
	public void Input_InviteFriends_BackLogic()
	{
		Debug.Log("Input_InviteFriends_BackLogic");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		lastState = DefinedVars.MenuState.Lobby;
		currentState = DefinedVars.MenuState.FriendsLounge;
		InviteFriends (false);
		FriendsLounge (true);
		sc_GuiManager.unityObjects["Gui_FriendsLounge_Search_Text"].GetComponent<SpriteText>().Text = "Search Friend...";
		sc_GuiManager.unityObjects["Input_FriendsLounge_ScrollList"].SetActive (true);
	}
	
	/// <summary>
	/// Opens play requests with InviteFriends as lastState.
	/// </summary>
	public void Input_InviteFriends_Received()
	{
		Debug.Log("Input_InviteFriends_Received");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		currentState = DefinedVars.MenuState.PlayRequests;
		lastState = DefinedVars.MenuState.InviteFriends;
		PlayRequests (true);
		InviteFriends (false);
	}
	
	/// <summary>
	/// Same screen change as the back button, but lastState becomes InviteFriends. It also resets
	/// the lounge's search label to the placeholder and re-enables its scroll list.
	/// </summary>
	public void Input_InviteFriends_FriendsLoungeLogic()
	{
		Debug.Log("Input_InviteFriends_FriendsLoungeLogic");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		lastState = DefinedVars.MenuState.InviteFriends;
		currentState = DefinedVars.MenuState.FriendsLounge;
		InviteFriends (false);
		FriendsLounge (true);
		sc_GuiManager.unityObjects["Gui_FriendsLounge_Search_Text"].GetComponent<SpriteText>().Text = "Search Friend...";
		sc_GuiManager.unityObjects["Input_FriendsLounge_ScrollList"].SetActive (true);
	}
	
	public void Input_InviteFriends_Logout()
	{
		Debug.Log("Input_InviteFriends_Logout");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		Logout(true);
	}
	
	/// <summary>
	/// Sends a Facebook invite to the friend at _selectedItem in InvitableFacebook. No screen or
	/// state changes.
	/// </summary>
	public void Input_InviteFriends_Invite(int _selectedItem)
	{
		Debug.Log("Input_InviteFriends_Invite");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		Debug.Log ("FB Id to invite: " + InvitableFacebook[_selectedItem].FacebookID);
		FacebookKit.InviteFriend(InvitableFacebook[_selectedItem].FacebookID);
	}
	
	/// <summary>
	/// Opens the keyboard for whichever list screen is current. It is pre-filled with that screen's
	/// search text, or opened empty while the label still shows the placeholder. keyboardState is
	/// set to Search before any keyboard opens. In other states only keyboardState changes.
	/// </summary>
	public void Input_InviteFriends_Search()
	{
		Debug.Log("Input_InviteFriends_Search" + currentState.ToString());
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		keyboardState = DefinedVars.KeyboardState.Search;
		switch(currentState)
		{
		case DefinedVars.MenuState.FriendsLounge:
			if (sc_GuiManager.unityObjects["Gui_FriendsLounge_Search_Text"].GetComponent<SpriteText>().Text.Equals("Search Friend..."))
			{
				sc_GuiManager.OpenKeyboard(string.Empty);
			}
			else
			{
				sc_GuiManager.OpenKeyboard(sc_GuiManager.unityObjects["Gui_FriendsLounge_Search_Text"].GetComponent<SpriteText>().Text);
			}
			break;
		case DefinedVars.MenuState.InviteFriends:
			if (sc_GuiManager.unityObjects["Gui_InviteFriends_Search_Text"].GetComponent<SpriteText>().Text.Equals("Search Friend..."))
			{
				sc_GuiManager.OpenKeyboard(string.Empty);
			}
			else
			{
				sc_GuiManager.OpenKeyboard(sc_GuiManager.unityObjects["Gui_InviteFriends_Search_Text"].GetComponent<SpriteText>().Text);
			}
			break;
		case DefinedVars.MenuState.PlayRequests:
			if (sc_GuiManager.unityObjects["Gui_PlayRequests_Search_Text"].GetComponent<SpriteText>().Text.Equals("Search Friend..."))
			{
				sc_GuiManager.OpenKeyboard(string.Empty);
			}
			else
			{
				sc_GuiManager.OpenKeyboard(sc_GuiManager.unityObjects["Gui_PlayRequests_Search_Text"].GetComponent<SpriteText>().Text);
			}
			break;
		}		
	}
	#endregion
	#region Gui_PlayRequests
	/// <summary>
	/// Goes back to the lobby with lastState CurrencyPick, the same pair the lounge back button
	/// sets when it returns to the lobby.
	/// </summary>
	public void Input_PlayRequests_BackLogic()
	{
		Debug.Log("Input_PlayRequests_BackLogic");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		currentState = DefinedVars.MenuState.Lobby;
		lastState = DefinedVars.MenuState.CurrencyPick;
		Lobby (true);
		PlayRequests (false);
	}
	
	public void Input_PlayRequests_PlayWindow()
	{
		Debug.Log("Input_PlayRequests_PlayWindow");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		// Opens the lounge with lastState Lobby, resets its search label to the placeholder and
		// re-enables its scroll list.
		currentState = DefinedVars.MenuState.FriendsLounge;
		lastState = DefinedVars.MenuState.Lobby;
		FriendsLounge (true);
		PlayRequests (false);
		sc_GuiManager.unityObjects["Gui_FriendsLounge_Search_Text"].GetComponent<SpriteText>().Text = "Search Friend...";
		sc_GuiManager.unityObjects["Input_FriendsLounge_ScrollList"].SetActive (true);
	}
	
	public void Input_PlayRequests_Invite()
	{
		Debug.Log("Input_PlayRequests_Invite");
		// Opens the invite screen with lastState FriendsLounge and resets its search label and
		// scroll list.
		lastState = DefinedVars.MenuState.FriendsLounge;
		currentState = DefinedVars.MenuState.InviteFriends;
		InviteFriends (true);
		PlayRequests (false);
		sc_GuiManager.unityObjects["Gui_InviteFriends_Search_Text"].GetComponent<SpriteText>().Text = "Search Friend...";
		sc_GuiManager.unityObjects["Input_InviteFriends_ScrollList"].SetActive (true);
	}
	
	/// <summary>
	/// Decides whether the selected request can be afforded before opening the accept dialog.
	/// acceptChallengeSelected is stored first because Input_AcceptChallenge_Accept reads it.
	/// </summary>
	public void Input_PlayRequests_Play(int _selectedItem)
	{
		Debug.Log("Input_PlayRequests_Play");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		acceptChallengeSelected = _selectedItem;
		// && binds tighter than ||, so each line is a complete test for one currency. A request is
		// refused only when its state string matches the user's current currency and its bet is
		// above that currency's balance. Example: a user on VirtualCurrency with 50 and a request
		// of 100 in the same currency goes to NotEnoughMoney. A request in the other currency goes
		// straight to AcceptChallenge.
		if ((_PulledMailList [acceptChallengeSelected].betAmount) > sc_GuiManager.currentUser.VirtualCurrency && _PulledMailList [acceptChallengeSelected].state.Equals(sc_GuiManager.currentUser.CurState.ToString()) && sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.VirtualCurrency ||
			(_PulledMailList [acceptChallengeSelected].betAmount) > sc_GuiManager.currentUser.RealCurrency && _PulledMailList [acceptChallengeSelected].state.Equals(sc_GuiManager.currentUser.CurState.ToString()) && sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.RealCurrency ) {
			currentState = DefinedVars.MenuState.NotEnoughMoney;
			lastState = DefinedVars.MenuState.Lobby;
			NotEnoughMoney (true);
			PlayRequests (false);
		} else {
			AcceptChallenge (true);
		}
		
	}
	
	/// <summary>
	/// Shows the named object, waits delay seconds of scaled game time, then hides it. When two
	/// calls overlap on the same object, whichever finishes first hides it.
	/// </summary>
	IEnumerator PopUpMessage(string gameObjectName, float delay)
	{
		sc_GuiManager.unityObjects[gameObjectName].SetActive(true);
		
		yield return new WaitForSeconds(delay);
		
		sc_GuiManager.unityObjects[gameObjectName].SetActive(false);
		
	}
	
	public void Input_PlayRequests_DeleteMailLogic(int _selectedItem)
	{
		// Only records deleteSelected and opens the confirmation dialog. Nothing is deleted here.
		Debug.Log ("Input_PlayRequests_DeleteMailLogic, mail to delete: " + _PulledMailList [_selectedItem].id);
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		deleteSelected = _selectedItem;
		DeleteConfirm (true);
	}
	
	#endregion
	#region Gui_PlayInvitation
	/// <summary>
	/// Ignoring only closes the invitation. Nothing is sent back.
	/// </summary>
	public void Input_PlayInvitation_IgnoreLogic()
	{
		Debug.Log ("Input_PlayInvitation_IgnoreLogic");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		PlayInvitation (false);
	}

	/// <summary>
	/// Answers a received invitation by creating a private two-player turn-based room for the
	/// invitation's bet, after checking that the current balance covers it.
	/// </summary>
	public void Input_PlayInvitation_PlayLogic()
	{
		Debug.Log ("Input_PlayInvitation_PlayLogic");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		
		// RoomBet arrives as a string in the private update.
		int _invitationBet = int.Parse((string)privateUpdateDictionary["RoomBet"]);
		long userMoney = 0;
		if (sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.VirtualCurrency) {
			userMoney = sc_GuiManager.currentUser.VirtualCurrency;
		} else if (sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.RealCurrency) {
			userMoney = sc_GuiManager.currentUser.RealCurrency;
		}
		// Rejects a negative bet or one above the balance in the current currency. Example: a bet
		// of 200 with a balance of 150 closes the invitation without creating a room. For a
		// currency state other than virtual or real, userMoney is 0, so any positive bet is
		// rejected.
		if (_invitationBet < 0 || _invitationBet > userMoney) {
			Debug.Log("Invitation bet out of range: " + _invitationBet + ", Amount: " + userMoney);
			PlayInvitation (false);
			return;
		}
		
		Dictionary<string, object> roomProperties = new Dictionary<string, object>();
		// SendUpdateAfterRoomCreation, RoomBet and isSearchingForOpponent are all set before
		// CreateTurnBaseRoom is called.
		SendUpdateAfterRoomCreation = true;
		sc_GuiManager.currentUser.RoomBet = _invitationBet;
		// The room stores the original string from the update, not the parsed int. Every room
		// property value here is a string.
		roomProperties.Add("RoomBet", privateUpdateDictionary["RoomBet"]);
		roomProperties.Add("MinUser", "1");
		roomProperties.Add("Maxuser", "2");
		roomProperties.Add("IsPrivate", "true");
		roomProperties.Add("CurrencyState", sc_GuiManager.currentUser.CurState.ToString());
		isSearchingForOpponent = true;
		// The room is named after the user with "Room" added, is owned by the same user name,
		// allows 2 users and uses turnTimeForPlayer.
		sc_AppWarpKit.CreateTurnBaseRoom(sc_GuiManager.currentUser.UserName + "Room", sc_GuiManager.currentUser.UserName, 2, roomProperties, turnTimeForPlayer);
		PlayInvitation (false);
	}
	#endregion
	#region Gui_GameMenu
	public void Input_GameMenu_BackLogic()
	{
		Debug.Log("Input_GameMenu_BackLogic");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		// Returns to the lobby, with lastState recording the game menu as the screen it came from.
		lastState = DefinedVars.MenuState.GameMenu;
		currentState = DefinedVars.MenuState.Lobby;
		Lobby(true);
		GameMenu (false);
	}
	
	/// <summary>
	/// Friends can only be challenged over a Facebook connection. Otherwise a 3-second pop-up is
	/// shown and the game menu stays open.
	/// </summary>
	public void Input_GameMenu_ChallengeAFriendLogic()
	{
		Debug.Log("Input_GameMenu_ChallengeAFriendLogic");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		if (sc_GuiManager.userConnection == DefinedVars.UserConnection.Facebook)
		{
			lastState = DefinedVars.MenuState.GameMenu;
			currentState = DefinedVars.MenuState.FriendsLounge;
			GameMenu(false);
			FriendsLounge(true);
		}
		else
		{
			sc_GuiManager.unityObjects["Txt_PopUpMessage"].GetComponent<SpriteText>().Text = "You Have To Be Connected To Facebook To Play With Your Friends.";
			StartCoroutine (PopUpMessage("Gui_PopUpMessage", 3.0f));
		}
	}

	/// <summary>
	/// Shows the searching variant of the loading screen, then sets the search flag and room
	/// properties before the room query is sent with GetRoomsInRange(1, 2).
	/// </summary>
	public void Input_GameMenu_RandomOpponentLogic()
	{
		Debug.Log("Input_GameMenu_RandomOpponentLogic");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		lastState = DefinedVars.MenuState.GameMenu;
		currentState = DefinedVars.MenuState.Loading;
		loadingType = DefinedVars.LoadingType.Searching;
		Loading(true);
		GameMenu(false);
		isSearchingForOpponent = true;
		setRoomProperties();
		sc_AppWarpKit.GetRoomsInRange(1, 2);
	}
	
	/// <summary>
	/// Same mapping as Input_Challenge_MoneySlider, but it writes to the game menu label.
	/// Mathf.RoundToInt rounds halves to the even number. Example: with moneySliderIndex 4 and
	/// _Value 0.625, divided is 2.5, which rounds to 2, not 3.
	/// </summary>
	public void Input_GameMenu_MoneySliderLogic(float _Value)
	{		
		
		Debug.Log("Input_GameMenu_MoneySliderLogic " + _Value);
		long userMoney = 0;
		if (sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.VirtualCurrency) {
			userMoney = sc_GuiManager.currentUser.VirtualCurrency;
		} else if (sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.RealCurrency) {
			userMoney = sc_GuiManager.currentUser.RealCurrency;
		}
		if ( userMoney >= 1) {
			Debug.Log (moneySliderIndex);
			Debug.Log (_amountToBet[moneySliderIndex]);
			float sliderDivision = (1.0f/(moneySliderIndex)); 
			float divided = _Value / sliderDivision;
			int value = Mathf.RoundToInt(divided);
			Debug.Log(moneySliderIndex + " " + sliderDivision + " " +  divided + " " + value + " " + _amountToBet[value] + ", Currency: " +sc_GuiManager.currentUser.CurState + " Amount: " + userMoney);
			
			sc_GuiManager.unityObjects["Gui_GameMenu_MoneyTxt"].GetComponent<SpriteText>().Text = _amountToBet[value]+"$";
			sc_GuiManager.currentUser.RoomBet =  _amountToBet[value];
		}
	}
	#endregion
	#region Gui_Lobby
	public void Input_Lobby_BackLogic()
	{
		Debug.Log("Input_Lobby_BackLogic");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		// Returns to login and clears lastState to Default, the same pair Input_Currency_Pick_Back
		// uses.
		lastState = DefinedVars.MenuState.Default;
		currentState = DefinedVars.MenuState.Login;
		Lobby (false);
		Login(true);
	}
	
	/// <summary>
	/// Opens the game menu only when the current currency holds at least 1. Otherwise it goes to
	/// NotEnoughMoney without the click sound. A currency state other than virtual or real fails
	/// both tests and goes to the game menu.
	/// </summary>
	public void Input_Lobby_Play()
	{
		Debug.Log("Input_Lobby_Play");
		if (sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.VirtualCurrency && sc_GuiManager.currentUser.VirtualCurrency < 1 || 
		    sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.RealCurrency && sc_GuiManager.currentUser.RealCurrency < 1) {
			Debug.Log("Not_Enough_Money");
			currentState = DefinedVars.MenuState.NotEnoughMoney;
			lastState = DefinedVars.MenuState.Lobby;
			Lobby(false);
			NotEnoughMoney(true);
		} else {
			sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
			lastState = DefinedVars.MenuState.Lobby;
			currentState = DefinedVars.MenuState.GameMenu;
			Lobby(false);
			GameMenu(true);
			
			long userMoney = 0;
			if (sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.VirtualCurrency) {
				userMoney = sc_GuiManager.currentUser.VirtualCurrency;
			} else if (sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.RealCurrency) {
				userMoney = sc_GuiManager.currentUser.RealCurrency;
			}
			// Same affordability scan as in Input_FriendsLounge_PlayFriendsLogic. Example: with
			// amounts 10, 50 and 100 and a balance of 100, no amount is above the balance, so
			// moneySliderIndex ends at 2.
			if (userMoney > 1) {
				for (int i = 0; i < _amountToBet.Count; i++) {
					if (userMoney < _amountToBet [i]) {
						moneySliderIndex = i - 1;
						break;
					} else {
						moneySliderIndex = i;
					}
				}
			}else {
				moneySliderIndex = 0;
			}
			
			setRoomProperties();
		}
	}
	
	public void Input_Lobby_CreditsLogic()
	{
		Debug.Log("Input_Lobby_CreditsLogic");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		// Opens the credits screen and records the lobby in lastState.
		lastState = DefinedVars.MenuState.Lobby;
		currentState = DefinedVars.MenuState.Credits;
		Lobby(false);
		Credits (true);
	}
	
	/// <summary>
	/// Chooses the purchase screen by currency. Virtual opens InApp. Real opens CreditCard when
	/// numCreditCards is above 0, and FirstCreditCard otherwise. For any other state the lobby is
	/// hidden, no screen is opened and currentState is left unchanged.
	/// </summary>
	public void Input_Lobby_InAppLogic()
	{
		Debug.Log("Input_Lobby_InAppLogic");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		lastState = DefinedVars.MenuState.Lobby;
		if(sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.VirtualCurrency){
			currentState = DefinedVars.MenuState.InApp;
			InApp(true);
		}else if(sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.RealCurrency){
			if(numCreditCards > 0){
				currentState = DefinedVars.MenuState.CreditCard;
				CreditCard(true);
			}else{
				currentState = DefinedVars.MenuState.FirstCreditCard;
				FirstCreditCard(true);
			}
		}
		
		Lobby(false);
	}
	
	/// <summary>
	/// Needs a Facebook connection. It clears the notification badge and then opens play requests.
	/// Without Facebook it shows a 3-second pop-up and stays in the lobby.
	/// </summary>
	public void Input_Lobby_Friends()
	{
		Debug.Log("Input_Lobby_Friends");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		if (sc_GuiManager.userConnection == DefinedVars.UserConnection.Facebook)
		{
			ResetNotificationBadge();
			lastState = DefinedVars.MenuState.Lobby;
			currentState = DefinedVars.MenuState.PlayRequests;
			PlayRequests (true);
			Lobby (false);
		}
		else
		{
			sc_GuiManager.unityObjects["Txt_PopUpMessage"].GetComponent<SpriteText>().Text = "You Have To Be Connected To Facebook To Play With Your Friends.";
			StartCoroutine (PopUpMessage("Gui_PopUpMessage", 3.0f));
		}
	}
	#endregion
	#region Gui_Login
	/// <summary>
	/// Starts a Facebook session and always ends on the loading screen. It sets the profile
	/// picture, registers for notifications and clears the installed-friends and play-request
	/// lists. If already logged in, it requests the user, picture and installed-friends graphs. If
	/// not, it clears the invitable friends and calls FacebookKit.Login with the permissions
	/// string.
	/// </summary>
	public void Input_Login_FacebookLogic()
	{
		Debug.Log("Input_Login_FacebookLogic");
		sc_GuiManager.userConnection = DefinedVars.UserConnection.Facebook;
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		
		sc_GuiManager.unityObjects["Gui_Lobby_ProfilePic"].GetComponent<MeshRenderer>().material.mainTexture = userFacebookTexture;
		
		SC_NotificationKit.Register();
		
		InstalledFacebook.Clear();
		PlayRequestsFacebook.Clear();
		
		if(FB.IsLoggedIn)
		{
			// Both finished flags are cleared before the checking coroutine and the two graph
			// requests start. Starting the coroutine by name also allows StopCoroutine to stop it
			// by that name.
			finishedMeGraph = false;
			finishedPictureGraph = false;
			StartCoroutine ("CheckIfDownloadIsOver");
			FacebookKit.GetMeGraph();
			FacebookKit.GetMyPictureGraph();
			FacebookKit.GetInstalledFriendsGraph();
		}else {
			InvitableFacebook.Clear();
			// _InvitableFriendsList is checked for null because the UI list may not exist yet. The
			// backing InvitableFacebook list is cleared either way.
			if (_InvitableFriendsList != null)
			{
				_InvitableFriendsList.ClearList(true);
			}
			FacebookKit.Login("email,user_friends,publish_actions");
		}
		
		lastState = DefinedVars.MenuState.Login;
		currentState = DefinedVars.MenuState.Loading;
		loadingType  = DefinedVars.LoadingType.Loading;
		Login (false);
		Loading (true);
	}
	
	// open loading screen with new user credentials
	public void Input_Login_GuestLogic()
	{
		Debug.Log("Input_Login_GuestLogic");
		sc_GuiManager.userConnection = DefinedVars.UserConnection.Guest;
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		
		sc_GuiManager.unityObjects["Gui_Lobby_ProfilePic"].GetComponent<MeshRenderer>().material.mainTexture = userGuestTexture;
		
		// The guest name is DateTime.Now.ToString() with spaces, slashes and colons removed. The
		// result depends on the current culture's date format, and two guests starting in the same
		// second under the same culture get the same name.
		string _userName = DateTime.Now.ToString();
        _userName = _userName.Replace(" ", string.Empty);
        _userName = _userName.Replace("/", string.Empty);
        _userName = _userName.Replace(":", string.Empty);
		sc_GuiManager.currentUser.UserName = _userName;
        Debug.Log (sc_GuiManager.currentUser.UserName);
		
		SC_NotificationKit.Register();
		// The device token is only logged here.
		string _device = SC_NotificationKit.GetDeviceToken ();
		
		Debug.Log("_device " + _device + " " + SC_NotificationKit.IsRegistered());
		// Guests share the fixed password "Guest", and the email is made from the generated user
		// name. All three values are passed to SC_App42Kit.InitUser.
		sc_GuiManager.currentUser.UserPWD = "Guest";
		sc_GuiManager.currentUser.UserEmail = sc_GuiManager.currentUser.UserName + "@app42.com";
		SC_App42Kit.InitUser(sc_GuiManager.currentUser.UserName, sc_GuiManager.currentUser.UserPWD, sc_GuiManager.currentUser.UserEmail);
		
		lastState = DefinedVars.MenuState.Login;
		currentState = DefinedVars.MenuState.Loading;
		loadingType  = DefinedVars.LoadingType.Loading;
		Login (false);
		Loading (true);
	}
	#endregion
	#region Gui_Currency_Pick
	/// <summary>
	/// Undoes the login. It marks the user as not connected, resets the user state and connection
	/// type, and points the Facebook, opponent and guest textures at the guest picture's texture,
	/// cast to Texture2D.
	/// </summary>
	public void Input_Currency_Pick_Back()
	{
		Debug.Log("Input_Currency_Pick_Back");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		sc_GuiManager.currentUser.IsConnectedToApp42 = false;
		sc_GuiManager.currentUser.CurrentUserState = DefinedVars.UserState.Client;
		sc_GuiManager.userConnection = DefinedVars.UserConnection.Default;
		userFacebookTexture = (Texture2D)sc_GuiManager.unityObjects["Gui_GuestPic"].GetComponent<MeshRenderer>().material.mainTexture;
		OpponentPic = (Texture2D)sc_GuiManager.unityObjects["Gui_GuestPic"].GetComponent<MeshRenderer>().material.mainTexture;
		userGuestTexture = (Texture2D)sc_GuiManager.unityObjects["Gui_GuestPic"].GetComponent<MeshRenderer>().material.mainTexture;
		currentState = DefinedVars.MenuState.Login;
		lastState = DefinedVars.MenuState.Default;
		Currency_Pick(false);
		Login(true);
	}
	
	/// <summary>
	/// Sets virtual currency and opens the lobby with lastState CurrencyPick, the pair that the
	/// lobby and play-request back paths also use.
	/// </summary>
	public void Input_Currency_Pick_Virtual()
	{
		Debug.Log("Input_Currency_Pick_Virtual");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		sc_GuiManager.currentUser.CurState = DefinedVars.CurrencyState.VirtualCurrency;
		currentState = DefinedVars.MenuState.Lobby;
		lastState = DefinedVars.MenuState.CurrencyPick;
		Currency_Pick(false);
		Lobby(true);
	}
	
	/// <summary>
	/// Sets real currency and opens the real-currency login screen, with currentState EmailLoggin.
	/// </summary>
	public void Input_Currency_Pick_Real()
	{
		Debug.Log("Input_Currency_Pick_Real");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		sc_GuiManager.currentUser.CurState = DefinedVars.CurrencyState.RealCurrency;
		currentState = DefinedVars.MenuState.EmailLoggin;
		lastState = DefinedVars.MenuState.CurrencyPick;
		Currency_Pick(false);
		Real_Currency_Login(true);
	}
	#endregion
	#region Gui_Real_Currency_Login
	/// <summary>
	/// Returns to currency selection, with lastState set to Login.
	/// </summary>
	public void Input_Real_Currency_Login_Back()
	{
		Debug.Log("Input_Real_Currency_Login_Back");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		currentState = DefinedVars.MenuState.CurrencyPick;
		lastState = DefinedVars.MenuState.Login;
		Real_Currency_Login(false);
		Currency_Pick(true);
	}
	#endregion
	#endregion
	
}
