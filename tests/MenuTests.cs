/*
 * Drives the menu scenes through text commands (click, key, send, wait) and checks the sound and
 * scene-load lines they print, along with GameGUI's static mode flags and level. Scene loads are
 * checked only after a one-second wait, because the Classic test shows the fade texture drawn with
 * no load until that wait.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void ColdMenuBootsThroughStartGame()
	{
		string log = Start("MainMenu");
		Assert.True(GameGUI.started);
		// A cold start of MainMenu must print a startGame load before MainMenu's last load.
		Assert.True(log.IndexOf("scene startGame") < log.LastIndexOf("scene MainMenu"));
		Assert.NotNull(GameObject.Find("Classic"));
	}

	[Fact]
	public void EscapeQuitsTheTitleButNotTheCredits()
	{
		Start("startGame");
		// The engine sets no order between Updates: this menu's runs after the Back button's.
		new GameObject("Later menu").AddComponent<MainMenu>();
		Assert.DoesNotContain("quit", Run("click Credits", "key Escape"));
		Assert.NotNull(GameObject.Find("Title Camera"));
		// Once back on the title, a second Escape is the one that prints quit.
		Assert.Contains("quit", Run("key Escape"));
	}

	[Fact]
	public void ClassicFadesIntoTheLevelPicker()
	{
		Start("startGame");
		// show prints the GUI state: just after the click the fade texture is drawn, but
		// ChooseLevel has not loaded yet.
		string log = Run("click Classic", "show");
		Assert.Contains("sound Tap", log);
		Assert.Contains("gui texture", log);
		Assert.DoesNotContain("scene ChooseLevel", log);
		Assert.Contains("scene ChooseLevel", Run("wait 1"));
		Assert.True(GameGUI.classicMode);
		Assert.False(GameGUI.relaxMode || GameGUI.rushMode);
	}

	[Theory]
	[InlineData("Relax")]
	[InlineData("Rush")]
	public void RelaxAndRushPlayLevelZero(string button)
	{
		Start("startGame");
		// Set to 5 so the check for 0 below proves that both modes reset the level.
		GameGUI.globalLevel = 5;
		string log = Run($"click {button}", "wait 1");
		Assert.Contains("sound Tap", log);
		Assert.Contains("scene GameScene", log);
		Assert.Equal(0, GameGUI.globalLevel);
		Assert.Equal(button == "Relax", GameGUI.relaxMode);
		Assert.Equal(button == "Rush", GameGUI.rushMode);
		Assert.False(GameGUI.classicMode);
	}

	[Fact]
	public void CreditsSwapTheCamerasAndBackByClickOrEscape()
	{
		Start("startGame");
		Assert.Null(GameObject.Find("Credits Camera"));
		// Both ways back run in turn from the same state, so the second pass also proves Credits
		// opens again after a return.
		foreach (string back in new[] { "click Back", "key Escape" })
		{
			Run("click Credits");
			Assert.True(GameGUI.isCreditsScreen);
			Assert.Null(GameObject.Find("Title Camera"));
			Assert.NotNull(GameObject.Find("Credits Camera"));
			Assert.Contains("sound Click", Run(back));
			Assert.False(GameGUI.isCreditsScreen);
			Assert.NotNull(GameObject.Find("Title Camera"));
			Assert.Null(GameObject.Find("Credits Camera"));
		}
	}

	[Theory]
	[InlineData(AndroidVersion.amazon, "products/kindlefireapps")]
	[InlineData(AndroidVersion.BarnesNoble, "products/nookapps")]
	[InlineData(AndroidVersion.OUya, "gamestudio.example/\n")]
	[InlineData(AndroidVersion.google, "products/androidapps")]
	public void WebOpensTheStoreOfTheBuild(AndroidVersion build, string page)
	{
		GamePlay.androidversion = build;
		Start("startGame");
		// Carriage returns are stripped so the match ignores line-ending style; the OUya row also
		// requires a newline straight after its text.
		Assert.Contains(page, Run("click Web").Replace("\r", ""));
	}

	[Fact]
	public void WebIsHiddenOnTheStandardBuild()
	{
		Run("set GamePlay androidversion Standard");
		Start("startGame");
		Assert.Null(GameObject.Find("Web"));
	}

	[Fact]
	public void MuffinPlaysItsLevel()
	{
		Start("startGame");
		Run("click Classic", "wait 1");
		string log = Run("click Muffin2", "wait 1");
		Assert.Contains("sound Click", log);
		Assert.Contains("scene GameScene", log);
		Assert.Equal(2, GameGUI.globalLevel);
	}

	[Fact]
	public void GameSceneReturnsToTheLevelPicker()
	{
		Start("GameScene");
		string log = Run("click Levels", "wait 1");
		Assert.Contains("sound Click", log);
		Assert.Contains("scene ChooseLevel", log);
	}

	[Theory]
	[InlineData("click Menu")]
	[InlineData("key Escape")]
	public void ReturnsToTheMainMenuByClickOrEscape(string command)
	{
		Start("ChooseLevel");
		string log = Run(command, "wait 1");
		Assert.Contains("sound Click", log);
		Assert.Contains("scene MainMenu", log);
	}

	[Fact]
	public void APressThatLeavesTheButtonIsCancelled()
	{
		Start("startGame");
		// Pressing, leaving and then releasing must not count as a click: no sound, no scene load,
		// and the mode stays unchanged.
		string log = Run("send Classic OnMouseDown", "send Classic OnMouseExit", "send Classic OnMouseUp", "wait 1");
		Assert.DoesNotContain("sound Tap", log);
		Assert.DoesNotContain("scene", log);
		Assert.False(GameGUI.classicMode);
	}
}
