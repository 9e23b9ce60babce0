/// <summary>
/// The three score stars of a level.
/// </summary>
public enum StarType {
	First,
	Second,
	Third
}
