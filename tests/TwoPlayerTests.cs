/*
 * Drives the game's multiplayer, Facebook-friend and account flows end to end by typing
 * touch-screen commands into the test's scene and, where another player is needed, into a
 * SecondCopy process or a WarpPeer client on the same game server. Several Facebook tests sign in
 * one user on a fresh services folder and then restart as another user on that folder, so the
 * later start finds the earlier one's records. Online tests first bring two copies into one room
 * through Meet and then check each copy's screen, log or printed output. Live is used wherever
 * another process must make progress in real time; fixed waits and RunUntil suffice when only the
 * test's own frames matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs that involve a second player or Facebook friends: the test's scene is one copy of the
// program, a SecondCopy (or an earlier start on the same services folder) the other.
public class TwoPlayerTests {

	/// <summary>
	/// Reads the SpriteText of the named child inside one row of a scroll list, rows counted from 0
	/// in list order, so an assertion can check what that row shows.
	/// </summary>
	static string RowText(string list, int row, string child) {
		return TestScene.Find<UIScrollList>(list).GetItem(row).gameObject.transform.FindChild(child).GetComponent<SpriteText>().Text;
	}

	[Fact]
	public void FriendsSeeEachOtherFindEachOtherAndInviteTheOthers() {
		// Signing in 1002 on a new services folder and then 1001 on the same folder leaves 1002
		// known to the services; the lounge then lists just that one friend.
		TestScene.FacebookInLobby("1002", false);
		TestScene.FacebookInLobby("1001");
		TestScene.Do("tap Input_Lobby_Friends", "tap Input_PlayRequests_Play", "wait 1");

		Assert.Equal("Bob Stone", RowText("Input_FriendsLounge_ScrollList", 0, "Gui_Friend_Text"));
		Assert.Equal(1, TestScene.Find<UIScrollList>("Input_FriendsLounge_ScrollList").Count);
		Assert.NotNull(TestScene.Find<SC_MenuLogic>("SC_MenuLogic").InstalledFacebook[0].picture);

		// The search text is typed in lower case yet matches a row whose name starts with a
		// capital, so the filter does not require the case to match.
		TestScene.Do("tap Input_FriendsLounge_Search", "type bob", "wait 0.5");
		Assert.Equal("bob", TestScene.Text("Gui_FriendsLounge_Search_Text"));
		Assert.True(TestScene.Shown("Input_MatchedFriends"));
		Assert.Equal("Bob Stone", RowText("Input_MatchedFriends_ScrollList", 0, "Gui_Friend_Text"));

		TestScene.Do("tap Input_FriendsLounge_Invite", "wait 0.5");
		// The invite list shows two other friends in this order; tapping row 1 invites the second,
		// and the log line is the only sign checked that the request went through.
		Assert.Equal(new[] { "Carol White", "Dan Brown" }, Enumerable.Range(0, 2).Select(i => RowText("Input_InviteFriends_ScrollList", i, "Gui_Friend_Text")));
		TestScene.Do("tap Input_InviteFriends_ScrollList/1/Input_PlayFriend", "wait 0.5");
		Assert.Contains("_HaveError: False", TestScene.Log.ToString());
	}

	[Fact]
	public void PlayRequestRowsMatchTheirMailsAndADeletedOneStaysDeleted() {
		TestScene.FacebookInLobby("1002", false);
		TestScene.FacebookInLobby("1001");
		SC_DataBaseKit db = TestScene.Manager<SC_DataBaseKit>();
		// Three mails reach 1001: one from 1004 with a stake of 10 and two from 1002 with 5 and 1.
		db.PushMail("1004", "1001", "10", "Checkers4Friends", "VirtualCurrency");
		db.PushMail("1002", "1001", "5", "Checkers4Friends", "VirtualCurrency");
		db.PushMail("1002", "1001", "1", "Checkers4Friends", "VirtualCurrency");
		TestScene.Do("tap Input_Lobby_Friends", "tap Input_PlayRequests_Back", "wait 1");

		// Only 2 of the 3 pushed mails count, and the rows below show only the 5$ and 1$ stakes,
		// so the mail from 1004 never becomes a request.
		Assert.Equal("2", TestScene.Text("Gui_Lobby_MessageCount"));
		TestScene.Do("tap Input_Lobby_Friends", "wait 0.5");
		// Row 1 holds the 1$ mail, the last one pushed, and the delete dialog repeats that stake
		// before the delete is confirmed.
		Assert.Equal("Bet: 1$", RowText("Input_PlayRequests_ScrollList", 1, "Gui_PlayRequests_Bet"));
		TestScene.Do("tap Input_PlayRequests_ScrollList/1/Input_DeleteEmail");
		Assert.Equal("1$", TestScene.Text("Gui_DeleteConfirm_MoneyTxt"));
		TestScene.Do("tap Input_DeleteConfirm_Yes");
		// After the delete, row 0 is the 5$ mail, and opening it shows that stake in the accept
		// dialog.
		TestScene.Do("tap Input_PlayRequests_ScrollList/0/Input_PlayFriend");
		Assert.Equal("5$", TestScene.Text("Gui_AcceptChallenge_MoneyTxt"));

		// Declining leaves the 5$ request in place; after leaving and reopening the screen, a
		// count of 1 shows the deleted 1$ mail did not come back.
		TestScene.Do("tap Input_AcceptChallenge_Decline", "tap Input_PlayRequests_Back", "wait 1", "tap Input_Lobby_Friends", "wait 0.5");
		Assert.Equal(1, TestScene.Find<UIScrollList>("Input_PlayRequests_ScrollList").Count);
		Assert.Equal("Bet: 5$", RowText("Input_PlayRequests_ScrollList", 0, "Gui_PlayRequests_Bet"));
	}

	[Fact]
	public void AfterAnUnansweredChallengeTheBotsDoubledBetReturnsToGameOver() {
		TestScene.FacebookInLobby("1002", false);
		TestScene.FacebookInLobby("1001");
		TestScene.Manager<SC_DataBaseKit>().PushMail("1002", "1001", "1", "Checkers4Friends", "VirtualCurrency");
		// Accepts a 1$ challenge that is never answered, backs out of the loading screen, and
		// plays a random opponent instead; 22 seconds covers the wait after which BotGame finds a
		// bot game, and surrendering reaches the game-over screen.
		TestScene.Do("tap Input_Lobby_Friends", "tap Input_PlayRequests_Back", "wait 1", "tap Input_Lobby_Friends", "wait 0.5", "tap Input_PlayRequests_ScrollList/0/Input_PlayFriend", "tap Input_AcceptChallenge_Accept", "tap Input_Loading_Back",
			"tap Input_Lobby_Play", "tap Input_GameMenu_RandomOpponent", "wait 22", "tap Controller_Btn_Quit", "tap Input_Surrender_Accept");

		// Doubling the bet against the bot must bring back the game-over screen within 8 seconds
		// and not leave the loading screen up, despite the earlier accepted challenge.
		TestScene.Do("tap Input_Game_Over_Double_The_Bet", "wait 8");

		Assert.False(TestScene.Shown("Input_Loading"));
		Assert.True(TestScene.Shown("Input_Game_Over_Rematch"));
	}

	[Fact]
	public void ChallengeWithAStakeIsAcceptedAndBothPlayOneGame() {
		// 1001 starts on a fresh services folder, the second copy signs in as 1002, and 1001 then
		// restarts on the same folder so that its lounge holds 1002 as row 0.
		TestScene.FacebookInLobby("1001", false);
		using (SecondCopy bob = new SecondCopy("phone-b", "1002")) {
			Assert.True(bob.Until("OnFBInitComplete", 30));
			// The second copy's output is passed as the failure message, so a failed sign-in shows
			// what that copy printed.
			Assert.True(bob.Until("OnSubscribeLobbyDone", 20, "tap Input_Login_Facebook"), bob.Output);
			Assert.True(bob.Until("Input_Currency_Pick_Virtual", 10, "tap Input_Currency_Pick_Virtual"));
			TestScene.FacebookInLobby("1001");
			// The slider at 0.5 gives the 5$ stake that the other copy's row and the game's money
			// text later show.
			TestScene.Do("tap Input_Lobby_Friends", "tap Input_PlayRequests_Play", "wait 0.5",
				"tap Input_FriendsLounge_ScrollList/0/Input_PlayFriend", "slide Input_Challenge_MoneySlider 0.5", "tap Input_Challenge_Send");

			// The other copy goes to the friends screen and back so that its lobby message count
			// shows the one new challenge.
			Assert.True(bob.Until("Gui_Lobby_MessageCount] 1", 10, "tap Input_Lobby_Friends", "tap Input_PlayRequests_Back"));
			Assert.True(bob.Until("Gui_PlayRequests_Bet: Bet: 5$", 10, "tap Input_Lobby_Friends", "show"));
			Assert.Contains("Gui_PlayRequests_Online: Online", bob.Output);
			Assert.True(bob.Until("FB Id to Play: 1001", 10, "tap Input_PlayRequests_ScrollList/0/Input_PlayFriend", "tap Input_AcceptChallenge_Accept"));

			// Live lets real time pass while the other process accepts; the invitation screen and
			// its loaded profile picture must both appear before play is tapped.
			Assert.True(TestScene.Live(() => TestScene.Shown("Input_PlayInvitaion_Play"), 10));
			Assert.True(TestScene.Live(() => TestScene.Find<MeshRenderer>("Gui_PlayInvitation_ProfilePic").material.mainTexture != null, 5));
			TestScene.Do("tap Input_PlayInvitaion_Play");
			Assert.True(TestScene.Live(() => TestScene.Player.GameStarted, 15));
			Assert.True(bob.Printed("OnGameStarted 1001", 10));
			Assert.Equal("5$", TestScene.Text("Gui_Game_Money_Text"));
			Assert.Equal(2, TestScene.Player.NumberPlayersInRoom);
		}
	}
}

public class OnlineGameTests {

	// Both copies search with the same stake and meet in one room; the test's copy searches first.
	static SecondCopy Meet() {
		TestScene.GuestInLobby();
		SecondCopy other = new SecondCopy("phone-b");
		Assert.True(other.Until("OnFBInitComplete", 30));
		TestScene.Do("tap Input_Lobby_Play", "tap Input_GameMenu_RandomOpponent");
		// The test's copy must already be in a room it created before the other copy searches, so
		// the other joins that room instead of creating its own.
		Assert.True(TestScene.Live(() => TestScene.Player.IsConnectedToRoom && TestScene.Player.IsRoomCreated, 10));
		other.Type("tap Input_Login_Guest");
		Assert.True(other.Until("Input_Currency_Pick_Virtual", 10, "wait 2", "tap Input_Currency_Pick_Virtual", "tap Input_Lobby_Play", "tap Input_GameMenu_RandomOpponent"));
		Assert.True(TestScene.Live(() => TestScene.Player.GameStarted, 20));
		Assert.True(other.Printed("OnGameStarted", 10));
		// Since the condition never holds, this always runs 1.5 seconds of real-time frames,
		// giving both copies time past the start before the test acts.
		TestScene.Live(() => false, 1.5f);
		return other;
	}

	static void OpenChatAndSay(string words) {
		TestScene.Do("tap Controller_Btn_Chat");
		TestScene.Do("tap Input_Chat_Enter", "type " + words);
	}

	[Fact]
	public void RandomOpponentsMeetSeeTheMoveMirroredAndChatBothWays() {
		using (SecondCopy other = Meet()) {
			Assert.Equal(2, TestScene.Player.NumberPlayersInRoom);
			if (TestScene.Player.IsMyTurn) {
				// Whichever copy has the turn plays 21 to 32; the other copy must then show a
				// piece on square 45, where that move lands as seen from its side.
				TestScene.Do("drag Checkers_21 Collider_32");
				Assert.True(other.Until("Checkers_45_Tex [", 10, "wait 2", "show"));
			} else {
				other.Type("drag Checkers_21 Collider_32");
				// When the other copy moved, the same landing square is [4, 5] in the test copy's
				// matrix.
				Assert.True(TestScene.Live(() => TestScene.Game.gameMatrix[4, 5].spot != DefinedVars.SpotKind.Empty, 10));
			}

			OpenChatAndSay("hello there");
			Assert.True(other.Printed("OnChatReceived hello there", 10));
			other.Type("tap Controller_Btn_Chat", "tap Input_Chat_Enter", "type fine thanks");
			Assert.True(TestScene.Live(() => TestScene.Text("Gui_Chat_Text").Contains("fine thanks"), 10));
			// A received message also starts the new-chat animation on the test's copy.
			Assert.NotNull(TestScene.Find<Animation>("Input_Game_NewChatRecieved").playing);
		}
	}

	[Fact]
	public void DrawOfferDeclinedThenAcceptedRefundsBothStakes() {
		using (SecondCopy other = Meet()) {
			// The player starts with 100 coins and has staked 1 on this game, hence 99.
			Assert.Equal(99, TestScene.Player.VirtualCurrency);
			TestScene.Do("tap Controller_Btn_Draw", "tap Input_DrawConfirm_Accept");
			// The loading screen stays up while the offer waits for an answer; a decline removes
			// it and returns to the game.
			Assert.True(TestScene.Shown("Input_Loading"));
			Assert.True(other.Printed("{\"update\":\"Draw\"}", 10));
			other.Type("tap Input_Draw_Decline");
			Assert.True(TestScene.Live(() => !TestScene.Shown("Input_Loading") && TestScene.Shown("Input_Game"), 10));

			TestScene.Do("tap Controller_Btn_Draw", "tap Input_DrawConfirm_Accept");
			Assert.True(other.Until("Input_Draw_Accept", 10, "wait 1", "tap Input_Draw_Accept"));
			// An accepted draw refunds the stake: 99 + 1 = 100.
			Assert.True(TestScene.Live(() => TestScene.Shown("Gui_Game_Over_LoseDrawText") && TestScene.Player.VirtualCurrency == 100, 10));
			Assert.Equal("Draw", TestScene.Text("Gui_Game_Over_LoseDrawText"));
			// A game-stopped call for this room arriving after the draw must not change the
			// balance; Live returning false means the currency stayed 100 for the whole second.
			TestScene.Find<SC_MenuLogic>("SC_MenuLogic").OnGameStopped("phone-b", TestScene.Player.RoomID);
			Assert.False(TestScene.Live(() => TestScene.Player.VirtualCurrency != 100, 1));
			Assert.True(other.Printed("[Gui_Game_Over_LoseDrawText] Draw", 10));
			Assert.True(other.Printed("current currency: 100", 10));
		}
	}

	[Fact]
	public void SurrenderPaysTheOtherAndARematchStartsANewGame() {
		using (SecondCopy other = Meet()) {
			TestScene.Do("tap Controller_Btn_Quit", "tap Input_Surrender_Accept");
			Assert.True(TestScene.Live(() => TestScene.Shown("Input_Game_Over_Rematch"), 10));
			Assert.Equal("You Lose", TestScene.Text("Gui_Game_Over_LoseDrawText"));
			Assert.True(other.Printed("[Gui_Game_Over_WinText] You Win", 10));
			// The winner had 99 after staking 1 and takes both stakes: 99 + 2 = 101.
			Assert.True(other.Printed("current currency: 101", 10));

			TestScene.Do("tap Input_Game_Over_Rematch");
			Assert.True(other.Printed("{\"update\":\"Rematch\"}", 10));
			other.Type("tap Input_Rematch_Accept");
			Assert.True(TestScene.Live(() => TestScene.Player.GameStarted && TestScene.Shown("Input_Game"), 10));
			// The loser went from 100 to 99 on the first stake, paid nothing more on losing, and
			// stakes 1 again for the rematch: 98.
			Assert.True(TestScene.Live(() => TestScene.Player.VirtualCurrency == 98, 5));
		}
	}

	[Fact]
	public void DoubledBetIsAcceptedAndACancelledRematchReachesTheOther() {
		using (SecondCopy other = Meet()) {
			TestScene.Do("tap Controller_Btn_Quit", "tap Input_Surrender_Accept");
			Assert.True(TestScene.Live(() => TestScene.Shown("Input_Game_Over_Rematch"), 10));
			Assert.True(other.Printed("You Win", 10));

			// Tapping back on the loading screen cancels the rematch; the other copy must hear it,
			// and the double-the-bet button stays offered.
			TestScene.Do("tap Input_Game_Over_Rematch", "tap Input_Loading_Back");
			Assert.True(other.Printed("{\"update\":\"CancelRematch\"}", 10));
			Assert.True(TestScene.Shown("Input_Game_Over_Double_The_Bet"));

			TestScene.Do("tap Input_Game_Over_Double_The_Bet");
			Assert.True(other.Printed("{\"update\":\"DoubleTheBet\"}", 10));
			other.Type("tap Input_Double_The_Bet_Accept");
			Assert.True(TestScene.Live(() => TestScene.Player.GameStarted, 10));
			// The accepted double makes the new room's stake 2, shown as 2$.
			Assert.Equal(2, TestScene.Player.RoomBet);
			Assert.Equal("2$", TestScene.Text("Gui_Game_Money_Text"));
		}
	}

	[Fact]
	public void DeclinedDoubleReturnsToGameOverAndDeclinedRematchToTheLobby() {
		using (SecondCopy other = Meet()) {
			TestScene.Do("tap Controller_Btn_Quit", "tap Input_Surrender_Accept");
			Assert.True(TestScene.Live(() => TestScene.Shown("Input_Game_Over_Double_The_Bet"), 10));
			Assert.True(other.Printed("You Win", 10));

			TestScene.Do("tap Input_Game_Over_Double_The_Bet");
			Assert.True(other.Until("Input_Double_The_Bet_Decline", 10, "wait 1", "tap Input_Double_The_Bet_Decline"));
			Assert.True(TestScene.Live(() => TestScene.Shown("Input_Game_Over_Rematch"), 10));
			// A declined double keeps the stake at 1 and returns to game over, while a declined
			// rematch returns to the lobby.
			Assert.Equal(1, TestScene.Player.RoomBet);

			TestScene.Do("tap Input_Game_Over_Rematch");
			Assert.True(other.Until("Input_Rematch_Decline", 10, "wait 1", "tap Input_Rematch_Decline"));
			Assert.True(TestScene.Live(() => TestScene.Shown("Input_Lobby_Play"), 10));
		}
	}

	[Fact]
	public void SearchPastRoomsWithOtherStakesCreatesOneRoom() {
		TestScene.GuestInLobby();
		foreach (int bet in new[] { 5, 10 }) {
			WarpPeer peer = WarpPeer.Connect("Peer" + bet);
			// Each peer creates a turn room with its own stake, 5 or 10, and joins it; Last
			// updates the client first so the create callback is heard, and its first value holds
			// the new room's id.
			peer.Client.CreateTurnRoom("Peer" + bet, "Peer" + bet, 2, new Dictionary<string, object> { { "RoomBet", bet } }, 600);
			peer.Client.JoinRoom(((com.shephertz.app42.gaming.multiplayer.client.events.RoomEvent)peer.Last("onCreateRoomDone")[0]).getData().getId());
		}
		TestScene.Do("tap Input_Lobby_Play", "tap Input_GameMenu_RandomOpponent", "wait 8");

		// Exactly one "Room created," line: the search passes over both rooms with other stakes
		// and creates a single room of its own, not one per room it skips.
		Assert.Single(TestScene.Log.ToString().Split('\n'), line => line.StartsWith("Room created,"));
	}

	[Fact]
	public void TimedOutTurnIsPlayedAndSentToTheOther() {
		using (SecondCopy other = Meet()) {
			if (TestScene.Player.IsMyTurn) {
				// Neither side moves; within 25 seconds the turn must pass on its own, and the
				// move played for the timed-out player must reach the other copy as one move.
				Assert.True(TestScene.Live(() => !TestScene.Player.IsMyTurn, 25));
				Assert.True(other.Printed("OnMoveCompleted : {\"Moves\":1", 5));
			} else {
				Assert.True(TestScene.Live(() => TestScene.Player.IsMyTurn, 25));
				// When the other copy times out, its move arrives here and the test's own log
				// records the completed move.
				Assert.Contains("OnMoveCompleted : {\"Moves\":1", TestScene.Log.ToString());
			}
		}
	}

	[Fact]
	public void OpponentLeavingWinsTheGame() {
		using (SecondCopy other = Meet()) {
			// Closing the other copy counts as leaving: the test copy wins, shows the
			// opponent-left notice and ends on 99 + 2 = 101.
			other.Type("quit");
			Assert.True(TestScene.Live(() => TestScene.Shown("Gui_Game_Over_WinText"), 15));
			Assert.Equal("You Win", TestScene.Text("Gui_Game_Over_WinText"));
			Assert.True(TestScene.Shown("Gui_Game_Over_Opponent_Left"));
			Assert.True(TestScene.Live(() => TestScene.Player.VirtualCurrency == 101, 5));
		}
	}
}

public class AccountTests {

	// Fills the new-card form opened by the button and submits it.
	static void AddCard(string button, string number, string cvc, string expiry) {
		// Each field is tapped and then typed into before the form is submitted, with one second
		// left for the reply.
		TestScene.Do("tap " + button, "tap Btn_Buttons_RealMoney_NewCC_CCNumber", "type " + number,
			"tap Btn_Buttons_RealMoney_NewCC_CC_CVC", "type " + cvc, "tap Btn_Buttons_RealMoney_NewCC_CCExp", "type " + expiry,
			"tap Btn_Buttons_RealMoney_NewCC_FullName", "type Ann Smith", "tap Btn_Buttons_RealMoney_SubmitCC", "wait 1");
	}

	[Fact]
	public void RealCurrencyRegisterLoginCardAndRefusedDeposit() {
		TestScene.Start();
		// Submitting the empty register form shows the incorrect-input message.
		TestScene.Do("tap Input_Login_Guest", "wait 2", "tap Input_Currency_Pick_Real", "tap Input_Real_Currency_Login_Register", "tap Input_Register_Ok");
		Assert.True(TestScene.Shown("Gui_Register_Incorrect"));
		TestScene.Do("tap Input_Register_Email", "type ann@example.com", "tap Input_Register_Password", "type pw1",
			"tap Input_Register_RePassword", "type pw2", "tap Input_Register_Ok");
		Assert.True(TestScene.Shown("Gui_Register_PasswordsNotMatched"));
		// Registering this email directly through the database kit makes it taken before the form
		// tries it.
		TestScene.Manager<SC_DataBaseKit>().RegisterRealCurrencyUser("bob@example.com", "x", "0");
		// The password field keeps pw1 from the step before and the repeat is now pw1 too, so only
		// the taken email is left to refuse.
		TestScene.Do("tap Input_Register_Email", "type bob@example.com", "tap Input_Register_RePassword", "type pw1", "tap Input_Register_Ok", "wait 1");
		Assert.True(TestScene.Shown("Gui_Register_EmailExists"));

		TestScene.Do("tap Input_Register_Email", "type ann@example.com", "tap Input_Register_Password", "type pw1",
			"tap Input_Register_RePassword", "type pw1", "tap Input_Register_Ok", "wait 1");
		// A valid registration reaches the lobby with a real-currency balance of 0$.
		Assert.True(TestScene.Shown("Input_Lobby_Play"));
		Assert.Equal("0$", TestScene.Text("Gui_Lobby_MoneyTxt"));

		TestScene.Do("tap Input_Lobby_InApp");
		// The first card goes through the button shown on an empty card list, later cards through
		// the other add button.
		AddCard("Btn_Buttons_RealMoney_AddCC_First", "4111111111111111", "123", "12/24");
		Assert.True(TestScene.Shown("CC_List/CC1/card1"));
		Assert.Equal("4111111111111111", TestScene.Find<UIScrollList>("CC_List").GetItem(0).transform.FindChild("CC_Number").GetComponent<SpriteText>().Text);
		AddCard("Btn_Buttons_RealMoney_AddCC", "5500000000000004", "456", "11/23");
		Assert.Equal(2, TestScene.Find<UIScrollList>("CC_List").Count);

		// The deposit is refused with an error, and after going back the real balance is still 0.
		TestScene.Do("tap CC_List/CC1/card1", "tap Btn_Buttons_RealMoney_Amount", "type 20", "tap Btn_Buttons_RealMoney_CashIn", "wait 1");
		Assert.Equal("Deposit Error", TestScene.Text("ErrorMessage"));
		TestScene.Do("tap Btn_Buttons_RealMoney_PaymentBack");
		Assert.True(TestScene.Shown("Input_Lobby_Play"));
		Assert.Equal(0, TestScene.Player.RealCurrency);
	}

	[Fact]
	public void GuestAfterAFacebookLogoutPlaysWithTheGuestsOwnCoins() {
		TestScene.FacebookInLobby("1001", false);
		TestScene.Do("tap Input_Lobby_Friends", "tap Input_PlayRequests_Logout", "tap Input_Logout_Logout");
		Assert.True(TestScene.Shown("Input_Login_Guest"));

		// After logging out of Facebook, the guest's bot game takes a 1 coin stake from the
		// guest's own 100.
		TestScene.Do("tap Input_Login_Guest", "wait 2", "tap Input_Currency_Pick_Virtual", "tap Input_Lobby_Play", "tap Input_GameMenu_RandomOpponent", "wait 22");
		Assert.True(TestScene.Player.GameStarted);
		Assert.True(TestScene.RunUntil(() => TestScene.Player.VirtualCurrency == 99, 2));
		SC_DataBaseKit db = TestScene.Manager<SC_DataBaseKit>();
		List<string> replies = new List<string>();
		// The handler is on a static event, so it is removed before the assertions and does not
		// stay attached for later tests.
		Action<bool, string> onSign = (ok, reply) => replies.Add(reply);
		SC_DataBaseKit.OnSignToServer += onSign;
		// Signing up again with the Facebook id reports that user's coins still at 100, so the
		// guest's stake was not taken from the Facebook user's balance.
		db.SignUp("Checkers4Friends", "alice@example.com", 100, "", "1001", "", "", "", "", 0);
		TestScene.Run(0.2f);
		SC_DataBaseKit.OnSignToServer -= onSign;
		// Single also fails unless exactly one reply came within those 0.2 seconds.
		Assert.Contains("\"CurrentVirtualCurrency\":\"100\"", replies.Single());
	}
}
