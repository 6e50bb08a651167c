/// <summary>
/// A plain holder for the end-of-game numbers that GameManager.GameOver fills and passes to a
/// game-over screen.
/// </summary>
public class ScoreObject {

	public int placementBonus;
	public int coinsCollected;
	public int healthBonus;
	public int distCovered;
}
