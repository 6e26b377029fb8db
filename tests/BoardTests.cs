/*
 * Checks the rules engine directly. Each test builds a matrix of squares, wraps it in a Board with
 * a side and a chain state, and compares the sorted move strings the Board offers; some then apply
 * a move on a clone and count what is left. Moves print as row and column digits, so "21 -> 43
 * eats 32" goes from (2,1) to (4,3) over (3,2).
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// The rules as SC_GameLogic reaches them: a Board built from its matrix and chain state, asked for
// valid moves, cloned, moved on and counted.
public class BoardTests {

	/// <summary>
	/// Squares whose row plus column has the parity of dark are playable and start Empty, and the
	/// rest are Blocked. With dark 1, (0,1) is playable and (0,0) is blocked; dark 0 flips this so
	/// the main diagonal plays.
	/// </summary>
	static CheckerSlot[,] EmptyMatrix(int dark = 1) {
		CheckerSlot[,] m = new CheckerSlot[DefinedVars.BoardSize, DefinedVars.BoardSize];
		for (int i = 0; i < DefinedVars.BoardSize; i++)
			for (int j = 0; j < DefinedVars.BoardSize; j++)
				m[i, j] = new CheckerSlot { spot = (i + j) % 2 == dark ? DefinedVars.SpotKind.Empty : DefinedVars.SpotKind.Blocked };
		return m;
	}

	/// <summary>
	/// Sorting the strings makes the comparison independent of the order in which GetValidMoves
	/// produces its moves.
	/// </summary>
	static List<string> Moves(Board board, Board.Side side) {
		return board.GetValidMoves(side).Select(m => m.ToString()).OrderBy(s => s).ToList();
	}

	[Fact]
	public void OpeningPositionGivesEachSideItsForwardSteps() {
		Board start = new Board(DefinedVars.GameSide.Black);
		// The first Board only supplies the opening matrix from InitBoard; the second is built on
		// that matrix with no chain.
		Board board = new Board(DefinedVars.GameSide.Black, false, 0, 0, 0, 0, start.InitBoard());

		// With the player on Black, the player's pieces step from row 2 to row 3 and the AI's from
		// row 5 to row 4. The edge pieces 27 and 50 get a single step each.
		Assert.Equal(new[] { "21 -> 30", "21 -> 32", "23 -> 32", "23 -> 34", "25 -> 34", "25 -> 36", "27 -> 36" }, Moves(board, Board.Side.Player));
		Assert.Equal(new[] { "50 -> 41", "52 -> 41", "52 -> 43", "54 -> 43", "54 -> 45", "56 -> 45", "56 -> 47" }, Moves(board, Board.Side.AI));
		Assert.Equal(12, board.GetNumCheckers(Board.Side.Player));
		Assert.Equal(12, board.GetNumCheckers(Board.Side.AI));
		Assert.Equal(DefinedVars.SpotKind.RedRegular, board.gameMatrix[5, 0].spot);
	}

	[Fact]
	public void CaptureIsCompulsoryAndAppliesOnlyToTheClone() {
		CheckerSlot[,] m = EmptyMatrix();
		m[2, 1].spot = DefinedVars.SpotKind.RedRegular;
		m[3, 2].spot = DefinedVars.SpotKind.BlackRegular;
		m[0, 7].spot = DefinedVars.SpotKind.RedRegular;
		Board board = new Board(DefinedVars.GameSide.Red, false, 0, 0, 0, 0, m);

		List<Move> moves = board.GetValidMoves(Board.Side.Player);
		// Only the capture is offered: the piece on (0,7) has a plain step but is left out because
		// a capture exists.
		Assert.Equal(new[] { "21 -> 43 eats 32" }, Moves(board, Board.Side.Player));

		// The move is applied to a clone, so the checks below show that the original still has its
		// captured piece and its mover in place.
		Board after = board.Clone().ApplyMove(moves[0], Board.Side.Player);
		Assert.Equal(0, after.GetNumCheckers(Board.Side.AI));
		Assert.Equal(DefinedVars.SpotKind.RedRegular, after.gameMatrix[4, 3].spot);
		Assert.Equal(1, board.GetNumCheckers(Board.Side.AI));
		Assert.Equal(DefinedVars.SpotKind.RedRegular, board.gameMatrix[2, 1].spot);
	}

	[Fact]
	public void ChainedPositionOffersOnlyTheJumpingPiece() {
		CheckerSlot[,] m = EmptyMatrix();
		m[5, 4].spot = DefinedVars.SpotKind.RedRegular;   // landed here, can jump (4,3) to (3,2)
		m[4, 3].spot = DefinedVars.SpotKind.BlackRegular;
		m[5, 0].spot = DefinedVars.SpotKind.RedRegular;   // could jump (4,1) too, but did not move
		m[4, 1].spot = DefinedVars.SpotKind.BlackRegular;
		// The chain state names (5,4) as the piece that has just captured, so only that piece may
		// go on jumping.
		Board board = new Board(DefinedVars.GameSide.Black, true, 0, 0, 5, 4, m);

		// The clone keeps the chain state, so the piece on (5,0) is still left out.
		Assert.Equal(new[] { "54 -> 32 eats 43" }, Moves(board.Clone(), Board.Side.AI));

		// Clearing the chain flag lets every capture back in.
		board.IsChained = false;
		Assert.Equal(new[] { "50 -> 32 eats 41", "54 -> 32 eats 43" }, Moves(board, Board.Side.AI));
	}

	[Fact]
	public void KingLongCaptureTakesThePieceItJumps() {
		CheckerSlot[,] m = EmptyMatrix();
		m[1, 0].spot = DefinedVars.SpotKind.BlackKing;
		m[3, 2].spot = DefinedVars.SpotKind.RedRegular;
		m[6, 7].spot = DefinedVars.SpotKind.RedKing;
		m[4, 5].spot = DefinedVars.SpotKind.BlackRegular;
		Board board = new Board(DefinedVars.GameSide.Black, false, 0, 0, 0, 0, m);

		// A king jumps a piece at any distance along its diagonal and may land on any empty square
		// past it. From (1,0) it goes over (3,2) to rows 4 to 7; from (6,7) it goes over (4,5) to
		// rows 3 down to 0.
		Assert.Equal(new[] { "10 -> 43 eats 32", "10 -> 54 eats 32", "10 -> 65 eats 32", "10 -> 76 eats 32" }, Moves(board, Board.Side.Player));
		Assert.Equal(new[] { "67 -> 01 eats 45", "67 -> 12 eats 45", "67 -> 23 eats 45", "67 -> 34 eats 45" }, Moves(board, Board.Side.AI));

		// ToI 6 picks the landing on (6,5), three squares past the captured piece.
		Move far = board.GetValidMoves(Board.Side.Player).First(mv => mv.ToI == 6);
		Board after = board.Clone().ApplyMove(far, Board.Side.Player);
		Assert.Equal(DefinedVars.SpotKind.Empty, after.gameMatrix[3, 2].spot);
		Assert.Equal(DefinedVars.SpotKind.BlackKing, after.gameMatrix[6, 5].spot);
		// The red king on (6,7) is the AI's one remaining piece.
		Assert.Equal(1, after.GetNumCheckers(Board.Side.AI));
		Assert.Equal(1, after.GetNumKings(Board.Side.Player));
	}

	[Fact]
	public void KingCannotCaptureTwoPiecesInARow() {
		// Dark 0 puts the king on (2,2) on the same diagonal as (3,3) and (4,4).
		CheckerSlot[,] m = EmptyMatrix(0);
		m[2, 2].spot = DefinedVars.SpotKind.RedKing;
		m[3, 3].spot = DefinedVars.SpotKind.BlackRegular;
		m[4, 4].spot = DefinedVars.SpotKind.BlackRegular;
		m[3, 1].spot = DefinedVars.SpotKind.BlackRegular;
		// Two pieces side by side on (3,3) and (4,4) cannot be jumped, so the only capture is over
		// (3,1) to (4,0) at the board edge.
		Assert.Equal(new[] { "22 -> 40 eats 31" }, Moves(new Board(DefinedVars.GameSide.Red, false, 0, 0, 0, 0, m), Board.Side.Player));

		m = EmptyMatrix(0);
		m[5, 5].spot = DefinedVars.SpotKind.BlackKing;
		m[4, 4].spot = DefinedVars.SpotKind.RedRegular;
		m[3, 3].spot = DefinedVars.SpotKind.RedRegular;
		m[4, 6].spot = DefinedVars.SpotKind.RedRegular;
		// The same holds for the AI's black king: (4,4) and (3,3) block it, and its jump over
		// (4,6) stops at (3,7) on the edge.
		Assert.Equal(new[] { "55 -> 37 eats 46" }, Moves(new Board(DefinedVars.GameSide.Red, false, 0, 0, 0, 0, m), Board.Side.AI));
	}
}
