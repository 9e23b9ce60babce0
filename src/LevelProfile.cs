/// <summary>
/// Description of one Triangles level; main is the level being played.
/// </summary>
[System.Serializable]
public class LevelProfile {
	public static LevelProfile main;

	public int level;
	public FieldTarget target;
	public Limitation limitation;

	// Chips of each colour (by chip id) to clear; targetColorCount colours are asked for.
	public int[] countOfEachTargetCount = new int[6];
	public int targetColorCount;
	public int targetSugarDropsCount;

	public int firstStarScore;
	public int secondStarScore;
	public int thirdStarScore;
}
