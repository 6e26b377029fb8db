/*
 * Plays the menus as a user would. TestScene starts the scene, Do feeds touch commands such as
 * tap, drag, slide and wait, and the tests read which objects are shown, the texts they hold and
 * the player's coin balance. Spend first lowers the balance through the database kit when a test
 * needs a poorer guest.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The single-player jobs of the menus, through the scene as example/ builds it and the touches
// of the screen.
public class MenuTests {

	/// <summary>
	/// Subtracts coins from the guest's balance, keyed by the device id, and runs half a second so
	/// the reply reaches the player data.
	/// </summary>
	static void Spend(int coins) {
		TestScene.Manager<SC_DataBaseKit>().UpdateUserCurrency(SystemInfo.deviceUniqueIdentifier, coins, SC_DataBaseKit.CurrencyAction.Subtraction);
		TestScene.Run(0.5f);
	}

	[Fact]
	public void BootsToTheLoginScreen() {
		TestScene.Start();

		Assert.True(TestScene.Shown("Input_Login_Guest"));
		Assert.True(TestScene.Shown("Input_Login_Facebook"));
		Assert.False(TestScene.Shown("Input_Loading"));
	}

	[Fact]
	public void GuestLoginGoesThroughTheCurrencyPickToTheLobbyWith100Coins() {
		TestScene.Start();
		// Two seconds cover the sign-up round trip before the currency pick appears.
		TestScene.Do("tap Input_Login_Guest", "wait 2");

		Assert.True(TestScene.Shown("Input_Currency_Pick_Virtual"));
		Assert.False(TestScene.Shown("Input_Lobby"));
		TestScene.Do("tap Input_Currency_Pick_Virtual");
		Assert.True(TestScene.Shown("Input_Lobby_Play"));
		// A new guest starts with 100 coins.
		Assert.Equal("100$", TestScene.Text("Gui_Lobby_MoneyTxt"));
	}

	[Fact]
	public void StakeOnTheSliderIsTakenWhenTheBotGameStarts() {
		TestScene.GuestInLobby();
		// Slider position 1 sets the stake to 10.
		TestScene.Do("tap Input_Lobby_Play", "slide Input_GameMenu_MoneySlider 1");
		Assert.Equal("10$", TestScene.Text("Gui_GameMenu_MoneyTxt"));

		// After 10 seconds the search is still loading; the next 11 seconds bring the bot game.
		TestScene.Do("tap Input_GameMenu_RandomOpponent", "wait 10");
		Assert.True(TestScene.Shown("Input_Loading"));
		TestScene.Do("wait 11");

		Assert.Equal(DefinedVars.GameMode.AI, TestScene.Game.gameMode);
		Assert.True(TestScene.Shown("Input_Game"));
		Assert.Equal("10$", TestScene.Text("Gui_Game_Money_Text"));
		// The stake is taken when the game starts, so 100 minus 10 leaves 90.
		Assert.Equal(90, TestScene.Player.VirtualCurrency);
	}

	[Fact]
	public void WrongDragIsRefusedAndTheTurnStays() {
		TestScene.BotGame();
		Move move = TestScene.PlayerMoves()[0];
		string before = string.Join(",", TestScene.Game.gameMatrix.Cast<CheckerSlot>().Select(c => c.spot));

		// The target is one row past the right landing square, so the drop fits no valid move.
		TestScene.Do("drag Checkers_" + move.FromI + move.FromJ + " Collider_" + (move.ToI + 1) + move.ToJ);

		// The whole matrix is compared as one string of spot kinds, so any change at all fails the
		// check.
		Assert.Equal(before, string.Join(",", TestScene.Game.gameMatrix.Cast<CheckerSlot>().Select(c => c.spot)));
		Assert.True(TestScene.Player.IsMyTurn);
		TestScene.Drag(move);
		Assert.NotEqual(DefinedVars.SpotKind.Empty, TestScene.Game.gameMatrix[move.ToI, move.ToJ].spot);
	}

	[Fact]
	public void TurnTimerMovesForThePlayer() {
		TestScene.BotGame();
		string mine = TestScene.Game.playerGameSide == DefinedVars.GameSide.Black ? "Black" : "Red";
		System.Func<string> pieces = () => string.Join(",", Enumerable.Range(0, 64).Where(k => TestScene.Game.gameMatrix[k / 8, k % 8].spot.ToString().StartsWith(mine)));
		string before = pieces();

		// Nothing moves in the first 15 seconds. Within the next 7, the timer moves a piece of the
		// player's colour; then the bot answers and the turn comes back.
		TestScene.Run(15);
		Assert.Equal(before, pieces());
		Assert.True(TestScene.RunUntil(() => pieces() != before, 7));
		Assert.True(TestScene.RunUntil(() => TestScene.Player.IsMyTurn, 10));
	}

	[Fact]
	public void DrawOfferToTheBotEndsInADrawAndRefundsTheStake() {
		TestScene.BotGame();
		TestScene.Do("tap Controller_Btn_Draw", "tap Input_DrawConfirm_Accept", "wait 5");

		Assert.Equal("Draw", TestScene.Text("Gui_Game_Over_LoseDrawText"));
		Assert.True(TestScene.Shown("Gui_Game_Over_LoseDrawText"));
		// A draw returns the stake, so the balance is back at 100; from the same start, a
		// surrender below leaves 99.
		Assert.Equal(100, TestScene.Player.VirtualCurrency);
		// Stopping the finished game a second time must not pay the refund again.
		TestScene.Find<SC_MenuLogic>("SC_MenuLogic").GameStoppedAI();
		TestScene.Run(1);
		Assert.Equal(100, TestScene.Player.VirtualCurrency);
	}

	[Fact]
	public void SurrenderLosesThenRematchAndQuitLeadBackToTheLobby() {
		TestScene.BotGame();
		TestScene.Do("tap Controller_Btn_Quit", "tap Input_Surrender_Accept");

		Assert.Equal("You Lose", TestScene.Text("Gui_Game_Over_LoseDrawText"));
		// The lost stake of 1 coin leaves 99.
		Assert.Equal(99, TestScene.Player.VirtualCurrency);

		// Eight seconds carry the rematch screen back to the lobby, which shows the new balance.
		TestScene.Do("tap Input_Game_Over_Rematch", "wait 8");
		Assert.True(TestScene.Shown("Input_Lobby_Play"));
		Assert.Equal("99$", TestScene.Text("Gui_Lobby_MoneyTxt"));
	}

	[Fact]
	public void CreditsAndBack() {
		TestScene.GuestInLobby();
		TestScene.Do("tap Input_Lobby_Credits");
		Assert.True(TestScene.Shown("Gui_Credits_ScrollList"));
		TestScene.Do("tap Input_Credits_Back");
		Assert.True(TestScene.Shown("Input_Lobby_Play"));
	}

	[Fact]
	public void NotEnoughMoneyWithAnEmptyPurse() {
		TestScene.GuestInLobby();
		// Spending all 100 coins leaves nothing to stake.
		Spend(100);

		TestScene.Do("tap Input_Lobby_Play");

		Assert.True(TestScene.Shown("Input_Not_Enough_Money_InApp"));
		Assert.False(TestScene.Shown("Input_GameMenu"));
	}

	[Fact]
	public void CoinPackPurchaseEndsCancelledAndCreditsOnlyWhenPaid() {
		TestScene.GuestInLobby();
		// The first purchase is not paid, so the store reports it as cancelled and the balance
		// stays at 100.
		TestScene.Do("tap Input_Lobby_InApp", "tap Input_InApp_BuyKit50", "wait 0.5");

		Assert.Equal("Purchase Cancelled", TestScene.Text("Txt_PopUpMessage"));
		Assert.True(TestScene.Shown("Txt_PopUpMessage"));
		Assert.Equal("100$", TestScene.Text("Gui_InApp_Money_Text"));

		// Marks the next purchase as paid; the pack then adds 225 to 100, giving 325.
		Soomla.Store.SoomlaStore.payNextPurchase = true;
		TestScene.Do("tap Input_InApp_BuyKit225", "wait 0.5");
		Assert.Equal(325, TestScene.Player.VirtualCurrency);
	}

	[Fact]
	public void SpeakersToggleMutesAndIsSaved() {
		TestScene.BotGame();
		SC_AudioManager audio = TestScene.Manager<SC_AudioManager>();
		TestScene.Do("tap Controller_Btn_Speakers", "wait 1");

		// The mute state is kept in player prefs as the strings "true" and "false".
		Assert.Equal("true", PlayerPrefs.GetString("Muted"));
		audio.PlaySoundEffect("SE_Click");
		// While muted, the effect does not start on the first source.
		Assert.False(SC_AudioManager.audioSources[0].isPlaying);
		TestScene.Do("tap Controller_Btn_Speakers");
		Assert.Equal("false", PlayerPrefs.GetString("Muted"));
	}

	[Fact]
	public void LobbyBackLogsTheGuestOut() {
		TestScene.GuestInLobby();
		TestScene.Do("tap Input_Lobby_Back");

		Assert.True(TestScene.Shown("Input_Login_Guest"));
		// Going back from the lobby also drops the game-server connection.
		Assert.False(TestScene.Player.IsConnectedToAppWarp);
	}
}
