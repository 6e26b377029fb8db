using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs that involve a second player or Facebook friends: the test's scene is one copy of the
// program, a SecondCopy (or an earlier start on the same services folder) the other.
public class TwoPlayerTests {

	static string RowText(string list, int row, string child) {
		return TestScene.Find<UIScrollList>(list).GetItem(row).gameObject.transform.FindChild(child).GetComponent<SpriteText>().Text;
	}

	[Fact]
	public void FriendsSeeEachOtherFindEachOtherAndInviteTheOthers() {
		TestScene.FacebookInLobby("1002", false);
		TestScene.FacebookInLobby("1001");
		TestScene.Do("tap Input_Lobby_Friends", "tap Input_PlayRequests_Play", "wait 1");

		Assert.Equal("Bob Stone", RowText("Input_FriendsLounge_ScrollList", 0, "Gui_Friend_Text"));
		Assert.Equal(1, TestScene.Find<UIScrollList>("Input_FriendsLounge_ScrollList").Count);
		Assert.NotNull(TestScene.Find<SC_MenuLogic>("SC_MenuLogic").InstalledFacebook[0].picture);

		TestScene.Do("tap Input_FriendsLounge_Search", "type bob", "wait 0.5");
		Assert.Equal("bob", TestScene.Text("Gui_FriendsLounge_Search_Text"));
		Assert.True(TestScene.Shown("Input_MatchedFriends"));
		Assert.Equal("Bob Stone", RowText("Input_MatchedFriends_ScrollList", 0, "Gui_Friend_Text"));

		TestScene.Do("tap Input_FriendsLounge_Invite", "wait 0.5");
		Assert.Equal(new[] { "Carol White", "Dan Brown" }, Enumerable.Range(0, 2).Select(i => RowText("Input_InviteFriends_ScrollList", i, "Gui_Friend_Text")));
		TestScene.Do("tap Input_InviteFriends_ScrollList/1/Input_PlayFriend", "wait 0.5");
		Assert.Contains("_HaveError: False", TestScene.Log.ToString());
	}

	[Fact]
	public void PlayRequestRowsMatchTheirMailsAndADeletedOneStaysDeleted() {
		TestScene.FacebookInLobby("1002", false);
		TestScene.FacebookInLobby("1001");
		SC_DataBaseKit db = GameObject.Find("SC_Managers").GetComponent<SC_DataBaseKit>();
		db.PushMail("1004", "1001", "10", "Checkers4Friends", "VirtualCurrency");
		db.PushMail("1002", "1001", "5", "Checkers4Friends", "VirtualCurrency");
		db.PushMail("1002", "1001", "1", "Checkers4Friends", "VirtualCurrency");
		TestScene.Do("tap Input_Lobby_Friends", "tap Input_PlayRequests_Back", "wait 1");

		Assert.Equal("2", TestScene.Text("Gui_Lobby_MessageCount"));
		TestScene.Do("tap Input_Lobby_Friends", "wait 0.5");
		Assert.Equal("Bet: 1$", RowText("Input_PlayRequests_ScrollList", 1, "Gui_PlayRequests_Bet"));
		TestScene.Do("tap Input_PlayRequests_ScrollList/1/Input_DeleteEmail");
		Assert.Equal("1$", TestScene.Text("Gui_DeleteConfirm_MoneyTxt"));
		TestScene.Do("tap Input_DeleteConfirm_Yes");
		TestScene.Do("tap Input_PlayRequests_ScrollList/0/Input_PlayFriend");
		Assert.Equal("5$", TestScene.Text("Gui_AcceptChallenge_MoneyTxt"));

		TestScene.Do("tap Input_AcceptChallenge_Decline", "tap Input_PlayRequests_Back", "wait 1", "tap Input_Lobby_Friends", "wait 0.5");
		Assert.Equal(1, TestScene.Find<UIScrollList>("Input_PlayRequests_ScrollList").Count);
		Assert.Equal("Bet: 5$", RowText("Input_PlayRequests_ScrollList", 0, "Gui_PlayRequests_Bet"));
	}

	[Fact]
	public void ChallengeWithAStakeIsAcceptedAndBothPlayOneGame() {
		TestScene.FacebookInLobby("1001", false);
		using (SecondCopy bob = new SecondCopy("phone-b", "1002")) {
			Assert.True(bob.Until("OnFBInitComplete", 30));
			Assert.True(bob.Until("OnSubscribeLobbyDone", 20, "tap Input_Login_Facebook"), bob.Output);
			Assert.True(bob.Until("Input_Currency_Pick_Virtual", 10, "tap Input_Currency_Pick_Virtual"));
			TestScene.FacebookInLobby("1001");
			TestScene.Do("tap Input_Lobby_Friends", "tap Input_PlayRequests_Play", "wait 0.5",
				"tap Input_FriendsLounge_ScrollList/0/Input_PlayFriend", "slide Input_Challenge_MoneySlider 0.5", "tap Input_Challenge_Send");

			Assert.True(bob.Until("Gui_Lobby_MessageCount] 1", 10, "tap Input_Lobby_Friends", "tap Input_PlayRequests_Back"));
			Assert.True(bob.Until("Gui_PlayRequests_Bet: Bet: 5$", 10, "tap Input_Lobby_Friends", "show"));
			Assert.Contains("Gui_PlayRequests_Online: Online", bob.Output);
			Assert.True(bob.Until("FB Id to Play: 1001", 10, "tap Input_PlayRequests_ScrollList/0/Input_PlayFriend", "tap Input_AcceptChallenge_Accept"));

			Assert.True(TestScene.Live(() => TestScene.Shown("Input_PlayInvitaion_Play"), 10));
			TestScene.Do("tap Input_PlayInvitaion_Play");
			Assert.True(TestScene.Live(() => TestScene.Player.GameStarted, 15));
			Assert.True(bob.Printed("OnGameStarted 1001", 10));
			Assert.Equal("5$", TestScene.Text("Gui_Game_Money_Text"));
			Assert.Equal(2, TestScene.Player.NumberPlayersInRoom);
		}
	}
}
