/// <summary>
/// Bomb chips the field can place. A simple bomb crushes the chips around it, a colour bomb every chip
/// of its colour; two bombs side by side combine into a mix (FieldAssistant.mixes).
/// </summary>
public enum Powerup {
	None,
	SimpleBomb,
	ColorBomb
}
