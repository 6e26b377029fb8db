/*
 * Handles the menu buttons and network callbacks of the board game, moving between screens by
 * setting currentState and lastState, then hiding one panel and showing another. Text fields first
 * set keyboardState and then open the on-screen keyboard with the field's current text. Actions
 * aimed at the opponent send a small JSON "update" message as a private update and set a
 * waitingFor... flag. In AI mode, a timed coroutine plays the opponent's reply instead. Login,
 * registration and credit-card actions gather field text into realMoney_UserDetails and hand it to
 * sc_DataBaseKit while the loading screen shows, and the on... handlers update currentUser's
 * connection and room flags from App42 and AppWarp events.
 */
using UnityEngine;
using MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.paas.sdk.csharp.user;

public partial class SC_MenuLogic : MonoBehaviour 
{
	/* switches the menu system in an A/B matter to display the different input menu on Real Currency Login/Register system */
	
	public void Input_Real_Currency_Login_Email()
	{
		Debug.Log("Input_Real_Currency_Login_Email");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		// keyboardState is set before the keyboard opens, so it already names the email field
		// while the keyboard is up; the field's present text is passed in as the starting value.
		keyboardState = DefinedVars.KeyboardState.Email;	
		sc_GuiManager.OpenKeyboard(sc_GuiManager.unityObjects["Input_Real_Currency_Login_Email_Text"].GetComponent<SpriteText>().Text);
	}
	public void Input_Real_Currency_Login_Password()
	{
		Debug.Log("Input_Real_Currency_Login_Password");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		keyboardState = DefinedVars.KeyboardState.Password;	
		sc_GuiManager.OpenKeyboard(sc_GuiManager.unityObjects["Input_Real_Currency_Login_Password_Text"].GetComponent<SpriteText>().Text);
	}
	public void Input_Real_Currency_Login_Ok()
	{
		Debug.Log("Input_Real_Currency_Login_Ok");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		
		sc_GuiManager.unityObjects["Gui_Real_Currency_Login_Incorrect"].SetActive(false);
		
		// Clear must run first because Dictionary.Add throws ArgumentException on a key that
		// already exists, so a second press of Ok would fail on "Email" without it.
		realMoney_UserDetails.Clear();
		realMoney_UserDetails.Add("Email", sc_GuiManager.unityObjects["Input_Real_Currency_Login_Email_Text"].GetComponent<SpriteText>().Text);
		realMoney_UserDetails.Add("Password", sc_GuiManager.unityObjects["Input_Real_Currency_Login_Password_Text"].GetComponent<SpriteText>().Text);
		
		// A guest is identified to the login call by the device identifier, any other user by the
		// stored email; the typed email and password are passed in both cases.
		if(sc_GuiManager.userConnection == DefinedVars.UserConnection.Guest)
			sc_DataBaseKit.LoginEmail(sc_GuiManager.currentUser.DeviceUniqueIdentifier, realMoney_UserDetails["Email"], realMoney_UserDetails["Password"]);
		else
			sc_DataBaseKit.LoginEmail(sc_GuiManager.currentUser.UserEmail, realMoney_UserDetails["Email"], realMoney_UserDetails["Password"]);
		
		// The loading screen is shown after the login panel is hidden, and lastState records
		// CurrencyPick as the screen this flow came from.
		lastState = DefinedVars.MenuState.CurrencyPick;
		currentState = DefinedVars.MenuState.Loading;
		loadingType = DefinedVars.LoadingType.Loading;
		Real_Currency_Login(false);
		Loading(true);
	}
	public void Input_Real_Currency_Login_Register()
	{
		Debug.Log("Input_Real_Currency_Login_Register");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		// lastState records EmailLoggin so the register screen knows it was entered from the login
		// panel rather than from currency pick.
		lastState = DefinedVars.MenuState.EmailLoggin;
		currentState = DefinedVars.MenuState.Register;
		Register(true);		
		Real_Currency_Login(false);
	}
	
	/* in-app-purchases */
	
	//the menu logic of the in-app-purchases kit, entered from lobby, will take the player back a window in the Menu flow
	public void Input_InApp_BackLogic()
	{
		Debug.Log("Input_InApp_BackLogic " );
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		currentState = DefinedVars.MenuState.Lobby;
		lastState = DefinedVars.MenuState.CurrencyPick;		
		InApp(false);
		Lobby(true);
	}
	
	public void Input_InApp_Review()
	{
		Debug.Log("Input_InApp_Review " );
	}
	
	//the kit's function that calls the in-app-purchases kit
	//it uses the Item ID associated with the different kits and buys the relevant kit
	public void Input_InApp_BuyKitLogic(string _ItemId)
	{
		Debug.Log("Input_InApp_BuyKitLogic " + _ItemId);
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		
		// The "25k" item only logs the click and never reaches the purchase call.
		if(_ItemId.Equals("25k"))
			Debug.Log("Clicked 25k coins");
		else
		{
			try
			{
				//start the purchasing process, it will buy the actual kit and update the user
				//only after soomla in-app-purchases plugin response with succesufull purchase
				SC_InAppPurchaseKit.BuyItem(_ItemId);
			}
			catch (System.Exception ex)
			{
				Debug.Log("SOOMLA/UNITY Error: " + ex.Message);
				// The error is also appended to the text of a GUIText found by the object name
				// "GUIText", so that object must exist in the scene for this catch block to
				// finish.
				GUIText msgText = GameObject.Find("GUIText").GetComponent<GUIText>();
	            msgText.text +=  "SOOMLA/UNITY Error: " + ex.Message + "\n";
			}
		}
	}
	
	/* game over menu, open and close "rematch" "draw" "double the bet" "surrender" sub units */
	
	public void Input_Game_Over_Rematch()
	{
		// The guard skips the whole request while the rematch alert is visible, so a player who is
		// answering an incoming rematch cannot also send one.
		if(!sc_GuiManager.unityObjects["Gui_Rematch"].activeSelf)
		{
			Debug.Log("Input_Game_Over_Rematch " );
			lastState = DefinedVars.MenuState.GameOver;
			currentState = DefinedVars.MenuState.Loading;
			loadingType = DefinedVars.LoadingType.WaitingForOpponent;
			GameOver(false);
			Loading(true);
			
			if(sc_gameLogic.gameMode == DefinedVars.GameMode.Multiplayer)
			{
				sc_AppWarpKit.sendPrivateUpdate(sc_GuiManager.currentUser.OpponentApp42Name, DefinedVars.GetBytes("{\"update\":\"Rematch\"}"));
				// The flag is set after the message is sent; a reply handler can then tell a
				// pending rematch request from a stale one.
				waitingForRematchResponce = true;
			}
			else if(sc_gameLogic.gameMode == DefinedVars.GameMode.AI)
			{
				// StartCoroutine runs startRematch only up to its first yield, which is the wait,
				// so setting the flag on the next line still happens before the coroutine checks
				// it.
				StartCoroutine(startRematch());
				waitingForRematchResponce = true;
			}
		}
	}
	
	IEnumerator startRematch()
	{
		// Random.Range with int arguments excludes the upper bound, so the simulated thinking time
		// is a whole 3, 4, 5 or 6 seconds.
		float waitTime = UnityEngine.Random.Range(3,7);

		yield return new WaitForSeconds(waitTime);
		
		// If the flag is still set after the wait, the AI's answer is taken as no rematch: the
		// room is left and the player goes back to the lobby. If the flag was cleared meanwhile,
		// nothing happens.
		if(waitingForRematchResponce)
		{
			currentState = DefinedVars.MenuState.Lobby;
	        lastState = DefinedVars.MenuState.CurrencyPick;
	        sc_AppWarpKit.LeaveFromRoom(sc_GuiManager.currentUser.RoomID);
	        Loading(false);
	        Lobby(true);
		}
	}
	
	public void Input_Game_Over_Double_The_Bet()
	{
		if(!sc_GuiManager.unityObjects["Gui_Double_The_Bet"].activeSelf)
		{
			Debug.Log("Input_Game_Over_Double_The_Bet " );
			lastState = DefinedVars.MenuState.GameOver;
			currentState = DefinedVars.MenuState.Loading;
			loadingType = DefinedVars.LoadingType.WaitingForOpponent;
			GameOver(false);
			Loading(true);
			
			if(sc_gameLogic.gameMode == DefinedVars.GameMode.Multiplayer)
			{
				sc_AppWarpKit.sendPrivateUpdate(sc_GuiManager.currentUser.OpponentApp42Name, DefinedVars.GetBytes("{\"update\":\"DoubleTheBet\"}"));
				waitingForDoubleTheBetResponce = true;
			}
			else if(sc_gameLogic.gameMode == DefinedVars.GameMode.AI)
			{
				StartCoroutine(startDoubleTheBet());
				waitingForDoubleTheBetResponce = true;
			}
		}
	}
	
	IEnumerator startDoubleTheBet()
	{
		float waitTime = UnityEngine.Random.Range(3,7);

		yield return new WaitForSeconds(waitTime);
		
		// The simulated AI answer to double the bet leaves RoomBet unchanged and returns the
		// player to the game-over screen with the alert hidden.
		if(waitingForDoubleTheBetResponce == true)
		{
			currentState = DefinedVars.MenuState.GameOver;
			lastState = DefinedVars.MenuState.Lobby;
			Loading(false);
			GameOver(true);
			DoubleTheBet(false);
		}
	}
		
	public void Input_Game_Over_Quit()
	{
		Debug.Log("Input_Game_Over_Quit " );
		// Quitting leaves the room, rejoins the lobby and resets the role to Client, so a later
		// room creation can make this user Host again.
		sc_AppWarpKit.LeaveFromRoom(sc_GuiManager.currentUser.RoomID);
		sc_AppWarpKit.JoinToLobby();
		sc_GuiManager.currentUser.CurrentUserState = DefinedVars.UserState.Client;
		lastState = DefinedVars.MenuState.CurrencyPick;
		currentState = DefinedVars.MenuState.Lobby;
		GameOver(false);
		Lobby(true);
	}

	/* alert menu for "rematch" "draw" "double the bet" "surrender" sub units */
	
	public void Input_Rematch_Accept()
	{
		Debug.Log("Input_Rematch_Accept " );
		
		// Only the host starts the next game. A client just sends its acceptance, and the host
		// hides the alert and calls StartGame itself.
		if(sc_GuiManager.currentUser.CurrentUserState == DefinedVars.UserState.Client)
			sc_AppWarpKit.sendPrivateUpdate(sc_GuiManager.currentUser.OpponentApp42Name, DefinedVars.GetBytes("{\"update\":\"AcceptRematch\"}"));
		else
		{
			currentState = DefinedVars.MenuState.Game;
			lastState = DefinedVars.MenuState.Lobby;
			Rematch(false);
			sc_AppWarpKit.StartGame();
		}
	
	}
	public void Input_Rematch_Decline()
	{
		Debug.Log("Input_Rematch_Decline " );
		// Decline and Back both send DeclineRematch and restore the game-over screen, so the
		// requester learns of the refusal either way.
		sc_AppWarpKit.sendPrivateUpdate(sc_GuiManager.currentUser.OpponentApp42Name, DefinedVars.GetBytes("{\"update\":\"DeclineRematch\"}"));
		currentState = DefinedVars.MenuState.GameOver;
		lastState = DefinedVars.MenuState.Lobby;
		GameOver(true);
		Rematch(false);
	}
	public void Input_Rematch_Back()
	{
		Debug.Log("Input_Rematch_Back " );
		//this function returns the game to GameOver menu logic
		sc_AppWarpKit.sendPrivateUpdate(sc_GuiManager.currentUser.OpponentApp42Name, DefinedVars.GetBytes("{\"update\":\"DeclineRematch\"}"));
		currentState = DefinedVars.MenuState.GameOver;
		lastState = DefinedVars.MenuState.Lobby;
		GameOver(true);
		Rematch(false);
	}
	
	public void Input_Double_The_Bet_Accept()
	{
		Debug.Log("Input_Double_The_Bet_Accept " );
		sc_AppWarpKit.sendPrivateUpdate(sc_GuiManager.currentUser.OpponentApp42Name, DefinedVars.GetBytes("{\"update\":\"AcceptDoubleTheBet\"}"));
		
		// The bet is doubled locally right after the acceptance is sent, for example 100 becomes
		// 200, and each further acceptance doubles it again.
		sc_GuiManager.currentUser.RoomBet *= 2;
		
		currentState = DefinedVars.MenuState.GameOver;
		lastState = DefinedVars.MenuState.Lobby;
		GameOver(true);
		DoubleTheBet(false);
	}
	public void Input_Double_The_Bet_Decline()
	{
		Debug.Log("Input_Double_The_Bet_Decline " );
		sc_AppWarpKit.sendPrivateUpdate(sc_GuiManager.currentUser.OpponentApp42Name, DefinedVars.GetBytes("{\"update\":\"DeclineDoubleTheBet\"}"));
		currentState = DefinedVars.MenuState.GameOver;
		lastState = DefinedVars.MenuState.Lobby;
		GameOver(true);
		DoubleTheBet(false);
	}
	public void Input_Double_The_Bet_Back()
	{
		Debug.Log("Input_Double_The_Bet_Back " );
		//this function returns the game to GameOver menu logic
		sc_AppWarpKit.sendPrivateUpdate(sc_GuiManager.currentUser.OpponentApp42Name, DefinedVars.GetBytes("{\"update\":\"DeclineDoubleTheBet\"}"));
		currentState = DefinedVars.MenuState.GameOver;
		lastState = DefinedVars.MenuState.Lobby;
		GameOver(true);
		DoubleTheBet(false);
	}
	
	public void Input_Credits_Back()
	{
		Debug.Log("Input_Credits_Back " );
		
		currentState = DefinedVars.MenuState.Lobby;
	    lastState = DefinedVars.MenuState.CurrencyPick;
	    Credits(false);
	    Lobby(true);
	}
		
	public void Input_Not_Enough_Money_Back()
	{
		Debug.Log("Input_Not_Enough_Money_Back " );
		
		currentState = DefinedVars.MenuState.Lobby;
	    lastState = DefinedVars.MenuState.CurrencyPick;
	    NotEnoughMoney(false);
	    Lobby(true);
	}
	
	public void Input_Not_Enough_Money_InApp()
	{
		Debug.Log("Input_Not_Enough_Money_InApp " );
		
		// From the not-enough-money notice the player goes straight to the store, and lastState
		// stays CurrencyPick as on the lobby path.
		currentState = DefinedVars.MenuState.InApp;
	    lastState = DefinedVars.MenuState.CurrencyPick;
	    NotEnoughMoney(false);
	    InApp(true);
	}
	
	public void Input_Draw_Accept()
	{
		Debug.Log("Input_Draw_Accept " );
		sc_AppWarpKit.sendPrivateUpdate(sc_GuiManager.currentUser.OpponentApp42Name, DefinedVars.GetBytes("{\"update\":\"AcceptDraw\"}"));
		
		// Accepting marks the current game as a draw locally; this method only hides the draw
		// alert and leaves the menu state unchanged.
		sc_GuiManager.currentUser.IsDraw = true;
		
		Draw(false);
	}
	public void Input_Draw_Decline()
	{
		Debug.Log("Input_Draw_Decline " );
		sc_AppWarpKit.sendPrivateUpdate(sc_GuiManager.currentUser.OpponentApp42Name, DefinedVars.GetBytes("{\"update\":\"DeclineDraw\"}"));
		
		Draw(false);
	}
	
	public void Input_DrawConfirm_Accept()
	{
		Debug.Log("Input_DrawConfirm_Accept " );
		// In multiplayer the request is sent only while no incoming draw alert is shown. Every
		// other mode goes to the simulated AI answer, and the confirm dialog is hidden in both
		// cases.
		if(sc_gameLogic.gameMode == DefinedVars.GameMode.Multiplayer)
		{
			if(!sc_GuiManager.unityObjects["Gui_Draw"].activeSelf)
			{
				Debug.Log("Input_Game_RequestDraw " );
				lastState = DefinedVars.MenuState.Game;
				currentState = DefinedVars.MenuState.Loading;
				loadingType = DefinedVars.LoadingType.WaitingForOpponent;
				Loading(true);
				Debug.Log("sending draw request to: " + sc_GuiManager.currentUser.OpponentApp42Name);
				sc_AppWarpKit.sendPrivateUpdate(sc_GuiManager.currentUser.OpponentApp42Name, DefinedVars.GetBytes("{\"update\":\"Draw\"}"));
				waitingForDrawResponce = true;
			}
		}
		else
			StartCoroutine(RequestDrawAI());
		
		DrawConfirm(false);
	}
	
	IEnumerator RequestDrawAI()
	{
		// The loading screen is set up before the first yield, so it appears in the same frame as
		// the button press.
		lastState = DefinedVars.MenuState.Game;
		currentState = DefinedVars.MenuState.Loading;
		loadingType = DefinedVars.LoadingType.WaitingForOpponent;
		Loading(true);
		
		yield return new WaitForSeconds(4);
		
		// After a fixed 4-second wait, the AI accepts the draw when it leads by fewer than 2
		// pieces. AI 7 and player 6 gives 1, so the draw is accepted; AI 8 and player 6 gives 2,
		// so it is refused. If the player leads, the difference is negative and the draw is always
		// accepted.
		Board board = sc_gameLogic.GetCurrentBoard();
		
		int playerCheckers = board.GetNumCheckers(Board.Side.Player);
		int aiCheckers = board.GetNumCheckers(Board.Side.AI);
		
		if(aiCheckers - playerCheckers < 2)
		{
			waitingForDrawResponce = false;
			sc_GuiManager.currentUser.IsDraw = true;
			// GameStoppedAI ends the AI game with IsDraw already true, so the game end is treated
			// as a draw.
			GameStoppedAI();
		}
		else
		{
			waitingForDrawResponce = false;
			sc_GuiManager.currentUser.IsDraw = false;
			// On refusal, play resumes: the state goes back to Game and only the loading screen is
			// hidden.
			currentState = DefinedVars.MenuState.Game;
			lastState = DefinedVars.MenuState.Loading;
			Loading(false);
		}
	}
	
	public void Input_DrawConfirm_Decline()
	{
		Debug.Log("Input_DrawConfirm_Decline " );
		DrawConfirm(false);
	}
	
	public void Input_Surrender_Accept()
	{
		Debug.Log("Input_Surrender_Accept " );
		
		// In multiplayer, surrender is a message to the opponent, while an AI game ends at once
		// through GameStoppedAI; in any other mode the dialog is only closed.
		if(sc_gameLogic.gameMode == DefinedVars.GameMode.Multiplayer)
			sc_AppWarpKit.sendPrivateUpdate(sc_GuiManager.currentUser.OpponentApp42Name, DefinedVars.GetBytes("{\"update\":\"Surrender\"}"));
		else
		if(sc_gameLogic.gameMode == DefinedVars.GameMode.AI)
			GameStoppedAI();
		
		Surrender(false);
		
	}
	
	public void Input_Surrender_Decline()
	{
		Debug.Log("Input_Surrender_Decline " );
		
		Surrender(false);
	}
	
	public void Input_Chat_Enter()
	{
		Debug.Log("Input_Chat_Enter " );
		
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		
		keyboardState = DefinedVars.KeyboardState.Chat;	
		
		// Chat input always starts empty, unlike the form fields, which reopen with their current
		// text.
		sc_GuiManager.OpenKeyboard(string.Empty);
	}
	
	public void Input_Game_Surrender()
	{
		Debug.Log("Input_Game_Surrender " );
		
		Surrender(true);
	}
	
	public void Input_Game_RequestDraw()
	{
		Debug.Log("Input_Game_RequestDraw " );
		
		DrawConfirm(true);
	}
	
	public void Input_Game_ChatLogic(string _State)
	{
		Debug.Log("Controller_Btn_ChatLogic " + _State);
		
		
		// The new-chat indicator is cleared by zeroing its colour alpha and stopping its animation
		// on every call, whatever _State is. A _State other than "Active" or "DeActive" only
		// clears the indicator.
		sc_GuiManager.unityObjects["Input_Game_NewChatRecieved"].GetComponent<NewChatAnim>().animColor.a = 0f;
		sc_GuiManager.unityObjects["Input_Game_NewChatRecieved"].GetComponent<Animation>().Stop();
		
		if(_State == "Active")
			Chat(true);
		else
		if(_State == "DeActive")
			Chat(false);
	}
	
	public void Input_Game_SpeakersLogic(string _State)
	{
		Debug.Log("Controller_Btn_SpeakersLogic " + _State);
		
		if(_State == "Active")
		{
			// The mute choice is stored as the string "false" or "true" under "Muted" before the
			// audio manager is told; any other _State value changes nothing.
			UpdatePlayerPrefs("Muted", "false");
			sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().MuteSound(false);
		}
		else
		if(_State == "DeActive")
		{
			UpdatePlayerPrefs("Muted", "true");
			sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().MuteSound(true);
		}
	}
	
	/* Real Currency Login/Register Logics */
	
	public void Input_Register_Back()
	{
		Debug.Log("Input_Register_Back");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		currentState = DefinedVars.MenuState.CurrencyPick;
		lastState = DefinedVars.MenuState.Login;
		Register(false);
		Currency_Pick(true);
	}

	public void Input_Register_Email()
	{
		Debug.Log("Input_Register_Email");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		keyboardState = DefinedVars.KeyboardState.RegisterEmail;
		sc_GuiManager.OpenKeyboard(sc_GuiManager.unityObjects["Input_Register_Email_Text"].GetComponent<SpriteText>().Text);			
	}
	public void Input_Register_Password()
	{
		Debug.Log("Input_Register_Password");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		keyboardState = DefinedVars.KeyboardState.RegisterPassword;
		sc_GuiManager.OpenKeyboard(sc_GuiManager.unityObjects["Input_Register_Password_Text"].GetComponent<SpriteText>().Text);			
	}
	public void Input_Register_RePassword()
	{
		Debug.Log("Input_Register_RePassword");
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		keyboardState = DefinedVars.KeyboardState.RegisterRePassword;
		sc_GuiManager.OpenKeyboard(sc_GuiManager.unityObjects["Input_Register_RePassword_Text"].GetComponent<SpriteText>().Text);			
	}
	
	public void Input_Register_Ok()
	{
		Debug.Log("Input_Register_Ok");
		sc_GuiManager.unityObjects["Gui_Register_Incorrect"].SetActive(false);
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
		// Nothing is sent unless isReadyToRegister passes. The email and password are kept in
		// tempEmail and tempPass, and the loading screen stays up until a response moves the menu
		// on.
		if(isReadyToRegister())
		{
			tempEmail = sc_GuiManager.unityObjects["Input_Register_Email_Text"].GetComponent<SpriteText>().Text;
			tempPass = sc_GuiManager.unityObjects["Input_Register_Password_Text"].GetComponent<SpriteText>().Text;
			
			sc_DataBaseKit.RegisterRealCurrencyUser(tempEmail, tempPass, "0");
			lastState = DefinedVars.MenuState.Register;
			currentState = DefinedVars.MenuState.Loading;
			loadingType = DefinedVars.LoadingType.Loading;
			Loading(true);
		}			
	}
	
	/* CreditCard Logics */
	
	public void Btn_Buttons_RealMoney_InputAmount()
	{							
		keyboardState = DefinedVars.KeyboardState.Amount;
		sc_GuiManager.OpenKeyboard(sc_GuiManager.unityObjects["Amount_Text"].GetComponent<SpriteText>().Text);			
	}
	
	public void Btn_Buttons_RealMoney_InputCoupon()
	{							
		keyboardState = DefinedVars.KeyboardState.Coupon;
		sc_GuiManager.OpenKeyboard(sc_GuiManager.unityObjects["Coupon_Text"].GetComponent<SpriteText>().Text);			
	}
	
	public void Btn_Buttons_RealMoney_CashIn()
	{
		
		// The indexer is used instead of Add, so "Amount" is created on the first cash-in and
		// overwritten on later ones.
		realMoney_UserDetails["Amount"] = sc_GuiManager.unityObjects["Amount_Text"].GetComponent<SpriteText>().Text;
		
		bool canAddCash = true;
		
		// Both checks always run even when the first one fails, so each problem is logged before
		// the request is refused.
		if(string.IsNullOrEmpty(selectedCC))
		{
			Debug.Log("CardNotSelected");
			canAddCash = false;
		}
		
		if(!IsCorrectNumber("Amount_Text", realMoney_UserDetails["Amount"]))
		{
			Debug.Log("AmountIsIncorrect");
			canAddCash = false;
		}
		
		if(canAddCash)
		{
			ChangeBackGroundButtonsState("Input_CreditCard", false);
			
			// Buttons are disabled before the request. selectedCC serves both as the card argument
			// and as a key into realMoney_UserDetails, and "Email" must already be there from
			// login, or the indexer throws KeyNotFoundException. The amount gets ".00" appended,
			// so "50" is sent as "50.00".
			sc_DataBaseKit.DeposeMoney(realMoney_UserDetails["Email"],selectedCC, realMoney_UserDetails[selectedCC], realMoney_UserDetails["Amount"]+".00");
		}
	}
	
	public void Btn_Buttons_RealMoney_AddNewCC()
	{
		// Whichever card panel is open, first card or card list, is hidden before the new-card
		// form is shown.
		if(currentState == DefinedVars.MenuState.FirstCreditCard)
			FirstCreditCard(false);
		else
		if(currentState == DefinedVars.MenuState.CreditCard)
			CreditCard(false);
			
		lastState = DefinedVars.MenuState.Lobby;
		currentState = DefinedVars.MenuState.NewCreditCard;
		NewCreditCard(true);			
	}
	
	public void Btn_Buttons_RealMoney_PaymentBack()
	{
		if(currentState == DefinedVars.MenuState.FirstCreditCard)
			FirstCreditCard(false);
		else
		if(currentState == DefinedVars.MenuState.CreditCard)
			CreditCard(false);
			
		currentState = DefinedVars.MenuState.Lobby;
		lastState = DefinedVars.MenuState.CurrencyPick;
		
		Lobby(true);			
	}
	
	public void Btn_Buttons_RealMoney_NewCC_TermOfUse()
	{
		
	}
	
	public void Btn_Buttons_RealMoney_InputCCNumber()
	{							
		keyboardState = DefinedVars.KeyboardState.CC_Number;
		sc_GuiManager.OpenKeyboard(sc_GuiManager.unityObjects["CC_Number"].GetComponent<SpriteText>().Text);			
	}
	
	public void Btn_Buttons_RealMoney_InputExpired()
	{							
		keyboardState = DefinedVars.KeyboardState.CC_Exp;
		sc_GuiManager.OpenKeyboard(sc_GuiManager.unityObjects["CC_Expired"].GetComponent<SpriteText>().Text);			
	}
	
	public void Btn_Buttons_RealMoney_InputcardCVC()
	{							
		keyboardState = DefinedVars.KeyboardState.CC_CVC;
		sc_GuiManager.OpenKeyboard(sc_GuiManager.unityObjects["CC_CVC"].GetComponent<SpriteText>().Text);			
	}
	
	public void Btn_Buttons_RealMoney_NewCC_InputFullName()
	{							
		keyboardState = DefinedVars.KeyboardState.CC_FullName;
		sc_GuiManager.OpenKeyboard(sc_GuiManager.unityObjects["CC_FullName"].GetComponent<SpriteText>().Text);			
	}
	
	public void Btn_Buttons_RealMoney_NewCC_InputEmail()
	{								
			
	}
	
	public void Btn_Buttons_RealMoney_SubmitmCC()
	{
		realMoney_UserDetails["CC_Number"] = sc_GuiManager.unityObjects["CC_Number"].GetComponent<SpriteText>().Text;
		realMoney_UserDetails["CC_CVC"] = sc_GuiManager.unityObjects["CC_CVC"].GetComponent<SpriteText>().Text;
		realMoney_UserDetails["CC_Exp"] = sc_GuiManager.unityObjects["CC_Expired"].GetComponent<SpriteText>().Text;
		realMoney_UserDetails["CC_FullName"] = sc_GuiManager.unityObjects["CC_FullName"].GetComponent<SpriteText>().Text;
		// The four card fields are read into realMoney_UserDetails with the indexer, so each
		// submit overwrites the previous entries before CheckIfValid sees them.
		if(CheckIfValid(realMoney_UserDetails))
		{
			Debug.Log("pass Check ");
			
			ChangeBackGroundButtonsState("Input_NewCreditCard", false);
			
			// The expiry is split on '/' and the two parts are joined, so MM/YY becomes MMYY. The
			// text needs at least one '/' or cc_DateArray[1] throws IndexOutOfRangeException.
			string[] cc_DateArray = realMoney_UserDetails["CC_Exp"].Split('/');
			realMoney_UserDetails["CC_Exp"] = cc_DateArray[0] + cc_DateArray[1];
			sc_DataBaseKit.InsertCreditCard(realMoney_UserDetails["Email"],realMoney_UserDetails["CC_FullName"],realMoney_UserDetails["CC_Number"],realMoney_UserDetails["CC_CVC"],realMoney_UserDetails["CC_Exp"],"Type" );
			
		}
	}
	
	public void Btn_Buttons_RealMoney_NewCCBack()
	{
		lastState = DefinedVars.MenuState.Lobby;
		
		Debug.Log("Btn_Buttons_RealMoney_NewCCBack  numCreditCards" + numCreditCards);
		// numCreditCards decides where Back lands: the card list when at least one card exists,
		// otherwise the first-card screen.
		if(numCreditCards > 0)
		{
			currentState = DefinedVars.MenuState.CreditCard;
			CreditCard(true);
		}
		else
		{
			currentState = DefinedVars.MenuState.FirstCreditCard;
			FirstCreditCard(true);
		}
			
		NewCreditCard(false);
	}	
	
	public void onGetUser (System.Object response) 
	{
		Debug.Log ("onGetUser done, User = " + response.GetType() +" "+ response.ToString());
				
		// The response is treated as an existing account only when it is a User object; any other
		// response starts account creation with the Facebook id, password and email of
		// currentUser.
		if(response is User)
		{
			Debug.Log ("user already exists");
			sc_GuiManager.currentUser.IsConnectedToApp42 = true;
		}
		else
		{
			Debug.Log ("creating new user");
			SC_App42Kit.InitUser(sc_GuiManager.currentUser.FacebookId, sc_GuiManager.currentUser.UserPWD, sc_GuiManager.currentUser.UserEmail);
		}
	}
    
	public void onCreatedUserApp42(System.Object respond)
	{
		Debug.Log("onCreatedUserApp42 : " + respond.ToString());
		// Only the first creation callback changes state. It marks the App42 connection, and a
		// guest also enters register mode; later callbacks just log.
		if(!sc_GuiManager.currentUser.IsConnectedToApp42)
		{
			Debug.Log("sc_GuiManager.userConnection:" + sc_GuiManager.userConnection);
			sc_GuiManager.currentUser.IsConnectedToApp42 = true;
			if(sc_GuiManager.userConnection == DefinedVars.UserConnection.Guest)
				isInRegisterMode = true;
		}
		Debug.Log(respond);
	}
	
	public void OnExceptionFromApp42(Exception error)
	{
		Debug.Log("OnExceptionFromApp42: " + error.Message);
	}
		
	public void onConnectToAppWarp(ConnectEvent eventObj)
	{
		Debug.Log("onConnectToAppWarp "  + eventObj.getResult());
		// The room player count is reset on every connect result and then grows by one with each
		// successful OnJoinToRoom.
		sc_GuiManager.currentUser.NumberPlayersInRoom = 0;
		
		if(eventObj.getResult() == WarpResponseResultCode.SUCCESS)
		{
			setRoomProperties();
			Debug.Log("onConnectDone : " + eventObj.getResult());
			sc_GuiManager.currentUser.IsConnectedToAppWarp = true;
			// Only non-guest users join the lobby on connect; guests still move on to the currency
			// pick screen.
			if(sc_GuiManager.userConnection != DefinedVars.UserConnection.Guest)
				sc_AppWarpKit.JoinToLobby();
			lastState = DefinedVars.MenuState.Login;
            currentState = DefinedVars.MenuState.CurrencyPick;
			Loading(false);
			Currency_Pick(true);
		}
		else 
		{
			Debug.Log("onConnectDone failed: " + eventObj.getResult() +" connection: " + sc_GuiManager.userConnection);
			// A failed connect only sets the disconnected flag and leaves the current screen in
			// place.
			disconnected = true;
		}
	}
	
	IEnumerator ReconnectToAppWarp()
	{
		yield return new WaitForSeconds(2.0f);
		
		// Each run makes at most one attempt after a 2-second wait and counts it. With
		// connectTries at 3, runs at counts 0, 1 and 2 reconnect, and the fourth run resets the
		// counter and returns to the login menu.
		if(reconnectTriesCount < connectTries)
		{
			sc_AppWarpKit.connectToAppWarp(sc_GuiManager.currentUser.UserName);
			reconnectTriesCount++;
		}
		else
		{
			Debug.Log("ReconnectToAppWarp failed, connection: " + sc_GuiManager.userConnection);
			reconnectTriesCount = 0;
			currentState = DefinedVars.MenuState.Login;
			TurnOffMenus();
			Login(true);
		}
	}
	
	public void onDisconnectFromAppWarp(ConnectEvent eventObj)
	{
		Debug.Log("onDisconnectFromAppWarp " + eventObj.getResult());
		// The connection and room flags are cleared whatever the result code, so after any
		// disconnect event the user counts as out of both AppWarp and the room.
		sc_GuiManager.currentUser.IsConnectedToAppWarp = false;
		sc_GuiManager.currentUser.IsRoomCreated = false;
		sc_GuiManager.currentUser.IsConnectedToRoom = false;
		if(eventObj.getResult() == WarpResponseResultCode.SUCCESS)
			Debug.Log("onDisconnectDone : SUCCESS");
	}
		
	public void OnCreateRoomDone(RoomEvent eventObj)
	{
		Debug.Log("Room created, " + eventObj.getResult() + " room Owner " + eventObj.getData().getRoomOwner() +" "+ eventObj.getData().getRoomOwner() + " isSearchingForOpponent: "+     isSearchingForOpponent);
		// A created room is kept only while searching for an opponent; otherwise it is deleted at
		// once. When kept, this user becomes Host and joins the new room.
		if(isSearchingForOpponent)
		{
			Debug.Log("room id is:" + eventObj.getData().getId());
			sc_GuiManager.currentUser.CurrentUserState = DefinedVars.UserState.Host;
			sc_GuiManager.currentUser.IsRoomCreated = true;
			sc_GuiManager.currentUser.IsConnectedToRoom = true;
			sc_GuiManager.currentUser.RoomID = eventObj.getData().getId();
			sc_AppWarpKit.JoinToRoom(sc_GuiManager.currentUser.RoomID);
			if(SendUpdateAfterRoomCreation)
			{
				// The flag is cleared before sending, so the invitation goes out once per room.
				// "RoomId" is added with Add, which throws if privateUpdateDictionary already
				// holds that key; the recipient is taken from its "to" entry.
				SendUpdateAfterRoomCreation = false;
				privateUpdateDictionary.Add("RoomId", eventObj.getData().getId());
				sc_AppWarpKit.sendPrivateUpdate((string)privateUpdateDictionary["to"], DefinedVars.GetBytes(Json.Serialize(privateUpdateDictionary)));
			}
		}
		else
			sc_AppWarpKit.DeleteRoom(eventObj.getData().getId());
	}
	
	public void OnDeleteRoomDone(RoomEvent eventObj)
	{
		Debug.Log("OnDeleteRoomDone " + eventObj.getResult());
		// RoomID is cleared whatever the delete result is.
		sc_GuiManager.currentUser.RoomID = string.Empty;
	}
	
	public void onSubscribeToRoom(RoomEvent eventObj)
	{
		Debug.Log("onSubscribeToRoom " + eventObj.getResult());
		if(eventObj.getResult() == WarpResponseResultCode.SUCCESS)
		{
			Debug.Log("onSubscribeRoomDone : " + eventObj.getResult());
			// Only a non-host announces StartGame to the opponent once it has subscribed, so the
			// host learns that the joiner is ready.
			if(sc_GuiManager.currentUser.CurrentUserState != DefinedVars.UserState.Host)
				sc_AppWarpKit.sendPrivateUpdate(sc_GuiManager.currentUser.OpponentApp42Name, DefinedVars.GetBytes("{\"update\":\"StartGame\"}"));			
		}
	}
	public void onUnSubscribeToRoom(RoomEvent eventObj)
	{
		Debug.Log("onUnSubscribeToRoom " + eventObj.getResult());
		if(eventObj.getResult() == WarpResponseResultCode.SUCCESS)
			Debug.Log("onUnSubscribeRoomDone success");
	}
	
	public void OnJoinToRoom(RoomEvent eventObj)
	{
		Debug.Log("OnJoinToRoom " + eventObj.getResult());
		if(eventObj.getResult() == WarpResponseResultCode.SUCCESS)
		{
			sc_GuiManager.currentUser.IsConnectedToRoom = true;
			Debug.Log("onJoinRoomDone success: " + eventObj.getResult() + ", room ID: " + eventObj.getData().getId());
			sc_GuiManager.currentUser.CurrentRoomName = eventObj.getData().getName();
			// RegisterToRoom is given the stored RoomID, not the id from this event, so RoomID
			// must already have been set by room creation or by the caller before joining.
			sc_GuiManager.currentUser.NumberPlayersInRoom++;
			sc_AppWarpKit.RegisterToRoom(sc_GuiManager.currentUser.RoomID);
		}
		else
			Debug.Log("OnJoinToRoom, Failed to Join Room");
	}
}
