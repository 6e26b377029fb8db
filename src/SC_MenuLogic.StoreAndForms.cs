/*
 * Handles the menu's payment, in-app store, account and text-entry flows on SC_MenuLogic, mostly
 * by forwarding to sc_DataBaseKit and then updating labels looked up by name in
 * sc_GuiManager.unityObjects. Deposit and card results arrive as success flags; these move between
 * the credit card, new card and lobby screens and drop card fields from realMoney_UserDetails. The
 * store purchase callbacks share ignoreLoading, startingLoading and the loading overlay: the start
 * callback sets them, and the purchase, cancel and error callbacks clear them. Keyboard input is
 * routed by keyboardState into labels and into the emailOk, passOk and rePassOk flags that
 * isReadyToRegister reads, while card input is checked by CheckIfValid through IsCorrectNumber and
 * IsDateCorrect.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Soomla.Store;
using System.Collections;

public partial class SC_MenuLogic : MonoBehaviour {

  /// <summary>
  /// Called when the deposit functions is finishing.
  /// </summary>
  /// <param name="isSuccess">If set to <c>true</c> this method indicates that the payment was successful.</param>
  public void OnDepositMoney(bool isSuccess)
  {
    Debug.Log("OnDepositMoneyisSuccess : " + isSuccess);
    if (isSuccess)
    {
      // int.Parse throws if Amount is missing or not a whole number; UpdateUserCurrency credits
      // the virtual or the real balance according to the user's CurState.
      this.UpdateUserCurrency(int.Parse(realMoney_UserDetails["Amount"]), SC_DataBaseKit.CurrencyAction.Addition);
      this.sc_GuiManager.unityObjects["TotalCash_Text"].GetComponent<SpriteText>().Text = this.sc_GuiManager.currentUser.RealCurrency.ToString() + "$";
      // Moves to the lobby, storing CurrencyPick as the previous state, and hides the credit card
      // screen.
      this.lastState = DefinedVars.MenuState.CurrencyPick;
      this.currentState = DefinedVars.MenuState.Lobby;
      this.Lobby(true);
      this.CreditCard(false);
      // Card fields and Amount are removed so the next deposit starts without them; the Email
      // entry stays because OnCreditCardInsert reads it.
      realMoney_UserDetails.Remove("CC_CVC");
      realMoney_UserDetails.Remove("CC_Number");
      realMoney_UserDetails.Remove("CC_Exp");
      realMoney_UserDetails.Remove("CC_FullName");
      realMoney_UserDetails.Remove("Amount");
    }
    else
    {
      // Show message to user insertTransaction failed 
      this.sc_GuiManager.unityObjects["ErrorMessage"].GetComponent<SpriteText>().Text = "Deposit Error";
      // Turns the colliders of the Input_CreditCard children back on so the form can be submitted
      // again.
      this.ChangeBackGroundButtonsState("Input_CreditCard", true);
    }
  }

  /// <summary>
  /// On success, reloads the stored cards for realMoney_UserDetails["Email"] and switches from the
  /// new-card form to the card list; on failure, shows an error and re-enables the new-card form's
  /// buttons.
  /// </summary>
  public void OnCreditCardInsert(bool isSuccess)
  {
    Debug.Log("OnCreditCardInsertisSuccess : " + isSuccess);
    if (isSuccess)
    {
      this.sc_DataBaseKit.GetCreditCards(realMoney_UserDetails["Email"]);
      this.lastState = DefinedVars.MenuState.Lobby;
      this.currentState = DefinedVars.MenuState.CreditCard;
      this.CreditCard(true);
      this.NewCreditCard(false);
    }
    else
    {
      // Show message to user insertTransaction failed 
      this.sc_GuiManager.unityObjects["ErrorMessage"].GetComponent<SpriteText>().Text = "InsertCredit Error";
      this.ChangeBackGroundButtonsState("Input_NewCreditCard", true);
    }
  }

  public void OnMarketPurchase(PurchasableVirtualItem pvi,
      string purchaseToken, string payload) {
    Debug.Log("OnMarketPurchase: virtualItemName " + pvi.Name +
              ", purchaseToken " + purchaseToken + " payload: " + payload);
    // Clears the overlay and the two flags set by OnMarketPurchaseStarted; the cancel and error
    // callbacks reset the same three things.
    this.Loading(false);
    this.ignoreLoading = false;
    this.startingLoading = false;
    // FindVirtualCurrencyPack gives the pack's index, or a negative value when the item is not a
    // currency pack; in that case nothing is credited, but the balance label is still refreshed.
    int amountIndex = SC_InAppPurchaseKit.FindVirtualCurrencyPack(pvi.ItemId);
    if (amountIndex >= 0)
    {
      UpdateUserCurrency(SC_InAppPurchaseKit.GetVirtualCurrencyPacks()[amountIndex].CurrencyAmount, SC_DataBaseKit.CurrencyAction.Addition);
    }
    sc_GuiManager.unityObjects["Gui_InApp_Money_Text"].GetComponent<SpriteText>().Text = sc_GuiManager.currentUser.VirtualCurrency.ToString() + "$";
  }

  public void OnMarketPurchaseCancelled(PurchasableVirtualItem pvi) {
    Debug.Log("OnMarketPurchaseCancelled");
    this.Loading(false);
    this.ignoreLoading = false;
    this.startingLoading = false;
    // The popup text is set first, then the PopUpMessage coroutine shows Gui_PopUpMessage with the
    // argument 3.
    sc_GuiManager.unityObjects["Txt_PopUpMessage"].GetComponent<SpriteText>().Text = "Purchase Cancelled";
    StartCoroutine(PopUpMessage("Gui_PopUpMessage", 3));
  }

  public void OnUnexpectedErrorInStore(string message) {
    Debug.Log("OnUnexpectedErrorInStore " + message);
    this.Loading(false);
    this.ignoreLoading = false;
    this.startingLoading = false;
    sc_GuiManager.unityObjects["Txt_PopUpMessage"].GetComponent<SpriteText>().Text = "Unexpected Error";
    StartCoroutine(PopUpMessage("Gui_PopUpMessage", 3));
  }

  /// <summary>
  /// Shows the loading overlay for the whole store round trip; both flags stay true until one of
  /// the three ending callbacks resets them.
  /// </summary>
  public void OnMarketPurchaseStarted(PurchasableVirtualItem pvi) {
    Debug.Log("OnMarketPurchaseStarted ");
    this.ignoreLoading = true;
    this.startingLoading = true;
    this.loadingType = DefinedVars.LoadingType.Loading;
    this.Loading(true);
  }

  public void OnCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded) {
    Debug.Log("OnCurrencyBalanceChanged " + virtualCurrency.Name + " Current Balance " + balance);
  }

  public void OnSoomlaStoreInitialized() {
    Debug.Log("OnSoomlaStoreInitialized");
  }

  public void CheckIfUserRegistered()
  {
    this.sc_DataBaseKit.CheckIfUserRegistered(this.sc_GuiManager.currentUser.DeviceUniqueIdentifier);
  }

  public void SignUpGuest()
  {
    // Takes the identifier directly from SystemInfo rather than from the identifier stored on
    // currentUser.
    this.sc_DataBaseKit.SignUpGuest(SystemInfo.deviceUniqueIdentifier, string.Empty, 100, 0);
  }

  public void DeleteUser()
  {
    this.sc_DataBaseKit.DeleteUser(this.sc_GuiManager.currentUser.DeviceUniqueIdentifier);
  }

  /// <summary>
  /// Chooses the database call by CurState: VirtualCurrency updates the virtual balance,
  /// RealCurrency updates the real one, and any other state makes no call.
  /// </summary>
  public void UpdateUserCurrency(int _Currency, SC_DataBaseKit.CurrencyAction _Action)
  {
    if (this.sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.VirtualCurrency)
    {
      this.sc_DataBaseKit.UpdateUserCurrency(this.sc_GuiManager.currentUser.DeviceUniqueIdentifier, _Currency, _Action);
    }
    else if (this.sc_GuiManager.currentUser.CurState == DefinedVars.CurrencyState.RealCurrency)
    {
      this.sc_DataBaseKit.UpdateUserRealCurrency(this.sc_GuiManager.currentUser.DeviceUniqueIdentifier, _Currency, _Action);
    }
  }
  // This function will Check That the user has enough Virtual Currency
  public void CheckIfHaveCurrrency(int _Currency)
  {
    this.sc_DataBaseKit.CheckIfHaveCurrrency(this.sc_GuiManager.currentUser.DeviceUniqueIdentifier, _Currency);
  }
  public void ReturnCurrencyAmount()
  {
    this.sc_DataBaseKit.ReturnCurrencyAmount(this.sc_GuiManager.currentUser.DeviceUniqueIdentifier);
  }
  /// <summary>
  /// Only search text is applied while typing, so the friend list is filtered on each keystroke;
  /// every other keyboard mode waits for OnKeyboardDone.
  /// </summary>
  public void OnKeyboardTextChanged(string _Msg)
  {
    if (this.keyboardState != DefinedVars.KeyboardState.Search)
    {
      return;
    }
    // The label depends on the screen: FriendsLounge has its own search label, and any other state
    // writes to the invite-friends label.
    this.sc_GuiManager.unityObjects[this.currentState == DefinedVars.MenuState.FriendsLounge ? "Gui_FriendsLounge_Search_Text" : "Gui_InviteFriends_Search_Text"].GetComponent<SpriteText>().Text = _Msg;
    this.FindFriends(_Msg);
  }
  public void OnKeyboardDone(string _Msg)
  {
    // Copies the finished text into the field that keyboardState selects; the register cases also
    // set the flags that isReadyToRegister reads.
    switch (this.keyboardState)
    {
      case DefinedVars.KeyboardState.Search:
        this.sc_GuiManager.unityObjects[this.currentState == DefinedVars.MenuState.FriendsLounge ? "Gui_FriendsLounge_Search_Text" : "Gui_InviteFriends_Search_Text"].GetComponent<SpriteText>().Text = _Msg;
        this.FindFriends(_Msg);
        return;
      case DefinedVars.KeyboardState.Email:
        this.sc_GuiManager.unityObjects["Input_Real_Currency_Login_Email_Text"].GetComponent<SpriteText>().Text = _Msg;
        return;
      case DefinedVars.KeyboardState.Password:
        this.sc_GuiManager.unityObjects["Input_Real_Currency_Login_Password_Text"].GetComponent<SpriteText>().Text = _Msg;
        // Setting Password makes the label show masked text.
        this.sc_GuiManager.unityObjects["Input_Real_Currency_Login_Password_Text"].GetComponent<SpriteText>().Password = true;
        return;
      case DefinedVars.KeyboardState.Chat:
        // Chat is sent over AppWarp only in multiplayer but is echoed into the local chat in any
        // mode. The echo is prefixed with the first name for Facebook users or with Guest for
        // guests, and nothing is echoed for other connection types.
        if (this.sc_gameLogic.gameMode == DefinedVars.GameMode.Multiplayer)
        {
          this.sc_AppWarpKit.sendChat(_Msg);
        }
        if (this.sc_GuiManager.userConnection == DefinedVars.UserConnection.Facebook)
        {
          this.UpdateChat(this.sc_GuiManager.currentUser.FirstName + ": " + _Msg);
        }
        else if (this.sc_GuiManager.userConnection == DefinedVars.UserConnection.Guest)
        {
          this.UpdateChat("Guest: " + _Msg);
        }
        return;
      case DefinedVars.KeyboardState.RegisterEmail:
        this.sc_GuiManager.unityObjects["Input_Register_Email_Text"].GetComponent<SpriteText>().Text = _Msg;
        // A valid address hides the incorrect-input label; an invalid one only clears emailOk and
        // leaves the label as it is until isReadyToRegister shows it.
        if (this.IsValidEmail(_Msg))
        {
          this.sc_GuiManager.unityObjects["Gui_Register_Incorrect"].SetActive(false);
          this.emailOk = true;
        }
        else
        {
          this.emailOk = false;
        }
        return;
      case DefinedVars.KeyboardState.RegisterPassword:
        this.sc_GuiManager.unityObjects["Input_Register_Password_Text"].GetComponent<SpriteText>().Text = _Msg;
        this.sc_GuiManager.unityObjects["Input_Register_Password_Text"].GetComponent<SpriteText>().Password = true;
        // Any entered password, including an empty one, is accepted here.
        this.passOk = true;
        return;
      case DefinedVars.KeyboardState.RegisterRePassword:
        this.sc_GuiManager.unityObjects["Input_Register_RePassword_Text"].GetComponent<SpriteText>().Text = _Msg;
        this.sc_GuiManager.unityObjects["Input_Register_RePassword_Text"].GetComponent<SpriteText>().Password = true;
        // Compares the two label texts, so the password has to be entered first; a match hides the
        // mismatch label and sets rePassOk.
        if (this.sc_GuiManager.unityObjects["Input_Register_Password_Text"].GetComponent<SpriteText>().Text == this.sc_GuiManager.unityObjects["Input_Register_RePassword_Text"].GetComponent<SpriteText>().Text)
        {
          this.sc_GuiManager.unityObjects["Gui_Register_PasswordsNotMatched"].SetActive(false);
          this.rePassOk = true;
          return;
        }
        else
        {
          this.rePassOk = false;
          return;
        }
      case DefinedVars.KeyboardState.Amount:
        this.sc_GuiManager.unityObjects["Amount_Text"].GetComponent<SpriteText>().Text = _Msg;
        return;
      case DefinedVars.KeyboardState.Coupon:
        this.sc_GuiManager.unityObjects["Coupon_Text"].GetComponent<SpriteText>().Text = _Msg;
        return;
      case DefinedVars.KeyboardState.CC_Number:
        this.sc_GuiManager.unityObjects["CC_Number"].GetComponent<SpriteText>().Text = _Msg;
        return;
      case DefinedVars.KeyboardState.CC_Exp:
        this.sc_GuiManager.unityObjects["CC_Expired"].GetComponent<SpriteText>().Text = _Msg;
        return;
      case DefinedVars.KeyboardState.CC_CVC:
        this.sc_GuiManager.unityObjects["CC_CVC"].GetComponent<SpriteText>().Text = _Msg;
        return;
      case DefinedVars.KeyboardState.CC_FullName:
        this.sc_GuiManager.unityObjects["CC_FullName"].GetComponent<SpriteText>().Text = _Msg;
        return;
      case DefinedVars.KeyboardState.CC_Email:
        this.sc_GuiManager.unityObjects["CC_Email"].GetComponent<SpriteText>().Text = _Msg;
        return;
      default:
        return;
    }
  }

  public void UpdateChat(string _Msg) {
    // Appends the message and keeps at most 7 pieces when the text is split on the characters of
    // Environment.NewLine; for example, 9 pieces make RemoveFirstLines drop the first 2.
    int chatLinesAmount = 7;
    SpriteText chatTxt = this.sc_GuiManager.unityObjects["Gui_Chat_Text"].GetComponent<SpriteText>();
    chatTxt.Text = chatTxt.Text + "\n" + _Msg;

    string text = chatTxt.Text;
    int lines = text.Split(Environment.NewLine.ToCharArray()).Length;
    if (lines > chatLinesAmount) {
      text = RemoveFirstLines(text, lines - chatLinesAmount);
      chatTxt.Text = text;
    }
  }

  public string RemoveFirstLines(string text, int linesCount) {
    // Splits on CRLF, CR or LF, skips the first linesCount pieces and rejoins the rest with
    // Environment.NewLine; a count at or above the number of pieces yields an empty string.
    var lines = Regex.Split(text, "\r\n|\r|\n");
    return string.Join(Environment.NewLine, lines.Skip(linesCount).ToArray());
  }

  public bool isReadyToRegister()
  {
    // Returns true only when all three register inputs were accepted. Otherwise it shows one error
    // label and hides the other three: Incorrect when the email or password failed, else
    // PasswordsNotMatched.
    if (emailOk && passOk && rePassOk)
    {
      return true;
    }
    else if (!this.emailOk || !this.passOk)
    {
      this.sc_GuiManager.unityObjects["Gui_Register_ConnectionError"].SetActive(false);
      this.sc_GuiManager.unityObjects["Gui_Register_EmailExists"].SetActive(false);
      this.sc_GuiManager.unityObjects["Gui_Register_Incorrect"].SetActive(true);
      this.sc_GuiManager.unityObjects["Gui_Register_PasswordsNotMatched"].SetActive(false);
    }
    else if (!this.rePassOk)
    {
      this.sc_GuiManager.unityObjects["Gui_Register_ConnectionError"].SetActive(false);
      this.sc_GuiManager.unityObjects["Gui_Register_EmailExists"].SetActive(false);
      this.sc_GuiManager.unityObjects["Gui_Register_Incorrect"].SetActive(false);
      this.sc_GuiManager.unityObjects["Gui_Register_PasswordsNotMatched"].SetActive(true);
    }
    return false;
  }
  public bool IsValidEmail(string strIn)
  {
    return Regex.IsMatch(strIn, "^[_A-Za-z0-9-\\+]+(\\.[_A-Za-z0-9-]+)*@[A-Za-z0-9-]+(\\.[A-Za-z0-9]+)*(\\.[A-Za-z]{2,})$");
  }
  public bool CheckIfValid(Dictionary<string, string> details)
  {
    // Checks number, CVC, expiry and full name in that order and stops at the first failure, so
    // ErrorMessage names that field; a missing key in details throws KeyNotFoundException.
    if (!IsCorrectNumber("CC_Number", details["CC_Number"]))
    {
      return false;
    }
    if (!IsCorrectNumber("CC_CVC", details["CC_CVC"]))
    {
      return false;
    }
    if (!IsDateCorrect("CC_Exp", details["CC_Exp"]))
    {
      return false;
    }
    if (!IsDateCorrect("CC_FullName", details["CC_FullName"]))
    {
      return false;
    }
    return true;
  }
  public bool IsCorrectNumber(string state, string Value)
  {
    // Trims the value, clears ErrorMessage and parses a 64-bit integer; a value that does not
    // parse returns false and leaves the message empty.
    Value = Value.Trim();
    sc_GuiManager.unityObjects["ErrorMessage"].GetComponent<SpriteText>().Text = string.Empty;
    long digit;
    if (Int64.TryParse(Value, out digit))
    {
      // state picks the rule: Year 14 to 24, Month 0 to 12, CVC at most 4 characters, card number
      // 8 to 16 characters, and any other state a positive amount. For example, Month "13" fails
      // and Year "19" passes.
      switch (state)
      {
        case ("Year"):
          if (digit < 14 || digit > 24)
          {
            Debug.Log("DateIsInvalid");
            sc_GuiManager.unityObjects["ErrorMessage"].GetComponent<SpriteText>().Text = "DateIsInvalid";
            return false;
          }
          break;
        case ("Month"):
          if (digit > 12 || digit < 0)
          {
            Debug.Log("DateIsInvalid");
            sc_GuiManager.unityObjects["ErrorMessage"].GetComponent<SpriteText>().Text = "DateIsInvalid";
            return false;
          }
          break;
        case ("CC_CVC"):
          if (Value.Length > 4 || digit < 0)
          {
            Debug.Log("CVCIsInvalid");
            sc_GuiManager.unityObjects["ErrorMessage"].GetComponent<SpriteText>().Text = "CVCIsInvalid";
            return false;
          }
          break;
        case ("CC_Number"):
          if (Value.Length < 8 || Value.Length > 16 || digit < 0)
          {
            Debug.Log("CreditCardNumber");
            sc_GuiManager.unityObjects["ErrorMessage"].GetComponent<SpriteText>().Text = "CreditCardNumber";
            return false;
          }
          break;
        default:
          if (digit == 0 || digit < 0)
          {
            Debug.Log("AmountIsIncorrect");
            sc_GuiManager.unityObjects["ErrorMessage"].GetComponent<SpriteText>().Text = "AmountIsIncorrect";
            return false;
          }
          break;
      }
      return true;
    }
    else
    {
      return false;
    }
  }
  public bool IsDateCorrect(string state, string input)
  {
    // ErrorMessage is cleared first so only this check's error remains; states other than the two
    // handled below leave the result true.
    sc_GuiManager.unityObjects["ErrorMessage"].GetComponent<SpriteText>().Text = string.Empty;
    bool isDateCorrrect = true;
    switch (state)
    {
      case ("CC_Exp"):
        // Expects MM/YY: "07/19" passes, "7/2019" fails the Year range and "0719" fails the split;
        // && skips the year check once the month fails, so the month's message stays.
        var parts = input.Split('/');
        if (parts.Length != 2)
        {
          Debug.Log("DateIsInvalid");
          sc_GuiManager.unityObjects["ErrorMessage"].GetComponent<SpriteText>().Text = "DateIsInvalid";
          isDateCorrrect = false;
        }
        else
        {
          isDateCorrrect = IsCorrectNumber("Month", parts[0]) && IsCorrectNumber("Year", parts[1]);
        }
        break;
      case ("CC_FullName"):
        Boolean isFirstSpace = false;
        // Allows only ASCII letters and at most one space, which may not be first or last. "Ann
        // Lee" passes, while " Ann", "Ann " and "Ann Marie Lee" fail; the loop stops at the first
        // failure, and an empty name passes.
        for (int i = 0; i < input.Length && isDateCorrrect; ++i)
        {
          if ('a' <= input[i] && input[i] <= 'z')
          {
            continue;
          }
          if ('A' <= input[i] && input[i] <= 'Z')
          {
            continue;
          }
          if (input[i] == ' ')
          {
            if (i == 0 || i == input.Length - 1)
            {
              isDateCorrrect = false;
            }
            else if (!isFirstSpace)
            {
              isFirstSpace = true;
            }
            else
            {
              isDateCorrrect = false;
            }
          }
          else
          {
            isDateCorrrect = false;
          }
        }
        if (!isDateCorrrect)
        {
          Debug.Log("FullNameIsInvalid");
          sc_GuiManager.unityObjects["ErrorMessage"].GetComponent<SpriteText>().Text = "FullNameIsInvalid";
        }
        break;
    }
    return isDateCorrrect;
  }
  public void ChangeBackGroundButtonsState(string buttonGroupName, bool state)
  {
    // Enables or disables the BoxCollider on each direct child of the named group, which switches
    // its buttons on or off; every child is expected to carry a BoxCollider.
    Transform group = this.sc_GuiManager.unityObjects[buttonGroupName].transform;
    for (int i = 0; i < group.childCount; ++i)
    {
      group.GetChild(i).GetComponent<BoxCollider>().enabled = state;
    }
  }
  // This function will reset all the vars of the user.
  private void ResetVars()
  {
    // Returns to a signed-out guest state. The Facebook picture is replaced by the guest texture,
    // and AppWarp is disconnected while its flag still reads connected, before that flag is
    // cleared below; identity, register modes, graph flags and message counters are reset too.
    this._PulledMailList.Clear();
    this.userFacebookTexture = this.userGuestTexture;
    if (this.sc_GuiManager.currentUser.IsConnectedToAppWarp)
    {
      this.sc_AppWarpKit.DisconnectFromAppWarp();
    }
    this.sc_GuiManager.currentUser.CurrentUserState = DefinedVars.UserState.Client;
    this.sc_GuiManager.userConnection = DefinedVars.UserConnection.Default;
    this.sc_GuiManager.currentUser.DeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
    this.sc_GuiManager.currentUser.IsConnectedToApp42 = false;
    this.sc_GuiManager.currentUser.IsConnectedToAppWarp = false;
    this.isInRegisterFacebookMode = false;
    this.isInRegisterMode = false;
    this.finishedPictureGraph = false;
    this.finishedMeGraph = false;
    this.sc_GuiManager.unityObjects["Gui_Lobby_MessageCount"].GetComponent<SpriteText>().Text = "0";
    this.sc_GuiManager.unityObjects["Gui_GameMenu_MessageCount"].GetComponent<SpriteText>().Text = "0";
    // The friend and play-request lists are cleared only if they exist.
    if (this._InstalledFriendsList != null)
    {
      this._InstalledFriendsList.ClearList(true);
    }
    if (this._PlayRequestsList != null)
    {
      this._PlayRequestsList.ClearList(true);
    }
  }
  public void ResetGameVars()
  {
    // Restores per-match state before a new game: bet 1, slider at its first position, no pending
    // draw, double-bet or rematch response, and no turn, win or draw recorded.
    this.sc_GuiManager.currentUser.RoomBet = 1;
    this.moneySliderIndex = 0;
    this.waitingForDrawResponce = false;
    this.waitingForDoubleTheBetResponce = false;
    this.waitingForRematchResponce = false;
    this.sc_GuiManager.currentUser.IsDraw = false;
    this.sc_GuiManager.currentUser.IsWon = false;
    this.sc_GuiManager.currentUser.GameStarted = false;
    this.sc_GuiManager.currentUser.IsMyTurn = false;
    this.addedMoney = false;
  }
  private IEnumerator ManageSlider()
  {
    // Polls every 0.01 seconds until the knob child exists, then reparents the money text under
    // the knob so it moves with it, placed at the knob's origin with a z offset of -1.
    while (this.sc_GuiManager.unityObjects["Input_Challenge_MoneySlider"].GetComponent<UISlider>().transform.FindChild("Input_Challenge_MoneySlider - Knob") == null)
    {
      Debug.Log("ManageSlider");
      yield return new WaitForSeconds(0.01f);
    }
    this.sc_GuiManager.unityObjects["Gui_Challenge_MoneyTxt"].transform.parent = this.sc_GuiManager.unityObjects["Input_Challenge_MoneySlider"].GetComponent<UISlider>().transform.FindChild("Input_Challenge_MoneySlider - Knob");
    this.sc_GuiManager.unityObjects["Gui_Challenge_MoneyTxt"].transform.localPosition = new Vector3(0f, 0f, -1f);
  }

  private void ResetNotificationBadge()
  {
  }
}
