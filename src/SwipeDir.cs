/// <summary>
/// The direction ShooterInput reads from a swipe.
/// </summary>
public enum SwipeDir {
	None,
	Up,
	Down,
	Left,
	Right
}
