/*
 * Keeps each user as one JSON document in the "users" collection, found by its UserId field, and
 * each challenge mail in "mails", found by its id. A change reads the document with FindUser,
 * edits the dictionary MiniJSON returns and writes the whole document back. SignUp must run first,
 * since it sets the database name used by the user and currency methods; the mail methods take the
 * name as an argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.user;

/// <summary>
/// The game's back-end, on SC_Managers. Users with their virtual and real balances, and challenge
/// mails, are documents of the App42 store in a database named after the game; real-currency users
/// are App42 accounts; cards and deposits go to the card processor. Each answer comes through the
/// static event its callers wait for, on the next frame.
/// </summary>
public class SC_DataBaseKit : MonoBehaviour {
	/// <summary>
	/// Subtraction adds the negated amount: a balance of 100 less 130 is stored as -30.
	/// </summary>
	public enum CurrencyAction { Addition, Subtraction };

	public static event Action<bool, string> OnSignToServer;
	public static event Action<string> UpdateCurrency;
	public static event Action<string> UpdateRealCurrency;
	public static event Action<string, string, string> OnEmailLoginResponse;
	public static event Action<bool, string> OnRegisterRealCurrencyUser;
	public static event Action<bool, Dictionary<string, object>> OnGetCreditCards;
	public static event Action<bool> OnDepositMoney;
	public static event Action<bool> OnCreditCardInsert;
	public static event Action<List<PulledMail>> OnMailPulled;
	public static event Action OnDeleteMail;

	const string Users = "users";
	const string Mails = "mails";
	/// <summary>
	/// Empty until SignUp sets it; every SignUp call replaces it.
	/// </summary>
	string database = string.Empty;
	StorageService storage;
	UserService accounts;

	/// <summary>
	/// The keys are read once here, so User.apiKey and User.secretKey must be set before this
	/// component wakes; later changes are not seen.
	/// </summary>
	void Awake() {
		ServiceAPI api = new ServiceAPI(User.apiKey, User.secretKey);
		storage = api.BuildStorageService();
		accounts = api.BuildUserService();
	}

	void Reply(Action answer) {
		StartCoroutine(Later(answer));
	}

	/// <summary>
	/// Yielding null resumes the coroutine on the next frame. Lambdas that read an event at that
	/// point reach handlers subscribed after the request was made.
	/// </summary>
	IEnumerator Later(Action answer) {
		yield return null;
		answer();
	}

	Dictionary<string, object> FindUser(string userId) {
		try {
			// Only the first matching document is used. Any App42Exception, including the one for
			// no match, gives null, as does a document that is not a JSON object.
			return MiniJSON.Json.Deserialize(storage.FindDocumentByKeyValue(database, Users, "UserId", userId).GetJsonDocList()[0]) as Dictionary<string, object>;
		} catch (App42Exception) {
			return null;
		}
	}

	void SaveUser(Dictionary<string, object> user) {
		// Every document with this UserId is replaced by the whole dictionary; exceptions are not
		// caught here and reach the caller.
		storage.UpdateDocumentByKeyValue(database, Users, "UserId", (string)user["UserId"], MiniJSON.Json.Serialize(user));
	}

	static string Balances(Dictionary<string, object> user) {
		// Both balances go out as strings, e.g.
		// {"CurrentVirtualCurrency":"500","CurrentRealCurrency":"0"}.
		return MiniJSON.Json.Serialize(new Dictionary<string, object> {
			{ "CurrentVirtualCurrency", user["CurrentVirtualCurrency"].ToString() },
			{ "CurrentRealCurrency", user["CurrentRealCurrency"].ToString() } });
	}

	// A new user starts with the initial balances; a known one keeps its own.
	public void SignUp(string gameName, string userId, int initialCurrency, string deviceToken, string facebookId, string facebookName, string firstName, string lastName, string pictureUrl, int initialRealCurrency) {
		database = gameName;
		Dictionary<string, object> user = FindUser(userId);
		Dictionary<string, object> profile = new Dictionary<string, object> {
			{ "UserId", userId }, { "DeviceToken", deviceToken }, { "FacebookId", facebookId }, { "FacebookName", facebookName },
			{ "FirstName", firstName }, { "LastName", lastName }, { "PictureUrl", pictureUrl } };
		// Balances are stored as long because MiniJSON reads whole numbers back as long, and
		// ChangeBalance casts them to long.
		if (user == null) {
			user = profile;
			user["CurrentVirtualCurrency"] = (long)initialCurrency;
			user["CurrentRealCurrency"] = (long)initialRealCurrency;
			storage.InsertJSONDocument(database, Users, MiniJSON.Json.Serialize(user));
		} else {
			foreach (KeyValuePair<string, object> p in profile) user[p.Key] = p.Value;
			SaveUser(user);
		}
		string reply = Balances(user);
		Reply(() => { if (OnSignToServer != null) OnSignToServer(true, reply); });
	}

	public void SignUpGuest(string deviceId, string deviceToken, int initialCurrency, int initialRealCurrency) {
		// The guest goes into whichever database the last SignUp set, with every Facebook and name
		// field empty.
		SignUp(database, deviceId, initialCurrency, deviceToken, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, initialRealCurrency);
	}

	public void CheckIfUserRegistered(string deviceId) {
		// Only logs the result; no event is raised.
		Debug.Log("CheckIfUserRegistered " + deviceId + ": " + (FindUser(deviceId) != null));
	}

	public void DeleteUser(string deviceId) {
		try {
			// Removes every document with this UserId; a failure is only logged.
			storage.DeleteDocumentsByKeyValue(database, Users, "UserId", deviceId);
		} catch (App42Exception e) {
			Debug.Log("DeleteUser: " + e.Message);
		}
	}

	public void ReturnCurrencyAmount(string deviceId) {
		Dictionary<string, object> user = FindUser(deviceId);
		// An unknown user raises no event at all, so a caller waiting on UpdateCurrency hears
		// nothing.
		if (user != null)
			Reply(() => { if (UpdateCurrency != null) UpdateCurrency(user["CurrentVirtualCurrency"].ToString()); });
	}

	public void CheckIfHaveCurrrency(string deviceId, int amount) {
		Dictionary<string, object> user = FindUser(deviceId);
		// Only logs; an unknown user counts as False. With a balance of 40 and an amount of 50 it
		// logs False.
		Debug.Log("CheckIfHaveCurrrency " + amount + ": " + (user != null && (long)user["CurrentVirtualCurrency"] >= amount));
	}

	/// <summary>
	/// Example: CurrentVirtualCurrency 500, amount 200, Subtraction gives 300, which is saved and
	/// sent as "300". An unknown user is logged and gets no answer.
	/// </summary>
	void ChangeBalance(string deviceId, string field, int amount, CurrencyAction action, Action<string> answer) {
		Dictionary<string, object> user = FindUser(deviceId);
		if (user == null) {
			Debug.Log("No user " + deviceId);
			return;
		}
		user[field] = (long)user[field] + (action == CurrencyAction.Addition ? amount : -amount);
		SaveUser(user);
		string balance = user[field].ToString();
		Reply(() => { if (answer != null) answer(balance); });
	}

	public void UpdateUserCurrency(string deviceId, int amount, CurrencyAction action) {
		// The event's current delegate is passed as a value, so only handlers subscribed at the
		// time of this call get the answer, unlike the lambdas that read the event on the next
		// frame.
		ChangeBalance(deviceId, "CurrentVirtualCurrency", amount, action, UpdateCurrency);
	}

	public void UpdateUserRealCurrency(string deviceId, int amount, CurrencyAction action) {
		ChangeBalance(deviceId, "CurrentRealCurrency", amount, action, UpdateRealCurrency);
	}

	public void PushMail(string fromId, string toId, string betAmount, string gameName, string currencyState) {
		// betAmount must parse as a long, or long.Parse throws before anything is stored. The id
		// is a new GUID in its 32-digit "N" form, the date is local time, and no event answers.
		storage.InsertJSONDocument(gameName, Mails, MiniJSON.Json.Serialize(new Dictionary<string, object> {
			{ "id", Guid.NewGuid().ToString("N") }, { "inviterId", fromId }, { "to", toId }, { "betAmount", long.Parse(betAmount) },
			{ "state", currencyState }, { "inviteDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, { "havePulled", false } }));
	}

	// The user's mails in this currency; each is marked as seen for the next pull.
	public void PullMail(string userId, string gameName, string currencyState) {
		// With no mails the App42Exception gives an empty list, and OnMailPulled is still raised
		// with it.
		List<PulledMail> pulled = new List<PulledMail>();
		IList<string> docs;
		try {
			docs = storage.FindDocumentByKeyValue(gameName, Mails, "to", userId).GetJsonDocList();
		} catch (App42Exception) {
			docs = new List<string>();
		}
		foreach (Dictionary<string, object> mail in docs.Select(d => MiniJSON.Json.Deserialize(d) as Dictionary<string, object>).Where(m => (string)m["state"] == currencyState)) {
			// havePulled keeps its value from before this pull, so a new mail shows false once and
			// true on every later pull.
			pulled.Add(new PulledMail { id = (string)mail["id"], inviterId = (string)mail["inviterId"], betAmount = (long)mail["betAmount"],
				state = (string)mail["state"], inviteDate = (string)mail["inviteDate"], havePulled = (bool)mail["havePulled"] });
			mail["havePulled"] = true;
			// Each mail is written back one by one; mails in other currency states are left
			// untouched.
			storage.UpdateDocumentByKeyValue(gameName, Mails, "id", (string)mail["id"], MiniJSON.Json.Serialize(mail));
		}
		Reply(() => { if (OnMailPulled != null) OnMailPulled(pulled); });
	}

	public void DeleteMail(string userId, string mailId, string gameName) {
		try {
			storage.DeleteDocumentsByKeyValue(gameName, Mails, "id", mailId);
		} catch (App42Exception e) {
			Debug.Log("DeleteMail: " + e.Message);
		}
		// Raised after a failed delete too, so the event does not tell whether the mail is gone.
		Reply(() => { if (OnDeleteMail != null) OnDeleteMail(); });
	}

	public void RegisterRealCurrencyUser(string email, string password, string realCurrency) {
		bool ok = true;
		string info = string.Empty;
		try {
			// The email serves as both the account's user name and its email.
			accounts.CreateUser(email, password, email);
		} catch (App42Exception e) {
			ok = false;
			info = e.Message;
		}
		Reply(() => { if (OnRegisterRealCurrencyUser != null) OnRegisterRealCurrencyUser(ok, info); });
	}

	// Answers ("True", real balance of userId, "") or ("False", "0", the error).
	public void LoginEmail(string userId, string email, string password) {
		string isSuccess = "True", balance = "0", error = string.Empty;
		try {
			accounts.Authenticate(email, password);
			Dictionary<string, object> user = FindUser(userId);
			// A successful login for a userId with no document still answers "True" with the
			// balance "0".
			if (user != null) balance = user["CurrentRealCurrency"].ToString();
		} catch (App42Exception e) {
			isSuccess = "False";
			error = e.Message;
		}
		Reply(() => { if (OnEmailLoginResponse != null) OnEmailLoginResponse(isSuccess, balance, error); });
	}

	public void GetCreditCards(string email) {
		// Each card value is copied into an object dictionary; the answer's flag is always true.
		Dictionary<string, object> cards = CardProcessor.CardsOf(email).ToDictionary(c => c.Key, c => (object)c.Value);
		Reply(() => { if (OnGetCreditCards != null) OnGetCreditCards(true, cards); });
	}

	public void InsertCreditCard(string email, string fullName, string number, string cvc, string expiry, string type) {
		CardProcessor.AddCard(email, fullName, number, cvc, expiry, type);
		// The answer's flag is always true, whatever CardProcessor.AddCard did.
		Reply(() => { if (OnCreditCardInsert != null) OnCreditCardInsert(true); });
	}

	public void DeposeMoney(string email, string cardId, string cardNumber, string amount) {
		bool paid = CardProcessor.Deposit(email, cardId, amount);
		Reply(() => { if (OnDepositMoney != null) OnDepositMoney(paid); });
	}
}
