/*
 * Drives whole games through the test scene. OnlineGame sets up a turn room between the guest and
 * a second server user. Tests then drag or tap pieces by object name, run frames, and check the
 * game matrix, the shown objects and the move data sent to the opponent. Bot games leave the other
 * side to the bot and the turn timer, and Piece maps player or bot to the right colour for
 * whichever side the player drew.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using com.shephertz.app42.gaming.multiplayer.client.events;
using UnityEngine;
using Xunit;

// The board through SC_GameLogic and SC_AppWarpKit as the scene joins them: the player's drags,
// the opponent's turns from the game server, and the bot.
public class GameTests {

	// An online game between the guest and a second user of the server; the first to join moves
	// first and plays Black.
	static WarpPeer OnlineGame(bool playerFirst) {
		TestScene.GuestInLobby();
		WarpPeer opponent = WarpPeer.Connect("Opponent");
		opponent.Client.CreateTurnRoom("Opponent", "Opponent", 2, new Dictionary<string, object> { { "RoomBet", 1 } }, 600);
		// The room id comes from the opponent's onCreateRoomDone event.
		string room = ((RoomEvent)opponent.Last("onCreateRoomDone")[0]).getData().getId();
		// When the player is to go second, the opponent joins before the player so that it takes
		// the first turn.
		if (!playerFirst) opponent.Client.JoinRoom(room);
		TestScene.Player.RoomID = room;
		TestScene.Player.OpponentApp42Name = "Opponent";
		TestScene.Manager<SC_AppWarpKit>().JoinToRoom(room);
		// One second of frames lets the player's join reach the scene before the opponent joins or
		// starts the game.
		TestScene.Run(1);
		if (playerFirst) opponent.Client.JoinRoom(room);
		opponent.Client.startGame();
		TestScene.Run(1);
		// The first to join has the turn, so the turn flag must match playerFirst.
		Assert.Equal(playerFirst, TestScene.Player.IsMyTurn);
		return opponent;
	}

	[Fact]
	public void PlayersDropIsSentMirroredAndPassesTheTurn() {
		WarpPeer opponent = OnlineGame(true);
		// The player plays Black here; this picks the step from (2,1) to (3,2).
		Move move = TestScene.PlayerMoves().First(m => m.FromI == 2 && m.FromJ == 1 && m.ToJ == 2);

		TestScene.Drag(move);

		Assert.Equal(DefinedVars.SpotKind.BlackRegular, TestScene.Game.gameMatrix[3, 2].spot);
		MoveEvent sent = (MoveEvent)opponent.Last("onMoveCompleted")[0];
		Dictionary<string, object> data = (Dictionary<string, object>)MiniJSON.Json.Deserialize(sent.getMoveData());
		Assert.Equal(1L, data["Moves"]);
		// Coordinates go out mirrored as 7 minus each value, so (2,1) to (3,2) is sent as 5,6,4,5.
		// The JSON reader returns whole numbers as long, which is why the expected values carry
		// the L suffix.
		Assert.Equal(new object[] { 5L, 6L, 4L, 5L }, (List<object>)data["0"]);
		Assert.Equal("Opponent", sent.getNextTurn());
		Assert.False(TestScene.Player.IsMyTurn);
	}

	[Fact]
	public void OpponentsCaptureIsAppliedAndCrowned() {
		WarpPeer opponent = OnlineGame(false);
		TestScene.SetBoard(new Dictionary<string, DefinedVars.SpotKind> {
			{ "23", DefinedVars.SpotKind.BlackRegular }, { "12", DefinedVars.SpotKind.RedRegular }, { "05", DefinedVars.SpotKind.RedRegular }, { "70", DefinedVars.SpotKind.BlackRegular } });

		// The move data takes the opponent's piece from (2,3) over (1,2) to (0,1), where it
		// becomes a king.
		opponent.Client.sendMove("{\"Moves\":1,\"0\":[2,3,0,1]}");
		// RunUntil runs frames for up to 5 seconds, until the turn returns to the player.
		Assert.True(TestScene.RunUntil(() => TestScene.Player.IsMyTurn, 5));

		Assert.Equal(DefinedVars.SpotKind.BlackKing, TestScene.Game.gameMatrix[0, 1].spot);
		Assert.Equal(DefinedVars.SpotKind.Empty, TestScene.Game.gameMatrix[1, 2].spot);
		Assert.Equal(DefinedVars.SpotKind.Empty, TestScene.Game.gameMatrix[2, 3].spot);
		// The captured piece's object is hidden, and the sprite on the landing square shows a
		// king.
		Assert.False(TestScene.Shown("Checkers_12"));
		Assert.Equal(DefinedVars.SpotKind.BlackKing.ToString(), ((IScreenPicture)TestScene.Find<PackedSprite>("Checkers_01_Tex")).Picture);
	}

	[Fact]
	public void BotAnswersThePlayersMove() {
		TestScene.BotGame();
		DefinedVars.SpotKind botKind = TestScene.Game.aiGameSide == DefinedVars.GameSide.Black ? DefinedVars.SpotKind.BlackRegular : DefinedVars.SpotKind.RedRegular;
		// Lists the square indices (k/8 is the row, k%8 the column) that hold the bot's regular
		// pieces, so any bot move changes the string.
		Func<string> botPieces = () => string.Join(",", Enumerable.Range(0, 64).Where(k => TestScene.Game.gameMatrix[k / 8, k % 8].spot == botKind));
		string before = botPieces();
		Move move = TestScene.PlayerMoves()[0];

		TestScene.Drag(move);
		// A second drag during the bot's turn picks a piece other than the one just moved; it must
		// be refused and logged.
		Move another = TestScene.PlayerMoves().First(m => m.FromI != move.ToI || m.FromJ != move.ToJ);
		TestScene.Drag(another);

		Assert.NotEqual(DefinedVars.SpotKind.Empty, TestScene.Game.gameMatrix[move.ToI, move.ToJ].spot);
		Assert.Contains("Checkers_" + another.FromI + another.FromJ + " can't be dragged", TestScene.Log.ToString());
		Assert.True(TestScene.RunUntil(() => botPieces() != before, 10));
		Assert.True(TestScene.RunUntil(() => TestScene.Player.IsMyTurn, 5));
	}

	[Fact]
	public void BlackKingFacingABlockedEnemyStillShowsItsCapture() {
		OnlineGame(true);
		// The king on (4,3) cannot jump (5,4) because (6,5) behind it is occupied. It can jump
		// (3,2) and land on (2,1) or (1,0).
		TestScene.SetBoard(new Dictionary<string, DefinedVars.SpotKind> {
			{ "43", DefinedVars.SpotKind.BlackKing }, { "54", DefinedVars.SpotKind.RedRegular }, { "65", DefinedVars.SpotKind.RedRegular },
			{ "32", DefinedVars.SpotKind.RedRegular } });
		TestScene.Game.ActivateDraggableCheckers();

		// The tap runs on another task, so a tap that never returns fails the test after 10
		// seconds instead of hanging it.
		Assert.True(Task.Run(() => TouchScreen.Command("tap Checkers_43")).Wait(10000));

		Assert.True(TestScene.Shown("Collider_21"));
		Assert.True(TestScene.Shown("Collider_10"));
		// (7,6) lies behind the two blocking pieces and must get no landing marker.
		Assert.False(TestScene.Shown("Collider_76"));
	}

	[Fact]
	public void BotWithoutAMoveLosesAfterThePlayersTimedOutMove() {
		TestScene.BotGame();
		// The player's lone piece on (4,3) faces the bot's lone piece on (0,1).
		TestScene.SetBoard(new Dictionary<string, DefinedVars.SpotKind> { { "43", Piece(true) }, { "01", Piece(false) } });

		// 25 seconds let the player's turn time out and the timer move for the player; the bot,
		// left without a move, then loses.
		TestScene.Run(25);

		Assert.True(TestScene.Shown("Gui_Game_Over_WinText"));
		Assert.Equal("You Win", TestScene.Text("Gui_Game_Over_WinText"));
	}

	// The player's and the bot's regular pieces in a bot game.
	static DefinedVars.SpotKind Piece(bool players) {
		// True gives the player's regular kind and false gives the bot's, whichever colour the
		// player drew.
		return (TestScene.Game.playerGameSide == DefinedVars.GameSide.Black) == players ? DefinedVars.SpotKind.BlackRegular : DefinedVars.SpotKind.RedRegular;
	}

	[Fact]
	public void UnderBurnRulesTheBotsAnswerAfterATimedOutTurnBurnsNothing() {
		TestScene.BotGame();
		SC_GameLogic game = TestScene.Game;
		game.rules = DefinedVars.CheckersRules.Burn;
		TestScene.SetBoard(new Dictionary<string, DefinedVars.SpotKind> {
			{ "21", Piece(true) }, { "32", Piece(false) }, { "70", Piece(false) }, { "56", Piece(true) } });
		game.ActivateDraggableCheckers();

		// Allows up to 30 seconds for the timed-out turn to make the capture that empties (3,2).
		Assert.True(TestScene.RunUntil(() => game.gameMatrix[3, 2].spot == DefinedVars.SpotKind.Empty, 30));
		// Then the bot moves its piece off (7,0) and hands the turn back.
		Assert.True(TestScene.RunUntil(() => game.gameMatrix[7, 0].spot == DefinedVars.SpotKind.Empty && TestScene.Player.IsMyTurn, 10));

		Assert.Equal(Piece(true), game.gameMatrix[5, 6].spot);
	}

	[Fact]
	public void TimedOutPlainMoveAfterTheBotsCaptureDoesNotChain() {
		TestScene.BotGame();
		SC_GameLogic game = TestScene.Game;
		TestScene.SetBoard(new Dictionary<string, DefinedVars.SpotKind> {
			{ "01", Piece(true) }, { "30", Piece(true) }, { "23", Piece(false) }, { "52", Piece(false) } });
		game.ActivateDraggableCheckers();
		// The player's step to (1,2) puts that piece where the bot's piece on (2,3) can capture
		// it.
		TestScene.Do("drag Checkers_01 Collider_12");
		// Waits for the bot's capture and for the turn to come back.
		Assert.True(TestScene.RunUntil(() => game.gameMatrix[1, 2].spot == DefinedVars.SpotKind.Empty && TestScene.Player.IsMyTurn, 10));

		// The timer's move for the player is the plain step from (3,0) to (4,1).
		Assert.True(TestScene.RunUntil(() => game.gameMatrix[3, 0].spot == DefinedVars.SpotKind.Empty, 30));

		// No jump over the bot's piece on (5,2) follows that plain step.
		Assert.Equal(Piece(true), game.gameMatrix[4, 1].spot);
		Assert.Equal(Piece(false), game.gameMatrix[5, 2].spot);
	}
}
