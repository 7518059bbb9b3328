using UnityEngine;

// The game's scenes, built in code as the engine would load them from scene files.
public static class Scenes
{
	public static void Register()
	{
		Host.scenes["startGame"] = () => Make("GameGUI").AddComponent<GameGUI>();
		Host.scenes["MainMenu"] = MainMenu;
		Host.scenes["ChooseLevel"] = ChooseLevel;
		Host.scenes["GameScene"] = GameScene;
	}

	static GameObject Make(string name, Transform parent = null)
	{
		var o = new GameObject(name);
		o.transform.parent = parent;
		return o;
	}

	static void MainMenu()
	{
		Make("MainMenu").AddComponent<MainMenu>();
		GameObject title = Make("Title Camera"), credits = Make("Credits Camera");
		title.AddComponent<Camera>();
		credits.AddComponent<Camera>();
		var back = Make("Back", credits.transform).AddComponent<ReturnFromCredits>();
		back.creditsCamera = credits;
		back.titleCamera = title;
		Make("Classic").AddComponent<GotoChooseLevel>();
		Make("Relax").AddComponent<GotoRelax>();
		Make("Rush").AddComponent<GotoRush>();
		var toCredits = Make("Credits").AddComponent<GotoCredits>();
		toCredits.creditsCamera = credits;
		toCredits.titleCamera = title;
		Make("Web").AddComponent<GotoWeb>();
	}

	static void ChooseLevel()
	{
		for (int level = 1; level <= 3; level++) Make("Muffin" + level).AddComponent<MuffinScript>().level = level;
		Make("Menu").AddComponent<ReturnToMainMenu>();
	}

	static void GameScene()
	{
		Make("Levels").AddComponent<ReturnToChooseLevel>();
		Make("Menu").AddComponent<ReturnToMainMenu>();
	}
}
