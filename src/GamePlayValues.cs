using UnityEngine;

/// <summary>
/// Game state shared across scripts and scenes: the end-of-level flags read by UINController, the
/// chosen control scheme and the music switch.
/// </summary>
public class GamePlayValues {

	public static bool isGamePaused;
	public static bool islevelCompleted;
	public static bool isLevelFailed;

	public static bool isButtonsConrtol;
	public static bool isSteeringConrtol;
	public static bool isAccelerometerConrtol;

	public static bool isMusicOn = true;
}
