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

	// Board size, chip colours in play and the moves allowed.
	public int width = 7;
	public int height = 8;
	public int colorCount = 4;
	public int moveCount = 20;

	// Special cells, one string per row from the top, one letter per column: J jelly, L light, B block,
	// W weed, S stone, D sugar drop, b simple bomb, c colour bomb; any other letter is a plain chip.
	public string[] cells;

	public char GetCell(int _x, int _y) {
		int row = height - 1 - _y;
		if (cells == null || row >= cells.Length || _x >= cells[row].Length) return '.';
		return cells[row][_x];
	}
}
