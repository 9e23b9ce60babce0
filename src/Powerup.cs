/// <summary>
/// Bomb chips the field can place.
/// </summary>
public enum Powerup {
	None
}
