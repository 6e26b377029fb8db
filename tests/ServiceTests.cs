/*
 * Calls the database kit directly in a fresh scene and reads its replies from the static events
 * the menus listen to. Each handler writes one line to heard, and Answer runs frames and returns
 * the newest line. Mail and card replies are caught in a field or a local handler instead, because
 * the tests inspect their contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The back-end, store and card kits as SC_MenuLogic calls them, each answer taken from the event
// the menu waits for.
public class ServiceTests : IDisposable {
	/// <summary>
	/// The game name passed to every kit call, so all tests work on one game's records.
	/// </summary>
	const string Game = "Checkers4Friends";
	readonly SC_DataBaseKit db;
	readonly List<string> heard = new List<string>();
	/// <summary>
	/// The delegates are kept in fields so that Dispose can remove the same instances from the
	/// static events; otherwise handlers from earlier tests would stay subscribed.
	/// </summary>
	readonly Action<bool, string> onSign, onRegister;
	readonly Action<string> onCoins;
	readonly Action<List<PulledMail>> onMail;
	readonly Action<bool> onDeposit;
	readonly Action<string, string, string> onLogin;
	List<PulledMail> mails;

	public ServiceTests() {
		TestScene.Reset();
		db = new GameObject("SC_Managers").AddComponent<SC_DataBaseKit>();
		SC_DataBaseKit.OnSignToServer += onSign = (ok, reply) => heard.Add("sign " + ok + " " + reply);
		SC_DataBaseKit.UpdateCurrency += onCoins = balance => heard.Add("coins " + balance);
		SC_DataBaseKit.OnMailPulled += onMail = list => mails = list;
		SC_DataBaseKit.OnDepositMoney += onDeposit = ok => heard.Add("deposit " + ok);
		SC_DataBaseKit.OnRegisterRealCurrencyUser += onRegister = (ok, info) => heard.Add("register " + ok);
		SC_DataBaseKit.OnEmailLoginResponse += onLogin = (ok, real, error) => heard.Add("login " + ok + " " + real);
	}

	public void Dispose() {
		SC_DataBaseKit.OnSignToServer -= onSign;
		SC_DataBaseKit.UpdateCurrency -= onCoins;
		SC_DataBaseKit.OnMailPulled -= onMail;
		SC_DataBaseKit.OnDepositMoney -= onDeposit;
		SC_DataBaseKit.OnRegisterRealCurrencyUser -= onRegister;
		SC_DataBaseKit.OnEmailLoginResponse -= onLogin;
	}

	/// <summary>
	/// Runs 0.2 seconds of frames for the reply, returns only the last line heard, and clears the
	/// list so the next call starts empty. Last throws if nothing was heard.
	/// </summary>
	string Answer() {
		Engine.Run(0.2f);
		string last = heard.Last();
		heard.Clear();
		return last;
	}

	void SignUpGuest(string device) {
		// The new user given 100 coins, as the first assertion shows, with every other detail left
		// empty.
		db.SignUp(Game, device, 100, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0);
	}

	[Fact]
	public void SignUpGivesANewUser100AndAKnownUserTheirBalance() {
		SignUpGuest("phone-1");
		Assert.Equal("sign True {\"CurrentVirtualCurrency\":\"100\",\"CurrentRealCurrency\":\"0\"}", Answer());
		db.UpdateUserCurrency("phone-1", 30, SC_DataBaseKit.CurrencyAction.Subtraction);
		// This Answer only drains the coin reply.
		Answer();

		SignUpGuest("phone-1");
		// A known device keeps its balance when it signs up again (100 minus 30 gives 70), while a
		// new device starts at 100.
		Assert.Equal("sign True {\"CurrentVirtualCurrency\":\"70\",\"CurrentRealCurrency\":\"0\"}", Answer());
		SignUpGuest("phone-2");
		Assert.Contains("\"100\"", Answer());
	}

	[Fact]
	public void StakeAndWinChangeTheBalance() {
		SignUpGuest("phone-1");
		Answer();

		db.UpdateUserCurrency("phone-1", 5, SC_DataBaseKit.CurrencyAction.Subtraction);
		// A stake of 5 leaves 95; a win pays twice the stake, so 95 plus 10 is 105.
		Assert.Equal("coins 95", Answer());
		db.UpdateUserCurrency("phone-1", 5 * 2, SC_DataBaseKit.CurrencyAction.Addition);
		Assert.Equal("coins 105", Answer());
	}

	[Fact]
	public void ChallengeIsPulledByTheOtherUserOnceSeenAndGoneAfterDelete() {
		db.PushMail("1001", "1002", "5", Game, "VirtualCurrency");
		db.PushMail("1001", "1002", "7", Game, "RealCurrency");

		// Pulling by state returns only the virtual-currency challenge from 1001, with its bet
		// read as a long.
		db.PullMail("1002", Game, "VirtualCurrency");
		Engine.Run(0.2f);
		PulledMail mail = Assert.Single(mails);
		Assert.Equal(new object[] { "1001", 5L, "VirtualCurrency", false }, new object[] { mail.inviterId, mail.betAmount, mail.state, mail.havePulled });
		Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", mail.inviteDate);

		// The second pull returns the same mail, now marked as already pulled.
		db.PullMail("1002", Game, "VirtualCurrency");
		Engine.Run(0.2f);
		Assert.True(Assert.Single(mails).havePulled);
		// The sender pulls nothing: a mail goes only to its receiver.
		db.PullMail("1001", Game, "VirtualCurrency");
		Engine.Run(0.2f);
		Assert.Empty(mails);

		// Deleting by the mail's id removes it for good.
		db.DeleteMail("1002", mail.id, Game);
		db.PullMail("1002", Game, "VirtualCurrency");
		Engine.Run(0.2f);
		Assert.Empty(mails);
	}

	[Fact]
	public void RegistrationRefusesATakenAddressAndLoginChecksThePassword() {
		SignUpGuest("phone-1");
		db.UpdateUserRealCurrency("phone-1", 12, SC_DataBaseKit.CurrencyAction.Addition);
		Answer();

		db.RegisterRealCurrencyUser("ann@example.com", "secret", "0");
		Assert.Equal("register True", Answer());
		// A second registration with an address already taken is refused, whatever the password.
		db.RegisterRealCurrencyUser("ann@example.com", "other", "0");
		Assert.Equal("register False", Answer());

		// The right password returns the device's real balance of 12; a wrong one returns False
		// and 0.
		db.LoginEmail("phone-1", "ann@example.com", "secret");
		Assert.Equal("login True 12", Answer());
		db.LoginEmail("phone-1", "ann@example.com", "wrong");
		Assert.Equal("login False 0", Answer());
	}

	[Fact]
	public void DepositIsRefusedUnlessTheProcessorPays() {
		db.InsertCreditCard("ann@example.com", "Ann Smith", "4111111111111111", "123", "1230", "Type");
		Engine.Run(0.2f);
		Dictionary<string, object> cards = null;
		Action<bool, Dictionary<string, object>> onCards = (ok, list) => cards = list;
		SC_DataBaseKit.OnGetCreditCards += onCards;
		db.GetCreditCards("ann@example.com");
		Engine.Run(0.2f);
		SC_DataBaseKit.OnGetCreditCards -= onCards;
		// The card list maps a single key to the stored number, and that key names the card for
		// the deposit.
		string card = Assert.Single(cards).Key;
		Assert.Equal("4111111111111111", cards[card]);

		db.DeposeMoney("ann@example.com", card, "4111111111111111", "20.00");
		// The first deposit is refused; setting the processor's flag makes the next one succeed.
		Assert.Equal("deposit False", Answer());
		CardProcessor.payNextDeposit = true;
		db.DeposeMoney("ann@example.com", card, "4111111111111111", "20.00");
		Assert.Equal("deposit True", Answer());
	}
}
