/// <summary>
/// Board cell codes. The numbers are the ones LevelGenerator writes and GameManager.initPrefab
/// reads.
/// </summary>
public enum ECellType {
	Null = 0,
	Wall = 1,
	Floor = 2,
	Player = 3,
	Box = 4,
	Target = 5,
	PlayerInTarget = 6,
	BoxInTarget = 7
}
