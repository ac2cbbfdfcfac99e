/// <summary>
/// Names the four directions Up, Down, Left and Right, in that order.
/// </summary>
public enum EDirection {
	Up,
	Down,
	Left,
	Right
}
