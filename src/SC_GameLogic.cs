/*
 * Runs a checkers match for the local player against either a remote opponent over AppWarp or a
 * local negamax AI. The board lives in gameMatrix and is mirrored onto GUI objects looked up by
 * string keys such as "Checkers_"+i+j in sc_GuiManager.unityObjects. InitStartGame builds the
 * board and sprites, ActivateDraggableCheckers and CheckersLogic let the player pick a piece and
 * see its targets, and SaveLastMove collects each step into turnToSend until PassTurn or
 * PassTurnAi hands the turn over. Remote turns come back through OnMoveCompleted and OpponentTurn,
 * AI turns through AITurn, GetBestMove and onMoveFromAI, and Update runs the turn timer that
 * triggers turnSkipped.
 */
using UnityEngine;
using System.Collections;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// InitBoard puts the local player's pieces in the low-numbered rows, so the player's regular
/// pieces advance toward higher i and the opponent's toward lower i. The methods with an AI suffix
/// are the mirrored versions that look toward lower i, and they serve both the AI and the remote
/// opponent's pieces.
/// </summary>
public class SC_GameLogic : MonoBehaviour {
	
	private SC_GuiManager sc_GuiManager;
	private SC_AppWarpKit sc_AppWarpKit;
	/// <summary>
	/// Indexed [row i, column j]. Cells where i+j is odd are playable and hold Empty or a piece;
	/// cells where it is even are Blocked. A GUI key concatenates i and j with no separator, so
	/// cell (3,4) maps to "Checkers_34".
	/// </summary>
	public CheckerSlot[,] gameMatrix;
	
	public DefinedVars.GameSide playerGameSide;
	public DefinedVars.GameSide aiGameSide;
	public DefinedVars.GameSide CurrentTurn;
	
    public DefinedVars.GameMode gameMode;
	
	/// <summary>
	/// Landing square of the local side's latest step, written by SaveLastMove. A chained jump
	/// continues from here in ActivateDraggableCheckers and findRandomMove, and the value is passed
	/// into every Board snapshot.
	/// </summary>
	private int LastI;
	private int LastJ;
	
	/// <summary>
	/// Landing square of the AI's latest step, written by SaveLastMoveAI and read by findMoveAi and
	/// the Board snapshots, so an AI chain continues from the right piece.
	/// </summary>
	private int LastIAI;
	private int LastJAI;
	
	/// <summary>
	/// Seconds per turn; InitStartGame overwrites it with its argument. curTime counts down from it
	/// in Update and is reset to it whenever the turn changes hands.
	/// </summary>
	private double TurnTime = 30;
	private double curTime;
	
	/// <summary>
	/// A draw is declared once drawTurns is greater than this. drawTurns rises on each handover in
	/// MoveFromAI and OnMoveCompleted and drops to 0 on any removal or crowning, so with 15 the
	/// 16th handover in a row without either ends the game.
	/// </summary>
	private int turnsTillDraw = 15;
	/// <summary>
	/// Keeps Update from calling turnSkipped more than once per expired turn; it is cleared again
	/// only on a frame where curTime still equals TurnTime exactly, that is, right after a reset.
	/// </summary>
	private bool isSkipped;
	private int drawTurns;
	
	/// <summary>
	/// Step buffer for one turn: key "Moves" holds the step count, keys "0", "1", ... hold each
	/// step's coordinate array, and "Burned" may hold a burned square. It is serialized to JSON and
	/// cleared at each handover.
	/// </summary>
	private Dictionary<string, object> turnToSend = new Dictionary<string, object>();
	
	/// <summary>
	/// Remaining search depth given to NegaMax. With 1, each candidate move is followed by one ply
	/// of replies before BoardScore rates the position.
	/// </summary>
	public int Depth = 1;
	
	/// <summary>
	/// Under Official, simple moves are offered only when no jump exists (ShowPressAbleSpots,
	/// ActivateDraggableCheckers); under any other value they are offered alongside jumps. Burn
	/// additionally makes SaveLastMove attach a "Burned" square.
	/// </summary>
	public DefinedVars.CheckersRules rules = DefinedVars.CheckersRules.Official;
	
	public bool Testing = false;
	
	private SpriteText timer;
	
	/// <summary>
	/// IsChained is true while the side that just jumped can jump again from its landing square;
	/// CheckChained and CheckChainedAI set it and crowning clears it. IsLastMoveJump records
	/// whether the latest step captured a piece, set by RemoveEaten and RemoveEatenAI.
	/// </summary>
	public bool IsChained;
	public bool IsLastMoveJump;
	
	/// <summary>
	/// Set by ActivateDraggableCheckers when some local piece can jump. toBurnI and toBurnJ keep
	/// the last such piece met in the row-major scan, and SaveLastMove sends it under Burn rules.
	/// </summary>
	public bool toBurn;
	public int toBurnI;
	public int toBurnJ;
	
	/// <summary>
	/// Static, so shared by every instance. GetBestMove resets it and each NegaMax call increments
	/// it, giving the number of positions visited in one search.
	/// </summary>
	private static int counter = 0;
	
	/// <summary>
	/// Subscriptions here must stay paired with the removals in OnDisable, so that a disabled
	/// object stops receiving GUI and network events.
	/// </summary>
	private void OnEnable() {
		SC_GuiManager.OnFinishedInitGameObjects += this.OnFinishedInitGameObjects;
		SC_Listener_AppWarp.OnSendMove += this.OnSendMove;	
		SC_Listener_AppWarp.OnMoveCompleted += this.OnMoveCompleted;
	}

	private void OnDisable() {
		SC_GuiManager.OnFinishedInitGameObjects -= this.OnFinishedInitGameObjects;
		SC_Listener_AppWarp.OnSendMove -= this.OnSendMove;
		SC_Listener_AppWarp.OnMoveCompleted -= this.OnMoveCompleted;
	}

	/// <summary>
	/// Awake runs before OnEnable, so both manager references are resolved before any subscribed
	/// handler can fire. Both are components on the object named "SC_Managers".
	/// </summary>
	void Awake(){
		if(sc_GuiManager == null) {
			sc_GuiManager = GameObject.Find("SC_Managers").GetComponent<SC_GuiManager>();				
		}
		if(sc_AppWarpKit == null) {
			sc_AppWarpKit = GameObject.Find("SC_Managers").GetComponent<SC_AppWarpKit>();				
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The timer runs only while the game is started. The exact comparison catches the first
		// frame after curTime was reset to TurnTime, which re-arms the skip guard before the first
		// subtraction.
		if(sc_GuiManager.currentUser.GameStarted) {
			if(curTime == TurnTime) {
				isSkipped = false;
			}
			curTime-= Time.deltaTime;
			// The cast truncates toward zero, so 12.7 seconds shows as 12 and -0.4 also shows as
			// 0.
			timer.Text  = "Time Left: " + (int)curTime;
			// A timeout acts only on the local player's turn, and isSkipped keeps it to one call
			// until the next reset.
			if(curTime < 0 && sc_GuiManager.currentUser.IsMyTurn && !isSkipped ) {
				turnSkipped();
				isSkipped = true;	
			}
		}
	}
	
	//used for AI logic
	public Board GetCurrentBoard(){
		// Snapshot built the same way AIMove and the end-game checks build theirs: player side,
		// chain flag and both last landing squares.
		return new Board(playerGameSide,IsChained,LastI,LastJ,LastIAI,LastJAI,gameMatrix);
	}
	
	
	public void ResetGui(){
		// Hides every glow, collider and checker sprite; the ContainsKey checks let it run when
		// some cell keys were never registered.
		for(int i = 0; i < DefinedVars.BoardSize; i++){
			for(int j = 0; j < DefinedVars.BoardSize; j++){
				if(sc_GuiManager.unityObjects.ContainsKey("Glow_Square_"+i+j)){
					sc_GuiManager.unityObjects["Glow_Square_"+i+j].renderer.enabled = false;
				}
				if(sc_GuiManager.unityObjects.ContainsKey("Glow_"+i+j)){
					sc_GuiManager.unityObjects["Glow_"+i+j].renderer.enabled = false;
				}
				if(sc_GuiManager.unityObjects.ContainsKey("Collider_"+i+j)){
					sc_GuiManager.unityObjects["Collider_"+i+j].SetActive(false);
				}
				if(sc_GuiManager.unityObjects.ContainsKey("Checkers_"+i+j)){
					sc_GuiManager.unityObjects["Checkers_"+i+j].SetActive(false);
				}
			}
		}
	}

	public void OnFinishedInitGameObjects(){
		Debug.Log("SC_GameLogic");
		// Handler for the GUI manager's init event: it clears board visuals, sets the chat button
		// state and caches the timer text that Update writes to, so it must run before the game
		// starts ticking.
		ResetGui();
		sc_GuiManager.unityObjects["Controller_Btn_Chat"].GetComponent<UIStateToggleBtn>().SetToggleState("Active");
		if(timer == null){
			timer = GameObject.Find("Sprite_Text_Timer").GetComponent<SpriteText>();
		}
	}
	
	//Pre: The Active Checkers are located at I,J
	//Post: All active checkers not located at I,J are considered to be not draggable
	public void DisableDraggable(){
		// Every cell except the one CheckersLogic stored into SC_CheckerLogic loses its draggable
		// flag, so once one piece is picked up no other piece can be dragged; the focused piece
		// keeps its current flag.
		for(int i = 0; i < DefinedVars.BoardSize; i++){
			for(int j = 0; j < DefinedVars.BoardSize; j++){
				if(i != SC_CheckerLogic.i || j != SC_CheckerLogic.j){
					if(sc_GuiManager.unityObjects.ContainsKey("Checkers_"+i+j)){
						sc_GuiManager.unityObjects["Checkers_"+i+j].GetComponent<UIButton>().IsDraggable = false;
					}
				}
			}
		}
	}
	
	// Called by SC_GameController.cs When A checkers is touched
	public void CheckersLogic(int _I, int _J){
		Debug.Log("CheckersLogic:"+_I+_J);
		// Acts only when nothing is focused yet and the touched piece is draggable. It stores the
		// coordinates, locks all other pieces, plays the glow animation named after the spot (for
		// a BlackRegular piece, "BlackRegularGlow") and lights the reachable squares.
		if(!SC_CheckerLogic.isFocus && sc_GuiManager.unityObjects["Checkers_"+_I+_J].GetComponent<UIButton>().IsDraggable){
			SC_CheckerLogic.i = _I;
			SC_CheckerLogic.j = _J;
			SC_CheckerLogic.isFocus = true;
			DisableDraggable();
			
			sc_GuiManager.unityObjects["Checkers_"+_I+_J+"_Tex"].GetComponent<PackedSprite>().PlayAnim(gameMatrix[_I,_J].spot+"Glow");
			
			ShowPressAbleSpots(_I,_J);
		}
		
	}
	
	public void HideEaten(){
		// Eaten-piece slots are numbered 1 to 12.
		for(int i = 1; i < 13; i++){
			sc_GuiManager.unityObjects["Checkers_Eaten_"+i].SetActive(false);
		}
	}
	
	public void ShowNextEaten(){
		// Incremented before use, so after InitStartGame resets eaten to 0 the first call shows
		// slot 1. The slot shows the opponent's colour: a red sprite when the player is Black,
		// otherwise a black one.
		eaten++;
		sc_GuiManager.unityObjects["Checkers_Eaten_"+eaten].SetActive(true);
		if(playerGameSide == DefinedVars.GameSide.Black){
			sc_GuiManager.unityObjects["Checkers_Eaten_"+eaten].GetComponent<PackedSprite>().PlayAnim(DefinedVars.SpotKind.RedRegular.ToString());
		}else{
			sc_GuiManager.unityObjects["Checkers_Eaten_"+eaten].GetComponent<PackedSprite>().PlayAnim(DefinedVars.SpotKind.BlackRegular.ToString());
		}
	}
	
	
	
	//Pre: Testing = true
	public void InitGameTest(){
		// Loads a fixed position on an empty board with the local player as Black and to move.
		// Because playerGameSide is set to Black just above, only the first branch runs.
		EmptyBoard();
		playerGameSide = DefinedVars.GameSide.Black;
		sc_GuiManager.currentUser.IsMyTurn = true;
		if(playerGameSide == DefinedVars.GameSide.Black) {
			aiGameSide = DefinedVars.GameSide.Red;
			gameMatrix[7,4].spot = DefinedVars.SpotKind.BlackKing;
			gameMatrix[5,6].spot = DefinedVars.SpotKind.RedRegular;
			gameMatrix[2,5].spot = DefinedVars.SpotKind.RedRegular;
			gameMatrix[0,7].spot = DefinedVars.SpotKind.BlackRegular;
			
			gameMatrix[1,6].spot = DefinedVars.SpotKind.BlackRegular;
			gameMatrix[2,7].spot = DefinedVars.SpotKind.BlackRegular;
		} else {
			aiGameSide = DefinedVars.GameSide.Black;
			gameMatrix[6,3].spot = DefinedVars.SpotKind.RedKing;
			gameMatrix[4,1].spot = DefinedVars.SpotKind.BlackRegular;
			gameMatrix[5,6].spot = DefinedVars.SpotKind.BlackRegular;	
		}
		if(sc_GuiManager.currentUser.IsMyTurn){
			ActivateDraggableCheckers();
		}else{
			DeActivateDraggableCheckers();
		}
	}
	
	public void EmptyBoard(){
		// A fresh CheckerSlot is created per cell; odd i+j cells become Empty and even ones
		// Blocked, so (0,1) is playable and (0,0) is not.
		gameMatrix = new CheckerSlot[DefinedVars.BoardSize,DefinedVars.BoardSize];
		for(int i = 0; i < DefinedVars.BoardSize; i++){
			for(int j = 0; j < DefinedVars.BoardSize; j++){
				gameMatrix[i,j] = new CheckerSlot();
				if((i+j) % 2 == 1){
					gameMatrix[i,j].spot = DefinedVars.SpotKind.Empty;
				}else{
					gameMatrix[i,j].spot = DefinedVars.SpotKind.Blocked;
				}
				
			}
		}		
	}
	
	public void InitGame(){
		InitBoard();
		// IsMyTurn must already be set by the caller, because it decides whether the player's
		// pieces become draggable.
		if(sc_GuiManager.currentUser.IsMyTurn){
			ActivateDraggableCheckers();
		}else{
			DeActivateDraggableCheckers();
		}
	}
	
	/// <summary>
	/// For a BoardSize of 8, rows 0 to 2 get the player's colour, rows 5 to 7 the other colour, and
	/// rows 3 and 4 stay Empty, on playable squares only.
	/// </summary>
	public void InitBoard(){
		gameMatrix = new CheckerSlot[DefinedVars.BoardSize,DefinedVars.BoardSize];
		for(int i = 0; i < DefinedVars.BoardSize; i++){
			for(int j = 0; j < DefinedVars.BoardSize; j++){
				gameMatrix[i,j] = new CheckerSlot();
				if((i+j) % 2 == 1){
					if(i < DefinedVars.BoardSize/2 - 1){
						if(playerGameSide == DefinedVars.GameSide.Black){
							gameMatrix[i,j].spot = DefinedVars.SpotKind.BlackRegular;
						}else{
							gameMatrix[i,j].spot = DefinedVars.SpotKind.RedRegular;
						}
					}else if(i > DefinedVars.BoardSize/2){
						if(playerGameSide == DefinedVars.GameSide.Red){
							gameMatrix[i,j].spot = DefinedVars.SpotKind.BlackRegular;
						}else{
							gameMatrix[i,j].spot = DefinedVars.SpotKind.RedRegular;
						}
					}else{
						gameMatrix[i,j].spot = DefinedVars.SpotKind.Empty;
					}
				}else{
					gameMatrix[i,j].spot = DefinedVars.SpotKind.Blocked;
				}
				
			}
		}
	}
	
	public void InitStartGame(int turnTime, DefinedVars.CheckersRules _rules){
		// Counters, flags and rules are reset before the board is built, because
		// ActivateDraggableCheckers inside InitGame reads IsChained and rules. ResetGui hides
		// every sprite first, and the loop below then re-shows only the occupied cells.
		HideEaten();
		eaten = 0;
		ResetGui();

		
		sc_GuiManager.currentUser.IsDraw = false;
		rules = _rules;
		drawTurns = 0;
		TurnTime = turnTime;
		sc_GuiManager.currentUser.IsWon = false;
		IsChained = false;
		IsLastMoveJump = false;
		if(Testing){
			InitGameTest();
		}else{
			InitGame();	
		}
		
		
		// Each occupied cell's sprite is activated and given the animation named after its spot
		// kind; Blocked and Empty cells stay hidden.
		for(int i = 0; i < DefinedVars.BoardSize; i++){
			for(int j = 0; j < DefinedVars.BoardSize; j++){
				switch(gameMatrix[i,j].spot){
				case DefinedVars.SpotKind.BlackKing:
					sc_GuiManager.unityObjects["Checkers_"+i+j].SetActive(true);
					sc_GuiManager.unityObjects["Checkers_"+i+j+"_Tex"].GetComponent<PackedSprite>().PlayAnim(DefinedVars.SpotKind.BlackKing.ToString());
					break;
				case DefinedVars.SpotKind.BlackRegular:
					sc_GuiManager.unityObjects["Checkers_"+i+j].SetActive(true);
					sc_GuiManager.unityObjects["Checkers_"+i+j+"_Tex"].GetComponent<PackedSprite>().PlayAnim(DefinedVars.SpotKind.BlackRegular.ToString());
					break;
				case DefinedVars.SpotKind.Blocked:
					break;
				case DefinedVars.SpotKind.Empty:
					break;
				case DefinedVars.SpotKind.RedKing:
					sc_GuiManager.unityObjects["Checkers_"+i+j].SetActive(true);
					sc_GuiManager.unityObjects["Checkers_"+i+j+"_Tex"].GetComponent<PackedSprite>().PlayAnim(DefinedVars.SpotKind.RedKing.ToString());
					break;
				case DefinedVars.SpotKind.RedRegular:
					sc_GuiManager.unityObjects["Checkers_"+i+j].SetActive(true);
					sc_GuiManager.unityObjects["Checkers_"+i+j+"_Tex"].GetComponent<PackedSprite>().PlayAnim(DefinedVars.SpotKind.RedRegular.ToString());
					break;
				}
			}
		}
		// Setting curTime last starts the countdown only once the board is ready.
		curTime = turnTime;
	}
	
	//used by multiturns, determines if chain is done
	public void CheckChained(int i, int j){
		// Only a capturing step can extend a chain. After a simple move IsChained is left as it
		// was, and after a capture the piece at the landing square is re-tested: regular pieces
		// forward only, kings in all four directions.
		if(IsLastMoveJump){
			if(gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular){
				if(RegularCanJump(i,j)){
					IsChained = true;
					Debug.Log("Chained! "+ i+ " " + j);
				}else{
					IsChained = false;
					Debug.Log("Chain Stopped! "+ i+ " " + j);
				}
			}else if(gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing || gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing){
				if(KingCanJump(i,j)){
					IsChained = true;
					Debug.Log("Chained! "+ i+ " " + j);
				}else{
					IsChained = false;
					Debug.Log("Chain Stopped! "+ i+ " " + j);
				}
			}

		}
	}
	
	//used by multiturns, determines if chain is done * AI based
	public void CheckChainedAI(int i, int j){
		// Same as CheckChained, except that regular pieces are tested toward lower i with
		// RegularCanJumpAI, as the AI's pieces advance that way.
		if(IsLastMoveJump){
			if(gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[i,j].spot == DefinedVars.SpotKind.RedRegular){
				if(RegularCanJumpAI(i,j)){
					IsChained = true;
					Debug.Log("Chained! "+ i+ " " + j);
				}else{
					IsChained = false;
					Debug.Log("Chain Stopped! "+ i+ " " + j);
				}
			}else if(gameMatrix[i,j].spot == DefinedVars.SpotKind.BlackKing || gameMatrix[i,j].spot == DefinedVars.SpotKind.RedKing){
				if(KingCanJump(i,j)){
					IsChained = true;
					Debug.Log("Chained! "+ i+ " " + j);
				}else{
					IsChained = false;
					Debug.Log("Chain Stopped! "+ i+ " " + j);
				}
			}

		}
	}
	
	
	private bool RegularCanJump(int _I, int _J){
		// Tests the two forward diagonals (+i). A jump needs an opposing piece on the adjacent
		// diagonal and an Empty square two away. For example, a black regular at (2,1) with red at
		// (3,2) and (4,3) Empty returns true. An Empty or Blocked origin matches no branch and
		// returns false.
		if(_I+2 < DefinedVars.BoardSize && _J+2 < DefinedVars.BoardSize && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular ){
			if(gameMatrix[_I+1,_J+1].spot == DefinedVars.SpotKind.RedKing || gameMatrix[_I+1,_J+1].spot == DefinedVars.SpotKind.RedRegular){
				if(gameMatrix[_I+2,_J+2].spot == DefinedVars.SpotKind.Empty){
					return true;
				}
			}
		}
		if(_I+2 < DefinedVars.BoardSize && _J+2 < DefinedVars.BoardSize && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular ){
			if(gameMatrix[_I+1,_J+1].spot == DefinedVars.SpotKind.BlackKing || gameMatrix[_I+1,_J+1].spot == DefinedVars.SpotKind.BlackRegular){
				if(gameMatrix[_I+2,_J+2].spot == DefinedVars.SpotKind.Empty){
					return true;
				}
			}	
		}
		if(_I+2 < DefinedVars.BoardSize && _J-2 >= 0 && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular ){
			if(gameMatrix[_I+1,_J-1].spot == DefinedVars.SpotKind.RedKing || gameMatrix[_I+1,_J-1].spot == DefinedVars.SpotKind.RedRegular){
				if(gameMatrix[_I+2,_J-2].spot == DefinedVars.SpotKind.Empty){
					return true;
				}
			}
		}
		if(_I+2 < DefinedVars.BoardSize && _J-2 >= 0 && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular ){
			if(gameMatrix[_I+1,_J-1].spot == DefinedVars.SpotKind.BlackKing || gameMatrix[_I+1,_J-1].spot == DefinedVars.SpotKind.BlackRegular){
				if(gameMatrix[_I+2,_J-2].spot == DefinedVars.SpotKind.Empty){
					return true;
				}
			}	
		}
		return false;
	}
	
	private bool RegularCanJumpAI(int _I, int _J){
		// Mirror of RegularCanJump toward lower i. For example, a red regular at (5,4) with black
		// at (4,3) and (3,2) Empty returns true.
		if(_I-2 >= 0 && _J+2 < DefinedVars.BoardSize && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular ){
			if(gameMatrix[_I-1,_J+1].spot == DefinedVars.SpotKind.RedKing || gameMatrix[_I-1,_J+1].spot == DefinedVars.SpotKind.RedRegular){
				if(gameMatrix[_I-2,_J+2].spot == DefinedVars.SpotKind.Empty){
					return true;
				}
			}
		}
		if(_I-2 >= 0 && _J+2 < DefinedVars.BoardSize && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular ){
			if(gameMatrix[_I-1,_J+1].spot == DefinedVars.SpotKind.BlackKing || gameMatrix[_I-1,_J+1].spot == DefinedVars.SpotKind.BlackRegular){
				if(gameMatrix[_I-2,_J+2].spot == DefinedVars.SpotKind.Empty){
					return true;
				}
			}	
		}
		if(_I-2 >= 0 && _J-2 >= 0 && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular ){
			if(gameMatrix[_I-1,_J-1].spot == DefinedVars.SpotKind.RedKing || gameMatrix[_I-1,_J-1].spot == DefinedVars.SpotKind.RedRegular){
				if(gameMatrix[_I-2,_J-2].spot == DefinedVars.SpotKind.Empty){
					return true;
				}
			}
		}
		if(_I-2 >= 0 && _J-2 >= 0 && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular ){
			if(gameMatrix[_I-1,_J-1].spot == DefinedVars.SpotKind.BlackKing || gameMatrix[_I-1,_J-1].spot == DefinedVars.SpotKind.BlackRegular){
				if(gameMatrix[_I-2,_J-2].spot == DefinedVars.SpotKind.Empty){
					return true;
				}
			}	
		}
		return false;
	}
	
	private bool KingCanJump(int _I, int _J){
		// Walks each diagonal outward across empty squares, so a king can capture at a distance. A
		// friendly piece ends that direction. At the first opposing piece it returns true if the
		// square beyond is Empty, otherwise the direction ends. A black king at (0,1) with (1,2)
		// Empty, red at (2,3) and (3,4) Empty returns true.
		int tmpI, tmpJ;
		bool isFriend = false;
		
		tmpI = _I +1;
		tmpJ = _J +1;
		while(tmpI < DefinedVars.BoardSize && tmpJ < DefinedVars.BoardSize && !isFriend){
			if(
			
				(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing))
				||
				(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing))
				){
				isFriend = true;
			}
			
			if(!isFriend){
				if(tmpI + 1 < DefinedVars.BoardSize && tmpJ + 1 < DefinedVars.BoardSize){
					if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing){
						if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular){
							if(gameMatrix[tmpI+1,tmpJ+1].spot == DefinedVars.SpotKind.Empty){
								return true;
							}else{
								isFriend = true;
								// continue skips the step below, but with isFriend set the loop
								// condition ends this diagonal anyway.
								continue;
							}
						}
					}
				}	
				if(tmpI + 1 < DefinedVars.BoardSize && tmpJ + 1 < DefinedVars.BoardSize){
					if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing){
						if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular){
							if(gameMatrix[tmpI+1,tmpJ+1].spot == DefinedVars.SpotKind.Empty){
								return true;
							}else{
								isFriend = true;
							}
						}
					}
				}
			}	
			
			tmpI++;
			tmpJ++;
		}
		// The flag must be cleared between directions, or a blocked first diagonal would stop the
		// remaining ones from being scanned.
		isFriend = false;
		

		tmpI = _I + 1;
		tmpJ = _J - 1;
		while(tmpI < DefinedVars.BoardSize && tmpJ >= 0 && !isFriend){
			if(
			
				(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing))
				||
				(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing))
				){
				isFriend = true;
			}
			
			if(!isFriend){
				if(tmpI + 1 < DefinedVars.BoardSize && tmpJ - 1 >= 0){
					if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing){
						if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular){
							if(gameMatrix[tmpI+1,tmpJ-1].spot == DefinedVars.SpotKind.Empty){
								return true;
							}else{
								isFriend = true;
								continue;
							}
						}
					}
				}	
				if(tmpI + 1 < DefinedVars.BoardSize && tmpJ - 1 >= 0){
					if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing){
						if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular){
							if(gameMatrix[tmpI+1,tmpJ-1].spot == DefinedVars.SpotKind.Empty){
								return true;
							}else{
								isFriend = true;
							}
						}
					}
				}
			}	
			
			tmpI++;
			tmpJ--;
		}
		isFriend = false;

		tmpI = _I - 1;
		tmpJ = _J + 1;
		while(tmpI >= 0 && tmpJ < DefinedVars.BoardSize && !isFriend){
			if(
			
				(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing))
				||
				(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing))
				){
				isFriend = true;
			}
			
			if(!isFriend){
				if(tmpI - 1 >= 0 && tmpJ + 1 < DefinedVars.BoardSize){
					if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing){
						if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular){
							if(gameMatrix[tmpI-1,tmpJ+1].spot == DefinedVars.SpotKind.Empty){
								return true;
							}else{
								isFriend = true;
								continue;
							}
						}
					}
				}	
				if(tmpI - 1 >= 0 && tmpJ + 1 < DefinedVars.BoardSize){
					if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing){
						if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular){
							if(gameMatrix[tmpI-1,tmpJ+1].spot == DefinedVars.SpotKind.Empty){
								return true;
							}else{
								isFriend = true;
							}
						}
					}
				}	
			}	
			
			tmpI--;
			tmpJ++;
		}
		isFriend = false;
		
		tmpI = _I - 1;
		tmpJ = _J - 1;
		while(tmpI >= 0 && tmpJ >= 0 && !isFriend){
			if(
			
				(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing))
				||
				(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing))
				){
				isFriend = true;
			}

			if(!isFriend){
				if(tmpI - 1 >= 0 && tmpJ - 1 >= 0){
					if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing){
						if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular){
							if(gameMatrix[tmpI-1,tmpJ-1].spot == DefinedVars.SpotKind.Empty){
								return true;
							}else{
								isFriend = true;
								continue;
							}
						}
					}
				}	
				if(tmpI - 1 >= 0 && tmpJ - 1 >= 0){
					if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing){
						if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular){
							if(gameMatrix[tmpI-1,tmpJ-1].spot == DefinedVars.SpotKind.Empty){
								return true;
							}else{
								isFriend = true;
							}
						}
					}
				}	
			}	
			
			tmpI--;
			tmpJ--;
		}
		
		return false;
	}
	
	//given i and j, verifies if regular checker can move forward, then returns true, else false
	private bool RegularCanMove(int _I, int _J){
		// Only checks that one of the two forward diagonal neighbours is Empty; it does not look
		// at the piece's colour, which callers such as CanMove check first. For (2,1) it tests
		// (3,2) and (3,0).
		if( _I+1 < DefinedVars.BoardSize && _J+1 < DefinedVars.BoardSize && gameMatrix[_I+1,_J+1].spot == DefinedVars.SpotKind.Empty){
			return true;
		}
		if( _I+1 < DefinedVars.BoardSize && _J-1 >= 0 && gameMatrix[_I+1,_J-1].spot == DefinedVars.SpotKind.Empty){
			return true;
		}
		return false;
	}
	
	//given i and j, verifies if regular checker can move forward, then returns true, else false * AI based
	private bool RegularCanMoveAI(int _I, int _J){
		
		// Mirror of RegularCanMove toward lower i: for (5,4) it tests (4,5) and (4,3).
		if( _I-1 >= 0 && _J+1 < DefinedVars.BoardSize && gameMatrix[_I-1,_J+1].spot == DefinedVars.SpotKind.Empty){
			return true;
		}
		if( _I-1 >= 0 && _J-1 >= 0 && gameMatrix[_I-1,_J-1].spot == DefinedVars.SpotKind.Empty){
			return true;
		}
		return false;
	}

	//given i and j, verifies if king can move forward, then returns true, else false
	private bool KingCanMove(int _I, int _J){
		// Only the first square of each diagonal matters. An Empty neighbour returns true at once,
		// and an occupied one sets isFriend, which ends that direction after one square.
		int tmpI, tmpJ;
		
		bool isFriend = false;
		
		tmpI = _I +1;
		tmpJ = _J +1;
		while(tmpI < DefinedVars.BoardSize && tmpJ < DefinedVars.BoardSize && !isFriend) {
			if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.Empty){
				return true;
			}else {
				isFriend = true;
			}
			tmpI++;
			tmpJ++;
		}
		isFriend = false;
		

		tmpI = _I + 1;
		tmpJ = _J - 1;
		while(tmpI < DefinedVars.BoardSize && tmpJ >= 0 && !isFriend){
			if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.Empty){
				return true;
			}else {
				isFriend = true;
			}
			tmpI++;
			tmpJ--;
		}
		isFriend = false;

		tmpI = _I - 1;
		tmpJ = _J + 1;
		while(tmpI >= 0 && tmpJ < DefinedVars.BoardSize && !isFriend){
			if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.Empty){
				return true;
			}else {
				isFriend = true;
			}
			tmpI--;
			tmpJ++;
		}
		isFriend = false;
		
		tmpI = _I - 1;
		tmpJ = _J - 1;
		while(tmpI >= 0 && tmpJ >= 0 && !isFriend){
			if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.Empty){
				return true;
			}else {
				isFriend = true;
			}
			tmpI--;
			tmpJ--;
		}
		
		return false;
	}
	
	//given i and j, finds all available jumps and returns them as a List
	private List<MoveTo> GetJumpsRegular(int _I, int _J){
		// At most one landing per forward diagonal, so the list has zero to two entries, under the
		// same conditions as RegularCanJump.
		List<MoveTo> jumps = new List<MoveTo>();
		if(_I+2 < DefinedVars.BoardSize && _J+2 < DefinedVars.BoardSize && gameMatrix[_I+2,_J+2].spot == DefinedVars.SpotKind.Empty && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular ){
			if(gameMatrix[_I+1,_J+1].spot == DefinedVars.SpotKind.RedRegular || gameMatrix[_I+1,_J+1].spot == DefinedVars.SpotKind.RedKing){
				jumps.Add(new MoveTo(_I+2,_J+2));
			}
		}
		
		if(_I+2 < DefinedVars.BoardSize && _J+2 < DefinedVars.BoardSize && gameMatrix[_I+2,_J+2].spot == DefinedVars.SpotKind.Empty && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular ){
			if(gameMatrix[_I+1,_J+1].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[_I+1,_J+1].spot == DefinedVars.SpotKind.BlackKing){
				jumps.Add(new MoveTo(_I+2,_J+2));
			}	
		}
		
		if(_I+2 < DefinedVars.BoardSize && _J-2 >= 0 && gameMatrix[_I+2,_J-2].spot == DefinedVars.SpotKind.Empty && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular ){
			if(gameMatrix[_I+1,_J-1].spot == DefinedVars.SpotKind.RedRegular || gameMatrix[_I+1,_J-1].spot == DefinedVars.SpotKind.RedKing){
				jumps.Add(new MoveTo(_I+2,_J-2));
			}
		}
		
		if(_I+2 < DefinedVars.BoardSize && _J-2 >= 0 && gameMatrix[_I+2,_J-2].spot == DefinedVars.SpotKind.Empty && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular ){
			if(gameMatrix[_I+1,_J-1].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[_I+1,_J-1].spot == DefinedVars.SpotKind.BlackKing){
				jumps.Add(new MoveTo(_I+2,_J-2));
			}	
		}
		
		return jumps;
	}
	
	//given i and j, finds all available jumps and returns them as a List * AI based
	private List<MoveTo> GetJumpsRegularAI(int _I, int _J){
		// Mirror of GetJumpsRegular toward lower i, used for AI pieces.
		List<MoveTo> jumps = new List<MoveTo>();
		if(_I-2 >=0 && _J+2 < DefinedVars.BoardSize && gameMatrix[_I-2,_J+2].spot == DefinedVars.SpotKind.Empty && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular ){
			if(gameMatrix[_I-1,_J+1].spot == DefinedVars.SpotKind.RedRegular || gameMatrix[_I-1,_J+1].spot == DefinedVars.SpotKind.RedKing){
				jumps.Add(new MoveTo(_I-2,_J+2));
			}
		}
		
		if(_I-2 >=0 && _J+2 < DefinedVars.BoardSize && gameMatrix[_I-2,_J+2].spot == DefinedVars.SpotKind.Empty && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular ){
			if(gameMatrix[_I-1,_J+1].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[_I-1,_J+1].spot == DefinedVars.SpotKind.BlackKing){
				jumps.Add(new MoveTo(_I-2,_J+2));
			}	
		}
		
		if(_I-2 >=0 && _J-2 >= 0 && gameMatrix[_I-2,_J-2].spot == DefinedVars.SpotKind.Empty && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular ){
			if(gameMatrix[_I-1,_J-1].spot == DefinedVars.SpotKind.RedRegular || gameMatrix[_I-1,_J-1].spot == DefinedVars.SpotKind.RedKing){
				jumps.Add(new MoveTo(_I-2,_J-2));
			}
		}
		
		if(_I-2 >=0 && _J-2 >= 0 && gameMatrix[_I-2,_J-2].spot == DefinedVars.SpotKind.Empty && gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular ){
			if(gameMatrix[_I-1,_J-1].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[_I-1,_J-1].spot == DefinedVars.SpotKind.BlackKing){
				jumps.Add(new MoveTo(_I-2,_J-2));
			}	
		}
		
		return jumps;
	}
	
	//given i and j, finds all available jumps and returns them as a List
	private List<MoveTo> GetJumpsKing(int _I, int _J){
		// For each diagonal it skips empty squares and, behind the first opposing piece, lists
		// every consecutive Empty square up to the next occupied square or the edge. A black king
		// at (0,1) with (1,2) Empty, red at (2,3), (3,4) and (4,5) Empty and (5,6) occupied yields
		// (3,4) and (4,5).
		List<MoveTo> jumps = new List<MoveTo>();
		int tmpI, tmpJ;
		
		bool isFriend = false;
		tmpI = _I +1;
		tmpJ = _J +1;
		while(tmpI < DefinedVars.BoardSize && tmpJ < DefinedVars.BoardSize && !isFriend) {
			
			if( gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing) ||  (gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing))
				){
				isFriend = true;
			}
			
			if(!isFriend){
				if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing){
					if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular){
						// The inner loop walks over the landing squares, and isFriend then ends
						// the direction, so only the first opposing piece on a diagonal is
						// considered.
						while(tmpI+1 < DefinedVars.BoardSize && tmpJ+1 < DefinedVars.BoardSize && gameMatrix[tmpI+1,tmpJ+1].spot == DefinedVars.SpotKind.Empty){
							Debug.Log("found jump: (" + (tmpI+1) + "," + (tmpJ+1) + ")");
							jumps.Add(new MoveTo(tmpI+1,tmpJ+1));
							tmpI++;
							tmpJ++;
							isFriend = true;
						}
						isFriend = true;
					}
				}	
				if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing){
					if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular){
						while(tmpI+1 < DefinedVars.BoardSize && tmpJ+1 < DefinedVars.BoardSize && gameMatrix[tmpI+1,tmpJ+1].spot == DefinedVars.SpotKind.Empty){
							Debug.Log("found jump: (" + (tmpI+1) + "," + (tmpJ+1) + ")");
							jumps.Add(new MoveTo(tmpI+1,tmpJ+1));
							tmpI++;
							tmpJ++;
							isFriend = true;
						}
						isFriend = true;
					}
				}
			}	
			
			tmpI++;
			tmpJ++;
		}
		isFriend = false;
		

		tmpI = _I + 1;
		tmpJ = _J - 1;
		while(tmpI < DefinedVars.BoardSize && tmpJ >= 0 && !isFriend){
			if( gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing) ||  (gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing))
				){
				isFriend = true;
			}
			
			if(!isFriend){
				if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing){
					if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular){
						while(tmpI+1 < DefinedVars.BoardSize && tmpJ-1 >= 0 && gameMatrix[tmpI+1,tmpJ-1].spot == DefinedVars.SpotKind.Empty){
							Debug.Log("found jump: (" + (tmpI+1) + "," + (tmpJ-1) + ")");
							jumps.Add(new MoveTo(tmpI+1,tmpJ-1));
						
							tmpI++;
							tmpJ--;
							isFriend = true;
						}
						isFriend = true;
					}
				}	
				if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing){
					if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular){
						while(tmpI+1 < DefinedVars.BoardSize && tmpJ-1 >= 0 && gameMatrix[tmpI+1,tmpJ-1].spot == DefinedVars.SpotKind.Empty){
							Debug.Log("found jump: (" + (tmpI+1) + "," + (tmpJ-1) + ")");
							jumps.Add(new MoveTo(tmpI+1,tmpJ-1));

							tmpI++;
							tmpJ--;
							isFriend = true;
						}
						isFriend = true;
					}
				}
			}	
			
			tmpI++;
			tmpJ--;
		}
		isFriend = false;
		

		tmpI = _I - 1;
		tmpJ = _J + 1;
		while(tmpI >= 0 && tmpJ < DefinedVars.BoardSize && !isFriend){
			if( gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing) ||  (gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing))
				){
				isFriend = true;
			}
			
			if(!isFriend){
				if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing){
					if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular){
						while(tmpI-1 >= 0 && tmpJ +1 < DefinedVars.BoardSize &&  gameMatrix[tmpI-1,tmpJ+1].spot == DefinedVars.SpotKind.Empty){
							Debug.Log("found jump: (" + (tmpI-1) + "," + (tmpJ+1) + ")");
							jumps.Add(new MoveTo(tmpI-1,tmpJ+1));
							tmpI--;
							tmpJ++;
							isFriend = true;
						}
						isFriend = true;
					}
				}	
				if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing){
					if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular){
						while(tmpI-1 >= 0 && tmpJ +1 < DefinedVars.BoardSize &&  gameMatrix[tmpI-1,tmpJ+1].spot == DefinedVars.SpotKind.Empty){
							Debug.Log("found jump: (" + (tmpI-1) + "," + (tmpJ+1) + ")");
							jumps.Add(new MoveTo(tmpI-1,tmpJ+1));
							tmpI--;
							tmpJ++;
							isFriend = true;
						}
						isFriend = true;
					}
				}	
			}	
			
			tmpI--;
			tmpJ++;
		}
		isFriend = false;
		
		tmpI = _I - 1;
		tmpJ = _J - 1;
		while(tmpI >= 0 && tmpJ >= 0 && !isFriend){
			if( gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing) ||  (gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing && (gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing))
				){
				isFriend = true;
			}

			if(!isFriend){
				if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing){
					if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.RedRegular){
						while(tmpI-1 >= 0 && tmpJ-1 >= 0 && gameMatrix[tmpI-1,tmpJ-1].spot == DefinedVars.SpotKind.Empty){
							Debug.Log("found jump: (" + (tmpI-1) + "," + (tmpJ-1) + ")");
							jumps.Add(new MoveTo(tmpI-1,tmpJ-1));
							tmpI--;
							tmpJ--;
							isFriend = true;
						}
						isFriend = true;
					}
				}	
				if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing){
					if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackKing || gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.BlackRegular){
						while(tmpI-1 >= 0 && tmpJ-1 >= 0 && gameMatrix[tmpI-1,tmpJ-1].spot == DefinedVars.SpotKind.Empty){
							Debug.Log("found jump: (" + (tmpI-1) + "," + (tmpJ-1) + ")");
							jumps.Add(new MoveTo(tmpI-1,tmpJ-1));
							tmpI--;
							tmpJ--;
							isFriend = true;
						}
						isFriend = true;
					}
				}	
			}	
			
			tmpI--;
			tmpJ--;
		}
		
		
		return jumps;
	}
	
	//given i and j, finds all available moves and returns them as a List
	private List<MoveTo> GetMovesRegular(int _I, int _J){
		// Lists the Empty forward neighbours, so the result has zero to two entries.
		List<MoveTo> moves = new List<MoveTo>();
		
		if( _I+1 < DefinedVars.BoardSize && _J+1 < DefinedVars.BoardSize && gameMatrix[_I+1,_J+1].spot == DefinedVars.SpotKind.Empty){
			moves.Add(new MoveTo(_I+1,_J+1));
		}
		if( _I+1 < DefinedVars.BoardSize && _J-1 >= 0 && gameMatrix[_I+1,_J-1].spot == DefinedVars.SpotKind.Empty){
			moves.Add(new MoveTo(_I+1,_J-1));
		}

		return moves;
	}
	
	//given i and j, finds all available moves and returns them as a List * AI based
	private List<MoveTo> GetMovesRegularAI(int _I, int _J){
		// Mirror of GetMovesRegular toward lower i.
		List<MoveTo> moves = new List<MoveTo>();
		
		if( _I-1 >= 0 && _J+1 < DefinedVars.BoardSize && gameMatrix[_I-1,_J+1].spot == DefinedVars.SpotKind.Empty){
			moves.Add(new MoveTo(_I-1,_J+1));
		}
		if( _I-1 >= 0 && _J-1 >= 0 && gameMatrix[_I-1,_J-1].spot == DefinedVars.SpotKind.Empty){
			moves.Add(new MoveTo(_I-1,_J-1));
		}

		return moves;
	}
	
	//given i and j, finds all available moves and returns them as a List
	private List<MoveTo> GetMovesKing(int _I, int _J){
		// Collects every Empty square along each diagonal up to the first occupied one. A king at
		// (3,2) with (4,3) and (5,4) Empty and (6,5) occupied gets both squares in that direction.
		List<MoveTo> moves = new List<MoveTo>();
		
		int tmpI, tmpJ;
		
		bool isHit = false;
		
		tmpI = _I +1;
		tmpJ = _J +1;
		while(tmpI < DefinedVars.BoardSize && tmpJ < DefinedVars.BoardSize && !isHit) {
			if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.Empty){
				moves.Add(new MoveTo(tmpI,tmpJ));
			}else {
				isHit = true;
			}
			tmpI++;
			tmpJ++;
		}
		isHit = false;
		

		tmpI = _I + 1;
		tmpJ = _J - 1;
		while(tmpI < DefinedVars.BoardSize && tmpJ >= 0 && !isHit){
			if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.Empty){
				moves.Add(new MoveTo(tmpI,tmpJ));
			}else {
				isHit = true;
			}
			tmpI++;
			tmpJ--;
		}
		isHit = false;

		tmpI = _I - 1;
		tmpJ = _J + 1;
		while(tmpI >= 0 && tmpJ < DefinedVars.BoardSize && !isHit){
			if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.Empty){
				moves.Add(new MoveTo(tmpI,tmpJ));
			}else {
				isHit = true;
			}
			tmpI--;
			tmpJ++;
		}
		isHit = false;
		
		tmpI = _I - 1;
		tmpJ = _J - 1;
		while(tmpI >= 0 && tmpJ >= 0 && !isHit){
			if(gameMatrix[tmpI,tmpJ].spot == DefinedVars.SpotKind.Empty){
				moves.Add(new MoveTo(tmpI,tmpJ));
			}else {
				isHit = true;
			}
			tmpI--;
			tmpJ--;
		}
		
		return moves;
	}
	
	//helping function used in highlighting the movable spot
	private void ActivatePressableSpot(int i, int j, string animationName){
		// The glow marks the square and the enabled collider is what lets that square take the
		// drop or tap.
		sc_GuiManager.unityObjects["Glow_"+i+j].renderer.enabled = true;
		sc_GuiManager.unityObjects["Glow_"+i+j].GetComponent<PackedSprite>().PlayAnim(animationName);
		sc_GuiManager.unityObjects["Collider_"+i+j].SetActive(true);
	}
	
	//logic used in highlighting the movable spot after selecting a checker
	public void ShowPressAbleSpots(int _I, int _J){
		// The glow colour follows the piece's colour: red pieces use "RedGlow", black ones
		// "YellowGlow".
		string animationName = string.Empty;
		if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular || gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing){
			animationName = "RedGlow";	
		}else if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing){
			animationName = "YellowGlow";	
		}
		List<MoveTo> moves = new List<MoveTo>();
		switch(gameMatrix[_I,_J].spot){
		case DefinedVars.SpotKind.BlackRegular:
			// Jumps are gathered first, and only when CanJump passes, which needs the local
			// player's turn and a piece of the player's colour.
			if(CanJump(_I,_J)){
				moves = GetJumpsRegular(_I,_J);//regular player can jump
			}
			break;
		case DefinedVars.SpotKind.BlackKing:
			if(CanJump(_I,_J)){
				moves = GetJumpsKing(_I,_J);//king player can jump
			}
			break;
		case DefinedVars.SpotKind.RedRegular:
			if(CanJump(_I,_J)){
				moves = GetJumpsRegular(_I,_J);//regular red player can jump
			}
			break;
		case DefinedVars.SpotKind.RedKing:
			if(CanJump(_I,_J)){
				moves = GetJumpsKing(_I,_J);//king red player can jump				
			}
			break;
		}
		
		// During a chain only further jumps are offered, so simple moves are never added here.
		if(!IsChained){
			// Precedence makes this (no jumps AND Official) OR (not Official). Under Official with
			// a jump found, no simple moves are added; under other rules simple moves are listed
			// beside the jumps.
			if(moves.Count == 0 && rules == DefinedVars.CheckersRules.Official || rules != DefinedVars.CheckersRules.Official){
				switch(gameMatrix[_I,_J].spot){
				case DefinedVars.SpotKind.BlackRegular:
					if(CanMove(_I,_J)){
						moves.AddRange(GetMovesRegular(_I,_J));//reg player can not jump and can move
					}
					break;
				case DefinedVars.SpotKind.BlackKing:
					if(CanMove(_I,_J)){
						moves.AddRange(GetMovesKing(_I,_J));//king player can not jump and can move
					}
					break;
				case DefinedVars.SpotKind.RedRegular:
					if(CanMove(_I,_J)){
						moves.AddRange(GetMovesRegular(_I,_J));//red regular player can not jump and can move
					}
					break;
				case DefinedVars.SpotKind.RedKing:
					if(CanMove(_I,_J)){
						moves.AddRange(GetMovesKing(_I,_J));//red king player can not jump and can move
					}
					break;
				}
			}
		}
		
		//activated truly pressable spots
		foreach(MoveTo mt in moves){
			ActivatePressableSpot(mt.I,mt.J,animationName);
		}
	}
	
	//To Hide highlight from #_I and #_J
	public void HideFocus(int _I, int _J){
		// While a piece is still focused nothing is cleared; otherwise the piece's plain
		// animation, named after its spot such as "RedKing", is restored and every collider and
		// glow is switched off.
		if(SC_CheckerLogic.isFocus){
			return;
		}
		Debug.Log("Checkers_" + _I+_J);
		
		if(gameMatrix[_I,_J].spot != DefinedVars.SpotKind.Empty){
			
			sc_GuiManager.unityObjects["Checkers_"+_I+_J+"_Tex"].GetComponent<PackedSprite>().PlayAnim(gameMatrix[_I,_J].spot.ToString());
		}
		
		

		for(int i = 0; i < DefinedVars.BoardSize; i++){
			for(int j = 0; j < DefinedVars.BoardSize; j++){
				if(sc_GuiManager.unityObjects.ContainsKey("Collider_"+i+j)){
					sc_GuiManager.unityObjects["Collider_"+i+j].SetActive(false);
				}
				if(sc_GuiManager.unityObjects.ContainsKey("Glow_"+i+j)){
					sc_GuiManager.unityObjects["Glow_"+i+j].renderer.enabled = false;
				}
			}
		}
	}
	
	//used in hiding and showing glowing squares
	private void ActivateGlow(int _I, int _J){
		// Lights the square under a piece that may be dragged this turn.
		sc_GuiManager.unityObjects["Glow_Square_"+_I+_J].renderer.enabled = true;
	}
	
	//used in hiding and showing glowing squares
	private void DeactivateAllGlows(){
		for(int i = 0; i< DefinedVars.BoardSize; i++){
			for(int j = 0; j < DefinedVars.BoardSize; j++){
				// Only the playable odd cells are touched.
				if((i+j)%2 == 1){
					sc_GuiManager.unityObjects["Glow_Square_"+i+j].renderer.enabled = false;
				}
			}
			
		}
	}
	
	//Used right after grabbing checker, to enable the highlighting logic
	private bool CanJump(int _I, int _J){
		// Gate for the local side: it returns true only on the player's turn, for a piece of
		// playerGameSide that can jump, so opponent pieces and empty cells give false.
		if(sc_GuiManager.currentUser.IsMyTurn){
			if(playerGameSide == DefinedVars.GameSide.Black && (gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular ||gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing) || playerGameSide == DefinedVars.GameSide.Red && (gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular ||gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing)){
				switch(gameMatrix[_I,_J].spot){
				case DefinedVars.SpotKind.BlackRegular:
					return RegularCanJump(_I,_J);
				case DefinedVars.SpotKind.BlackKing:
					return KingCanJump(_I,_J);
				case DefinedVars.SpotKind.RedRegular:
					return RegularCanJump(_I,_J);
				case DefinedVars.SpotKind.RedKing:
					return KingCanJump(_I,_J);
				}
			}
		}
		
		return false;
	}
	
	//Used right after grabbing checker, to enable the highlighting logic
	private bool CanMove(int _I, int _J){
		
		// Same gate as CanJump, for simple moves.
		if(sc_GuiManager.currentUser.IsMyTurn){
			if(playerGameSide == DefinedVars.GameSide.Black && (gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular ||gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing) || playerGameSide == DefinedVars.GameSide.Red && (gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular ||gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing)){
				switch(gameMatrix[_I,_J].spot){
				case DefinedVars.SpotKind.BlackRegular:
					return RegularCanMove(_I,_J);
				case DefinedVars.SpotKind.BlackKing:
					return KingCanMove(_I,_J);
				case DefinedVars.SpotKind.RedRegular:
					return RegularCanMove(_I,_J);
				case DefinedVars.SpotKind.RedKing:
					return KingCanMove(_I,_J);
				}
			}
		}
		return false;
	}
	
	//Used right after grabbing checker, to enable the highlighting logic * AI Based
	private bool CanJumpAI(int _I, int _J){
		// The inverse gate: it passes only when it is not the local player's turn and the piece
		// belongs to aiGameSide. AIMove clears IsMyTurn first so these checks can succeed.
		if(!sc_GuiManager.currentUser.IsMyTurn){
			if(aiGameSide == DefinedVars.GameSide.Black && (gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular ||gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing) || aiGameSide == DefinedVars.GameSide.Red && (gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular ||gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing)){
				switch(gameMatrix[_I,_J].spot){
				case DefinedVars.SpotKind.BlackRegular:
					return RegularCanJumpAI(_I,_J);
				case DefinedVars.SpotKind.BlackKing:
					return KingCanJump(_I,_J);
				case DefinedVars.SpotKind.RedRegular:
					return RegularCanJumpAI(_I,_J);
				case DefinedVars.SpotKind.RedKing:
					return KingCanJump(_I,_J);
				}
			}
		}
		
		return false;
	}
	
	//Used right after grabbing checker, to enable the highlighting logic * AI Based
	private bool CanMoveAI(int _I, int _J){
		
		if(!sc_GuiManager.currentUser.IsMyTurn){
			if(aiGameSide == DefinedVars.GameSide.Black && (gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular ||gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing) || aiGameSide == DefinedVars.GameSide.Red && (gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular ||gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing)){
				switch(gameMatrix[_I,_J].spot){
				case DefinedVars.SpotKind.BlackRegular:
					return RegularCanMoveAI(_I,_J);
				case DefinedVars.SpotKind.BlackKing:
					return KingCanMove(_I,_J);
				case DefinedVars.SpotKind.RedRegular:
					return RegularCanMoveAI(_I,_J);
				case DefinedVars.SpotKind.RedKing:
					return KingCanMove(_I,_J);
				}
			}
		}
		return false;
	}

	//Use after each valid turn, to evaluate all movable or jumpable checkers
	public void ActivateDraggableCheckers(){
		Debug.Log("ActivateDraggableCheckers:");

		// The burn candidate is recomputed from scratch on every activation.
		toBurn = false;

		bool hasPossibleJumps = false;
		// During a chain only the piece on the last landing square is made draggable and lit, and
		// the early return keeps every other piece locked.
		if(IsChained){
			Debug.Log("IsChained:"+LastI+" "+LastJ);
			sc_GuiManager.unityObjects["Checkers_"+LastI+LastJ].GetComponent<UIButton>().IsDraggable = true;
			ActivateGlow(LastI,LastJ);
			return;
		}

		for(int i = 0; i < DefinedVars.BoardSize; i++){
			for(int j = 0; j < DefinedVars.BoardSize; j++){
				// CanJump filters to the player's own pieces on the player's turn, so only pieces
				// that can capture are marked here.
				bool isActive = CanJump(i,j);
				if(isActive){
					sc_GuiManager.unityObjects["Checkers_"+i+j].GetComponent<UIButton>().IsDraggable = isActive;
					Debug.Log("Jump:"+i+" "+j);
					toBurn = true;
					toBurnI = i;
					toBurnJ = j;
					hasPossibleJumps = true;
					ActivateGlow(i,j);
				}
			}
		}
		Debug.Log("possblejumps:" + hasPossibleJumps + " rules: " + rules);
		// Simple movers are added when nothing can jump or the rules are not Official. The |=
		// keeps pieces already made draggable for a jump; flags are never cleared here, as
		// DeActivateDraggableCheckers does that at each handover.
		if(!hasPossibleJumps || rules != DefinedVars.CheckersRules.Official){
			for(int i = 0; i < DefinedVars.BoardSize; i++){
				for(int j = 0; j < DefinedVars.BoardSize; j++){
					bool isActive = false;
					switch(gameMatrix[i,j].spot){
					case DefinedVars.SpotKind.BlackKing:
						isActive = CanMove(i,j);
						sc_GuiManager.unityObjects["Checkers_"+i+j].GetComponent<UIButton>().IsDraggable |= isActive;
						
						if(isActive){
							Debug.Log("Move:"+i+" "+j);
							ActivateGlow(i,j);
						}
						break;
					case DefinedVars.SpotKind.BlackRegular:
						isActive = CanMove(i,j);
						sc_GuiManager.unityObjects["Checkers_"+i+j].GetComponent<UIButton>().IsDraggable |= isActive;
						
						if(isActive){
							Debug.Log("Move:"+i+" "+j);
							ActivateGlow(i,j);
						}
						break;
					case DefinedVars.SpotKind.Blocked:
						break;
					case DefinedVars.SpotKind.Empty:
						break;
					case DefinedVars.SpotKind.RedKing:
						isActive = CanMove(i,j);
						sc_GuiManager.unityObjects["Checkers_"+i+j].GetComponent<UIButton>().IsDraggable |= isActive;
						
						if(isActive){
							Debug.Log("Move:"+i+" "+j);
							ActivateGlow(i,j);
						}
						break;
					case DefinedVars.SpotKind.RedRegular:
						isActive = CanMove(i,j);
						sc_GuiManager.unityObjects["Checkers_"+i+j].GetComponent<UIButton>().IsDraggable |= isActive;

						if(isActive){
							Debug.Log("Move:"+i+" "+j);
							ActivateGlow(i,j);
						}
						break;
					}
				}
			}
		}
		

	}
	
	//Used after passing a turn, to ensure no checkers can be moved
	public void DeActivateDraggableCheckers(){
		// Clears every glow and makes every piece undraggable, whatever its colour.
		DeactivateAllGlows();
		for(int i = 0; i < DefinedVars.BoardSize; i++){
			for(int j = 0; j < DefinedVars.BoardSize; j++){
				switch(gameMatrix[i,j].spot){
				case DefinedVars.SpotKind.BlackKing:
					sc_GuiManager.unityObjects["Checkers_"+i+j].GetComponent<UIButton>().IsDraggable = false;
					break;
				case DefinedVars.SpotKind.BlackRegular:
					sc_GuiManager.unityObjects["Checkers_"+i+j].GetComponent<UIButton>().IsDraggable = false;
					break;
				case DefinedVars.SpotKind.RedKing:
					sc_GuiManager.unityObjects["Checkers_"+i+j].GetComponent<UIButton>().IsDraggable = false;
					break;
				case DefinedVars.SpotKind.RedRegular:
					sc_GuiManager.unityObjects["Checkers_"+i+j].GetComponent<UIButton>().IsDraggable = false;
					break;
				case DefinedVars.SpotKind.Blocked:
					break;
				case DefinedVars.SpotKind.Empty:
					break;
				}
			}
		}
	}
	
	//Gets called after a valid move, or after skipping a turn, 
	//send the move to AppWarp
	public void PassTurn(){
		// The steps are serialized before the buffer is cleared, so the next turn starts with a
		// fresh "Moves" counter.
		DeActivateDraggableCheckers();
		sc_AppWarpKit.sendMove(MiniJSON.Json.Serialize(turnToSend));
		turnToSend.Clear();
	}
	
	//Gets called after a valid move in AI mode
	//checks if the game is over, otherwise starts the AI turn
	public void PassTurnAi(){
		// When CheckEndGameAI reports the game over, the AI turn is not started.
		DeActivateDraggableCheckers();
		if(!CheckEndGameAI()){
			StartCoroutine(AITurn());
		}
		turnToSend.Clear();
	}
	
	//Pre: Called after skipping
	//Post: returns a random move for the local player
	Move findRandomMove(){
		// Picks a move for the local side on timeout. During a chain only continuation jumps from
		// LastI,LastJ are candidates; otherwise jumps of all pieces passing CanJump, and only when
		// there are none, simple moves. It returns null when nothing is possible.
		List<Move> moves = new List<Move>();
		List<MoveTo> tmpMoves = new List<MoveTo>();
		if(IsChained){
			switch(gameMatrix[LastI,LastJ].spot){
			case DefinedVars.SpotKind.BlackRegular:
				tmpMoves = GetJumpsRegular(LastI, LastJ);//regular player can jump
				foreach(MoveTo mt in tmpMoves){
					moves.Add(new Move(LastI, LastJ, mt.I, mt.J,-1,-1, false, false));
				}
				break;
			case DefinedVars.SpotKind.BlackKing:
				tmpMoves = GetJumpsKing(LastI, LastJ);//king player can jump
				foreach(MoveTo mt in tmpMoves){
					moves.Add(new Move(LastI, LastJ, mt.I, mt.J,-1,-1, false, false));
				}
				break;
			case DefinedVars.SpotKind.RedRegular:
				tmpMoves = GetJumpsRegular(LastI, LastJ);//regular red player can jump
				foreach(MoveTo mt in tmpMoves){
					moves.Add(new Move(LastI, LastJ, mt.I, mt.J,-1,-1, false, false));
				}
				break;
			case DefinedVars.SpotKind.RedKing:
				tmpMoves = GetJumpsKing(LastI, LastJ);//king red player can jump
				foreach(MoveTo mt in tmpMoves){
					moves.Add(new Move(LastI, LastJ, mt.I, mt.J,-1,-1, false, false));
				}
				break;
			}
			// Each MoveTo adds exactly one Move, so moves.Count equals tmpMoves.Count and the
			// random index is valid for tmpMoves.
			if(tmpMoves.Count > 0){
				int rndIndex = UnityEngine.Random.Range(0,moves.Count);
				return new Move(LastI, LastJ, tmpMoves[rndIndex].I, tmpMoves[rndIndex].J,-1,-1, false, false);
			}else{
				return null;
			}
		}
		
		//Logic for determining all possible jumps
		for(int i = 0; i < DefinedVars.BoardSize; i++){
			for(int j = 0; j < DefinedVars.BoardSize; j++){
				bool isActive = false;
				switch(gameMatrix[i,j].spot){
				case DefinedVars.SpotKind.BlackKing:
					isActive = CanJump(i,j);
					if(isActive){
						tmpMoves = GetJumpsKing(i,j);
						for(int k = 0; k < tmpMoves.Count; k++){
							moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
						}
					}
					break;
				case DefinedVars.SpotKind.BlackRegular:
					isActive = CanJump(i,j);
					if(isActive){
						tmpMoves = GetJumpsRegular(i,j);
						for(int k = 0; k < tmpMoves.Count; k++){
							moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
						}
					}
					break;
				case DefinedVars.SpotKind.Blocked:
					break;
				case DefinedVars.SpotKind.Empty:
					break;
				case DefinedVars.SpotKind.RedKing:
					isActive = CanJump(i,j);
					if(isActive){
						tmpMoves = GetJumpsKing(i,j);
						for(int k = 0; k < tmpMoves.Count; k++){
							moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
						}
					}
					break;
				case DefinedVars.SpotKind.RedRegular:
					isActive = CanJump(i,j);
					if(isActive){
						tmpMoves = GetJumpsRegular(i,j);
						for(int k = 0; k < tmpMoves.Count; k++){
							moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
						}
					}
					break;
				}
			}
		}
			
		//if no jumps found, finds all the possible moves
		if(moves.Count == 0){
			for(int i = 0; i < DefinedVars.BoardSize; i++){
				for(int j = 0; j < DefinedVars.BoardSize; j++){
					bool isActive = false;
					switch(gameMatrix[i,j].spot){
					case DefinedVars.SpotKind.BlackKing:
						isActive = CanMove(i,j);
						if(isActive){
							tmpMoves = GetMovesKing(i,j);
							for(int k = 0; k < tmpMoves.Count; k++){
								moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
							}
						}
						break;
					case DefinedVars.SpotKind.BlackRegular:
						isActive = CanMove(i,j);
						if(isActive){
							tmpMoves = GetMovesRegular(i,j);
							for(int k = 0; k < tmpMoves.Count; k++){
								moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
							}
						}
						break;
					case DefinedVars.SpotKind.Blocked:
						break;
					case DefinedVars.SpotKind.Empty:
						break;
					case DefinedVars.SpotKind.RedKing:
						isActive = CanMove(i,j);
						if(isActive){
							tmpMoves = GetMovesKing(i,j);
							for(int k = 0; k < tmpMoves.Count; k++){
								moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
							}
						}
						break;
					case DefinedVars.SpotKind.RedRegular:
						isActive = CanMove(i,j);
						if(isActive){
							tmpMoves = GetMovesRegular(i,j);
							for(int k = 0; k < tmpMoves.Count; k++){
								moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
							}
						}
						break;
					}
				}
			}//end main loop
		}
		Debug.Log("Random Moves: " + moves.Count);
		//returns a random move
		if(moves.Count > 0){
			int rndIndex = UnityEngine.Random.Range(0,moves.Count);
			return moves[rndIndex];
		}else{
			return null;
		}
	}
	
	//Post: returns a random move for AI
	Move findMoveAi(){
		// Mirror of findRandomMove for the AI side: it continues a chain from LastIAI,LastJAI and
		// uses CanJumpAI, CanMoveAI and the lower-i helpers.
		List<Move> moves = new List<Move>();
		List<MoveTo> tmpMoves = new List<MoveTo>();
		if(IsChained){
			switch(gameMatrix[LastIAI,LastJAI].spot){
			case DefinedVars.SpotKind.BlackRegular:
				tmpMoves = GetJumpsRegularAI(LastIAI, LastJAI);//regular player can jump
				foreach(MoveTo mt in tmpMoves){
					moves.Add(new Move(LastIAI, LastJAI, mt.I, mt.J,-1,-1, false, false));
				}
				break;
			case DefinedVars.SpotKind.BlackKing:
				tmpMoves = GetJumpsKing(LastIAI, LastJAI);//king player can jump
				foreach(MoveTo mt in tmpMoves){
					moves.Add(new Move(LastIAI, LastJAI, mt.I, mt.J,-1,-1, false, false));
				}
				break;
			case DefinedVars.SpotKind.RedRegular:
				tmpMoves = GetJumpsRegularAI(LastIAI, LastJAI);//regular red player can jump
				foreach(MoveTo mt in tmpMoves){
					moves.Add(new Move(LastIAI, LastJAI, mt.I, mt.J,-1,-1, false, false));
				}
				break;
			case DefinedVars.SpotKind.RedKing:
				tmpMoves = GetJumpsKing(LastIAI, LastJAI);//king red player can jump
				foreach(MoveTo mt in tmpMoves){
					moves.Add(new Move(LastIAI, LastJAI, mt.I, mt.J,-1,-1, false, false));
				}
				break;
			}
			if(tmpMoves.Count > 0){
				int rndIndex = UnityEngine.Random.Range(0,moves.Count);
				return new Move(LastIAI, LastJAI, tmpMoves[rndIndex].I, tmpMoves[rndIndex].J,-1,-1, false, false);
			}else{
				return null;
			}
		}
		
		//Logic for determining all possible jumps
		for(int i = 0; i < DefinedVars.BoardSize; i++){
			for(int j = 0; j < DefinedVars.BoardSize; j++){
				bool isActive = false;
				switch(gameMatrix[i,j].spot){
				case DefinedVars.SpotKind.BlackKing:
					isActive = CanJumpAI(i,j);
					if(isActive){
						tmpMoves = GetJumpsKing(i,j);
						for(int k = 0; k < tmpMoves.Count; k++){
							moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
						}
					}
					break;
				case DefinedVars.SpotKind.BlackRegular:
					isActive = CanJumpAI(i,j);
					if(isActive){
						tmpMoves = GetJumpsRegularAI(i,j);
						for(int k = 0; k < tmpMoves.Count; k++){
							moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
						}
					}
					break;
				case DefinedVars.SpotKind.Blocked:
					break;
				case DefinedVars.SpotKind.Empty:
					break;
				case DefinedVars.SpotKind.RedKing:
					isActive = CanJumpAI(i,j);
					if(isActive){
						tmpMoves = GetJumpsKing(i,j);
						for(int k = 0; k < tmpMoves.Count; k++){
							moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
						}
					}
					break;
				case DefinedVars.SpotKind.RedRegular:
					isActive = CanJumpAI(i,j);
					if(isActive){
						tmpMoves = GetJumpsRegularAI(i,j);
						for(int k = 0; k < tmpMoves.Count; k++){
							moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
						}
					}
					break;
				}
			}
		}
			
		//if no jumps found, finds all the possible moves
		if(moves.Count == 0){
			for(int i = 0; i < DefinedVars.BoardSize; i++){
				for(int j = 0; j < DefinedVars.BoardSize; j++){
					bool isActive = false;
					switch(gameMatrix[i,j].spot){
					case DefinedVars.SpotKind.BlackKing:
						isActive = CanMoveAI(i,j);
						if(isActive){
							tmpMoves = GetMovesKing(i,j);
							for(int k = 0; k < tmpMoves.Count; k++){
								moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
							}
						}
						break;
					case DefinedVars.SpotKind.BlackRegular:
						isActive = CanMoveAI(i,j);
						if(isActive){
							tmpMoves = GetMovesRegularAI(i,j);
							for(int k = 0; k < tmpMoves.Count; k++){
								moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
							}
						}
						break;
					case DefinedVars.SpotKind.Blocked:
						break;
					case DefinedVars.SpotKind.Empty:
						break;
					case DefinedVars.SpotKind.RedKing:
						isActive = CanMoveAI(i,j);
						if(isActive){
							tmpMoves = GetMovesKing(i,j);
							for(int k = 0; k < tmpMoves.Count; k++){
								moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
							}
						}
						break;
					case DefinedVars.SpotKind.RedRegular:
						isActive = CanMoveAI(i,j);
						if(isActive){
							tmpMoves = GetMovesRegularAI(i,j);
							for(int k = 0; k < tmpMoves.Count; k++){
								moves.Add(new Move(i, j, tmpMoves[k].I, tmpMoves[k].J,-1,-1, false, false));
							}
						}
						break;
					}
				}
			}//end main loop
		}
		Debug.Log("AI Random Moves: " + moves.Count);
		//returns a random move
		if(moves.Count > 0){
			int rndIndex = UnityEngine.Random.Range(0,moves.Count);
			return moves[rndIndex];
		}else{
			return null;
		}
	}

	//case of skipping, logic to find a random move and send it over to the next turn + deactivation of checkers, repeats while chained
	private void turnSkipped(){
		// Drops an in-progress drag first, so a piece held by the player does not stay in the hand
		// after the move is played for them.
		DeActivateDraggableCheckers();
		Move move;
		if(SC_CheckerLogic.i != -1 && SC_CheckerLogic.j != -1 && sc_GuiManager.unityObjects["Checkers_"+SC_CheckerLogic.i+SC_CheckerLogic.j].GetComponent<UIButton>().IsDragging){
			sc_GuiManager.unityObjects["Checkers_"+SC_CheckerLogic.i+SC_CheckerLogic.j].GetComponent<UIButton>().CancelDrag();	
		}
		
		move = findRandomMove();
		if(move != null){
			Debug.Log("Move Chosen: " + move.FromI + " , " + move.FromJ + " To: " +
			          move.ToI + " , " + move.ToJ);
			if(move.IsJump){
				sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Eat");
			}else{
				sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Move");
			}
			
			// The piece is copied to the target before the origin is emptied, then RemoveEaten
			// clears any captured piece on the squares strictly between.
			gameMatrix[move.ToI,move.ToJ].spot = gameMatrix[move.FromI,move.FromJ].spot;
			gameMatrix[move.FromI,move.FromJ].spot = DefinedVars.SpotKind.Empty;
			RemoveEaten(move.FromI,move.FromJ,move.ToI,move.ToJ);
			
			sc_GuiManager.unityObjects["Checkers_"+move.FromI+move.FromJ].SetActive(false);
			sc_GuiManager.unityObjects["Checkers_"+move.ToI+move.ToJ].SetActive(true);
			sc_GuiManager.unityObjects["Checkers_"+move.ToI+move.ToJ+"_Tex"].GetComponent<PackedSprite>().PlayAnim(gameMatrix[move.ToI,move.ToJ].spot.ToString());
			
			// CheckChained runs before CheckIfKing so that a promotion on this step clears the
			// chain flag that CheckChained may have just set.
			CheckChained(move.ToI,move.ToJ);
			CheckIfKing(move.ToI,move.ToJ);
			
			// Recording the step updates LastI,LastJ, which the recursive call below needs in
			// order to continue the chain from the new square.
			SaveLastMove(move.FromI,move.FromJ,move.ToI,move.ToJ);
			
			// Recursion repeats the random play while the chain lasts; once it ends, the whole
			// turn is sent in multiplayer or the AI takes its turn.
			if(IsChained){
				turnSkipped();
			}else{
				if(gameMode == DefinedVars.GameMode.Multiplayer){
					sc_AppWarpKit.sendMove(MiniJSON.Json.Serialize(turnToSend));	
				} else if(gameMode == DefinedVars.GameMode.AI){
					StartCoroutine(AITurn());
				}
				DeActivateDraggableCheckers();
				turnToSend.Clear();
			}
		}else{
			if(gameMode == DefinedVars.GameMode.Multiplayer){
				// The literal "NoMove" tells the other client, in OnMoveCompleted, that this side
				// had no legal move.
				sc_AppWarpKit.sendMove("NoMove");
			} else if(gameMode == DefinedVars.GameMode.AI){
				StartCoroutine(AITurn());
			}
			DeActivateDraggableCheckers();
			turnToSend.Clear();
		}
	}
	
	//Called after a local player move (also from turnSkipped)
	//converts the values back to 7-0 format, and replaces it in turnToSend variable
	public void SaveLastMove(int _fromI,int _fromJ, int _toI, int _toJ){
		Debug.Log("SaveLastMove: _fromI: "+_fromI + " _fromJ: "+ _fromJ + " _toI: " + _toI + " _toJ: " + _toJ);
		// The chain logic reads these as the local piece's current square.
		LastI = _toI;
		LastJ = _toJ;
		if(turnToSend == null){
			turnToSend = new Dictionary<string, object>();
		}
		// The first step of a turn creates the step counter, and under Burn rules also the flipped
		// burn square.
		if(!turnToSend.ContainsKey("Moves")){
			turnToSend.Add("Moves",0);
			if(toBurn && rules == DefinedVars.CheckersRules.Burn){
				Debug.Log("SaveLastMove "+ toBurnI + " , " + toBurnJ);
				turnToSend.Add("Burned", new int[]{DefinedVars.BoardSize-1-toBurnI,DefinedVars.BoardSize-1-toBurnJ});
			}
		}
		
		int[] moves = null;
		if(gameMode == DefinedVars.GameMode.Multiplayer){
			
			// Multiplayer coordinates are rotated 180 degrees, as each client keeps its own pieces
			// in the low rows. With a BoardSize of 8, a step from (2,1) to (3,2) is sent as
			// [5,6,4,5].
			moves = new int[]{DefinedVars.BoardSize-1-_fromI,DefinedVars.BoardSize-1-_fromJ,DefinedVars.BoardSize-1-_toI,DefinedVars.BoardSize-1-_toJ};
		}else if(gameMode == DefinedVars.GameMode.AI){
			
			moves = new int[]{_fromI,_fromJ,_toI,_toJ};
		}
		
		// The step is stored under the current count before it is incremented, so the first step
		// is key "0" and the second key "1".
		turnToSend.Add(turnToSend["Moves"].ToString(),moves);
		turnToSend["Moves"] = (int)turnToSend["Moves"]+1;
	}
	
	//Called from onMoveFromAI
	//stores the AI move, including the eaten checker, in turnToSend variable
	public void SaveLastMoveAI(int _fromI,int _fromJ, int _toI, int _toJ,int _eatenI, int _eatenJ){
		// Same buffer layout as SaveLastMove, but each step carries six values, the last two being
		// the captured square, and no rotation is applied because the AI plays on this same board.
		Debug.Log("SaveLastMove: _fromI: "+_fromI + " _fromJ: "+ _fromJ + " _toI: " + _toI + " _toJ: " + _toJ);
		LastIAI = _toI;
		LastJAI = _toJ;
		if(turnToSend == null){
			turnToSend = new Dictionary<string, object>();
		}
		if(!turnToSend.ContainsKey("Moves")){
			turnToSend.Add("Moves",0);
			if(toBurn && rules == DefinedVars.CheckersRules.Burn){
				Debug.Log("SaveLastMove "+ toBurnI + " , " + toBurnJ);
				turnToSend.Add("Burned", new int[]{DefinedVars.BoardSize-1-toBurnI,DefinedVars.BoardSize-1-toBurnJ});
			}
		}
		
		int[] moves = new int[]{_fromI,_fromJ,_toI,_toJ,_eatenI,_eatenJ}; //AI doesn't need to switch value
		
		turnToSend.Add(turnToSend["Moves"].ToString(),moves);
		turnToSend["Moves"] = (int)turnToSend["Moves"]+1;
	}
	
	//Used to record the number eaten checkers before the number of checkers per player becomes 0
	public int eaten;
	
	//Called after receiving the turn, The method is loops the received data and controls the local checker
	public IEnumerator OpponentTurn(string data){
		// MiniJSON turns integers into long and arrays into List<object>, which is why the casts
		// below use those types.
		Dictionary<string, object> move = MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
		Debug.Log("OpponentTurn " + data);
		long numOfMoves = (long)move["Moves"];
		for(int i = 0; i < numOfMoves; i++){
			// A one-second pause between steps lets each hop of a multi-jump be seen.
			if(i > 0){
				yield return new WaitForSeconds(1);	
			}
			object entry;
			if(!move.TryGetValue(i.ToString(), out entry)){
				continue;
			}
			List<object> coords = entry as List<object>;
			if(coords == null || coords.Count < 4){
				continue;
			}
			long fromI = (long)coords[0];
			long fromJ = (long)coords[1];
			long toI = (long)coords[2];
			long toJ = (long)coords[3];
			
			// Steps that are off the board or land on an occupied square are skipped, as are
			// missing or short entries above, so malformed input does not index outside
			// gameMatrix.
			if(!IsOnBoard(fromI,fromJ) || !IsOnBoard(toI,toJ) || gameMatrix[toI,toJ].spot != DefinedVars.SpotKind.Empty){
				Debug.Log("OpponentTurn ignored move " + i);
				continue;
			}
			
			// The burn entry is checked inside the loop, so the burned square is cleared before
			// each step that passes validation; its coordinates were already rotated by the
			// sender.
			if(move.ContainsKey("Burned")){
				List<object> burned = move["Burned"] as List<object>;
				if(burned != null && burned.Count >= 2){
					long burnedI = (long)burned[0];
					long burnedJ = (long)burned[1];
					if(IsOnBoard(burnedI,burnedJ)){
						RemoveChecker((int)burnedI,(int)burnedJ);
					}
				}
			}
			
			gameMatrix[toI,toJ].spot = gameMatrix[fromI,fromJ].spot;
			gameMatrix[fromI,fromJ].spot = DefinedVars.SpotKind.Empty;
			RemoveEaten((int)fromI,(int)fromJ,(int)toI,(int)toJ);
			
			
			sc_GuiManager.unityObjects["Checkers_"+fromI+fromJ].SetActive(false);
			sc_GuiManager.unityObjects["Checkers_"+toI+toJ].SetActive(true);
			// The origin sprite's current animation is copied to the target, so the piece keeps
			// its colour and king status before the row-0 crowning check.
			sc_GuiManager.unityObjects["Checkers_"+toI+toJ+"_Tex"].GetComponent<PackedSprite>().PlayAnim(sc_GuiManager.unityObjects["Checkers_"+fromI+fromJ+"_Tex"].GetComponent<PackedSprite>().CurAnimIndex);	

			CheckIfOpponentKing((int)toI,(int)toJ);
		}
		// Only after all steps are replayed does the local player get the turn, followed by the
		// end-game check and piece activation.
		sc_GuiManager.currentUser.IsMyTurn = true;
		CheckEndGame();
		ActivateDraggableCheckers();
	}
	
	//The new board and depth
	private static IEnumerator GetBestMove (Board.Side color, Board board, int depth,  System.Action<Move> result){
		
		//Declare all returned variables
		List<Move> bestMoves = new List<Move>();
		List<Move> validMoves = board.GetValidMoves(color);
		
		int highestScore = int.MinValue;
		
		counter = 0;
		Debug.Log(color + "'s Moves Count: " + validMoves.Count);
		//Run though all valid moves
		foreach (Move move in validMoves) {
			//pause the coroutine after each evaluated move
			Board boardAfterMove = board.Clone().ApplyMove(move, color);
			yield return null;
			
			//Run NegaMax to get the score of this move
			//The opponents score is how good the opponent does, so its the negative of what you want to negamax
			int score = 0;
			
			// If the move leaves its side chained, the same side moves again, so the score is kept
			// as is instead of negated.
			if (!boardAfterMove.IsChained) {
	        	score = -NegaMax(Board.Opposite(color), boardAfterMove, depth);
			} else {
				score = NegaMax(color, boardAfterMove, depth);
			}
			Debug.Log(move + ": " + score);
			
			if(score > highestScore) {
				bestMoves.Clear();
				bestMoves.Add(move); 
				highestScore = score;
			} else if(score == highestScore) {
				bestMoves.Add(move);
			}
		}
		result(bestMoves.Count > 0 ? bestMoves[UnityEngine.Random.Range(0, bestMoves.Count)] : null);
	}
	
	//Switch sides: each denotes which side gets better were appropriate
	static int NegaMax(Board.Side color, Board board, int depth ) {
		
		//Get a list of the valid moves
		List<Move> validMoves = board.GetValidMoves(color);
		
		//Pick a default best score
		int bestScore = int.MinValue;
		

		counter++;
		
		//If we have reached max depth or no valid moves are possible.
		if (depth <= 0 || validMoves.Count <= 0) {

			//Return board score from current persons perspective
			return BoardScore(color, board);

		}
		
		//Loop through each move to find the best move
		foreach (Move move in validMoves) {
			Board boardAfterMove = board.Clone().ApplyMove(move, color);	
			//if score is better than the current best score, save current score as best
			//score is based on how well you do, or if your opponent does well
			//NegaMax with depth -1
			
			if(!boardAfterMove.IsChained){
				bestScore = Mathf.Max(bestScore, -NegaMax(Board.Opposite(color), boardAfterMove, depth-1));
			}else{
				bestScore = Mathf.Max(bestScore, NegaMax(color, boardAfterMove, depth-1));
			}

		}
		return bestScore;
		
	}
	
	//Evaluation function: Generates a relative score for the current board. The higher the better for the color trying to score
	//First attempt: return difference between number of pieces with weight on kings
	static int BoardScore(Board.Side color, Board board) {
		//if no valid moves found
		if(board.GetValidMoves(color).Count <= 0){
			return -1000;//give the lowest score
		}	
		int playerCheckers = board.GetNumCheckers(color);
		int aiCheckers = board.GetNumCheckers(Board.Opposite(color));

		int playerKings = board.GetNumKings(color);
		int aiKings = board.GetNumKings(Board.Opposite(color));
		
		//if you have more, you are winning
		return playerCheckers - aiCheckers + playerKings - aiKings;
		
	}

	//obtain changes by opponent, including move to, eaten, burned, and if it is last move, update and end turn
	public IEnumerator OpponentTurnAI(string data){
		// Replays the AI's turn on screen. gameMatrix already holds these steps from onMoveFromAI,
		// so this mainly updates sprites, sounds, the burned square and row-0 crowning. The
		// entries are read without checks and need six values each.
		Dictionary<string, object> move = MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
		Debug.Log("OpponentTurnAI " + data);
		long numOfMoves = (long)move["Moves"];
		for(int i = 0; i < numOfMoves; i++){
			if(i > 0){
				yield return new WaitForSeconds(1);	
			}
			long fromI = (long)((List<object>)move[i.ToString()])[0];
			long fromJ = (long)((List<object>)move[i.ToString()])[1];
			long toI = (long)((List<object>)move[i.ToString()])[2];
			long toJ = (long)((List<object>)move[i.ToString()])[3];
			long eatenI = (long)((List<object>)move[i.ToString()])[4];
			long eatenJ = (long)((List<object>)move[i.ToString()])[5];
			
			if(move.ContainsKey("Burned")){//if contains burned key word, remove checker that is burned
				
				long burnedI = (long)((List<object>)move["Burned"])[0];
				long burnedJ = (long)((List<object>)move["Burned"])[1];
				RemoveChecker((int)burnedI,(int)burnedJ);
			}
			
			// An eaten square of -1 marks a step without a capture.
			if(eatenI != -1 && eatenJ != -1){ //if eaten id wasn't null
				sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Eat");
				Eaten((int)eatenI,(int)eatenJ);//removes checker
			}else{
				sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Move");
			}
			
			sc_GuiManager.unityObjects["Checkers_"+fromI+fromJ].SetActive(false);//resets original checker
			sc_GuiManager.unityObjects["Checkers_"+toI+toJ].SetActive(true);//indicates new checker's location
			sc_GuiManager.unityObjects["Checkers_"+toI+toJ+"_Tex"].GetComponent<PackedSprite>().PlayAnim(sc_GuiManager.unityObjects["Checkers_"+fromI+fromJ+"_Tex"].GetComponent<PackedSprite>().CurAnimIndex);	
			//animates the new checker
			CheckIfOpponentKingAI((int)toI,(int)toJ);//check if opponent checker reached the last row
		}
		sc_GuiManager.currentUser.IsMyTurn = true;
		CheckEndGameAI();
		ActivateDraggableCheckers();
	}
	
	/// <summary>
	/// Only hides the sprite; RemoveCheckerAI has already cleared the board cell.
	/// </summary>
	void Eaten(int eatenI, int eatenJ){
		sc_GuiManager.unityObjects["Checkers_"+eatenI+eatenJ].SetActive(false);
	}
	
	/// <summary>
	/// Takes long values because OpponentTurn passes the deserialized coordinates as they are.
	/// </summary>
	private bool IsOnBoard(long i, long j){
		return i >= 0 && i < DefinedVars.BoardSize && j >= 0 && j < DefinedVars.BoardSize;
	}
	
	//Called after an opponent move has been made
	void RemoveEaten(int fromI, int fromJ, int toI, int toJ){
		//remove spots in between
		int signI;
		if(toI - fromI > 0){
			signI = 1;
		}else{
			signI = -1;
		}
		int signJ;
		if(toJ - fromJ > 0){
			signJ = 1;
		}else{
			signJ = -1;
		}
		
		int tmpI = fromI + signI;
		int tmpJ = fromJ + signJ;
		// The walk is diagonal, so both coordinates reach the target together. A one-square move
		// such as (2,1) to (3,2) starts on the target, never enters the loop, and is treated as a
		// plain move.
		while(tmpI != toI && tmpJ != toJ){
			if(gameMatrix[tmpI,tmpJ].spot != DefinedVars.SpotKind.Empty){
				sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Eat");
				RemoveChecker(tmpI,tmpJ);
				IsLastMoveJump = true;
				return;
			}
			tmpI+= signI;
			tmpJ+= signJ;
		}
		IsLastMoveJump = false;
		sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Move");
	}
	
	//Called after an AI move has been made, returns the eaten position
	void RemoveEatenAI(int fromI, int fromJ, int toI, int toJ, out int eatenI, out int eatenJ){
		// Same walk as RemoveEaten, but it only clears the board cell, reports the captured square
		// through the out parameters, and plays no sound; -1,-1 means nothing was captured.
		eatenI = -1;
		eatenJ = -1;
		//remove spots in between
		int signI;
		if(toI - fromI > 0){
			signI = 1;
		}else{
			signI = -1;
		}
		int signJ;
		if(toJ - fromJ > 0){
			signJ = 1;
		}else{
			signJ = -1;
		}
		
		int tmpI = fromI + signI;
		int tmpJ = fromJ + signJ;
		while(tmpI != toI && tmpJ != toJ){
			if(gameMatrix[tmpI,tmpJ].spot != DefinedVars.SpotKind.Empty){
				RemoveCheckerAI(tmpI,tmpJ);
				eatenI = tmpI;
				eatenJ = tmpJ;
				IsLastMoveJump = true;
				return;
			}
			tmpI+= signI;
			tmpJ+= signJ;
		}
		IsLastMoveJump = false;
	}
	
	
	//remove checker at I,J from the gameMatrix and deactivate it
	public void RemoveChecker(int i, int j){
		// A capture resets the no-progress counter used for draws.
		drawTurns = 0;
		sc_GuiManager.unityObjects["Checkers_"+i+j].SetActive(false);
		gameMatrix[i,j].spot = DefinedVars.SpotKind.Empty;
	}
	
	//remove checker at I,J from the gameMatrix in AI specific
	public void RemoveCheckerAI(int i, int j){
		// Clears only the board cell; the sprite is hidden later when OpponentTurnAI replays the
		// step.
		drawTurns = 0;
		gameMatrix[i,j].spot = DefinedVars.SpotKind.Empty;
	}
	
	//switches views for the opponents turn and waits a random delay,
	//then calls the AIMove method to determine the best move
    public IEnumerator AITurn(){
		// The timer restarts and the burn candidate is cleared before the AI thinks. The random
		// 0.5 to 1 second wait gives the AI a visible pause before it moves.
		curTime = TurnTime;
		toBurn = false;
		sc_GuiManager.unityObjects["View_PlayerTurnBox"].SetActive(false);
		sc_GuiManager.unityObjects["View_OpponentTurnBox"].SetActive(true);
        float waitTime = UnityEngine.Random.Range(0.5f,1f);
		Debug.Log("AITurn waitTime: "+waitTime);
        yield return new WaitForSeconds(waitTime);
        AIMove();
    }
	
    //Steps: the AI side takes turn, GetBestMove calls NegaMax, then the relative score func
	//after move taken: is chained?, Is it time to crown?, save last move
    //onMoveFromAI is called with the chosen move
    public void AIMove(){
		// Clearing IsMyTurn is what lets CanJumpAI and CanMoveAI pass during the AI's turn. The
		// search starts from a fresh snapshot carrying the chain flag and both last landing
		// squares.
		sc_GuiManager.currentUser.IsMyTurn = false;
		StartCoroutine(GetBestMove(Board.Side.AI, new Board(playerGameSide, IsChained, LastI, LastJ, LastIAI, LastJAI, gameMatrix), Depth, onMoveFromAI));
    }
	
    private void onMoveFromAI(Move move){
		if(move != null) {
			
			Debug.Log("Move Chosen: " + move.FromI + " , " + move.FromJ + " To: " +
				move.ToI + " , " + move.ToJ);
				
			// The chosen move is applied to gameMatrix at once; the sprites follow later in
			// OpponentTurnAI.
			gameMatrix[move.ToI,move.ToJ].spot = gameMatrix[move.FromI,move.FromJ].spot;
			gameMatrix[move.FromI,move.FromJ].spot = DefinedVars.SpotKind.Empty;
			int eatenI;
			int eatenJ;
			RemoveEatenAI(move.FromI,move.FromJ,move.ToI,move.ToJ,out eatenI, out eatenJ);
			// The chosen move's own jump flag also marks a capture, in addition to what
			// RemoveEatenAI found.
			if(move.IsJump){
				IsLastMoveJump = true;
			}
			// The chain check runs before crowning so that reaching row 0 can clear the chain
			// flag.
			CheckChainedAI(move.ToI,move.ToJ);
			CheckIfKingAI(move.ToI,move.ToJ);
			
			SaveLastMoveAI(move.FromI,move.FromJ,move.ToI,move.ToJ,move.EatenI,move.EatenJ);
			// While chained, AIMove searches again from the updated LastIAI,LastJAI. When the
			// chain ends, all buffered steps are serialized and handed to MoveFromAI for replay.
			if(IsChained){
				AIMove();
			}else{
				MoveFromAI(MiniJSON.Json.Serialize(turnToSend));
				turnToSend.Clear();
			}	
			
		} else {
			// No move found for the AI means the end-game check decides the outcome.
			CheckEndGameAI();
			
			Debug.Log("no move possible: ");
			turnToSend.Clear();
		}
    }
	
	
	/// <summary>
	/// Row 0 is the far row for opponent pieces. Only regular pieces are promoted there, and
	/// promotion resets the draw counter.
	/// </summary>
	public void CheckIfOpponentKing(int _I, int _J){
		Debug.Log("CheckIfOpponentKing: (" + _I + "," + _J + ")");
		if(_I == 0){
			Debug.Log("I==0: gameMatrix[_I, _J].spot == " + gameMatrix[_I,_J].spot);
			if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular){
				drawTurns = 0;
				gameMatrix[_I,_J].spot = DefinedVars.SpotKind.RedKing;
				sc_GuiManager.unityObjects["Checkers_"+_I+_J+"_Tex"].GetComponent<PackedSprite>().PlayAnim(DefinedVars.SpotKind.RedKing.ToString());
			}else if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular){
				drawTurns = 0;
				gameMatrix[_I,_J].spot = DefinedVars.SpotKind.BlackKing;
				sc_GuiManager.unityObjects["Checkers_"+_I+_J+"_Tex"].GetComponent<PackedSprite>().PlayAnim(DefinedVars.SpotKind.BlackKing.ToString());
			}
		}
	}
	/// <summary>
	/// Also rewrites a king that is already on row 0 to the same kind and replays its animation.
	/// </summary>
	public void CheckIfOpponentKingAI(int _I, int _J){
		Debug.Log("CheckIfOpponentKing: (" + _I + "," + _J + ")");
		if(_I == 0){
			Debug.Log("I==0: gameMatrix[_I, _J].spot == " + gameMatrix[_I,_J].spot);
			if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular || gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedKing ){
				drawTurns = 0;
				gameMatrix[_I,_J].spot = DefinedVars.SpotKind.RedKing;
				sc_GuiManager.unityObjects["Checkers_"+_I+_J+"_Tex"].GetComponent<PackedSprite>().PlayAnim(DefinedVars.SpotKind.RedKing.ToString());
			}else if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular || gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackKing ){
				drawTurns = 0;
				gameMatrix[_I,_J].spot = DefinedVars.SpotKind.BlackKing;
				sc_GuiManager.unityObjects["Checkers_"+_I+_J+"_Tex"].GetComponent<PackedSprite>().PlayAnim(DefinedVars.SpotKind.BlackKing.ToString());
			}
		}
	}
	
	
	/// <summary>
	/// Row 7 is the local player's far row, the last row for a BoardSize of 8. Promotion also
	/// clears IsChained, so crowning ends the turn's chain.
	/// </summary>
	public void CheckIfKing(int _I, int _J){
		if(_I == 7){
			if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular){
				drawTurns = 0;
				gameMatrix[_I,_J].spot = DefinedVars.SpotKind.RedKing;
				sc_GuiManager.unityObjects["Checkers_"+_I+_J+"_Tex"].GetComponent<PackedSprite>().PlayAnim(DefinedVars.SpotKind.RedKing.ToString());
				IsChained = false;
			}else if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular){
				drawTurns = 0;
				gameMatrix[_I,_J].spot = DefinedVars.SpotKind.BlackKing;
				sc_GuiManager.unityObjects["Checkers_"+_I+_J+"_Tex"].GetComponent<PackedSprite>().PlayAnim(DefinedVars.SpotKind.BlackKing.ToString());
				IsChained = false;
			}
		}
	}
	/// <summary>
	/// The AI's pieces crown on row 0, and this also clears IsChained to end the AI's chain.
	/// </summary>
	public void CheckIfKingAI(int _I, int _J){
		if(_I == 0){
			if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.RedRegular){
				drawTurns = 0;
				gameMatrix[_I,_J].spot = DefinedVars.SpotKind.RedKing;
				sc_GuiManager.unityObjects["Checkers_"+_I+_J+"_Tex"].GetComponent<PackedSprite>().PlayAnim(DefinedVars.SpotKind.RedKing.ToString());
				IsChained = false;
			}else if(gameMatrix[_I,_J].spot == DefinedVars.SpotKind.BlackRegular){
				drawTurns = 0;
				gameMatrix[_I,_J].spot = DefinedVars.SpotKind.BlackKing;
				sc_GuiManager.unityObjects["Checkers_"+_I+_J+"_Tex"].GetComponent<PackedSprite>().PlayAnim(DefinedVars.SpotKind.BlackKing.ToString());
				IsChained = false;
			}
		}
	}
	
	//Pre: A new move has been made
	//Post: determines if one of the teams can not do anything else or lost all of its checkers, then determines the winner and an update to appwarp will be sent			
	public void CheckEndGame(){
		// A colour's flag is set when the side playing that colour has no valid moves or no
		// checkers. A set flag for the player's own colour is reported as a loss, the other
		// colour's flag as a win. The red flag is tested first, so it decides when both are set.
		bool isRedWin = false;
		bool isBlackWin = false;

		Board newBoard = new Board(playerGameSide, IsChained, LastI, LastJ, LastIAI, LastJAI, gameMatrix);
		
		if(newBoard.GetValidMoves(Board.Side.Player).Count == 0 || newBoard.GetNumCheckers(Board.Side.Player) == 0){
			if(playerGameSide == DefinedVars.GameSide.Black){
				isBlackWin = true;
			}else if(playerGameSide == DefinedVars.GameSide.Red){
				isRedWin = true;
			}
		}
		if(newBoard.GetValidMoves(Board.Side.AI).Count == 0 || newBoard.GetNumCheckers(Board.Side.AI) == 0){
			if(aiGameSide == DefinedVars.GameSide.Black){
				isBlackWin = true;
			}else if(aiGameSide == DefinedVars.GameSide.Red){
				isRedWin = true;
			}
		}
		//playerGameSide determines what side the player has, the idea behind this is that no matter what side the user it red or black
		//it will notify the user if he won or lost, and in case of a draw a special notification
		if(isRedWin){
			if(playerGameSide == DefinedVars.GameSide.Red){
				Debug.Log("You Lose(Red)");
				sc_GuiManager.currentUser.IsWon = false;
			}else{
				sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Win");
				Debug.Log("You Won(Black)");
				sc_GuiManager.currentUser.IsWon = true;
			}
			sc_AppWarpKit.StopGame();
		}else if(isBlackWin){
			if(playerGameSide == DefinedVars.GameSide.Black){
				Debug.Log("You Lose(Black)");
				sc_GuiManager.currentUser.IsWon = false;
			}else{
				sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Win");
				Debug.Log("You Won(Red)");
				sc_GuiManager.currentUser.IsWon = true;
			}
			sc_AppWarpKit.StopGame();
		}else if(!isRedWin && !isBlackWin && drawTurns > turnsTillDraw){
			Debug.Log("Draw");
			sc_GuiManager.currentUser.IsDraw = true;
			sc_AppWarpKit.StopGame();
		}
		
		
	}
	//Pre: A new move has been made
	//Post: determines if one of the teams can not do anything else or lost all of its checkers, then quits and shows lost/draw message
	public bool CheckEndGameAI(){
		// Same outcome logic as CheckEndGame, but it ends the match through the menu logic instead
		// of AppWarp. It returns true when the game is over, which PassTurnAi uses to avoid
		// starting another AI turn.
		bool isRedWin = false;
		bool isBlackWin = false;

		Board newBoard = new Board(playerGameSide, IsChained, LastI, LastJ, LastIAI, LastJAI, gameMatrix);
		
		if(newBoard.GetValidMoves(Board.Side.Player).Count == 0 || newBoard.GetNumCheckers(Board.Side.Player) == 0){
			Debug.Log("Player Side Lost");
			if(playerGameSide == DefinedVars.GameSide.Black){
				isBlackWin = true;
			}else if(playerGameSide == DefinedVars.GameSide.Red){
				isRedWin = true;
			}			
		}
		if(newBoard.GetValidMoves(Board.Side.AI).Count == 0 || newBoard.GetNumCheckers(Board.Side.AI) == 0){
			Debug.Log("AI Side Lost");
			if(aiGameSide == DefinedVars.GameSide.Black){
				isBlackWin = true;
			}else if(aiGameSide == DefinedVars.GameSide.Red){
				isRedWin = true;
			}		
		}
		//playerGameSide determines what side the player has, the idea behind this is that no matter what side the user it red or black
		//it will notify the user if he won or lost, and in case of a draw a special notification
		if(isRedWin){
			if(playerGameSide == DefinedVars.GameSide.Red){
				Debug.Log("You Lose(Red)");
				sc_GuiManager.currentUser.IsWon = false;
			}else{
				sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Win");
				Debug.Log("You Won(Black)");
				sc_GuiManager.currentUser.IsWon = true;
			}
		sc_GuiManager.unityObjects["SC_MenuLogic"].GetComponent<SC_MenuLogic>().GameStoppedAI();
		}else if(isBlackWin){
			if(playerGameSide == DefinedVars.GameSide.Black){
				Debug.Log("You Lose(Black)");
				sc_GuiManager.currentUser.IsWon = false;
			}else{
				sc_GuiManager.unityObjects["SC_Managers"].GetComponent<SC_AudioManager>().PlaySoundEffect("SE_Win");
				Debug.Log("You Won(Red)");
				sc_GuiManager.currentUser.IsWon = true;
			}
		sc_GuiManager.unityObjects["SC_MenuLogic"].GetComponent<SC_MenuLogic>().GameStoppedAI();
		}else if(!isRedWin && !isBlackWin && drawTurns > turnsTillDraw){
			Debug.Log("Draw");
			sc_GuiManager.currentUser.IsDraw = true;
		sc_GuiManager.unityObjects["SC_MenuLogic"].GetComponent<SC_MenuLogic>().GameStoppedAI();
		}
		return isRedWin | isBlackWin | drawTurns > turnsTillDraw;
	}
	
    public void OnSendMove(byte result) {
		// Only logs whether the send succeeded; turn state is changed in OnMoveCompleted.
		if(result == WarpResponseResultCode.SUCCESS) {
			Debug.Log("Move Sent " + result);
		} else {
			Debug.Log("could not send move " + result);
		}
    }
	
    public void MoveFromAI(string move) {
		// The turn flag is set before the replay coroutine starts, then the draw counter rises and
		// the timer restarts for the player's turn.
		sc_GuiManager.currentUser.IsMyTurn = true;
		Debug.Log("MoveFromAI : " + move);
		sc_GuiManager.unityObjects["View_PlayerTurnBox"].SetActive(true);
		sc_GuiManager.unityObjects["View_OpponentTurnBox"].SetActive(false);
		StartCoroutine(OpponentTurnAI(move));
		drawTurns++;
		curTime = TurnTime;
		Debug.Log("sender: ai drawTurns: " + drawTurns.ToString());
    }
	
    public void OnMoveCompleted(MoveEvent move) {
		Debug.Log("OnMoveCompleted : " + move.getMoveData());
		// The turn boxes are switched based on the turn flag as it was before this move event.
		if(sc_GuiManager.currentUser.IsMyTurn){
				sc_GuiManager.unityObjects["View_PlayerTurnBox"].SetActive(false);
				sc_GuiManager.unityObjects["View_OpponentTurnBox"].SetActive(true);
			}else{
				sc_GuiManager.unityObjects["View_PlayerTurnBox"].SetActive(true);
				sc_GuiManager.unityObjects["View_OpponentTurnBox"].SetActive(false);
			}

		// When this user moves next, the opponent's steps are replayed, or with "NoMove" the turn
		// is taken at once. Otherwise the event echoes this client's own move, so the pieces are
		// locked and the end state is checked.
		if( sc_GuiManager.currentUser.UserName == move.getNextTurn()) {

			if(move.getMoveData() == "NoMove") {

				Debug.Log("NoMove");

				sc_GuiManager.currentUser.IsMyTurn = true;

				CheckEndGame();

				ActivateDraggableCheckers();
			}else{
			StartCoroutine(OpponentTurn(move.getMoveData()));
			}
		} else {
			sc_GuiManager.currentUser.IsMyTurn = false;
			DeActivateDraggableCheckers();
			CheckEndGame();
		}

		// Both clients count every completed move, so the draw counter and the timer reset stay in
		// step on both sides.
		drawTurns++;
		curTime = TurnTime;
		Debug.Log("sender: " + move.getSender() + "drawTurns: " + drawTurns.ToString());

    }
}
