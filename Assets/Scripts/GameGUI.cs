using UnityEngine;

/// <summary>
/// The game's shared state between scenes; as the startGame scene's script it marks the game
/// started and opens the main menu.
/// </summary>
[System.Serializable]
public class GameGUI : MonoBehaviour {

	public static bool classicMode;
	public static bool relaxMode;
	public static bool rushMode;
	public static bool isCreditsScreen;
	public static bool started;
	public static int globalLevel;

	public virtual void Start() {
		started = true;
		Application.LoadLevel("MainMenu");
	}
}
