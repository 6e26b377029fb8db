/// <summary>
/// A destination square only.
/// </summary>
public class MoveTo {
	public int I { get; private set; }
	public int J { get; private set; }

	public MoveTo(int i, int j) {
		I = i;
		J = j;
	}
}
