using UnityEngine;

/// <summary>
/// PlayerPrefs key names for level progress.
/// </summary>
public class PlayerCarInfo {

	public static string unlockedLevels = "unlockedLevels";
	// LevelManager and CameraHandler read this key by its literal.
	public static string levelNumber = "levelNumber";
}
