/// <summary>
/// A move from one square to another. A capture has IsJump set and names the square of the piece
/// it takes; a simple move has (-1,-1) there.
/// </summary>
public class Move {
	public int FromI { get; private set; }
	public int FromJ { get; private set; }
	public int ToI { get; private set; }
	public int ToJ { get; private set; }
	public int EatenI { get; private set; }
	public int EatenJ { get; private set; }
	public bool IsJump { get; private set; }
	public bool IsCrowned { get; set; }

	public Move(int fromI, int fromJ, int toI, int toJ, int eatenI, int eatenJ, bool isJump, bool isCrowned) {
		FromI = fromI;
		FromJ = fromJ;
		ToI = toI;
		ToJ = toJ;
		EatenI = eatenI;
		EatenJ = eatenJ;
		IsJump = isJump;
		IsCrowned = isCrowned;
	}

	override public string ToString() {
		return FromI + "" + FromJ + " -> " + ToI + "" + ToJ + (IsJump ? " eats " + EatenI + "" + EatenJ : "");
	}
}
