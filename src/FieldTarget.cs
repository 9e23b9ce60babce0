/// <summary>
/// What a Triangles level asks for besides its colour counts.
/// </summary>
public enum FieldTarget {
	None,
	Jelly,
	SugarDrop,
	Light
}
