/// <summary>
/// One square of the board: a piece, Empty or Blocked.
/// </summary>
public class CheckerSlot {
	public DefinedVars.SpotKind spot;
}
