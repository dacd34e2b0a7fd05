using UnityEngine;

/// <summary>
/// The transforms the touch controls turn: player turns left and right, playerController (the
/// camera holder) tilts up and down. The player sets them.
/// </summary>
public class GameSniper {
	public static Transform player;
	public static Transform playerController;
}
