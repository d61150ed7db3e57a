using UnityEngine;

/// <summary>
/// PlayerPrefs key names for level progress.
/// </summary>
public class PlayerCarInfo {

	public static string unlockedLevels = "unlockedLevels";
	public static string levelNumber = "levelNumber";
}
