/// <summary>
/// What limits a Triangles level.
/// </summary>
public enum Limitation {
	Moves
}
