/// <summary>
/// Values that are carried from one scene to the next.
/// </summary>
public class GameConstants {

	// The environment chosen on the environment selection, set by EnvironmentHandler.
	public static int enviormentNo;
}
