/// <summary>
/// One car's row of the game-over table.
/// </summary>
public class GameoverInfo {
	public string driverName;
	public string vehicalName;
	public float bestLapTime;
	public float totalElapsedTime;
}
