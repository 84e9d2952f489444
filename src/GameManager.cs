/// <summary>
/// Settings for the whole run: one instance that outlives scene loads.
/// </summary>
public class GameManager {

	public static readonly GameManager Instance = new GameManager();

	// 1 sound on, 2 sound off.
	public int Sounds = 1;

	// 1 Easy, 2 Medium, 3 Hard; set by ModeScript, read by CoreGame.
	public int Mode;
}
