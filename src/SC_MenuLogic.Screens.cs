/*
 * Drives the menu and in-game screens of a Unity scene. Each panel has a method taking a bool that
 * switches its paired "Gui_" and "Input_" objects, found by name in sc_GuiManager.unityObjects,
 * and fills or resets the panel's texts when it opens. Flow is tracked through currentState and
 * lastState: TurnOffMenus and CheckState hide panels, while OnFinishedInitGameObjects,
 * StartWithBot and the Back button handler set the states and open the next screen. Several
 * toggles also reset shared fields, such as the waiting flags, the room search counters and the
 * form flags, so calling one to hide a panel changes more than what is visible.
 */
using UnityEngine;
using System;

public partial class SC_MenuLogic : MonoBehaviour
{
    /// <summary>
    /// Starts a game against the bot. It records the AI mode, subtracts the room bet, picks at
    /// random who moves first, fills in both player boxes, and sets up the board before the bot can
    /// move.
    /// </summary>
    private void StartWithBot()
    {
        sc_GuiManager.currentUser.GameStarted = true;
        sc_gameLogic.gameMode = DefinedVars.GameMode.AI;
        currentState = DefinedVars.MenuState.Game;
        lastState = DefinedVars.MenuState.Lobby;
        addedMoney = false;
        // Game(true) comes before TurnOffMenus. TurnOffMenus never touches the "Gui_Game" root, so
        // the board stays visible while every menu panel is hidden.
        Game(true);
        TurnOffMenus();

        // Random.Range with int arguments excludes the upper bound, so this returns 0 or 1, giving
        // each side an even chance to start.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            shouldStartGame = true;
        }
        else
        {
            shouldStartGame = false;
        }

        // The opponent name comes from botsData and must be a string, or the cast throws before
        // the bet is taken.
        sc_GuiManager.currentUser.Opponent = (string)botsData["Name"];

        // The bet is subtracted as soon as the bot game starts, before any move is made.
        UpdateUserCurrency(sc_GuiManager.currentUser.RoomBet, SC_DataBaseKit.CurrencyAction.Subtraction);

        if (shouldStartGame)
        {
            sc_GuiManager.currentUser.IsMyTurn = true;
            // Black always moves first. Whoever starts is given Black: the player in this branch,
            // and the bot in the else branch below.
            sc_gameLogic.CurrentTurn = DefinedVars.GameSide.Black;
            sc_GuiManager.unityObjects["SC_GameLogic"].GetComponent<SC_GameLogic>().playerGameSide = DefinedVars.GameSide.Black;
            sc_GuiManager.unityObjects["SC_GameLogic"].GetComponent<SC_GameLogic>().aiGameSide = DefinedVars.GameSide.Red;

            // Animation 0 is played on the box of the side that moves first and animation 1 on the
            // other. The else branch swaps them.
            sc_GuiManager.unityObjects["View_PlayerBox"].GetComponent<PackedSprite>().PlayAnim(0);
            sc_GuiManager.unityObjects["View_OpponentBox"].GetComponent<PackedSprite>().PlayAnim(1);

            sc_GuiManager.unityObjects["View_PlayerTurnBox"].SetActive(true);
            sc_GuiManager.unityObjects["View_OpponentTurnBox"].SetActive(false);

        }
        else
        {
            sc_GuiManager.currentUser.IsMyTurn = false;
            sc_gameLogic.CurrentTurn = DefinedVars.GameSide.Black;
            sc_GuiManager.unityObjects["SC_GameLogic"].GetComponent<SC_GameLogic>().playerGameSide = DefinedVars.GameSide.Red;
            sc_GuiManager.unityObjects["SC_GameLogic"].GetComponent<SC_GameLogic>().aiGameSide = DefinedVars.GameSide.Black;

            sc_GuiManager.unityObjects["View_PlayerBox"].GetComponent<PackedSprite>().PlayAnim(1);
            sc_GuiManager.unityObjects["View_OpponentBox"].GetComponent<PackedSprite>().PlayAnim(0);

            sc_GuiManager.unityObjects["View_PlayerTurnBox"].SetActive(false);
            sc_GuiManager.unityObjects["View_OpponentTurnBox"].SetActive(true);
        }

        // Only the Facebook and Guest connections set a picture and name. Any other connection
        // leaves the previous values on the Black box.
        if (sc_GuiManager.userConnection == DefinedVars.UserConnection.Facebook)
        {
            sc_GuiManager.unityObjects["Gui_BlackPic"].GetComponent<MeshRenderer>().material.mainTexture = userFacebookTexture;
            sc_GuiManager.unityObjects["View_PlayerTurnBox_Name"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.FacebookName;
        }
        else if (sc_GuiManager.userConnection == DefinedVars.UserConnection.Guest)
        {
            sc_GuiManager.unityObjects["Gui_BlackPic"].GetComponent<MeshRenderer>().material.mainTexture = userGuestTexture;
            sc_GuiManager.unityObjects["View_PlayerTurnBox_Name"].GetComponent<SpriteText>().Text = "Guest";
        }

        sc_GuiManager.unityObjects["Gui_RedPic"].GetComponent<MeshRenderer>().material.mainTexture = OpponentPic;
        sc_GuiManager.unityObjects["View_OpponentBox_Name"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.Opponent;

        sc_GuiManager.unityObjects["Gui_Game_Money_Text"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.RoomBet.ToString() + "$";

        // The board is set up with the turn time and rules before the bot coroutine below starts,
        // so the bot's first move runs on an initialised board.
        sc_GuiManager.unityObjects["SC_GameLogic"].GetComponent<SC_GameLogic>().InitStartGame(actualTurnTimeForPlayer, GameRules);

        // When the player starts, nothing happens here and the game waits for the player's input.
        // When the bot starts, its turn runs as a coroutine.
        if (!sc_GuiManager.currentUser.IsMyTurn)
        {
            StartCoroutine(sc_gameLogic.AITurn());
        }
    }

    /// <summary>
    /// Hides every listed panel that is still active but does not match currentState. It never
    /// opens the panel for currentState, so the caller must do that. Panels not listed here, such
    /// as Draw, Chat, Surrender and the challenge panels, are left as they are.
    /// </summary>
    public void CheckState()
    {
        if (currentState != DefinedVars.MenuState.InApp && sc_GuiManager.unityObjects["Gui_InApp"].activeSelf)
        {
            InApp(false);
        }
        if (currentState != DefinedVars.MenuState.GameMenu && sc_GuiManager.unityObjects["Gui_GameMenu"].activeSelf)
        {
            GameMenu(false);
        }
        // Skipping Loading when ignoreLoading is set keeps the loading panel on screen even after
        // currentState has moved on. Hiding it would also clear the waiting flags and the search
        // flag.
        if (!ignoreLoading && currentState != DefinedVars.MenuState.Loading && sc_GuiManager.unityObjects["Gui_Loading"].activeSelf)
        {
            Loading(false);
        }
        if (currentState != DefinedVars.MenuState.Login && sc_GuiManager.unityObjects["Gui_Login"].activeSelf)
        {
            Login(false);
        }
        if (currentState != DefinedVars.MenuState.Lobby && sc_GuiManager.unityObjects["Gui_Lobby"].activeSelf)
        {
            Lobby(false);
        }
        if (currentState != DefinedVars.MenuState.FriendsLounge && sc_GuiManager.unityObjects["Gui_FriendsLounge"].activeSelf)
        {
            FriendsLounge(false);
        }
        if (currentState != DefinedVars.MenuState.InviteFriends && sc_GuiManager.unityObjects["Gui_InviteFriends"].activeSelf)
        {
            InviteFriends(false);
        }
        if (currentState != DefinedVars.MenuState.PlayRequests && sc_GuiManager.unityObjects["Gui_PlayRequests"].activeSelf)
        {
            PlayRequests(false);
        }
        if (currentState != DefinedVars.MenuState.Rematch && sc_GuiManager.unityObjects["Gui_Rematch"].activeSelf)
        {
            Rematch(false);
        }
        if (currentState != DefinedVars.MenuState.DoubleTheBet && sc_GuiManager.unityObjects["Gui_Double_The_Bet"].activeSelf)
        {
            DoubleTheBet(false);
        }
        if (currentState != DefinedVars.MenuState.CurrencyPick && sc_GuiManager.unityObjects["Gui_Currency_Pick"].activeSelf)
        {
            Currency_Pick(false);
        }
        // The EmailLoggin state is the one that owns the real-currency login panel.
        if (currentState != DefinedVars.MenuState.EmailLoggin && sc_GuiManager.unityObjects["Gui_Real_Currency_Login"].activeSelf)
        {
            Real_Currency_Login(false);
        }
        if (currentState != DefinedVars.MenuState.GameOver && sc_GuiManager.unityObjects["Gui_Game_Over"].activeSelf)
        {
            GameOver(false);
        }
        if (currentState != DefinedVars.MenuState.Credits && sc_GuiManager.unityObjects["Gui_Credits"].activeSelf)
        {
            Credits(false);
        }
        if (currentState != DefinedVars.MenuState.NotEnoughMoney && sc_GuiManager.unityObjects["Gui_Not_Enough_Money"].activeSelf)
        {
            NotEnoughMoney(false);
        }
        if (currentState != DefinedVars.MenuState.Register && sc_GuiManager.unityObjects["Gui_Register"].activeSelf)
        {
            Register(false);
        }
        if (currentState != DefinedVars.MenuState.CreditCard && sc_GuiManager.unityObjects["Gui_CreditCard"].activeSelf)
        {
            CreditCard(false);
        }
        if (currentState != DefinedVars.MenuState.NewCreditCard && sc_GuiManager.unityObjects["Gui_NewCreditCard"].activeSelf)
        {
            NewCreditCard(false);
        }
        if (currentState != DefinedVars.MenuState.FirstCreditCard && sc_GuiManager.unityObjects["Gui_FirstCreditCard"].activeSelf)
        {
            FirstCreditCard(false);
        }
    }

    /// <summary>
    /// First entry after the scene objects are set up. It hides everything, sets the state to
    /// Loading with nothing to go back to, and opens the loading screen.
    /// </summary>
    public void OnFinishedInitGameObjects()
    {
        Debug.Log("SC_MenuLogic");
        TurnOffMenus();

        lastState = DefinedVars.MenuState.Default;
        currentState = DefinedVars.MenuState.Loading;

        sc_GuiManager.unityObjects["Gui_PopUpMessage"].SetActive(false);
        sc_GuiManager.unityObjects["Input_MatchedFriends"].SetActive(false);

        // Setting this before Loading(true) makes that call hide the Back button once, as long as
        // loadingType is Loading. The flag is then cleared, so later loading screens keep Back
        // visible.
        startingLoading = true;

        // Game(false) also resets both player pictures to the guest texture and clears the chat
        // text.
        Game(false);
        Loading(true);
    }
    
    /// <summary>
    /// Hides every menu and popup panel but not the game root, which only Game(false) hides. Some
    /// of these calls have side effects: Loading(false) clears the waiting flags and shows the Back
    /// button again, Lobby(false) resets the room search counters and IsConnectedToRoom, and
    /// Register(false) clears the form flags.
    /// </summary>
    public void TurnOffMenus()
    {
        Debug.Log("TurnOffMenus");

        sc_GuiManager.unityObjects["Input_MatchedFriends"].SetActive(false);

        FriendsLounge(false);
        GameMenu(false);
        Loading(false);
        Lobby(false);
        InApp(false);
        Login(false);
        Currency_Pick(false);
        Real_Currency_Login(false);
        GameOver(false);
        Rematch(false);
        DoubleTheBet(false);
        Credits(false);
        NotEnoughMoney(false);
        Draw(false);
        DrawConfirm(false);
        Surrender(false);
        Chat(false);
        Register(false);
        FirstCreditCard(false);
        CreditCard(false);
        NewCreditCard(false);
        PlayInvitation(false);
        PlayRequests(false);
        InviteFriends(false);
        Challenge(false);
        AcceptChallenge(false);
        DeleteConfirm(false);

        // Logout is hidden last, after all other panels.
        Logout(false);
    }

    /// <summary>
    /// When shown, the profile picture always uses the Facebook texture, whatever the connection
    /// type.
    /// </summary>
    public void Logout(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Logout"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Logout"].SetActive(_IsActive);

        if (_IsActive)
        {
            sc_GuiManager.unityObjects["Gui_Logout_ProfilePic"].GetComponent<MeshRenderer>().material.mainTexture = userFacebookTexture;
        }
    }

    public void DeleteConfirm(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_DeleteConfirm"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_DeleteConfirm"].SetActive(_IsActive);

        if (_IsActive)
        {
            // deleteSelected must be a valid index into _PulledMailList whenever this panel is
            // shown.
            sc_GuiManager.unityObjects["Gui_DeleteConfirm_MoneyTxt"].GetComponent<SpriteText>().Text = _PulledMailList[deleteSelected].betAmount + "$";
        }
    }

    /// <summary>
    /// acceptChallengeSelected indexes both _PulledMailList and PlayRequestsFacebook, so the two
    /// lists must stay aligned item for item. Input_DeleteConfirm_Yes keeps them aligned by
    /// removing the same index from each.
    /// </summary>
    public void AcceptChallenge(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_AcceptChallenge"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_AcceptChallenge"].SetActive(_IsActive);

        if (_IsActive)
        {
            sc_GuiManager.unityObjects["Gui_AcceptChallenge_MoneyTxt"].GetComponent<SpriteText>().Text = _PulledMailList[acceptChallengeSelected].betAmount + "$";
            sc_GuiManager.unityObjects["Gui_AcceptChallenge_ProfilePic"].GetComponent<MeshRenderer>().material.mainTexture = PlayRequestsFacebook[acceptChallengeSelected].picture;
        }
    }
	
    /// <summary>
    /// The picture comes from InstalledFacebook at challengeSelected. Each time the panel opens, a
    /// new ManageSlider coroutine is started; hiding the panel does not stop it.
    /// </summary>
    public void Challenge(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Challenge"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Challenge"].SetActive(_IsActive);

        if (_IsActive)
        {
            sc_GuiManager.unityObjects["Gui_Challenge_ProfilePic"].GetComponent<MeshRenderer>().material.mainTexture = InstalledFacebook[challengeSelected].picture;
            StartCoroutine(ManageSlider());
        }
    }
	
    /// <summary>
    /// On opening, the matched-friends input and this panel's popup are hidden, so no leftover
    /// popup from an earlier visit shows up.
    /// </summary>
    public void FriendsLounge(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_FriendsLounge"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_FriendsLounge"].SetActive(_IsActive);
        if (_IsActive)
        {
            sc_GuiManager.unityObjects["Input_MatchedFriends"].SetActive(false);
            sc_GuiManager.unityObjects["Gui_FriendsLounge_PopUpMessage"].SetActive(false);
        }
    }

    public void PlayInvitation(bool _IsActive)
    {
        Debug.Log("PlayInvitation: " + _IsActive);

        sc_GuiManager.unityObjects["Gui_PlayInvitation"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_PlayInvitation"].SetActive(_IsActive);
    }
	
    public void PlayRequests(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_PlayRequests"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_PlayRequests"].SetActive(_IsActive);
        if (_IsActive)
        {
            sc_GuiManager.unityObjects["Input_MatchedFriends"].SetActive(false);
            sc_GuiManager.unityObjects["Gui_PlayRequests_PopUpMessage"].SetActive(false);
        }
    }
	
    public void InviteFriends(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_InviteFriends"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_InviteFriends"].SetActive(_IsActive);
        if (_IsActive)
        {
            sc_GuiManager.unityObjects["Input_MatchedFriends"].SetActive(false);
            sc_GuiManager.unityObjects["Gui_InviteFriends_PopUpMessage"].SetActive(false);
        }
    }
	
    /// <summary>
    /// TotalCash_Text and ErrorMessage are shared with CreditCard, and ErrorMessage is also shared
    /// with FirstCreditCard. Hiding any of the three clears the same error text.
    /// </summary>
    public void NewCreditCard(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_NewCreditCard"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_NewCreditCard"].SetActive(_IsActive);
        if (_IsActive)
        {
            sc_GuiManager.unityObjects["TotalCash_Text"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.RealCurrency.ToString() + "$";
            // The email is read from realMoney_UserDetails, which must hold an "Email" entry by
            // the time this panel opens.
            sc_GuiManager.unityObjects["CC_Email"].GetComponent<SpriteText>().Text = realMoney_UserDetails["Email"];

            sc_GuiManager.unityObjects["BG_Text"].GetComponent<SpriteText>().Text = " Payment are Secure & we will never\n  charge you without your consent";
        }
        else
        {
            sc_GuiManager.unityObjects["ErrorMessage"].GetComponent<SpriteText>().Text = String.Empty;
        }
    }
	
    public void FirstCreditCard(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_FirstCreditCard"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_FirstCreditCard"].SetActive(_IsActive);
        if (_IsActive)
        {
            sc_GuiManager.unityObjects["First_TotalCash_Text"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.RealCurrency.ToString() + "$";
        }
        else
        {
            sc_GuiManager.unityObjects["ErrorMessage"].GetComponent<SpriteText>().Text = String.Empty;
        }
    }

    public void CreditCard(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_CreditCard"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_CreditCard"].SetActive(_IsActive);

        if (_IsActive)
        {
            sc_GuiManager.unityObjects["TotalCash_Text"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.RealCurrency.ToString() + "$";
        }
        else
        {
            sc_GuiManager.unityObjects["ErrorMessage"].GetComponent<SpriteText>().Text = String.Empty;
        }
    }

    /// <summary>
    /// Resets the form on both show and hide: the error labels are hidden, the email and password
    /// fields show their placeholder labels, the repeat field is emptied, and all three validation
    /// flags are cleared, so the form must be filled in again.
    /// </summary>
    public void Register(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Register"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Register"].SetActive(_IsActive);

        sc_GuiManager.unityObjects["Gui_Register_Incorrect"].SetActive(false);
        sc_GuiManager.unityObjects["Gui_Register_ConnectionError"].SetActive(false);
        sc_GuiManager.unityObjects["Gui_Register_EmailExists"].SetActive(false);
        sc_GuiManager.unityObjects["Gui_Register_PasswordsNotMatched"].SetActive(false);
        sc_GuiManager.unityObjects["Input_Register_Email_Text"].GetComponent<SpriteText>().Text = "Email";
        sc_GuiManager.unityObjects["Input_Register_Password_Text"].GetComponent<SpriteText>().Text = "Password";
        sc_GuiManager.unityObjects["Input_Register_RePassword_Text"].GetComponent<SpriteText>().Text = String.Empty;

        emailOk = false;
        passOk = false;
        rePassOk = false;
    }
	
    /// <summary>
    /// On opening, any pending rematch, draw or double-the-bet request is dropped, and the rematch
    /// and double buttons are shown only when the opponent can still answer.
    /// </summary>
    public void GameOver(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Game_Over"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Game_Over"].SetActive(_IsActive);
        if (_IsActive)
        {
            waitingForDoubleTheBetResponce = false;
            waitingForDrawResponce = false;
            waitingForRematchResponce = false;

            if (sc_gameLogic.gameMode == DefinedVars.GameMode.Multiplayer)
            {
                Debug.Log("Players in room: " + sc_GuiManager.currentUser.NumberPlayersInRoom);
                // For example, with NumberPlayersInRoom at 1 the "opponent left" note is shown and
                // both offer buttons are hidden. At 2 or more the buttons come back.
                if (sc_GuiManager.currentUser.NumberPlayersInRoom < 2)
                {
                    sc_GuiManager.unityObjects["Gui_Game_Over_Opponent_Left"].SetActive(true);
                    sc_GuiManager.unityObjects["Input_Game_Over_Rematch"].SetActive(false);
                    sc_GuiManager.unityObjects["Input_Game_Over_Double_The_Bet"].SetActive(false);
                }
                else
                {
                    sc_GuiManager.unityObjects["Gui_Game_Over_Opponent_Left"].SetActive(false);
                    sc_GuiManager.unityObjects["Input_Game_Over_Rematch"].SetActive(true);
                    sc_GuiManager.unityObjects["Input_Game_Over_Double_The_Bet"].SetActive(true);
                }
            }

            else if (sc_gameLogic.gameMode == DefinedVars.GameMode.AI)
            {
                sc_GuiManager.unityObjects["Gui_Game_Over_Opponent_Left"].SetActive(false);
                sc_GuiManager.unityObjects["Input_Game_Over_Rematch"].SetActive(true);
                sc_GuiManager.unityObjects["Input_Game_Over_Double_The_Bet"].SetActive(true);
            }

            sc_GuiManager.unityObjects["Gui_Game_Over_MoneyTxt"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.RoomBet.ToString() + "$";
        }
    }
	
    public void GameMenu(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_GameMenu"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_GameMenu"].SetActive(_IsActive);
    }
	
    /// <summary>
    /// The search timer restarts on both show and hide. loadingType picks which animation plays,
    /// and which flags are set, while the panel is open.
    /// </summary>
    public void Loading(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Loading"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Loading"].SetActive(_IsActive);
        timeSearchedForOpponent = 0;

        if (_IsActive)
        {
            // The three loadingType checks are separate ifs, but each compares against a different
            // value, so at most one of them runs. Animations 0, 1 and 2 match Loading, Searching
            // and WaitingForOpponent.
            if (loadingType == DefinedVars.LoadingType.Loading)
            {
                sc_GuiManager.unityObjects["Gui_Loading_Loading"].GetComponent<PackedSprite>().PlayAnim(0);

                if (startingLoading)
                {
                    startingLoading = false;
                    sc_GuiManager.unityObjects["Input_Loading_Back"].SetActive(false);
                }
            }

            if (loadingType == DefinedVars.LoadingType.Searching)
            {
                // Only the Searching type marks a search as running. The hide branch below clears
                // it.
                isSearchingForOpponent = true;
                sc_GuiManager.unityObjects["Gui_Loading_Loading"].GetComponent<PackedSprite>().PlayAnim(1);
            }

            if (loadingType == DefinedVars.LoadingType.WaitingForOpponent)
            {
                sc_GuiManager.unityObjects["Gui_Loading_Loading"].GetComponent<PackedSprite>().PlayAnim(2);
            }
        }

        else
        {
            // Hiding the panel always brings the Back button back and clears every waiting flag.
            // Code that needs those flags must read them before calling Loading(false).
            sc_GuiManager.unityObjects["Input_Loading_Back"].SetActive(true);

            waitingForRematchResponce = false;
            waitingForDrawResponce = false;
            waitingForDoubleTheBetResponce = false;
            isSearchingForOpponent = false;
        }
    }
	
    /// <summary>
    /// The room search counters, IsConnectedToRoom and the error text reset on both show and hide,
    /// so each visit to the lobby starts a new search.
    /// </summary>
    public void Lobby(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Lobby"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Lobby"].SetActive(_IsActive);

        timesLookedForRoom = 0;
        StopLookingAndCreate = false;
        sc_GuiManager.currentUser.IsConnectedToRoom = false;
        sc_GuiManager.unityObjects["Gui_Lobby_Error"].GetComponent<SpriteText>().Text = String.Empty;

        if (_IsActive)
        {
            // The opponent picture is reset to the guest texture taken from "Gui_GuestPic".
            // StartWithBot later puts this texture on the Red box.
            OpponentPic = (Texture2D)sc_GuiManager.unityObjects["Gui_GuestPic"].GetComponent<MeshRenderer>().material.mainTexture;

            if (sc_GuiManager.userConnection == DefinedVars.UserConnection.Facebook)
            {
                // Only Facebook users have mail pulled, using their id and current currency state.
                // Guests get no play requests.
                sc_DataBaseKit.PullMail(sc_GuiManager.currentUser.FacebookId,"Checkers4Friends", sc_GuiManager.currentUser.CurState.ToString());
            }

            ResetGameVars();

            // The balance shown follows the currency state: real currency for RealCurrency, and
            // virtual currency for any other state.
            if (sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.RealCurrency)
            {
                sc_GuiManager.unityObjects["Gui_Lobby_MoneyTxt"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.RealCurrency.ToString();
                sc_GuiManager.unityObjects["Gui_Lobby_MoneyTxt"].GetComponent<SpriteText>().Text += "$";
            }
            else
            {
                sc_GuiManager.unityObjects["Gui_Lobby_MoneyTxt"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.VirtualCurrency.ToString();
                sc_GuiManager.unityObjects["Gui_Lobby_MoneyTxt"].GetComponent<SpriteText>().Text += "$";
            }
        }
    }
	
    public void Login(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Login"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Login"].SetActive(_IsActive);

        if (_IsActive)
        {
            ResetVars();
        }
    }
	
    public void InApp(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_InApp"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_InApp"].SetActive(_IsActive);
        if (_IsActive)
        {
            sc_GuiManager.unityObjects["Gui_InApp_Money_Text"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.VirtualCurrency.ToString() + "$";
        }
    }
	
    /// <summary>
    /// Shows or hides the board. On showing, the new-chat indicator is stopped and the speaker
    /// button is synced with the stored mute setting. On hiding, the players' pictures and chat are
    /// reset. Chat, Draw and Surrender are closed either way.
    /// </summary>
    public void Game(bool _IsActive)
    {
        //Stopping the red chat lamp
        if (_IsActive)
        {
            // The lamp's colour alpha is set to zero as well as stopping the animation, because
            // stopping it alone could leave it frozen while visible.
            sc_GuiManager.unityObjects["Input_Game_NewChatRecieved"].GetComponent<NewChatAnim>().animColor.a = 0f;
            sc_GuiManager.unityObjects["Input_Game_NewChatRecieved"].GetComponent<Animation>().Stop();

            // Only the exact string "false" counts as unmuted and gives state 1. Any other stored
            // value, including a missing one, gives state 0.
            if (GetPlayerPrefs("Muted").Equals("false"))
            {
                sc_GuiManager.unityObjects["Controller_Btn_Speakers"].GetComponent<UIStateToggleBtn>().SetState(1);
            }
            else
            {
                sc_GuiManager.unityObjects["Controller_Btn_Speakers"].GetComponent<UIStateToggleBtn>().SetState(0);
            }
        }

        else //IF GAME GOT SHUTTED DOWN
        {
            sc_GuiManager.unityObjects["Gui_RedPic"].GetComponent<MeshRenderer>().material.mainTexture = userGuestTexture;
            sc_GuiManager.unityObjects["Gui_BlackPic"].GetComponent<MeshRenderer>().material.mainTexture = userGuestTexture;

            sc_GuiManager.unityObjects["Gui_Chat_Text"].GetComponent<SpriteText>().Text = String.Empty;
            // The chat button goes back to state 1 so the next game starts with the button at its
            // default state.
            sc_GuiManager.unityObjects["Controller_Btn_Chat"].GetComponent<UIStateToggleBtn>().SetState(1);
        }

        Chat(false);
        Draw(false);
        Surrender(false);

        sc_GuiManager.unityObjects["Gui_Game"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Game"].SetActive(_IsActive);

    }
	
    public void Credits(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Credits"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Credits"].SetActive(_IsActive);
    }
	
    public void Currency_Pick(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Currency_Pick"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Currency_Pick"].SetActive(_IsActive);
    }
	
    /// <summary>
    /// The fields are reset to their placeholder labels whether the panel is being shown or hidden.
    /// </summary>
    public void Real_Currency_Login(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Real_Currency_Login_Incorrect"].SetActive(false);
        sc_GuiManager.unityObjects["Input_Real_Currency_Login_Email_Text"].GetComponent<SpriteText>().Text = "Email";
        sc_GuiManager.unityObjects["Input_Real_Currency_Login_Password_Text"].GetComponent<SpriteText>().Text = "Password";

        sc_GuiManager.unityObjects["Gui_Real_Currency_Login"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Real_Currency_Login"].SetActive(_IsActive);
    }
	
    /// <summary>
    /// Shows the current room bet. Rematch and DoubleTheBet both read RoomBet when they open, so a
    /// changed bet appears only the next time they are opened.
    /// </summary>
    public void Rematch(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Rematch"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Rematch"].SetActive(_IsActive);
        if (_IsActive)
        {
            sc_GuiManager.unityObjects["Gui_Rematch_Money_Text"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.RoomBet.ToString();
            sc_GuiManager.unityObjects["Gui_Rematch_Money_Text"].GetComponent<SpriteText>().Text += "$";
        }
    }
	
    public void DoubleTheBet(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Double_The_Bet"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Double_The_Bet"].SetActive(_IsActive);
        if (_IsActive)
        {
            sc_GuiManager.unityObjects["Gui_Double_The_Bet_Money_Text"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.RoomBet.ToString();
            sc_GuiManager.unityObjects["Gui_Double_The_Bet_Money_Text"].GetComponent<SpriteText>().Text += "$";
        }
    }
	
    public void NotEnoughMoney(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Not_Enough_Money"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Not_Enough_Money"].SetActive(_IsActive);
    }
    
    public void Draw(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Draw"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Draw"].SetActive(_IsActive);
    }
    
    public void DrawConfirm(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_DrawConfirm"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_DrawConfirm"].SetActive(_IsActive);
    }
    
    public void Surrender(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Surrender"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Surrender"].SetActive(_IsActive);
    }
    public void Chat(bool _IsActive)
    {
        sc_GuiManager.unityObjects["Gui_Chat"].SetActive(_IsActive);
        sc_GuiManager.unityObjects["Input_Chat"].SetActive(_IsActive);
    }

    /// <summary>
    /// Handles the Back button on the loading screen. It returns to lastState, undoes whatever that
    /// screen started, such as a room, a lobby join or a pending request, and then hides the
    /// loading panel.
    /// </summary>
    public void Input_Loading_BackLogic()
    {
        Debug.Log("Input_Loading_BackLogic " + lastState);
        //Sound effect
        sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");

        // The current state is restored first; the loading panel is hidden after the cases below,
        // which read the waiting flags that hiding it clears. Each case sets which screen Back
        // will return to next time.
        currentState = lastState;
        // Any lastState not listed here, including Default, only restores currentState and hides
        // the loading panel, without opening a screen.
        switch (lastState)
        {
            case DefinedVars.MenuState.CurrencyPick:
                lastState = DefinedVars.MenuState.Login;
                Currency_Pick(true);

                break;

            case DefinedVars.MenuState.Register:
                lastState = DefinedVars.MenuState.EmailLoggin;
                Register(true);

                break;

            // Login leaves lastState as it was. Opening Login(true) also calls ResetVars.
            case DefinedVars.MenuState.Login:
                Login(true);
                break;
                
            case DefinedVars.MenuState.Lobby:
                lastState = DefinedVars.MenuState.CurrencyPick;
                Lobby(true);
                // The room is deleted on the server using the stored id before the id is cleared.
                // Clearing it first would send an empty id.
                sc_AppWarpKit.DeleteRoom(sc_GuiManager.currentUser.RoomID);
                sc_GuiManager.currentUser.RoomID = String.Empty;
                sc_GuiManager.currentUser.IsConnectedToRoom = false;
                sc_GuiManager.currentUser.CurrentUserState = DefinedVars.UserState.Client;
                break;

            case DefinedVars.MenuState.GameMenu:
                lastState = DefinedVars.MenuState.Lobby;
                timeSearchedForOpponent = 0;
                sc_GuiManager.currentUser.IsConnectedToRoom = false;
                // The user goes back to the lobby and all room search state is reset, so the next
                // search starts with no room and zero attempts.
                sc_AppWarpKit.JoinToLobby();
                sc_GuiManager.currentUser.IsRoomCreated = false;
                sc_GuiManager.currentUser.RoomID = String.Empty;
                shouldStartGame = false;
                timesLookedForRoom = 0;
                GameMenu(true);
                break;

            case DefinedVars.MenuState.FriendsLounge:
                lastState = DefinedVars.MenuState.CurrencyPick;
                FriendsLounge(true);
                break;

            case DefinedVars.MenuState.GameOver:
                // Each pending request is cancelled by sending the opponent a private update. Both
                // flags can be set, in which case both cancel messages are sent.
                if(waitingForDoubleTheBetResponce)
                {
                    waitingForDoubleTheBetResponce = false;
                    sc_AppWarpKit.sendPrivateUpdate(sc_GuiManager.currentUser.OpponentApp42Name, DefinedVars.GetBytes("{\"update\":\"CancelDoubleTheBet\"}"));
                }
                if(waitingForRematchResponce)
                {
                    waitingForRematchResponce = false;
                    sc_AppWarpKit.sendPrivateUpdate(sc_GuiManager.currentUser.OpponentApp42Name, DefinedVars.GetBytes("{\"update\":\"CancelRematch\"}"));
                }
                lastState = DefinedVars.MenuState.Lobby;
                GameOver(true);
                break;
        }
        // This runs last because it clears the waiting flags read above.
        Loading(false);
    }

    /// <summary>
    /// Order: set the state, log out of Facebook, hide every panel, then open Login, which also
    /// resets its fields through ResetVars. With lastState at Default, Back on a later loading
    /// screen has no screen to return to.
    /// </summary>
    public void Input_Logout_Logout()
    {
        Debug.Log("Input_Logout_Logout");
        //Sound effect
        sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
        currentState = DefinedVars.MenuState.Login;
        lastState = DefinedVars.MenuState.Default;
        FacebookKit.Logout();
        TurnOffMenus();
        Login(true);
    }

    public void Input_Logout_Cancel()
    {
        Debug.Log("Input_Logout_Cancel");
        //Sound effect
        sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Click");
        Logout(false);
    }

    /// <summary>
    /// Deletes the selected play request from the on-screen list, the server mail, the Facebook
    /// entry and the pulled mail list, all at index deleteSelected, so the three lists stay
    /// aligned.
    /// </summary>
    public void Input_DeleteConfirm_Yes()
    {
        _PlayRequestsList.RemoveItem(deleteSelected, true, true);

        // The mail id is read here, before the RemoveAt below removes that entry.
        sc_DataBaseKit.DeleteMail(sc_GuiManager.currentUser.FacebookId, _PulledMailList[deleteSelected].id, "Checkers4Friends");
        PlayRequestsFacebook.RemoveAt(deleteSelected);
        _PulledMailList.RemoveAt(deleteSelected);

        // Items after the removed one each move down one place and are renamed to match. For
        // example, with 4 items and index 1 deleted, the old items 2 and 3 become "1" and "2".
        for (int i = deleteSelected; i < _PlayRequestsList.Count; i++)
        {
            _PlayRequestsList.GetItem(i).gameObject.name = i.ToString();
        }

        DeleteConfirm(false);
    }

    /// <summary>
    /// Closes the prompt and leaves the lists and deleteSelected as they were.
    /// </summary>
    public void Input_DeleteConfirm_No()
    {
        DeleteConfirm(false);
    }
}
