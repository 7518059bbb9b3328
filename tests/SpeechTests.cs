/*
 * Checks the speech-bubble scripts across three scenes. It covers the manager's font, bubble
 * prefab and width table; the bubble's sizing, timing, fade and visibility from the camera; random
 * speakers; an orbiting camera; an entity spawner; and the wizard that writes the width file.
 * Expected sizes come from the same width table the game loads, read once from the asset folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SpeechTests : Game
{
	const string TablePath = "Speech Bubble/Wizard/Resources/Data/Bubble Width.txt";
	/// <summary>
	/// Keeps the integer before the first tab on each line; entry i is the width of character 32 +
	/// i.
	/// </summary>
	static readonly int[] Table = File.ReadAllLines(Path.Combine(Assets, TablePath)).Select(l => int.Parse(l.Split('\t')[0])).ToArray();

	Speech Bubble => Script<Speech>("Bubble(Clone)");
	SpeechManager Manager => Script<SpeechManager>("Speech Manager");
	bool Shown => Bubble.@object.activeInHierarchy;

	// Characters outside the table take entry 7.
	static int Width(string text) => text.Sum(c => c >= 32 && c - 32 < Table.Length ? Table[c - 32] : Table[7]);

	[Fact]
	public void ManagerLoadsTheFontBubbleAndWidthTable()
	{
		Start("SpeechTest");
		Assert.Equal("Bubble Font", Manager.font.name);
		Assert.Equal(16, Manager.lineHeight);
		Assert.Equal(Table, Manager.characterWidth);
		Assert.Same(Resources.Load("2D/Skin/White/Bubble", typeof(GameObject)), SpeechManager.bubble);
	}

	[Fact]
	public void LargeScreenLoadsTheX2AssetsAndDoublesTheTable()
	{
		Start("SpeechTest");
		// Forces the large-screen flag and reruns Awake, so the manager reloads with the x2 assets
		// in a scene that has already started.
		Run("set \"Speech Manager\" test4G true", "send \"Speech Manager\" Awake");
		Assert.Equal("Bubble Font x2", Manager.font.name);
		Assert.Equal(Table.Select(w => w * 2), Manager.characterWidth);
		Assert.Same(Resources.Load("2D/Skin/White/Bubble x2", typeof(GameObject)), SpeechManager.bubble);
	}

	[Fact]
	public void TesterSaysTwoLinesForThreeSeconds()
	{
		Start("SpeechTest");
		string log = Run("type 0 Hello#World", "button 3 sec (new line)", "wait 1", "show");
		Assert.Contains("text Left \"Hello\\nWorld\"", log);
		// Width is the text width plus Table[2] on each side. Height is 24, plus 16 for the second
		// line, plus Table[2] / 10 in integer division, plus 2 per line. Alpha is still 0.90 one
		// second into a three-second say.
		Assert.Matches($@"texture Top \([\d.]+, [\d.]+, {Width("Hello") + 2 * Table[2]}, {24 + 16 + Table[2] / 10 + 2 * 2}\) alpha 0.90", log);
		Assert.DoesNotContain("text ", Run("wait 3", "show"));
	}

	[Fact]
	public void TesterIgnoresEmptyText()
	{
		Start("SpeechTest");
		Run("type 0 ");
		foreach (string button in new[] { "Say for 3 seconds!", "Just Say! (infinity)", "3 sec (new line)", "endless (new line)" })
		{
			Run($"button {button}");
			Assert.False(Shown);
		}
	}

	[Fact]
	public void SizingFollowsTheWidthTable()
	{
		Start("SpeechTest");
		string outside = "Hi" + (char)200;
		Bubble.Say(outside, 3);
		Assert.Equal(Width(outside) + 2 * Table[2], Bubble.gui[0].pixelInset.width);
		// Centred on the anchor: for example, a text width of 101 gives x = -50 - Table[2], since
		// the halving uses integer division.
		Assert.Equal(-(Width(outside) / 2) - Table[2], Bubble.gui[0].pixelInset.x);
		Assert.Equal(24 + Table[2] / 10 + 2, Bubble.gui[0].pixelInset.height);
		// Say keeps '#' as a printed character, so its width counts; SayNewLine splits there, and
		// the box is only as wide as the longer line, abcd.
		Bubble.Say("ab#abcd", 3);
		Assert.Equal(Width("ab#abcd") + 2 * Table[2], Bubble.gui[0].pixelInset.width);
		Bubble.SayNewLine("ab#abcd", 3);
		Assert.Equal("ab\nabcd", Bubble.@string.text);
		Assert.Equal(Width("abcd") + 2 * Table[2], Bubble.gui[0].pixelInset.width);
		Assert.Equal(24 + 16 + Table[2] / 10 + 2 * 2, Bubble.gui[0].pixelInset.height);
	}

	[Fact]
	public void TimedSayEndsWithOrWithoutFadeOut()
	{
		Start("SpeechTest");
		Run("button Say for 3 seconds!", "wait 2.9");
		Assert.True(Shown);
		Assert.InRange(Bubble.gui[0].color.a, 0.1f, 0.8f);
		Run("wait 0.2");
		Assert.False(Shown);
		// Setting field 2 to 0 turns the fade off, so alpha stays at 0.9 until the bubble hides at
		// three seconds.
		Run("type 2 0", "button Say for 3 seconds!", "wait 2.9");
		Assert.Equal(0.9f, Bubble.gui[0].color.a);
		Run("wait 0.2");
		Assert.False(Shown);
	}

	[Fact]
	public void EndlessSayAndPrintStayUntilStop()
	{
		Start("SpeechTest");
		Run("button Just Say! (infinity)", "wait 5");
		Assert.True(Shown);
		string log = Run("button Name Print", "wait 5", "show");
		Assert.Contains("text Center \"Treefriend\\n< NPC >\"", log);
		Assert.True(Shown);
		Run("button Stop", "wait 0.5");
		Assert.False(Shown);
	}

	[Fact]
	public void BubbleShowsOnlyWithinTheVisibleRangeOfTheCamera()
	{
		Start("SpeechTest");
		Run("button Just Say! (infinity)");
		Assert.True(Shown);
		// Moving the holder to z 40 takes the bubble out of the range where it is shown; within
		// half a second it must be hidden.
		GameObject.Find("Holder").transform.localPosition = new Vector3(0, 0, 40);
		Run("wait 0.5");
		Assert.False(Shown);
	}

	[Fact]
	public void RandomSpeakersSayRandomLines()
	{
		Start("RandomSpeech");
		var speaker = Script<RandomSpeaker>("Speaker1");
		// 500 calls gather the lines a speaker can produce, with '#' written as the escaped \n
		// that show prints; 4.1 s of play must then show exactly three of them.
		var lines = Enumerable.Range(0, 500).Select(_ => speaker.Bulabula().Replace("#", "\\n")).ToHashSet();
		string[] said = Regex.Matches(Run("wait 4.1", "show"), "text Left \"(.*)\" at").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(3, said.Length);
		Assert.All(said, text => Assert.Contains(text, lines));
	}

	[Fact]
	public void CameraOrbitsTheTarget()
	{
		Start("RandomSpeech");
		Transform camera = GameObject.Find("Main Camera").transform;
		Vector3 before = camera.position;
		Run("wait 1");
		Vector3 after = camera.position;
		foreach (Vector3 p in new[] { before, after })
		{
			Assert.Equal(20, Math.Sqrt(p.x * p.x + p.z * p.z), 3);
			Assert.Equal(5, p.y, 3);
		}
		// One second turns the camera 20 degrees about y at a fixed radius and height, while the
		// point above the origin stays at the view's centre.
		Assert.Equal(20, Math.Abs(Math.Atan2(after.z, after.x) - Math.Atan2(before.z, before.x)) * 180 / Math.PI, 0);
		Vector3 look = camera.GetComponent<Camera>().WorldToViewportPoint(new Vector3(0, 1, 0));
		Assert.Equal(0.5, look.x, 1);
		Assert.Equal(0.5, look.y, 1);
	}

	[Fact]
	public void SpawnerCopiesTheEntityAtWholeNumberSpots()
	{
		Start("RandomSpeech");
		Assert.Contains("gui button New entity (2)", Run("button New entity (0)", "button New entity (1)", "wait 0.02", "show"));
		GameObject[] copies = Host.Objects.Where(o => o.name == "Cube(Clone)").ToArray();
		Assert.Equal(2, copies.Length);
		// Each copy must sit at whole x and z from 0 to 39, with y at 0.
		Assert.All(copies, c => Assert.Matches(@"^\(([0-9]|[1-3][0-9]), 0, ([0-9]|[1-3][0-9])\)$", c.transform.position.ToString()));
	}

	[Fact]
	public void WizardWritesTheWidthFile()
	{
		string copy = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		foreach (string file in Directory.GetFiles(Assets, "*", SearchOption.AllDirectories))
		{
			string target = Path.Combine(copy, Path.GetRelativePath(Assets, file));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target);
		}
		// The copy's table lacks its last character, '~', whose field keeps the width of '}'.
		string table = Path.Combine(copy, TablePath);
		string stored = File.ReadAllText(table);
		File.WriteAllText(table, stored.Remove(stored.LastIndexOf('\n')));
		Application.dataPath = copy;
		Start("BubbleWizard");
		Run("button Proceed", "type 0 5");
		// One Set per character from 32 to 126; the file must then match the original except for
		// its first character, now 5.
		for (int i = 32; i <= 126; i++) Run("button Set");
		Assert.Contains("Done!", Run("wait 0.1", "show"));
		Assert.Equal("5" + File.ReadAllText(Path.Combine(Assets, TablePath)).Substring(1), File.ReadAllText(table));
		Directory.Delete(copy, true);
	}
}
