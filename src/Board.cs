/*
 * Holds a two-colour checkers position in a square grid of CheckerSlot cells and produces the
 * moves one side may make from it. Pieces of the player's colour advance toward higher i and those
 * of the AI's colour toward lower i, while kings slide along whole diagonals. GetValidMoves is the
 * entry point: it lists captures first and falls back to simple steps only when no capture exists.
 * A pending multi-jump is tracked through IsChained together with the last landing square of each
 * side. A caller applies a chosen Move with ApplyMove and, after a jump, calls CheckChained or
 * CheckChainedAI to decide whether the same piece must keep jumping.
 */
using System.Collections.Generic;

public class Board {

	/// <summary>
	/// Starts as the enum's default value; both constructors overwrite it, so its real value always
	/// comes from the constructor argument.
	/// </summary>
	public DefinedVars.GameSide playerGameSide = new DefinedVars.GameSide();
	/// <summary>
	/// Derived in the constructors as the other colour: Black gives Red, and any other player value
	/// gives Black.
	/// </summary>
	public DefinedVars.GameSide aiGameSide = new DefinedVars.GameSide();

	/// <summary>
	/// LastI/LastJ hold the landing square of the player's latest ApplyMove, and LastIAI/LastJAI
	/// hold the AI's. They are read only while IsChained is true, to restrict jump generation to
	/// the piece that just jumped.
	/// </summary>
	public int LastI = 0, LastJ = 0, LastIAI = 0, LastJAI = 0;
	/// <summary>
	/// One flag is shared by both sides, so it has to be set again after each jump. ApplyMove
	/// clears it on a simple move, and CheckChained or CheckChainedAI set it after a jump.
	/// </summary>
	public bool IsChained = false;
	/// <summary>
	/// Indexed as [i, j]. Every method reads it through .spot, so every cell must hold a
	/// CheckerSlot before any query runs.
	/// </summary>
	public CheckerSlot[,] gameMatrix;

	/// <summary>
	/// Names the mover rather than a colour; the colour of each side comes from playerGameSide and
	/// aiGameSide.
	/// </summary>
	public enum Side { Player = 0, AI = 1 };

	/// <summary>
	/// Allocates the grid but leaves every cell null. The caller must fill it, for example by
	/// assigning the result of InitBoard, before any move query dereferences a cell. Clone relies
	/// on this constructor and then fills each cell itself.
	/// </summary>
	public Board(DefinedVars.GameSide playerGameSide) {
		this.playerGameSide = playerGameSide;
		this.gameMatrix = new CheckerSlot[DefinedVars.BoardSize, DefinedVars.BoardSize];
		if (playerGameSide == DefinedVars.GameSide.Black) {
						this.aiGameSide = DefinedVars.GameSide.Red;
				} else {
						this.aiGameSide = DefinedVars.GameSide.Black;
				}
		}

	/// <summary>
	/// Rebuilds a board from separate state values. Each cell gets a new CheckerSlot that carries
	/// only the spot value, so later changes to this board never touch the source matrix.
	/// </summary>
	public Board(DefinedVars.GameSide _playerGameSide, bool _isChained, int _lastI, int _lastJ, int _lastIAI, int _lastJAI, CheckerSlot[,] _gameMatrix) {
		this.LastI = _lastI;
		this.LastJ = _lastJ;
		this.LastIAI = _lastIAI;
		this.LastJAI = _lastJAI;
		this.IsChained = _isChained;
		this.playerGameSide = _playerGameSide;
		// _gameMatrix must be at least BoardSize by BoardSize with no null cells.
		this.gameMatrix = new CheckerSlot[DefinedVars.BoardSize, DefinedVars.BoardSize];
		
		// Only the first BoardSize by BoardSize cells of the source are read. A larger source
		// array is cropped.
		for(int i =0; i < DefinedVars.BoardSize; i++) {
			for(int j=0; j < DefinedVars.BoardSize; j++) {
				gameMatrix[i,j] = new CheckerSlot();
				gameMatrix[i,j].spot =_gameMatrix[i,j].spot;
			}
		}
		// Same colour rule as the first constructor: the AI takes whichever colour the player did
		// not.
		if (playerGameSide == DefinedVars.GameSide.Black) {
			this.aiGameSide = DefinedVars.GameSide.Red;
		} else {
			this.aiGameSide = DefinedVars.GameSide.Black;
		}
    }
	
	/// <summary>
	/// Writes one text row per i, with each spot's enum name followed by " , ", so every row ends
	/// with a trailing separator before the newline.
	/// </summary>
	override public string ToString() {
		string result = string.Empty;
		for (int i = 0; i < DefinedVars.BoardSize; i++) {
			for (int j = 0; j < DefinedVars.BoardSize; j++) {
				result += gameMatrix[i, j].spot + " , ";
			}
			result+= "\n";
		}
		return result;
	}

	/// <summary>
	/// Maps Player to AI and any other value to Player, which is how a search alternates turns.
	/// </summary>
	public static Side Opposite(Side side){
		return side == Side.Player ? Board.Side.AI : Board.Side.Player;
	}
	
	/// <summary>
	/// Copies the board so it can be changed without touching the original. Each cell is a new
	/// CheckerSlot holding only the spot, so ApplyMove on the copy leaves this board as it was.
	/// </summary>
	public Board Clone() {
		Board copy = new Board(this.playerGameSide);
		for (int i = 0; i < DefinedVars.BoardSize; i++) {
			for (int j = 0; j < DefinedVars.BoardSize; j++) {
				copy.gameMatrix[i,j] = new CheckerSlot();
				copy.gameMatrix[i,j].spot = this.gameMatrix[i,j].spot;
			}
		}
		 
		// The last-move squares and the chain flag are copied as well, so a copy taken in the
		// middle of a multi-jump still limits GetValidMoves to the same jumping piece.
		copy.LastI = this.LastI;
		copy.LastJ = this.LastJ;
		copy.LastIAI = this.LastIAI;
		copy.LastJAI = this.LastJAI;
		copy.IsChained = this.IsChained;
		
		return copy;
	}

	/// <summary>
	/// Counts regular pieces plus kings of the side's colour. The colour is worked out from
	/// playerGameSide.
	/// </summary>
	public int GetNumCheckers(Side side) {
		int n = 0;
		for (int i = 0; i < DefinedVars.BoardSize; i++) {
			for (int j = 0; j < DefinedVars.BoardSize; j++) {
				// If playerGameSide is neither Black nor Red, neither inner branch matches and the
				// count stays 0 for both sides.
				if (side == Side.Player) {
					if (this.playerGameSide == DefinedVars.GameSide.Black) {
						if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing) {
							n++;
						}
					} else if (this.playerGameSide == DefinedVars.GameSide.Red) {
						if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing) {
							n++;
						}
					}
				} else if (side == Side.AI) {
					if (this.playerGameSide == DefinedVars.GameSide.Black) {
						if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing) {
							n++;
						}
					} else if (this.playerGameSide == DefinedVars.GameSide.Red) {
						if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing) {
							n++;
						}
					}
				}
			}
		}
		return n;
	}

	/// <summary>
	/// Same colour mapping as GetNumCheckers, but it counts only BlackKing or RedKing cells. For
	/// example, a player on Red with two red kings and five red regulars returns 2 here and 7 from
	/// GetNumCheckers.
	/// </summary>
	public int GetNumKings(Side side) {
		int n = 0;
		for (int i = 0; i < DefinedVars.BoardSize; i++) {
			for (int j = 0; j < DefinedVars.BoardSize; j++) {
				if (side == Side.Player) {
					if (this.playerGameSide == DefinedVars.GameSide.Black) {
						if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing) {
							n++;
						}
					} else if (this.playerGameSide == DefinedVars.GameSide.Red) {
						if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing) {
							n++;
						}
					}
				} else if (side == Side.AI) {
					if (this.playerGameSide == DefinedVars.GameSide.Black) {
						if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing) {
							n++;
						}
					} else if (this.playerGameSide == DefinedVars.GameSide.Red) {
						if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing) {
							n++;
						}
					}
				}
			}
		}
		return n;
	}

	/// <summary>
	/// Builds and returns a new starting matrix. The local gameMatrix hides the field, so
	/// this.gameMatrix is left alone and the caller must assign the result.
	/// </summary>
	public CheckerSlot[,] InitBoard() {
		CheckerSlot[,] gameMatrix = new CheckerSlot[DefinedVars.BoardSize, DefinedVars.BoardSize];
		
		for (int i = 0; i < DefinedVars.BoardSize; i++) {
			for (int j = 0; j < DefinedVars.BoardSize; j++) {
				gameMatrix[i,j] = new CheckerSlot();
				// Only cells with an odd i + j are playable. For example (0,1) and (1,0) are
				// playable, while (0,0) becomes Blocked. Diagonal steps keep the parity of i + j,
				// so pieces never reach a Blocked cell.
				if ((i + j) % 2 == 1) { //It is a black spot
					
					// Rows below BoardSize/2 - 1 get the player's colour and rows above
					// BoardSize/2 get the other colour. For a board size of 8 that is rows 0 to 2
					// for the player, rows 3 and 4 empty, and rows 5 to 7 for the other colour.
					if (i < DefinedVars.BoardSize/2 - 1) {
						if (this.playerGameSide == DefinedVars.GameSide.Black) {
							gameMatrix[i,j].spot = DefinedVars.SpotKind.BlackRegular;
						} else {
							gameMatrix[i,j].spot = DefinedVars.SpotKind.RedRegular;
						}
					} else if (i > DefinedVars.BoardSize/2) {
						if (this.playerGameSide == DefinedVars.GameSide.Red) {
							gameMatrix[i,j].spot = DefinedVars.SpotKind.BlackRegular;
						} else {
							gameMatrix[i,j].spot = DefinedVars.SpotKind.RedRegular;
						}
					} else {
						gameMatrix[i,j].spot = DefinedVars.SpotKind.Empty; //empty spots are located in this position
					}
				} else {
					gameMatrix[i,j].spot = DefinedVars.SpotKind.Blocked; //blocked
				}
			}
		}
		
		return gameMatrix;
	}
    /// <summary>
    /// Lists the jumps for the single piece at (_i, _j) without checking whose piece it is. The
    /// side only picks the direction for regular pieces: toward higher i for Player and toward
    /// lower i for AI. Kings use GetJumpsKing either way, and an Empty or Blocked cell gives an
    /// empty list.
    /// </summary>
    public List<Move> GetJumps(Side side, int _i, int _j) {

        List<Move> validMoves = new List<Move>();
		//jumps
		
		if (side == Side.Player) {
			switch(this.gameMatrix[_i,_j].spot) {
			case DefinedVars.SpotKind.BlackKing:
				validMoves.AddRange(this.GetJumpsKing(_i,_j));
				break;
			case DefinedVars.SpotKind.BlackRegular:
                validMoves.AddRange(this.GetJumpsRegular(_i,_j));
				break;
			case DefinedVars.SpotKind.RedKing:
                validMoves.AddRange(this.GetJumpsKing(_i,_j));
				break;
			case DefinedVars.SpotKind.RedRegular:
                validMoves.AddRange(this.GetJumpsRegular(_i, _j));
				break;
			}
            
		} else {
			switch(this.gameMatrix[_i,_j].spot) {
			case DefinedVars.SpotKind.BlackKing:
                validMoves.AddRange(this.GetJumpsKing(_i, _j));
				break;
			case DefinedVars.SpotKind.BlackRegular:
                validMoves.AddRange(this.GetJumpsRegularAI(_i, _j));
				break;
			case DefinedVars.SpotKind.RedKing:
                validMoves.AddRange(this.GetJumpsKing(_i, _j));
				break;
			case DefinedVars.SpotKind.RedRegular:
                validMoves.AddRange(this.GetJumpsRegularAI(_i, _j));
				break;
			}
            
		}
        return validMoves;        
    }

	/// <summary>
	/// Gathers every capture available to a side. It is the same jump stage GetValidMoves runs, but
	/// it never falls back to simple moves.
	/// </summary>
	public List<Move> GetJumps(Side side) {
		
		List<Move> validMoves = new List<Move>();
		//jumps
		
		if (side == Side.Player) {
			// During a chain only the piece on the player's last landing square may jump again.
			// Its kind decides between the regular and the king generator.
			if (this.IsChained) {
				switch(this.gameMatrix[this.LastI,this.LastJ].spot) {
				case DefinedVars.SpotKind.BlackRegular:
					validMoves.AddRange(this.GetJumpsRegular(this.LastI, this.LastJ));
					break;
				case DefinedVars.SpotKind.BlackKing:
					validMoves.AddRange(this.GetJumpsKing(this.LastI, this.LastJ));
					break;
				case DefinedVars.SpotKind.RedRegular:
					validMoves.AddRange(this.GetJumpsRegular(this.LastI, this.LastJ));
					break;
				case DefinedVars.SpotKind.RedKing:
					validMoves.AddRange(this.GetJumpsKing(this.LastI, this.LastJ));
					break;
				}
			} else {
				// Scans every cell. CanJump returns true only for pieces of the player's colour
				// that have a capture, so the other side's pieces and empty cells add nothing.
				for (int i = 0; i < DefinedVars.BoardSize; i++) {
					for (int j = 0; j < DefinedVars.BoardSize; j++) {
						bool canJump = false;
						switch(this.gameMatrix[i,j].spot) {
						case DefinedVars.SpotKind.BlackKing:
							canJump = this.CanJump(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsKing(i,j));
							}
							break;
						case DefinedVars.SpotKind.BlackRegular:
							canJump = this.CanJump(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsRegular(i,j));
							}
							break;
						case DefinedVars.SpotKind.Blocked:
							break;
						case DefinedVars.SpotKind.Empty:
							break;
						case DefinedVars.SpotKind.RedKing:
							canJump = this.CanJump(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsKing(i,j));
							}
							break;
						case DefinedVars.SpotKind.RedRegular:
							canJump = this.CanJump(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsRegular(i,j));
							}
							break;
						}
					}
				}
			}
		} else if (side == Side.AI) {
			// The AI counterpart of the chained branch, reading LastIAI/LastJAI and using the
			// lower-i direction for regular pieces.
			if (this.IsChained) {
				switch(this.gameMatrix[this.LastIAI,this.LastJAI].spot) {
				case DefinedVars.SpotKind.BlackRegular:
					validMoves.AddRange(this.GetJumpsRegularAI(this.LastIAI, this.LastJAI));
					break;
				case DefinedVars.SpotKind.BlackKing:
					validMoves.AddRange(this.GetJumpsKing(this.LastIAI, this.LastJAI));
					break;
				case DefinedVars.SpotKind.RedRegular:
					validMoves.AddRange(this.GetJumpsRegularAI(this.LastIAI, this.LastJAI));
					break;
				case DefinedVars.SpotKind.RedKing:
					validMoves.AddRange(this.GetJumpsKing(this.LastIAI, this.LastJAI));
					break;
				}
			} else {
				// CanJumpAI filters by aiGameSide, so only the AI's own pieces with a capture add
				// moves.
				for (int i = 0; i < DefinedVars.BoardSize; i++) {
					for (int j = 0; j < DefinedVars.BoardSize; j++) {
						bool canJump = false;
						switch(this.gameMatrix[i,j].spot) {
						case DefinedVars.SpotKind.BlackKing:
							canJump = this.CanJumpAI(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsKing(i,j));
							}
							break;
						case DefinedVars.SpotKind.BlackRegular:
							canJump = this.CanJumpAI(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsRegularAI(i,j));
							}
							break;
						case DefinedVars.SpotKind.Blocked:
							break;
						case DefinedVars.SpotKind.Empty:
							break;
						case DefinedVars.SpotKind.RedKing:
							canJump = this.CanJumpAI(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsKing(i,j));
							}
							break;
						case DefinedVars.SpotKind.RedRegular:
							canJump = this.CanJumpAI(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsRegularAI(i,j));
							}
							break;
						}
					}
				}
			}
		}
		return validMoves;		
	}

	/// <summary>
	/// Returns the legal moves for a side with captures made compulsory. Any jump found hides every
	/// simple move, and a simple step is offered only when the jump stage finds nothing.
	/// </summary>
	public List<Move> GetValidMoves(Side side) {
		
		List<Move> validMoves = new List<Move>();
		//jumps
		
		if (side == Side.Player) {
			// While chained, the result is only the continuing jumps of the last-moved piece. It
			// returns at once, so no simple moves are added even when that list is empty.
			if (this.IsChained) {
				switch(this.gameMatrix[this.LastI,this.LastJ].spot) {
				case DefinedVars.SpotKind.BlackRegular:
					validMoves.AddRange(this.GetJumpsRegular(this.LastI, this.LastJ));
					break;
				case DefinedVars.SpotKind.BlackKing:
					validMoves.AddRange(this.GetJumpsKing(this.LastI, this.LastJ));
					break;
				case DefinedVars.SpotKind.RedRegular:
					validMoves.AddRange(this.GetJumpsRegular(this.LastI, this.LastJ));
					break;
				case DefinedVars.SpotKind.RedKing:
					validMoves.AddRange(this.GetJumpsKing(this.LastI, this.LastJ));
					break;
				}
				return validMoves;
			} else {
				// Collects captures for every player piece. The fallback below runs only if this
				// whole scan adds nothing.
				for (int i = 0; i < DefinedVars.BoardSize; i++) {
					for (int j = 0; j < DefinedVars.BoardSize; j++) {
						bool canJump = false;
						switch(this.gameMatrix[i,j].spot) {
						case DefinedVars.SpotKind.BlackKing:
							canJump = this.CanJump(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsKing(i,j));
							}
							break;
						case DefinedVars.SpotKind.BlackRegular:
							canJump = this.CanJump(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsRegular(i,j));
							}
							break;
						case DefinedVars.SpotKind.Blocked:
							break;
						case DefinedVars.SpotKind.Empty:
							break;
						case DefinedVars.SpotKind.RedKing:
							canJump = this.CanJump(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsKing(i,j));
							}
							break;
						case DefinedVars.SpotKind.RedRegular:
							canJump = this.CanJump(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsRegular(i,j));
							}
							break;
						}
					}
				}
			}

			//moves
			if (validMoves.Count == 0) {
				//There are no jumps, proceed with moves
				for (int i = 0; i < DefinedVars.BoardSize; i++) {
					// Reached only when validMoves is still empty, so with no capture on the board
					// each player piece with a free diagonal square adds its steps. For example, a
					// piece at (2,1) with (3,0) and (3,2) empty adds two moves.
					for (int j = 0; j < DefinedVars.BoardSize; j++) {
						bool canMove = false;
						switch(this.gameMatrix[i,j].spot) {
						case DefinedVars.SpotKind.BlackKing:
							canMove = this.CanMove(i,j);
							if (canMove) {
								validMoves.AddRange(this.GetMovesKing(i,j));
							}
							break;
						case DefinedVars.SpotKind.BlackRegular:
							canMove = this.CanMove(i,j);
							if (canMove) {
								validMoves.AddRange(this.GetMovesRegular(i,j));
							}
							break;
						case DefinedVars.SpotKind.Blocked:
							break;
						case DefinedVars.SpotKind.Empty:
							break;
						case DefinedVars.SpotKind.RedKing:
							canMove = this.CanMove(i,j);
							if (canMove) {
								validMoves.AddRange(this.GetMovesKing(i,j));
							}
							break;
						case DefinedVars.SpotKind.RedRegular:
							canMove = this.CanMove(i,j);
							if (canMove) {
								validMoves.AddRange(this.GetMovesRegular(i,j));
							}
							break;
						}
					}
				}
			}
		} else if (side == Side.AI) {
			// The AI mirrors the player's flow, with aiGameSide filtering and regular pieces
			// moving toward lower i.
			if (this.IsChained) {
				switch(this.gameMatrix[this.LastIAI,this.LastJAI].spot) {
				case DefinedVars.SpotKind.BlackRegular:
					validMoves.AddRange(this.GetJumpsRegularAI(this.LastIAI, this.LastJAI));
					break;
				case DefinedVars.SpotKind.BlackKing:
					validMoves.AddRange(this.GetJumpsKing(this.LastIAI, this.LastJAI));
					break;
				case DefinedVars.SpotKind.RedRegular:
					validMoves.AddRange(this.GetJumpsRegularAI(this.LastIAI, this.LastJAI));
					break;
				case DefinedVars.SpotKind.RedKing:
					validMoves.AddRange(this.GetJumpsKing(this.LastIAI, this.LastJAI));
					break;
				}
				// Returning here keeps the AI to its jumping piece even when that list is empty,
				// the same way the player's branch does.
				return validMoves;
			} else {
				for (int i = 0; i < DefinedVars.BoardSize; i++) {
					for (int j = 0; j < DefinedVars.BoardSize; j++) {
						bool canJump = false;
						switch(this.gameMatrix[i,j].spot) {
						case DefinedVars.SpotKind.BlackKing:
							canJump = this.CanJumpAI(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsKing(i,j));
							}
							break;
						case DefinedVars.SpotKind.BlackRegular:
							canJump = this.CanJumpAI(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsRegularAI(i,j));
							}
							break;
						case DefinedVars.SpotKind.Blocked:
							break;
						case DefinedVars.SpotKind.Empty:
							break;
						case DefinedVars.SpotKind.RedKing:
							canJump = this.CanJumpAI(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsKing(i,j));
							}
							break;
						case DefinedVars.SpotKind.RedRegular:
							canJump = this.CanJumpAI(i,j);
							if (canJump) {
								validMoves.AddRange(this.GetJumpsRegularAI(i,j));
							}
							break;
						}
					}
				}
			}
			
			
			
			//moves
			if (validMoves.Count == 0) {
				//There are no jumps, proceed with moves
				for (int i = 0; i < DefinedVars.BoardSize; i++) {
					// The AI's simple-move fallback, used only when no AI capture was found.
					// Regular pieces step toward lower i and crown on row 0.
					for (int j = 0; j < DefinedVars.BoardSize; j++) {
						bool canMove = false;
						switch(this.gameMatrix[i,j].spot) {
						case DefinedVars.SpotKind.BlackKing:
							canMove = this.CanMoveAI(i,j);
							if (canMove) {
								validMoves.AddRange(this.GetMovesKing(i,j));
							}
							break;
						case DefinedVars.SpotKind.BlackRegular:
							canMove = this.CanMoveAI(i,j);
							if (canMove) {
								validMoves.AddRange(this.GetMovesRegularAI(i,j));
							}
							break;
						case DefinedVars.SpotKind.Blocked:
							break;
						case DefinedVars.SpotKind.Empty:
							break;
						case DefinedVars.SpotKind.RedKing:
							canMove = this.CanMoveAI(i,j);
							if (canMove) {
								validMoves.AddRange(this.GetMovesKing(i,j));
							}
							break;
						case DefinedVars.SpotKind.RedRegular:
							canMove = this.CanMoveAI(i,j);
							if (canMove) {
								validMoves.AddRange(this.GetMovesRegularAI(i,j));
							}
							break;
						}
					}
				}
			}
		}
		return validMoves;		
	}
	/// <summary>
	/// True if a regular piece at (_I, _J) can capture toward higher i. The opposing colour must be
	/// adjacent on the diagonal with an Empty square just beyond. Either colour of regular piece is
	/// handled. Kings and other spots return false.
	/// </summary>
	private bool RegularCanJump(int _I, int _J) {
		//Bottom-right
		if (_I + 2 < DefinedVars.BoardSize && _J + 2 < DefinedVars.BoardSize) { 
			// Example: a BlackRegular at (2,1) with a red piece at (3,2) and (4,3) Empty returns
			// true from this first block.
			if (this.gameMatrix[_I , _J].spot == DefinedVars.SpotKind.BlackRegular) {
				if (this.gameMatrix[_I + 1, _J + 1].spot == DefinedVars.SpotKind.RedKing || this.gameMatrix[_I + 1, _J + 1].spot == DefinedVars.SpotKind.RedRegular ) {
					if (this.gameMatrix[_I + 2, _J + 2].spot == DefinedVars.SpotKind.Empty) {
						return true;
					}
				}
			}
		}
		if (_I + 2 < DefinedVars.BoardSize && _J + 2 < DefinedVars.BoardSize) {
			if (this.gameMatrix[_I , _J].spot == DefinedVars.SpotKind.RedRegular) {
				if (this.gameMatrix[_I + 1, _J + 1].spot == DefinedVars.SpotKind.BlackKing || this.gameMatrix[_I + 1, _J + 1].spot == DefinedVars.SpotKind.BlackRegular ) {
					if (this.gameMatrix[_I + 2, _J + 2].spot == DefinedVars.SpotKind.Empty) {
						return true;
					}
				}
			}
		}
		
		//Top-right
		if ( _I + 2 < DefinedVars.BoardSize && _J - 2 >= 0 ) {
			if (this.gameMatrix[_I , _J].spot == DefinedVars.SpotKind.BlackRegular) {
				if (this.gameMatrix[_I + 1, _J - 1].spot == DefinedVars.SpotKind.RedKing || this.gameMatrix[_I + 1, _J - 1].spot == DefinedVars.SpotKind.RedRegular ) {
					if (this.gameMatrix[_I + 2, _J - 2].spot == DefinedVars.SpotKind.Empty) {
						return true;
					}
				}
			}
		}
		// Each colour has its own block because the piece at (_I, _J) decides which colour counts
		// as the enemy. Only one of the paired blocks can match for a given cell.
		if ( _I + 2 < DefinedVars.BoardSize && _J - 2 >= 0 ) {
			if (this.gameMatrix[_I , _J].spot == DefinedVars.SpotKind.RedRegular) {
				if (this.gameMatrix[_I + 1, _J - 1].spot == DefinedVars.SpotKind.BlackKing || this.gameMatrix[_I + 1, _J - 1].spot == DefinedVars.SpotKind.BlackRegular ) {
					if (this.gameMatrix[_I + 2, _J - 2].spot == DefinedVars.SpotKind.Empty) {
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// The AI-direction twin of RegularCanJump. It looks toward lower i, two rows back, needs the
	/// adjacent diagonal to hold the opposing colour and the square beyond to be Empty, and returns
	/// false for kings and other spots.
	/// </summary>
	private bool RegularCanJumpAI(int _I, int _J) {
		//Bottom-left
		if (_I - 2 >= 0 && _J + 2 < DefinedVars.BoardSize) { 
			// Example: a RedRegular at (5,2) with a black piece at (4,3) and (3,4) Empty matches
			// the next block and returns true.
			if (this.gameMatrix[_I , _J].spot == DefinedVars.SpotKind.BlackRegular) {
				if (this.gameMatrix[_I - 1, _J + 1].spot == DefinedVars.SpotKind.RedKing || this.gameMatrix[_I - 1, _J + 1].spot == DefinedVars.SpotKind.RedRegular ) {
					if (this.gameMatrix[_I - 2, _J + 2].spot == DefinedVars.SpotKind.Empty) {
						return true;
					}
				}
			}
		}
		if (_I - 2 >= 0 && _J + 2 < DefinedVars.BoardSize) {
			if (this.gameMatrix[_I , _J].spot == DefinedVars.SpotKind.RedRegular) {
				if (this.gameMatrix[_I - 1, _J + 1].spot == DefinedVars.SpotKind.BlackKing || this.gameMatrix[_I - 1, _J + 1].spot == DefinedVars.SpotKind.BlackRegular ) {
					if (this.gameMatrix[_I - 2, _J + 2].spot == DefinedVars.SpotKind.Empty) {
						return true;
					}
				}
			}
		}
		
		//Top-left
		if ( _I - 2 >= 0 && _J - 2 >= 0 ) {
			if (this.gameMatrix[_I , _J].spot == DefinedVars.SpotKind.BlackRegular) {
				if (this.gameMatrix[_I  - 1, _J - 1].spot == DefinedVars.SpotKind.RedKing || this.gameMatrix[_I - 1, _J - 1].spot == DefinedVars.SpotKind.RedRegular ) {
					if (this.gameMatrix[_I - 2, _J - 2].spot == DefinedVars.SpotKind.Empty) {
						return true;
					}
				}
			}
		}
		if ( _I - 2 >= 0 && _J - 2 >= 0 ) {
			if (this.gameMatrix[_I , _J].spot == DefinedVars.SpotKind.RedRegular) {
				if (this.gameMatrix[_I - 1, _J - 1].spot == DefinedVars.SpotKind.BlackKing || this.gameMatrix[_I - 1, _J - 1].spot == DefinedVars.SpotKind.BlackRegular ) {
					if (this.gameMatrix[_I - 2, _J - 2].spot == DefinedVars.SpotKind.Empty) {
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Checks whether a king at (_I, _J) has any capture, walking each of the four diagonals
	/// outward. A square of its own colour stops the search in that direction. The first enemy with
	/// an Empty square directly behind it returns true, even when empty squares lie between the
	/// king and that enemy.
	/// </summary>
	private bool KingCanJump(int _I, int _J) {
		int i, j;
		bool foundEnemy = false;
		//bottom-right
		i = _I + 1;
		j = _J + 1;
		// In this direction the loop condition includes !foundEnemy, so the walk ends as soon as a
		// friendly piece or a blocked enemy is met.
		while ( i < DefinedVars.BoardSize && j < DefinedVars.BoardSize && !foundEnemy) {
			if ((this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing)) ||
			    (this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing))) {
				foundEnemy = true;
			}
			
			if (!foundEnemy) {
				// An enemy on the last square of the diagonal has no square behind it. This test
				// then fails and the walk simply runs off the board.
				if (i + 1 < DefinedVars.BoardSize && j + 1 < DefinedVars.BoardSize && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing) {
					if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular) {
						if (this.gameMatrix[i+1,j+1].spot == DefinedVars.SpotKind.Empty) {
							return true;
						}
						foundEnemy = true;
						// Here continue goes straight back to the loop condition, which is now
						// false, so the walk in this direction ends.
						continue;
					}
				}
				if (i + 1 < DefinedVars.BoardSize && j + 1 < DefinedVars.BoardSize && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing) {
					if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular) {
						if (this.gameMatrix[i+1,j+1].spot == DefinedVars.SpotKind.Empty) {
							return true;
						}
						foundEnemy = true;
					}
				}
			}
			i = i + 1;
			j = j + 1;
		}
		
		//Top-right
		foundEnemy = false;
		i = _I + 1;
		j = _J - 1;
		// This loop condition has no !foundEnemy term. Once foundEnemy is set, the remaining
		// squares on the diagonal are stepped over without any further test.
		while (i < DefinedVars.BoardSize && j >= 0 ) {
			if ((this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing)) ||
			    (this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing))) {
				foundEnemy = true;
			}
			
			if (!foundEnemy) {
				if (i + 1 < DefinedVars.BoardSize && j - 1 >= 0 && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing) {
					if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular) {
						if (this.gameMatrix[i+1,j-1].spot == DefinedVars.SpotKind.Empty) {
							return true;
						}
						foundEnemy = true;
						// In this direction continue skips the i/j step, so the same square is
						// looked at once more with foundEnemy set. Nothing matches, and then the
						// walk moves on.
						continue;
					}
				}
				if (i + 1 < DefinedVars.BoardSize && j - 1 >= 0 && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing) {
					if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular) {
						if (this.gameMatrix[i+1,j-1].spot == DefinedVars.SpotKind.Empty) {
							return true;
						}
						foundEnemy = true;
					}
				}
			}
			i = i + 1;
			j = j - 1;
		}
		
		//bottom-left
		foundEnemy = false;
		i = _I - 1;
		j = _J + 1;
		// Walks toward lower i and higher j, with the same own-piece and enemy tests as the other
		// directions.
		while (i >= 0 && j < DefinedVars.BoardSize ) {
			if ((this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing)) ||
			    (this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing))) {
				foundEnemy = true;
			}
			
			if (!foundEnemy) {
				if (i - 1 >= 0 && j + 1 < DefinedVars.BoardSize && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing) {
					if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular) {
						if (this.gameMatrix[i-1,j+1].spot == DefinedVars.SpotKind.Empty) {
							return true;
						}
						foundEnemy = true;
						continue;
					}
				}
				if (i - 1 >= 0 && j + 1 < DefinedVars.BoardSize && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing) {
					if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular) {
						if (this.gameMatrix[i-1,j+1].spot == DefinedVars.SpotKind.Empty) {
							return true;
						}
						foundEnemy = true;
					}
				}
			}
			i = i - 1;
			j = j + 1;
		}
		
		//top-left
		foundEnemy = false;
		i = _I - 1;
		j = _J - 1;
		// Walks toward lower i and lower j, the last of the four diagonals. Reaching the end of it
		// without a capture returns false.
		while (i >= 0 && j >= 0 ) {
			if ((this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing)) ||
			    (this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing))) {
				foundEnemy = true;
			}
			
			if (!foundEnemy) {
				if (i - 1 >= 0 && j - 1 >= 0 && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing) {
					if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular) {
						if (this.gameMatrix[i-1,j-1].spot == DefinedVars.SpotKind.Empty) {
							return true;
						}
						foundEnemy = true;
						continue;
					}
				}
				if (i - 1 >= 0 && j - 1 >= 0 && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing) {
					if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular) {
						if (this.gameMatrix[i-1,j-1].spot == DefinedVars.SpotKind.Empty) {
							return true;
						}
						foundEnemy = true;
					}
				}
			}
			i = i - 1;
			j = j - 1;
		}
		
		return false;
	}
	
	/// <summary>
	/// Only checks whether a forward diagonal square toward higher i is Empty. It does not look at
	/// what sits on (_I, _J), so CanMove checks the piece's colour first.
	/// </summary>
	private bool RegularCanMove(int _I, int _J) {
		//Bottom-right
		if ( _I + 1 < DefinedVars.BoardSize && _J + 1 < DefinedVars.BoardSize ) {
			if (this.gameMatrix[ _I + 1, _J + 1].spot == DefinedVars.SpotKind.Empty) {
				return true;
			}
		}
		//Top-right
		if (_I + 1 < DefinedVars.BoardSize && _J - 1 >= 0 ) {
			if (this.gameMatrix[_I + 1, _J - 1].spot == DefinedVars.SpotKind.Empty) {
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// The lower-i twin of RegularCanMove, used for the AI's regular pieces. It also ignores the
	/// piece on the square itself.
	/// </summary>
	private bool RegularCanMoveAI(int _I, int _J) {
		//Bottom-left
		if ( _I - 1 >= 0 && _J + 1 < DefinedVars.BoardSize ) {
			if (this.gameMatrix[ _I - 1, _J + 1].spot == DefinedVars.SpotKind.Empty) {
				return true;
			}
		}
		//Top-left
		if (_I - 1 >= 0 && _J - 1 >= 0 ) {
			if (this.gameMatrix[_I - 1, _J - 1].spot == DefinedVars.SpotKind.Empty) {
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// A king has a move if any of its four neighbouring diagonal squares is Empty. Further squares
	/// along the diagonal don't matter for this yes or no answer.
	/// </summary>
	private bool KingCanMove(int _I, int _J) {
		if ( _I + 1 < DefinedVars.BoardSize && _J + 1 < DefinedVars.BoardSize ) {
			if (this.gameMatrix[ _I + 1, _J + 1].spot == DefinedVars.SpotKind.Empty) {
				return true;
			}
		}
		
		if ( _I + 1 < DefinedVars.BoardSize && _J - 1 >= 0 ) {
			if (this.gameMatrix[ _I + 1, _J - 1].spot == DefinedVars.SpotKind.Empty) {
				return true;
			}
		}
		
		if ( _I - 1 >= 0 && _J + 1 < DefinedVars.BoardSize ) {
			if (this.gameMatrix[ _I - 1, _J + 1].spot == DefinedVars.SpotKind.Empty) {
				return true;
			}
		}
		
		if ( _I - 1 >= 0 && _J - 1 >= 0 ) {
			if (this.gameMatrix[ _I - 1, _J - 1].spot == DefinedVars.SpotKind.Empty) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Builds the capture Moves for a regular piece advancing toward higher i, at most two of them.
	/// Each Move records the origin, the landing square two steps away and the captured square one
	/// step away. The boolean argument that follows is true for every jump, while simple moves pass
	/// false.
	/// </summary>
	private List<Move> GetJumpsRegular(int _I, int _J) {
		
		List<Move> jumps = new List<Move>();
		
		if (_I + 2 < DefinedVars.BoardSize && _J + 2 < DefinedVars.BoardSize &&
		    this.gameMatrix[_I + 2, _J + 2].spot == DefinedVars.SpotKind.Empty &&
		    this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackRegular) {
			if (this.gameMatrix[_I + 1, _J + 1].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[_I + 1, _J + 1].spot == DefinedVars.SpotKind.RedKing) {
                jumps.Add(new Move(_I,_J,_I+2,_J+2, _I+1,_J+1,true, false));
			}
		}
		
		if (_I + 2 < DefinedVars.BoardSize && _J + 2 < DefinedVars.BoardSize &&
		    this.gameMatrix[_I + 2, _J + 2].spot == DefinedVars.SpotKind.Empty &&
		    this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedRegular) {
			if (this.gameMatrix[_I + 1, _J + 1].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[_I + 1, _J + 1].spot == DefinedVars.SpotKind.BlackKing) {
                jumps.Add(new Move(_I, _J, _I + 2, _J + 2, _I + 1, _J + 1, true, false));
			}
		}
		
		/* Second part of neighbour verification. Top-right diagonal */
		if (_I + 2 < DefinedVars.BoardSize && _J - 2 >= 0 &&
		    this.gameMatrix[_I + 2, _J - 2].spot == DefinedVars.SpotKind.Empty &&
		    this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackRegular) {
			if (this.gameMatrix[_I + 1, _J - 1].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[_I + 1, _J - 1].spot == DefinedVars.SpotKind.RedKing) {
                jumps.Add(new Move(_I, _J, _I + 2, _J - 2, _I + 1, _J - 1, true, false));
			}
		}
		if (_I + 2 < DefinedVars.BoardSize && _J - 2 >= 0 &&
		    this.gameMatrix[_I + 2, _J - 2].spot == DefinedVars.SpotKind.Empty &&
		    this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedRegular) {
			if (this.gameMatrix[_I + 1, _J - 1].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[_I + 1, _J - 1].spot == DefinedVars.SpotKind.BlackKing) {
                jumps.Add(new Move(_I, _J, _I + 2, _J - 2, _I + 1, _J - 1, true, false));
			}
		}
		// The crown flag is set after the list is built. A jump landing on row 7, for example from
		// (5,2) over (6,3) to (7,4), is marked as crowned.
		foreach (Move move in jumps) {
			move.IsCrowned = checkCrown(move);
		}
		
		return jumps;
	}

	/// <summary>
	/// Row 7 is the far edge for the player's pieces moving toward higher i.
	/// </summary>
	private bool checkCrown(Move m) {
		if(m.ToI == 7) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Mirrors checkCrown for pieces moving toward lower i: only a destination on row 0 gives true.
	/// </summary>
	private bool checkCrownAI(Move m) {
		if(m.ToI == 0) {
			return true;
		} else {
			return false;
		}
	}


	/// <summary>
	/// Capture Moves for a regular piece moving toward lower i. Example: a BlackRegular at (4,3)
	/// with a red piece at (3,2) and (2,1) Empty yields a move to (2,1) with (3,2) recorded as
	/// eaten.
	/// </summary>
	private List<Move> GetJumpsRegularAI(int _I, int _J) {
		List<Move> jumps = new List<Move>();
		
		if (_I - 2 >= 0 && _J + 2 < DefinedVars.BoardSize &&
		    this.gameMatrix[_I - 2, _J + 2].spot == DefinedVars.SpotKind.Empty &&
		    this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackRegular) {
			if (this.gameMatrix[_I - 1, _J + 1].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[_I - 1, _J + 1].spot == DefinedVars.SpotKind.RedKing) {
				jumps.Add(new Move(_I,_J,_I-2,_J+2, _I-1,_J+1,true, false));
			}
		}
		
		if (_I - 2 >= 0 && _J + 2 < DefinedVars.BoardSize &&
		    this.gameMatrix[_I - 2, _J + 2].spot == DefinedVars.SpotKind.Empty &&
		    this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedRegular) {
			if (this.gameMatrix[_I - 1, _J + 1].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[_I - 1, _J + 1].spot == DefinedVars.SpotKind.BlackKing) {
				jumps.Add(new Move(_I, _J, _I - 2, _J + 2, _I - 1, _J + 1, true, false));
			}
		}
		
		/* Second part of neighbour verification. Top-left diagonal */
		if (_I - 2 >= 0 && _J - 2 >= 0 &&
		    this.gameMatrix[_I - 2, _J - 2].spot == DefinedVars.SpotKind.Empty &&
		    this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackRegular) {
			if (this.gameMatrix[_I - 1, _J - 1].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[_I - 1, _J - 1].spot == DefinedVars.SpotKind.RedKing) {
				jumps.Add(new Move(_I, _J, _I - 2, _J - 2, _I - 1, _J - 1, true, false));
			}
		}
		if (_I - 2 >= 0 && _J - 2 >= 0 &&
		    this.gameMatrix[_I - 2, _J - 2].spot == DefinedVars.SpotKind.Empty &&
		    this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedRegular) {
			if (this.gameMatrix[_I - 1, _J - 1].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[_I - 1, _J - 1].spot == DefinedVars.SpotKind.BlackKing) {
				jumps.Add(new Move(_I, _J, _I - 2, _J - 2, _I - 1, _J - 1, true, false));
			}
		}
		
		// Marks AI-direction jumps that land on row 0 as crowned, for example from (2,3) over
		// (1,2) to (0,1).
		foreach (Move move in jumps) {
			move.IsCrowned = checkCrownAI(move);
		}
		
		return jumps;
	}

	/// <summary>
	/// Lists king captures along all four diagonals. Empty squares before the enemy are passed
	/// over, and every consecutive Empty square beyond the first enemy becomes a separate landing
	/// Move. The crown flag of these moves is left as the constructor sets it.
	/// </summary>
	private List<Move> GetJumpsKing(int _I, int _J) {
		List<Move> jumps = new List<Move>();
		
		int i, j;
		bool foundEnemy = false;
		//Search Bottom-right
		i = _I + 1;
		j = _J + 1;
		// Example: a BlackKing at (1,0), (2,1) Empty, a red piece at (3,2), (4,3) and (5,4) Empty,
		// and its own piece at (6,5) gives two jumps, to (4,3) and to (5,4), each eating (3,2).
		while ( i < DefinedVars.BoardSize && j < DefinedVars.BoardSize && !foundEnemy) {
			if ((this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing)) ||
			    (this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing))) {
				foundEnemy = true;
			}
			// An enemy adjacent to another piece, or sitting on the edge, still sets foundEnemy
			// below. That direction then yields no move, because a capture needs an Empty square
			// right behind the enemy.
			if (!foundEnemy && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing) {
				if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular) {
					// i and j are advanced by the inner loop while landing squares are collected,
					// so the enemy's square is kept in eatenI/eatenJ and every landing square
					// records it. For example, both moves above record (2,2) as eaten.
					for (int eatenI = i, eatenJ = j; i + 1 < DefinedVars.BoardSize && j + 1 < DefinedVars.BoardSize && this.gameMatrix[i+1,j+1].spot == DefinedVars.SpotKind.Empty; ) {
                        jumps.Add(new Move(_I, _J, i + 1, j + 1, eatenI, eatenJ, true, false));
						i ++;
						j ++;
						foundEnemy = true;
					}
					// The enemy ends the search in this direction, with or without a landing square.
					foundEnemy = true;
				}
			}
			if (!foundEnemy && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing ) {
				if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular ) {
					for (int eatenI = i, eatenJ = j; i + 1 < DefinedVars.BoardSize && j + 1 < DefinedVars.BoardSize && this.gameMatrix[i+1,j+1].spot == DefinedVars.SpotKind.Empty; ) {
                        jumps.Add(new Move(_I, _J, i + 1, j + 1, eatenI, eatenJ, true, false));
						i ++;
						j ++;
						foundEnemy = true;
					}
					foundEnemy = true;
				}
			}
			// After a capture the inner loop has already moved i/j to the last landing square.
			// This extra step doesn't matter because foundEnemy ends the loop.
			i = i + 1;
			j = j + 1;
		}
		
		//Search Top-right
		foundEnemy = false;
		i = _I + 1;
		j = _J - 1;
		// The same search toward higher i and lower j. foundEnemy is reset first so a result on
		// the previous diagonal does not block this one.
		while (i < DefinedVars.BoardSize && j >= 0 && !foundEnemy) {
			if ((this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing)) ||
			    (this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing))) {
				foundEnemy = true;
			}
			if (!foundEnemy && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing) {
				if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular) {
					for (int eatenI = i, eatenJ = j; i + 1 < DefinedVars.BoardSize && j - 1 >= 0 && this.gameMatrix[i+1,j-1].spot == DefinedVars.SpotKind.Empty; ) {
                        jumps.Add(new Move(_I, _J, i + 1, j - 1, eatenI, eatenJ, true, false));
						i ++;
						j --;
						foundEnemy = true;
					}
					foundEnemy = true;
				}
			}
			if (!foundEnemy && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing ) {
				if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular ) {
					for (int eatenI = i, eatenJ = j; i + 1 < DefinedVars.BoardSize && j - 1 >= 0 && this.gameMatrix[i+1,j-1].spot == DefinedVars.SpotKind.Empty; ) {
                        jumps.Add(new Move(_I, _J, i + 1, j - 1, eatenI, eatenJ, true, false));
						i ++;
						j --;
						foundEnemy = true;
					}
					foundEnemy = true;
				}
			}
			
			i = i + 1;
			j = j - 1;
		}
		
		//Search bottom-left
		foundEnemy = false;
		i = _I - 1;
		j = _J + 1;
		// The same search toward lower i and higher j, with landing squares collected while i
		// falls and j rises.
		while (i >= 0 && j < DefinedVars.BoardSize && !foundEnemy) {
			if ((this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing)) ||
			    (this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing))) {
				foundEnemy = true;
			}
			if (!foundEnemy && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing) {
				if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular) {
					for (int eatenI = i, eatenJ = j; i - 1 >= 0 && j + 1 < DefinedVars.BoardSize && this.gameMatrix[i-1,j+1].spot == DefinedVars.SpotKind.Empty; ) {
                        jumps.Add(new Move(_I, _J, i - 1, j + 1, eatenI, eatenJ, true, false));
						i --;
						j ++;
						foundEnemy = true;
					}
					foundEnemy = true;
				}
			}
			if (!foundEnemy && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing ) {
				if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular ) {
					for (int eatenI = i, eatenJ = j; i - 1 >= 0 && j + 1 < DefinedVars.BoardSize && this.gameMatrix[i-1,j+1].spot == DefinedVars.SpotKind.Empty; ) {
                        jumps.Add(new Move(_I, _J, i - 1, j + 1, eatenI, eatenJ, true, false));
						i --;
						j ++;
						foundEnemy = true;
					}
					foundEnemy = true;
				}
			}
			
			i = i - 1;
			j = j + 1;
		}
		
		
		//Search top-left
		foundEnemy = false;
		i = _I - 1;
		j = _J - 1;
		// The last diagonal, toward lower i and lower j. After it the list holds every king
		// capture, in direction order.
		while (i >= 0 && j >= 0 && !foundEnemy) {
			if ((this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing)) ||
			    (this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing && (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing))) {
				foundEnemy = true;
			}
			if (!foundEnemy && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.BlackKing) {
				if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular) {
					for (int eatenI = i, eatenJ = j; i - 1 >= 0 && j - 1 >= 0 && this.gameMatrix[i-1,j-1].spot == DefinedVars.SpotKind.Empty; ) {
                        jumps.Add(new Move(_I, _J, i - 1, j - 1, eatenI, eatenJ, true, false));
						i --;
						j --;
						foundEnemy = true;
					}
					foundEnemy = true;
				}
			}
			if (!foundEnemy && this.gameMatrix[_I, _J].spot == DefinedVars.SpotKind.RedKing ) {
				if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular ) {
					for (int eatenI = i, eatenJ = j; i - 1 >= 0 && j - 1 >= 0 && this.gameMatrix[i-1,j-1].spot == DefinedVars.SpotKind.Empty; ) {
                        jumps.Add(new Move(_I, _J, i - 1, j - 1, eatenI, eatenJ, true, false));
						i --;
						j --;
						foundEnemy = true;
					}
					foundEnemy = true;
				}
			}
			
			i = i - 1;
			j = j - 1;
		}
		
		return jumps;
		
	}
	/// <summary>
	/// Simple forward steps for a regular piece toward higher i. The -1, -1 eaten square and false
	/// jump flag mark them as non-captures, so ApplyMove clears nothing but the origin.
	/// </summary>
	private List<Move> GetMovesRegular(int _I, int _J) {
		
		List<Move> moves = new List<Move>();
		
		if (_I + 1 < DefinedVars.BoardSize && _J + 1 < DefinedVars.BoardSize && this.gameMatrix[_I + 1, _J + 1].spot == DefinedVars.SpotKind.Empty) {
            moves.Add(new Move(_I, _J, _I + 1, _J + 1, -1, -1, false, false));
		}
		
		if (_I + 1 < DefinedVars.BoardSize && _J - 1 >= 0 && this.gameMatrix[_I + 1, _J - 1].spot == DefinedVars.SpotKind.Empty) {
            moves.Add(new Move(_I, _J, _I + 1, _J - 1, -1, -1, false, false));
		}
		
		// A step onto row 7, for example from (6,1) to (7,0), is marked as crowned.
		foreach (Move move in moves) {
			move.IsCrowned = checkCrown(move);
		}
		
		return moves;
	}
	
	/// <summary>
	/// Simple steps toward lower i for the AI's regular pieces, also carrying -1, -1 as the eaten
	/// square.
	/// </summary>
	private List<Move> GetMovesRegularAI(int _I, int _J) {
		
		List<Move> moves = new List<Move>();

		if (_I - 1 >= 0 && _J + 1 < DefinedVars.BoardSize && this.gameMatrix[_I - 1, _J + 1].spot == DefinedVars.SpotKind.Empty) {
			moves.Add(new Move(_I,_J,_I - 1, _J + 1, -1, -1,false, false));
		}
		
		if (_I - 1 >= 0 && _J - 1 >= 0 && this.gameMatrix[_I - 1, _J - 1].spot == DefinedVars.SpotKind.Empty) {
			moves.Add(new Move(_I,_J,_I - 1, _J - 1, -1, -1,false, false));
		}
		
		// A step onto row 0, for example from (1,2) to (0,1), is marked as crowned.
		foreach (Move move in moves) {
			move.IsCrowned = checkCrownAI(move);
		}
		
		return moves;
	}
	
	/// <summary>
	/// A king slides along each diagonal, and every Empty square up to the first occupied one is a
	/// destination. Example: a king at (3,2) with (4,3) and (5,4) Empty and (6,5) occupied gets
	/// (4,3) and (5,4) in that direction.
	/// </summary>
	private List<Move> GetMovesKing(int _I, int _J) {
		
		List<Move> moves = new List<Move>();
		int i, j;
		
		bool encounteredAny; //In any direction we found something, so we stop

		
		//Search Bottom-right
		i = _I + 1;
		j = _J + 1;
		encounteredAny = false;
		// Any non-Empty square, whether friendly or enemy, stops the slide. Captures are handled
		// only by GetJumpsKing.
		while ( i < DefinedVars.BoardSize && j < DefinedVars.BoardSize && !encounteredAny) {
			if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.Empty) {
				moves.Add(new Move(_I, _J, i,j,-1,-1,false, false));
			} else {
				encounteredAny = true;
			}
			i = i + 1;
			j = j + 1;
		}
		
		//Search Top-right
		encounteredAny = false;
		i = _I + 1;
		j = _J - 1;
		while (i < DefinedVars.BoardSize && j >= 0 && !encounteredAny) {
			if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.Empty) {
				moves.Add(new Move(_I, _J, i,j,-1,-1,false, false));
			} else {
				encounteredAny = true;
			}
			
			i = i + 1;
			j = j - 1;
		}
		
		//Search bottom-left
		encounteredAny = false;
		i = _I - 1;
		j = _J + 1;
		while (i >= 0 && j < DefinedVars.BoardSize && !encounteredAny) {
			if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.Empty) {
				moves.Add(new Move(_I, _J, i,j,-1,-1,false, false));
			} else {
				encounteredAny = true;
			}
			
			i = i - 1;
			j = j + 1;
		}
		
		
		//top-left
		encounteredAny = false;
		i = _I - 1;
		j = _J - 1;
		while (i >= 0 && j >= 0 && !encounteredAny) {
			if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.Empty) {
				moves.Add(new Move(_I, _J, i,j,-1,-1,false, false));
			} else {
				encounteredAny = true;
			}
			i = i - 1;
			j = j - 1;
		}
		
		return moves;
		
	}
	
	/// <summary>
	/// Answers only for pieces of the player's colour. Any other cell returns false, which is how
	/// the board-wide scans skip empty cells and the opponent's pieces. Regular pieces are checked
	/// toward higher i.
	/// </summary>
	public bool CanJump(int _I, int _J) {
		if ((this.playerGameSide == DefinedVars.GameSide.Black && ( this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing )) || 
				(this.playerGameSide == DefinedVars.GameSide.Red && ( this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing ))
		    	) {
			switch (this.gameMatrix[_I,_J].spot) {
			case DefinedVars.SpotKind.BlackRegular:
				return this.RegularCanJump(_I,_J);
			case DefinedVars.SpotKind.BlackKing:
				return this.KingCanJump(_I,_J);
			case DefinedVars.SpotKind.RedRegular:
				return this.RegularCanJump(_I,_J);
			case DefinedVars.SpotKind.RedKing:
				return this.KingCanJump(_I,_J);
			}
		} 
		return false;
	}
	
	/// <summary>
	/// Same colour filter as CanJump, so RegularCanMove and KingCanMove are only reached for the
	/// player's own pieces.
	/// </summary>
	public bool CanMove(int _I, int _J) {
		if ((this.playerGameSide == DefinedVars.GameSide.Black && ( this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing )) ||
			(this.playerGameSide == DefinedVars.GameSide.Red && ( this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing ))) {
			switch (this.gameMatrix[_I,_J].spot) {
			case DefinedVars.SpotKind.BlackRegular:
				return this.RegularCanMove(_I,_J);
			case DefinedVars.SpotKind.BlackKing:
				return this.KingCanMove(_I,_J);
			case DefinedVars.SpotKind.RedRegular:
				return this.RegularCanMove(_I,_J);
			case DefinedVars.SpotKind.RedKing:
				return this.KingCanMove(_I,_J);
			}
		}
		return false;
	}
	
	/// <summary>
	/// Filters by aiGameSide and checks regular pieces toward lower i. Kings use the same
	/// KingCanJump as the player because they move in every direction.
	/// </summary>
	public bool CanJumpAI(int _I, int _J) {
		if ((this.aiGameSide == DefinedVars.GameSide.Black && ( this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing )) || 
			(this.aiGameSide == DefinedVars.GameSide.Red && ( this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing ))
			) {
			switch (this.gameMatrix[_I,_J].spot) {
			case DefinedVars.SpotKind.BlackRegular:
				return this.RegularCanJumpAI(_I,_J);
			case DefinedVars.SpotKind.BlackKing:
				return this.KingCanJump(_I,_J);
			case DefinedVars.SpotKind.RedRegular:
				return this.RegularCanJumpAI(_I,_J);
			case DefinedVars.SpotKind.RedKing:
				return this.KingCanJump(_I,_J);
			}
		} 
		return false;
	}
	
	/// <summary>
	/// The AI twin of CanMove: an AI-colour piece with at least one free step gives true, and
	/// anything else gives false.
	/// </summary>
	public bool CanMoveAI(int _I, int _J) {
		if ((this.aiGameSide == DefinedVars.GameSide.Black && ( this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing )) ||
			(this.aiGameSide == DefinedVars.GameSide.Red && ( this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular || this.gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing ))) {
			switch (this.gameMatrix[_I,_J].spot) {
			case DefinedVars.SpotKind.BlackRegular:
				return this.RegularCanMoveAI(_I,_J);
			case DefinedVars.SpotKind.BlackKing:
				return this.KingCanMove(_I,_J);
			case DefinedVars.SpotKind.RedRegular:
				return this.RegularCanMoveAI(_I,_J);
			case DefinedVars.SpotKind.RedKing:
				return this.KingCanMove(_I,_J);
			}
		}
		return false;
	}
	
	
	/// <summary>
	/// Sets IsChained from whether the piece now standing on (i, j) can capture again, using the
	/// player's higher-i direction for regular pieces. It reads the cell, so it only gives a
	/// meaningful answer after ApplyMove has placed the jumping piece there. An Empty or Blocked
	/// cell leaves IsChained unchanged.
	/// </summary>
	public void CheckChained(int i, int j) { //completed jump, let's check if the checker is chained
		if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular ) {
			if (this.RegularCanJump(i,j)) {
				this.IsChained = true;
			} else {
				this.IsChained = false;
			}
		} else if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing ) {
			if (this.KingCanJump(i,j)) {
				this.IsChained = true;
			} else {
				this.IsChained = false;
			}
		}
		
	}

	
	/// <summary>
	/// Same as CheckChained but uses the lower-i capture test for regular pieces. Because IsChained
	/// is shared, calling it on the AI's landing square replaces any value the player's side left
	/// behind.
	/// </summary>
	public void CheckChainedAI(int i, int j) { //completed jump, let's check if the checker is chained
		if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular ) {
			if (this.RegularCanJumpAI(i,j)) {
				this.IsChained = true;
			} else {
				this.IsChained = false;
			}
		} else if (this.gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing || this.gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing ) {
			if (this.KingCanJump(i,j)) {
				this.IsChained = true;
			} else {
				this.IsChained = false;
			}
		}
		
	}
	
	/// <summary>
	/// Changes this board in place and returns it. To keep the original position, a search should
	/// Clone first and call ApplyMove on the copy.
	/// </summary>
	public Board ApplyMove(Move move, Side side) {
		
		// Recording the landing square comes first, so GetValidMoves can find the piece on its
		// next call if CheckChained sets IsChained.
		if (side == Side.Player) { //store last moved checker
			this.LastI = move.ToI;
			this.LastJ = move.ToJ;
		} else if (side == Side.AI) {
			this.LastIAI = move.ToI;
			this.LastJAI = move.ToJ;
		}
		
		// The spot is copied to the destination before the source is emptied.
		this.gameMatrix[move.ToI, move.ToJ].spot = this.gameMatrix[move.FromI, move.FromJ].spot;
		// Emptying the origin second still works if ToI/ToJ equals FromI/FromJ? No such move is
		// produced here, since every generated move has a destination different from its origin.
		this.gameMatrix[move.FromI, move.FromJ].spot = DefinedVars.SpotKind.Empty;
		
		// A jump clears only the recorded eaten square and leaves IsChained for CheckChained or
		// CheckChainedAI to decide. A simple move ends any chain at once. The move's crown flag is
		// not read here, so the piece keeps its kind.
		if (move.IsJump) {
			this.gameMatrix[move.EatenI, move.EatenJ].spot = DefinedVars.SpotKind.Empty;
		} else {
			this.IsChained = false;
		}
		return this;
	}
}
