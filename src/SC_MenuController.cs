/*
 * Connects the menu and in-game GUI controls to SC_MenuLogic. Awake finds SC_GuiManager and
 * SC_MenuLogic by scene object name, and OnEnable subscribes to SC_GuiManager's static
 * OnFinishedInitGameObjects event. When that event fires, the handler fetches each control from
 * the manager's unityObjects table by string key and attaches one of this class's methods as its
 * input delegate. Each of those methods filters pointer events: taps, or drags for the two
 * sliders, are passed to a matching SC_MenuLogic method. Some pass a value read from the control,
 * and others pass an index parsed from the tapped object's parent name.
 */
using System;
using UnityEngine;

/// <summary>
/// The component needs objects named SC_Managers and SC_MenuLogic in the scene. Its only state is
/// the two component references below. Control values such as a slider position or a toggle state
/// are read when an event arrives, not stored here.
/// </summary>
public class SC_MenuController : MonoBehaviour {

	/// <summary>
	/// Source of the unityObjects table, keyed by control name. It is used during registration and
	/// also inside the chat, speaker and slider handlers, which look their controls up again. It
	/// must therefore stay valid for as long as those controls can raise events.
	/// </summary>
	private SC_GuiManager sc_GuiManager;
	/// <summary>
	/// Receiver of every forwarded input. Each handler in this class makes exactly one call on it,
	/// so a missing reference here shows up as an exception on the first matching tap, not at
	/// registration.
	/// </summary>
	private SC_MenuLogic sc_MenuLogic;
	
	/// <summary>
	/// Empty. All setup happens in Awake, OnEnable and the event handler, which Unity and
	/// SC_GuiManager invoke on the component.
	/// </summary>
	public SC_MenuController () {
		
	}
	
	// Invoked when the object is enabled
	void OnEnable () {
		// The event is static, so subscribing needs no SC_GuiManager instance. Unity runs Awake
		// before OnEnable on the same object, so both references are set before the handler can
		// run. If the event was raised before this object was enabled, the handler misses that
		// raise and no controls get wired.
		SC_GuiManager.OnFinishedInitGameObjects += OnFinishedInitGameObjects;
	}
	
	// Invoked in order to remove the object from registry
	void OnDisable () {
		// Mirrors the subscription in OnEnable.
		SC_GuiManager.OnFinishedInitGameObjects -= OnFinishedInitGameObjects;
	}
	
	// Invoked before the Start method, will invoke once per script
	void Awake () {
		if (sc_GuiManager == null) {
			// The object names "SC_Managers" and "SC_MenuLogic" must match the scene. The null
			// checks keep any reference that is already assigned.
			sc_GuiManager = GameObject.Find("SC_Managers").GetComponent<SC_GuiManager>();
		}
		if (sc_MenuLogic == null) {
			// GameObject.Find only returns active objects. If SC_MenuLogic is inactive or renamed
			// when Awake runs, Find returns null and the chained GetComponent call throws, leaving
			// the field unset.
			sc_MenuLogic = GameObject.Find("SC_MenuLogic").GetComponent<SC_MenuLogic>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	// Invoked from registry object
    public void OnFinishedInitGameObjects() {
		// Logs each time the event is raised, so the console shows whether, and how often, the
		// controls were wired. Each raise runs every registration below again.
		Debug.Log("SC_MenuController");

        // Every key used below must be present in unityObjects.
        sc_GuiManager.unityObjects["Controller_Btn_Draw"].GetComponent<UIButton>().AddInputDelegate(this.Controller_Btn_Draw);
        sc_GuiManager.unityObjects["Controller_Btn_Quit"].GetComponent<UIButton>().AddInputDelegate(this.Controller_Btn_Quit);
        // The chat and speaker controls are two-state toggles, so they are fetched as
        // UIStateToggleBtn rather than UIButton. Their handlers later read StateName from the same
        // objects to pass on which state is showing.
        sc_GuiManager.unityObjects["Controller_Btn_Chat"].GetComponent<UIStateToggleBtn>().AddInputDelegate(this.Controller_Btn_Chat);
        sc_GuiManager.unityObjects["Controller_Btn_Speakers"].GetComponent<UIStateToggleBtn>().AddInputDelegate(this.Controller_Btn_Speakers);

        // The loading screen has a single Back control. Its handler calls Input_Loading_BackLogic,
        // whose name carries a Logic suffix the key does not.
        sc_GuiManager.unityObjects["Input_Loading_Back"].GetComponent<UIButton>().AddInputDelegate(this.Input_Loading_Back);

        // The logout confirmation pair goes to Input_Logout_Logout and Input_Logout_Cancel, which
        // have the same names on both sides.
        sc_GuiManager.unityObjects["Input_Logout_Logout"].GetComponent<UIButton>().AddInputDelegate(this.Input_Logout_Logout);
        sc_GuiManager.unityObjects["Input_Logout_Cancel"].GetComponent<UIButton>().AddInputDelegate(this.Input_Logout_Cancel);

        sc_GuiManager.unityObjects["Input_DeleteConfirm_Yes"].GetComponent<UIButton>().AddInputDelegate(this.Input_DeleteConfirm_Yes);
        sc_GuiManager.unityObjects["Input_DeleteConfirm_No"].GetComponent<UIButton>().AddInputDelegate(this.Input_DeleteConfirm_No);

        sc_GuiManager.unityObjects["Input_AcceptChallenge_Accept"].GetComponent<UIButton>().AddInputDelegate(this.Input_AcceptChallenge_Accept);
        sc_GuiManager.unityObjects["Input_AcceptChallenge_Decline"].GetComponent<UIButton>().AddInputDelegate(this.Input_AcceptChallenge_Decline);

        sc_GuiManager.unityObjects["Input_Challenge_Send"].GetComponent<UIButton>().AddInputDelegate(this.Input_Challenge_Send);
        sc_GuiManager.unityObjects["Input_Challenge_Cancel"].GetComponent<UIButton>().AddInputDelegate(this.Input_Challenge_Cancel);
        // Sliders are fetched as UISlider, and their handlers react to DRAG instead of TAP. The
        // value sent is read from the slider, not from the pointer info.
        sc_GuiManager.unityObjects["Input_Challenge_MoneySlider"].GetComponent<UISlider>().AddInputDelegate(this.Input_Challenge_MoneySlider);

        sc_GuiManager.unityObjects["Input_FriendsLounge_Back"].GetComponent<UIButton>().AddInputDelegate(this.Input_FriendsLounge_Back);
        sc_GuiManager.unityObjects["Input_FriendsLounge_Invite"].GetComponent<UIButton>().AddInputDelegate(this.Input_FriendsLounge_Invite);
        sc_GuiManager.unityObjects["Input_FriendsLounge_Received"].GetComponent<UIButton>().AddInputDelegate(this.Input_FriendsLounge_Received);
        // The lounge's Logout and Search buttons use the InviteFriends handlers. Both windows
        // therefore call the same SC_MenuLogic logout and search methods.
        sc_GuiManager.unityObjects["Input_FriendsLounge_Logout"].GetComponent<UIButton>().AddInputDelegate(this.Input_InviteFriends_Logout);
        sc_GuiManager.unityObjects["Input_FriendsLounge_Search"].GetComponent<UIButton>().AddInputDelegate(this.Input_InviteFriends_Search);
		
		// Invite Friends Window
		sc_GuiManager.unityObjects["Input_InviteFriends_Back"].GetComponent<UIButton>().AddInputDelegate(this.Input_InviteFriends_Back);
		sc_GuiManager.unityObjects["Input_InviteFriends_Play"].GetComponent<UIButton>().AddInputDelegate(this.Input_InviteFriends_Back);
	  	sc_GuiManager.unityObjects["Input_InviteFriends_Received"].GetComponent<UIButton>().AddInputDelegate(this.Input_InviteFriends_Received);
	  	sc_GuiManager.unityObjects["Input_InviteFriends_Logout"].GetComponent<UIButton>().AddInputDelegate(this.Input_InviteFriends_Logout);
		sc_GuiManager.unityObjects["Input_InviteFriends_Search"].GetComponent<UIButton>().AddInputDelegate(this.Input_InviteFriends_Search);

		// Play Requests Window
        sc_GuiManager.unityObjects["Input_PlayRequests_Back"].GetComponent<UIButton>().AddInputDelegate(this.Input_PlayRequests_Back);
        sc_GuiManager.unityObjects["Input_PlayRequests_Invite"].GetComponent<UIButton>().AddInputDelegate(this.Input_PlayRequests_Invite);
        // This Play button is bound to Input_PlayRequests_PlayWindow, which takes no index, and
        // not to Input_PlayRequests_Play, which parses a row index.
        sc_GuiManager.unityObjects["Input_PlayRequests_Play"].GetComponent<UIButton>().AddInputDelegate(this.Input_PlayRequests_PlayWindow);
        // Logout in the play-requests window also reuses the InviteFriends logout handler, making
        // three keys that share it.
        sc_GuiManager.unityObjects["Input_PlayRequests_Logout"].GetComponent<UIButton>().AddInputDelegate(this.Input_InviteFriends_Logout);

        // Play Invitation Window
        sc_GuiManager.unityObjects["Input_PlayInvitaion_Play"].GetComponent<UIButton>().AddInputDelegate(this.Input_PlayInvitation_Play);
        sc_GuiManager.unityObjects["Input_PlayInvitaion_Ignore"].GetComponent<UIButton>().AddInputDelegate(this.Input_PlayInvitation_Ignore);

        // Game Menu
        sc_GuiManager.unityObjects["Input_GameMenu_Back"].GetComponent<UIButton>().AddInputDelegate(this.Input_GameMenu_Back);
        sc_GuiManager.unityObjects["Input_GameMenu_ChallengeAFriend"].GetComponent<UIButton>().AddInputDelegate(this.Input_GameMenu_ChallengeAFriend);
        sc_GuiManager.unityObjects["Input_GameMenu_RandomOpponent"].GetComponent<UIButton>().AddInputDelegate(this.Input_GameMenu_RandomOpponent);
        sc_GuiManager.unityObjects["Input_GameMenu_MoneySlider"].GetComponent<UISlider>().AddInputDelegate(this.Input_GameMenu_MoneySlider);

        // Menu / Lobby
        sc_GuiManager.unityObjects["Input_GameMenu_Friends"].GetComponent<UIButton>().AddInputDelegate(this.Input_Lobby_Friends);
        sc_GuiManager.unityObjects["Input_Lobby_Back"].GetComponent<UIButton>().AddInputDelegate(this.Input_Lobby_Back);
        sc_GuiManager.unityObjects["Input_Lobby_Play"].GetComponent<UIButton>().AddInputDelegate(this.Input_Lobby_Play);
        sc_GuiManager.unityObjects["Input_Lobby_Credits"].GetComponent<UIButton>().AddInputDelegate(this.Input_Lobby_Credits);
        sc_GuiManager.unityObjects["Input_Lobby_InApp"].GetComponent<UIButton>().AddInputDelegate(this.Input_Lobby_InApp);
        sc_GuiManager.unityObjects["Input_Lobby_Friends"].GetComponent<UIButton>().AddInputDelegate(this.Input_Lobby_Friends);

        // In App Purchase
        sc_GuiManager.unityObjects["Input_InApp_Back"].GetComponent<UIButton>().AddInputDelegate(this.Input_InApp_Back);
        // Each buy button has its own handler. Those handlers all call one shared
        // Input_InApp_BuyKitLogic and differ only in which SC_InAppPurchaseKit pack they pass.
        sc_GuiManager.unityObjects["Input_InApp_BuyKit50"].GetComponent<UIButton>().AddInputDelegate(this.Input_InApp_BuyKit50);
        sc_GuiManager.unityObjects["Input_InApp_BuyKit225"].GetComponent<UIButton>().AddInputDelegate(this.Input_InApp_BuyKit225);
        sc_GuiManager.unityObjects["Input_InApp_BuyKit675"].GetComponent<UIButton>().AddInputDelegate(this.Input_InApp_BuyKit675);
        sc_GuiManager.unityObjects["Input_InApp_BuyKit1500"].GetComponent<UIButton>().AddInputDelegate(this.Input_InApp_BuyKit1500);
        sc_GuiManager.unityObjects["Input_InApp_BuyKit5k"].GetComponent<UIButton>().AddInputDelegate(this.Input_InApp_BuyKit5k);
        sc_GuiManager.unityObjects["Input_InApp_BuyKit25k"].GetComponent<UIButton>().AddInputDelegate(this.Input_InApp_BuyKit25k);
        sc_GuiManager.unityObjects["Input_InApp_BuyKit100k"].GetComponent<UIButton>().AddInputDelegate(this.Input_InApp_BuyKit100k);
  
        // Login
        sc_GuiManager.unityObjects["Input_Login_Facebook"].GetComponent<UIButton>().AddInputDelegate(this.Input_Login_Facebook);
        sc_GuiManager.unityObjects["Input_Login_Guest"].GetComponent<UIButton>().AddInputDelegate(this.Input_Login_Guest);

        // Currency Pick / Real Currency Login
        sc_GuiManager.unityObjects["Input_Currency_Pick_Virtual"].GetComponent<UIButton>().AddInputDelegate(this.Input_Currency_Pick_Virtual);
        sc_GuiManager.unityObjects["Input_Currency_Pick_Real"].GetComponent<UIButton>().AddInputDelegate(this.Input_Currency_Pick_Real);
        sc_GuiManager.unityObjects["Input_Currency_Pick_Back"].GetComponent<UIButton>().AddInputDelegate(this.Input_Currency_Pick_Back);
        // The email and password entries are registered as UIButton taps. The tap only tells
        // SC_MenuLogic which field was chosen; this class reads no text.
        sc_GuiManager.unityObjects["Input_Real_Currency_Login_Email"].GetComponent<UIButton>().AddInputDelegate(this.Input_Real_Currency_Login_Email);
        sc_GuiManager.unityObjects["Input_Real_Currency_Login_Password"].GetComponent<UIButton>().AddInputDelegate(this.Input_Real_Currency_Login_Password);
        sc_GuiManager.unityObjects["Input_Real_Currency_Login_Ok"].GetComponent<UIButton>().AddInputDelegate(this.Input_Real_Currency_Login_Ok);
        sc_GuiManager.unityObjects["Input_Real_Currency_Login_Register"].GetComponent<UIButton>().AddInputDelegate(this.Input_Real_Currency_Login_Register);
        sc_GuiManager.unityObjects["Input_Real_Currency_Login_Back"].GetComponent<UIButton>().AddInputDelegate(this.Input_Real_Currency_Login_Back);

        // Game Over
        sc_GuiManager.unityObjects["Input_Game_Over_Rematch"].GetComponent<UIButton>().AddInputDelegate(this.Input_Game_Over_Rematch);
        sc_GuiManager.unityObjects["Input_Game_Over_Double_The_Bet"].GetComponent<UIButton>().AddInputDelegate(this.Input_Game_Over_Double_The_Bet);
        sc_GuiManager.unityObjects["Input_Game_Over_Quit"].GetComponent<UIButton>().AddInputDelegate(this.Input_Game_Over_Quit);

        // Rematch Window
        sc_GuiManager.unityObjects["Input_Rematch_Accept"].GetComponent<UIButton>().AddInputDelegate(this.Input_Rematch_Accept);
        sc_GuiManager.unityObjects["Input_Rematch_Decline"].GetComponent<UIButton>().AddInputDelegate(this.Input_Rematch_Decline);
        sc_GuiManager.unityObjects["Input_Rematch_Back"].GetComponent<UIButton>().AddInputDelegate(this.Input_Rematch_Back);

        // Double the bet
        sc_GuiManager.unityObjects["Input_Double_The_Bet_Accept"].GetComponent<UIButton>().AddInputDelegate(this.Input_Double_The_Bet_Accept);
        sc_GuiManager.unityObjects["Input_Double_The_Bet_Decline"].GetComponent<UIButton>().AddInputDelegate(this.Input_Double_The_Bet_Decline);
        sc_GuiManager.unityObjects["Input_Double_The_Bet_Back"].GetComponent<UIButton>().AddInputDelegate(this.Input_Double_The_Bet_Back);

        // Credits
        sc_GuiManager.unityObjects["Input_Credits_Back"].GetComponent<UIButton>().AddInputDelegate(this.Input_Credits_Back);

        // Not enough money
        sc_GuiManager.unityObjects["Input_Not_Enough_Money_Back"].GetComponent<UIButton>().AddInputDelegate(this.Input_Not_Enough_Money_Back);
        sc_GuiManager.unityObjects["Input_Not_Enough_Money_InApp"].GetComponent<UIButton>().AddInputDelegate(this.Input_Not_Enough_Money_InApp);

        // Draw Request Window
        sc_GuiManager.unityObjects["Input_DrawConfirm_Accept"].GetComponent<UIButton>().AddInputDelegate(this.Input_DrawConfirm_Accept);
        sc_GuiManager.unityObjects["Input_DrawConfirm_Decline"].GetComponent<UIButton>().AddInputDelegate(this.Input_DrawConfirm_Decline);

        // Draw
        sc_GuiManager.unityObjects["Input_Draw_Accept"].GetComponent<UIButton>().AddInputDelegate(this.Input_Draw_Accept);
        sc_GuiManager.unityObjects["Input_Draw_Decline"].GetComponent<UIButton>().AddInputDelegate(this.Input_Draw_Decline);

        // Surrender
        sc_GuiManager.unityObjects["Input_Surrender_Accept"].GetComponent<UIButton>().AddInputDelegate(this.Input_Surrender_Accept);
        sc_GuiManager.unityObjects["Input_Surrender_Decline"].GetComponent<UIButton>().AddInputDelegate(this.Input_Surrender_Decline);

        // Chat
        sc_GuiManager.unityObjects["Input_Chat_Enter"].GetComponent<UIButton>().AddInputDelegate(this.Input_Chat_Enter);

        // Register
        sc_GuiManager.unityObjects["Input_Register_Email"].GetComponent<UIButton>().AddInputDelegate(this.Input_Register_Email);
        sc_GuiManager.unityObjects["Input_Register_Password"].GetComponent<UIButton>().AddInputDelegate(this.Input_Register_Password);
        sc_GuiManager.unityObjects["Input_Register_RePassword"].GetComponent<UIButton>().AddInputDelegate(this.Input_Register_RePassword);
        sc_GuiManager.unityObjects["Input_Register_Ok"].GetComponent<UIButton>().AddInputDelegate(this.Input_Register_Ok);
        sc_GuiManager.unityObjects["Input_Register_Back"].GetComponent<UIButton>().AddInputDelegate(this.Input_Register_Back);

        // These keys begin with Btn_Buttons_ and do not follow the Input_ prefix. The handler
        // names differ from the keys as well, for example Amount to InputAmount and AddCC to
        // AddNewCC.
        sc_GuiManager.unityObjects["Btn_Buttons_RealMoney_Amount"].GetComponent<UIButton>().AddInputDelegate(this.Btn_Buttons_RealMoney_InputAmount);
        sc_GuiManager.unityObjects["Btn_Buttons_RealMoney_Coupon"].GetComponent<UIButton>().AddInputDelegate(this.Btn_Buttons_RealMoney_InputCoupon);
        sc_GuiManager.unityObjects["Btn_Buttons_RealMoney_CashIn"].GetComponent<UIButton>().AddInputDelegate(this.Btn_Buttons_RealMoney_CashIn);
        sc_GuiManager.unityObjects["Btn_Buttons_RealMoney_AddCC"].GetComponent<UIButton>().AddInputDelegate(this.Btn_Buttons_RealMoney_AddNewCC);
        sc_GuiManager.unityObjects["Btn_Buttons_RealMoney_PaymentBack"].GetComponent<UIButton>().AddInputDelegate(this.Btn_Buttons_RealMoney_PaymentBack);

        // Add New CC
        sc_GuiManager.unityObjects["Btn_Buttons_RealMoney_AddCC_First"].GetComponent<UIButton>().AddInputDelegate(this.Btn_Buttons_RealMoney_AddNewCC);
        sc_GuiManager.unityObjects["Btn_Buttons_RealMoney_PaymentBack_First"].GetComponent<UIButton>().AddInputDelegate(this.Btn_Buttons_RealMoney_PaymentBack);
        sc_GuiManager.unityObjects["Btn_Buttons_RealMoney_NewCC_TermOfUse"].GetComponent<UIButton>().AddInputDelegate(this.Btn_Buttons_RealMoney_NewCC_TermOfUse);
        // Each new-card field button only reports which field was tapped. The card number, expiry,
        // CVC, name and email are not read or held in this class.
        sc_GuiManager.unityObjects["Btn_Buttons_RealMoney_NewCC_CCNumber"].GetComponent<UIButton>().AddInputDelegate(this.Btn_Buttons_RealMoney_InputCCNumber);
        sc_GuiManager.unityObjects["Btn_Buttons_RealMoney_NewCC_CCExp"].GetComponent<UIButton>().AddInputDelegate(this.Btn_Buttons_RealMoney_InputExpired);
        sc_GuiManager.unityObjects["Btn_Buttons_RealMoney_NewCC_CC_CVC"].GetComponent<UIButton>().AddInputDelegate(this.Btn_Buttons_RealMoney_InputcardCVC);
        sc_GuiManager.unityObjects["Btn_Buttons_RealMoney_NewCC_FullName"].GetComponent<UIButton>().AddInputDelegate(this.Btn_Buttons_RealMoney_NewCC_InputFullName);
        sc_GuiManager.unityObjects["Btn_Buttons_RealMoney_NewCC_Email"].GetComponent<UIButton>().AddInputDelegate(this.Btn_Buttons_RealMoney_NewCC_InputEmail);
        sc_GuiManager.unityObjects["Btn_Buttons_RealMoney_SubmitCC"].GetComponent<UIButton>().AddInputDelegate(this.Btn_Buttons_RealMoney_SubmitmCC);
        sc_GuiManager.unityObjects["Btn_Buttons_RealMoney_NewCCBack"].GetComponent<UIButton>().AddInputDelegate(this.Btn_Buttons_RealMoney_NewCCBack);
    }

    /// <summary>
    /// The payment-screen handlers share one pattern. They ignore every pointer event except TAP,
    /// then call the same-named SC_MenuLogic method with no arguments. The pointer info arrives by
    /// ref but is only read.
    /// </summary>
    void Btn_Buttons_RealMoney_InputAmount(ref POINTER_INFO ptr)
    {
        // Filtering on TAP means the other event kinds this delegate receives for the same control
        // do nothing. One completed tap gives one call into the logic.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Btn_Buttons_RealMoney_InputAmount();
        }
    }
    void Btn_Buttons_RealMoney_InputCoupon(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Btn_Buttons_RealMoney_InputCoupon();
        }
    }
    /// <summary>
    /// Cash-in sends no amount or coupon. Any entered values must be held by SC_MenuLogic.
    /// </summary>
    void Btn_Buttons_RealMoney_CashIn(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Btn_Buttons_RealMoney_CashIn();
        }
    }
    /// <summary>
    /// Shared by two buttons, Btn_Buttons_RealMoney_AddCC and Btn_Buttons_RealMoney_AddCC_First, so
    /// changing it affects both screens.
    /// </summary>
    void Btn_Buttons_RealMoney_AddNewCC(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Btn_Buttons_RealMoney_AddNewCC();
        }
    }
    /// <summary>
    /// Shared by the PaymentBack and PaymentBack_First buttons.
    /// </summary>
    void Btn_Buttons_RealMoney_PaymentBack(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Btn_Buttons_RealMoney_PaymentBack();
        }
    }
    /// <summary>
    /// The terms-of-use button on the new-card screen only signals the tap.
    /// </summary>
    void Btn_Buttons_RealMoney_NewCC_TermOfUse(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Btn_Buttons_RealMoney_NewCC_TermOfUse();
        }
    }
    void Btn_Buttons_RealMoney_InputCCNumber(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Btn_Buttons_RealMoney_InputCCNumber();
        }
    }
    void Btn_Buttons_RealMoney_InputExpired(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Btn_Buttons_RealMoney_InputExpired();
        }
    }
    void Btn_Buttons_RealMoney_InputcardCVC(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Btn_Buttons_RealMoney_InputcardCVC();
        }
    }
    void Btn_Buttons_RealMoney_NewCC_InputFullName(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Btn_Buttons_RealMoney_NewCC_InputFullName();
        }
    }
    void Btn_Buttons_RealMoney_NewCC_InputEmail(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Btn_Buttons_RealMoney_NewCC_InputEmail();
        }
    }
    /// <summary>
    /// The SubmitmCC spelling must stay the same here, at the registration and in SC_MenuLogic,
    /// because the calls bind by exact name at compile time.
    /// </summary>
    void Btn_Buttons_RealMoney_SubmitmCC(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Btn_Buttons_RealMoney_SubmitmCC();
        }
    }
    /// <summary>
    /// Back from the new-card screen is separate from PaymentBack and calls its own logic method.
    /// </summary>
    void Btn_Buttons_RealMoney_NewCCBack(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Btn_Buttons_RealMoney_NewCCBack();
        }
    }

    /// <summary>
    /// The register-screen handlers follow the same TAP-only pattern and call same-named
    /// SC_MenuLogic methods.
    /// </summary>
    void Input_Register_Email(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Input_Register_Email();
        }
    }
    void Input_Register_Password(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Input_Register_Password();
        }
    }
    void Input_Register_RePassword(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Input_Register_RePassword();
        }
    }
    /// <summary>
    /// The Ok handler sends no form data; validation and submission rest with SC_MenuLogic.
    /// </summary>
    void Input_Register_Ok(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Input_Register_Ok();
        }
    }
    /// <summary>
    /// Back from registration.
    /// </summary>
    void Input_Register_Back(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Input_Register_Back();
        }
    }
    /// <summary>
    /// The in-game Draw control calls Input_Game_RequestDraw, whose name differs from the button's.
    /// </summary>
    public void Controller_Btn_Draw(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            sc_MenuLogic.Input_Game_RequestDraw();
		}
	}

    /// <summary>
    /// The Quit control starts the surrender flow through Input_Game_Surrender, not a plain exit.
    /// </summary>
    public void Controller_Btn_Quit(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            sc_MenuLogic.Input_Game_Surrender();
        }
    }

    public void Controller_Btn_Chat(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // StateName is read from the toggle fetched by key, not from ptr.targetObj. The string
            // passed is that control's state name at the moment the tap is handled.
            sc_MenuLogic.Input_Game_ChatLogic( sc_GuiManager.unityObjects["Controller_Btn_Chat"].GetComponent<UIStateToggleBtn>().StateName );
        }
    }

    public void Controller_Btn_Speakers(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Same lookup as the chat toggle, but for the speakers control. The state name string
            // is passed unchanged to Input_Game_SpeakersLogic.
            sc_MenuLogic.Input_Game_SpeakersLogic( sc_GuiManager.unityObjects["Controller_Btn_Speakers"].GetComponent<UIStateToggleBtn>().StateName );
        }
    }

    void Input_Loading_Back(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Some SC_MenuLogic methods carry a Logic suffix and others don't, so check the exact
            // target name when adding or changing a handler.
            this.sc_MenuLogic.Input_Loading_BackLogic();
        }
    }

    void Input_Logout_Logout(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Confirms logout.
            this.sc_MenuLogic.Input_Logout_Logout();
        }
    }
    void Input_Logout_Cancel(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Cancels logout.
            this.sc_MenuLogic.Input_Logout_Cancel();
        }
    }

    void Input_DeleteConfirm_Yes(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Confirms a delete. This handler carries no index, so the pending item must be known
            // to SC_MenuLogic.
            this.sc_MenuLogic.Input_DeleteConfirm_Yes();
        }
    }
    void Input_DeleteConfirm_No(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Rejects the pending delete.
            this.sc_MenuLogic.Input_DeleteConfirm_No();
        }
    }

    void Input_AcceptChallenge_Accept(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Accepts an incoming challenge.
            this.sc_MenuLogic.Input_AcceptChallenge_Accept();
        }
    }

    void Input_AcceptChallenge_Decline(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Declines an incoming challenge.
            this.sc_MenuLogic.Input_AcceptChallenge_Decline();
        }
    }

    void Input_Challenge_Send(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Sends the challenge. The stake is not passed here; it reaches SC_MenuLogic
            // separately through the slider handler.
            this.sc_MenuLogic.Input_Challenge_Send();
        }
    }

    void Input_Challenge_Cancel(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Cancels the challenge window.
            this.sc_MenuLogic.Input_Challenge_Cancel();
        }
    }

    void Input_Challenge_MoneySlider(ref POINTER_INFO ptr)
    {
        // Only DRAG events are forwarded, and other kinds, TAP included, send nothing. A single
        // drag can call the logic many times, each time with the slider's current Value.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
        {
            this.sc_MenuLogic.Input_Challenge_MoneySlider( sc_GuiManager.unityObjects["Input_Challenge_MoneySlider"].GetComponent<UISlider>().Value ); 
        }
    }

    void Input_FriendsLounge_Back(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Leaves the friends lounge.
            this.sc_MenuLogic.Input_FriendsLounge_BackLogic();
        }
    }

    void Input_FriendsLounge_Invite(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Opens the invite flow from the lounge. No row is involved, unlike the index-based
            // invite handler.
            this.sc_MenuLogic.Input_FriendsLounge_Invite();
        }
    }

    public void Input_FriendsLounge_Received(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Shows received requests from the lounge.
            this.sc_MenuLogic.Input_FriendsLounge_Received();
        }
    }

    /// <summary>
    /// Reads the row from the event itself, since one handler can serve many row buttons. For
    /// example, a button under a parent named "2" sends 2. A parent named "Row2" makes Int32.Parse
    /// throw FormatException, and a button with no parent throws when transform.parent is null.
    /// </summary>
    public void Input_FriendsLounge_PlayFriend(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // The row index is taken from the name of the tapped object's parent, so list rows
            // are named with plain integers such as "0", "1" or "2".
            this.sc_MenuLogic.Input_FriendsLounge_PlayFriendsLogic(Int32.Parse(ptr.targetObj.gameObject.transform.parent.name));
        }
    }



	 /// <summary>
	 /// Leaves the invite-friends window.
	 /// </summary>
	 public void Input_InviteFriends_Back(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Input_InviteFriends_BackLogic();
        }
    }
    /// <summary>
    /// Shows received requests from the invite-friends window.
    /// </summary>
    public void Input_InviteFriends_Received(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Input_InviteFriends_Received();
        }
    }
    /// <summary>
    /// Parses the parent's name as the invite target index. For example, a parent named "0" sends
    /// 0, while a non-numeric name throws before SC_MenuLogic is called.
    /// </summary>
    public void Input_InviteFriends_Invite(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Same rule as the other row handlers: the row index is the parent object's name.
            this.sc_MenuLogic.Input_InviteFriends_Invite( Int32.Parse(ptr.targetObj.gameObject.transform.parent.name) );
      	}
    }
    /// <summary>
    /// Shared by three logout buttons: the friends lounge, the invite-friends window and the
    /// play-requests window.
    /// </summary>
    public void Input_InviteFriends_Logout(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Input_InviteFriends_Logout();
      	}
    }
    /// <summary>
    /// Shared by the lounge and invite-friends Search buttons.
    /// </summary>
    public void Input_InviteFriends_Search(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Input_InviteFriends_Search();
        }
    }


    //Play Request Menu

    public void Input_PlayRequests_Back(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Leaves the play-requests window.
            this.sc_MenuLogic.Input_PlayRequests_BackLogic();
        }
    }

    /// <summary>
    /// Registered for the play-requests Play button and takes no index. Any selection must already
    /// be held by SC_MenuLogic.
    /// </summary>
    void Input_PlayRequests_PlayWindow(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Input_PlayRequests_PlayWindow();
        }
    }
    /// <summary>
    /// Index-based play. For example, tapping Play in the row whose parent is named "1" sends 1 to
    /// Input_PlayRequests_Play.
    /// </summary>
    public void Input_PlayRequests_Play(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // The index of the request comes from the parent object's name.
            this.sc_MenuLogic.Input_PlayRequests_Play(Int32.Parse(ptr.targetObj.gameObject.transform.parent.name));
        }
    }
    /// <summary>
    /// The entry to delete is whatever number the scene gave the parent. For example, a parent
    /// named "0" deletes entry 0, so rows that are reordered without being renamed delete a
    /// different entry.
    /// </summary>
    public void Input_PlayRequests_DeleteMail(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Deleting also takes the index from the parent object's name.
            this.sc_MenuLogic.Input_PlayRequests_DeleteMailLogic(Int32.Parse(ptr.targetObj.gameObject.transform.parent.name));
        }
    }
    public void Input_PlayRequests_Invite(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Opens the invite flow from the play-requests window.
            this.sc_MenuLogic.Input_PlayRequests_Invite();
        }
    }


    //Play Invitation Menu

    public void Input_PlayInvitation_Play(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Accepts the play invitation.
            this.sc_MenuLogic.Input_PlayInvitation_PlayLogic();
        }
    }
    public void Input_PlayInvitation_Ignore(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Ignores the play invitation.
            this.sc_MenuLogic.Input_PlayInvitation_IgnoreLogic();
        }
    }

    void Input_GameMenu_Back(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Leaves the game menu.
            this.sc_MenuLogic.Input_GameMenu_BackLogic();
        }
    }

    void Input_GameMenu_ChallengeAFriend(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Starts the challenge-a-friend flow.
            this.sc_MenuLogic.Input_GameMenu_ChallengeAFriendLogic();
        }
    }

    void Input_GameMenu_RandomOpponent(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Starts matching with a random opponent.
            this.sc_MenuLogic.Input_GameMenu_RandomOpponentLogic();
        }
    }

    void Input_GameMenu_MoneySlider(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
        {
            // Like the challenge slider, only DRAG events are forwarded, each with the game-menu
            // slider's current Value read by key.
            this.sc_MenuLogic.Input_GameMenu_MoneySliderLogic( sc_GuiManager.unityObjects["Input_GameMenu_MoneySlider"].GetComponent<UISlider>().Value );
        }
    }

    void Input_Lobby_Back(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Leaves the lobby.
            this.sc_MenuLogic.Input_Lobby_BackLogic();
        }
    }

    void Input_Lobby_Play(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Starts play from the lobby.
            this.sc_MenuLogic.Input_Lobby_Play();
        }
    }

    void Input_Lobby_Credits(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Opens the credits.
            this.sc_MenuLogic.Input_Lobby_CreditsLogic();
        }
    }

    void Input_Lobby_InApp(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Opens the in-app purchase window.
            this.sc_MenuLogic.Input_Lobby_InAppLogic();
        }
    }

    void Input_Lobby_Friends(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Reached from both the GameMenu and Lobby Friends buttons.
            this.sc_MenuLogic.Input_Lobby_Friends();
        }
    }
    
    void Input_Login_Facebook(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Starts the Facebook login flow in SC_MenuLogic.
            this.sc_MenuLogic.Input_Login_FacebookLogic();
        }
    }

    void Input_Login_Guest(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Starts a guest login.
            this.sc_MenuLogic.Input_Login_GuestLogic();
        }
    }

    void Input_Currency_Pick_Virtual(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Chooses virtual currency.
            this.sc_MenuLogic.Input_Currency_Pick_Virtual();
        }
    }

    void Input_Currency_Pick_Real(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Chooses real currency.
            this.sc_MenuLogic.Input_Currency_Pick_Real();
        }
    }

    void Input_Currency_Pick_Back(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Leaves the currency pick window.
            this.sc_MenuLogic.Input_Currency_Pick_Back();
        }
    }

    void Input_Real_Currency_Login_Email(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Selects the email field of the real-currency login; no text is read here.
            this.sc_MenuLogic.Input_Real_Currency_Login_Email();
        }
    }

    void Input_Real_Currency_Login_Password(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Selects the password field; no text is read here.
            this.sc_MenuLogic.Input_Real_Currency_Login_Password();
        }
    }

    void Input_Real_Currency_Login_Ok(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Submits the real-currency login.
            this.sc_MenuLogic.Input_Real_Currency_Login_Ok();
        }
    }

    void Input_Real_Currency_Login_Register(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Goes from login to registration.
            this.sc_MenuLogic.Input_Real_Currency_Login_Register();
        }
    }

    void Input_Real_Currency_Login_Back(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Leaves the real-currency login window.
            this.sc_MenuLogic.Input_Real_Currency_Login_Back();
        }
    }

    //In App

    void Input_InApp_Back(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Leaves the in-app window.
            this.sc_MenuLogic.Input_InApp_BackLogic();
        }
    }

    void Input_InApp_Review(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.sc_MenuLogic.Input_InApp_Review();
        }
    }

    void Input_InApp_BuyKit50(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // The buy handlers differ only in which SC_InAppPurchaseKit factory they call. Adding
            // a pack needs a new factory call, a new handler and a new key registration in
            // OnFinishedInitGameObjects.
            this.sc_MenuLogic.Input_InApp_BuyKitLogic( SC_InAppPurchaseKit.Get50Pack() );
        }
    }

    void Input_InApp_BuyKit225(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Same pattern with the 225 factory.
            this.sc_MenuLogic.Input_InApp_BuyKitLogic( SC_InAppPurchaseKit.Get225Pack() );
        }
    }

    void Input_InApp_BuyKit675(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Same pattern with the 675 factory.
            this.sc_MenuLogic.Input_InApp_BuyKitLogic( SC_InAppPurchaseKit.Get675Pack() );
        }
    }

    void Input_InApp_BuyKit1500(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Same pattern with the 1500 factory.
            this.sc_MenuLogic.Input_InApp_BuyKitLogic( SC_InAppPurchaseKit.Get1500Pack() );
        }
    }

    void Input_InApp_BuyKit5k(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Same pattern with the 5K factory.
            this.sc_MenuLogic.Input_InApp_BuyKitLogic( SC_InAppPurchaseKit.Get5KPack() );
        }
    }

    void Input_InApp_BuyKit25k(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Same pattern with the 25K factory.
            this.sc_MenuLogic.Input_InApp_BuyKitLogic( SC_InAppPurchaseKit.Get25KPack() );
        }
    }

    void Input_InApp_BuyKit100k(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Same pattern with the 100K factory.
            this.sc_MenuLogic.Input_InApp_BuyKitLogic( SC_InAppPurchaseKit.Get100KPack() );
        }
    }

    void Input_Game_Over_Rematch(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Requests a rematch from the game-over window.
            this.sc_MenuLogic.Input_Game_Over_Rematch();
        }
    }

    void Input_Game_Over_Double_The_Bet(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Requests doubling the bet from the game-over window.
            this.sc_MenuLogic.Input_Game_Over_Double_The_Bet();
        }
    }

    void Input_Game_Over_Quit(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Quits from the game-over window.
            this.sc_MenuLogic.Input_Game_Over_Quit();
        }
    }

    void Input_Rematch_Accept(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Accepts a rematch offer.
            this.sc_MenuLogic.Input_Rematch_Accept();
        }
    }

    void Input_Rematch_Decline(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Declines a rematch offer.
            this.sc_MenuLogic.Input_Rematch_Decline();
        }
    }

    void Input_Rematch_Back(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Leaves the rematch window.
            this.sc_MenuLogic.Input_Rematch_Back();
        }
    }

    void Input_Double_The_Bet_Accept(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Accepts a double-the-bet offer.
            this.sc_MenuLogic.Input_Double_The_Bet_Accept();
        }
    }

    void Input_Double_The_Bet_Decline(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Declines a double-the-bet offer.
            this.sc_MenuLogic.Input_Double_The_Bet_Decline();
        }
    }

    void Input_Double_The_Bet_Back(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Leaves the double-the-bet window.
            this.sc_MenuLogic.Input_Double_The_Bet_Back();
        }
    }

    void Input_Credits_Back(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Leaves the credits.
            this.sc_MenuLogic.Input_Credits_Back();
        }
    }

    void Input_Not_Enough_Money_Back(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Closes the not-enough-money notice.
            this.sc_MenuLogic.Input_Not_Enough_Money_Back();
        }
    }

    void Input_Not_Enough_Money_InApp(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Goes from the not-enough-money notice to the in-app window.
            this.sc_MenuLogic.Input_Not_Enough_Money_InApp();
        }
    }



    void Input_Draw_Accept(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Accept in the Draw window, separate from the DrawConfirm pair below.
            this.sc_MenuLogic.Input_Draw_Accept();
        }
    }

    void Input_Draw_Decline(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Decline in the Draw window.
            this.sc_MenuLogic.Input_Draw_Decline();
        }
    }

    void Input_DrawConfirm_Accept(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Accept in the DrawConfirm window.
            this.sc_MenuLogic.Input_DrawConfirm_Accept();
        }
    }
    void Input_DrawConfirm_Decline(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Decline in the DrawConfirm window.
            this.sc_MenuLogic.Input_DrawConfirm_Decline();
        }
    }

    void Input_Surrender_Accept(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Confirms surrender after the Quit control.
            this.sc_MenuLogic.Input_Surrender_Accept();
        }
    }

    void Input_Surrender_Decline(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Backs out of surrender.
            this.sc_MenuLogic.Input_Surrender_Decline();
        }
    }

    void Input_Chat_Enter(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Sends the chat entry. No message text passes through this class.
            this.sc_MenuLogic.Input_Chat_Enter();
        }
    }
}
