/*
 * Runs a three-step on-screen wizard that has the user set a pixel width for each printable ASCII
 * character and then writes those widths to a text file. The phase list holds StartUp, Width and
 * Result, and index picks which one DoMyWindow draws. In the Width step, the Interval coroutine
 * keeps making a speech bubble say a growing run of the current character, so the user can judge
 * the typed width. Each Set press records the width and moves to the next code. After code 126,
 * Result writes the file once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

[System.Serializable]
public class BubbleWidthWizard : MonoBehaviour {

	/// <summary>
	/// Appended to Application.dataPath; the file at this path is replaced, not appended to.
	/// </summary>
	private string filePathWidth				= "/Speech Bubble/Wizard/Resources/Data/Bubble Width.txt";
	private System.IO.StreamWriter sw;
	private Speech speech;
	
	private Rect windowRect;
	private Rect popupRect;
	private Rect progressRect;
	
	private int index;
	private char ascii;
	/// <summary>
	/// The codes run from 32 through 126, which is 95 characters; asciiDec is the code being
	/// edited.
	/// </summary>
	private const int asciiMin				= 32;
	private int asciiMax					= 126;
	private int asciiDec					= asciiMin;
	
	/// <summary>
	/// The list order is the wizard order, because index is both the step number and the position
	/// in this list.
	/// </summary>
	private List<System.Action> phase		= new List<System.Action>();
	
	/// <summary>
	/// Gets one entry per Set press, starting at code 32, so entry i belongs to character i + 32 in
	/// WriteFileWidth.
	/// </summary>
	private List<int> width					= new List<int>();
	private string newWidth					= string.Empty;
	
	private string intervalString			= string.Empty;
	private string incremntAddString		= string.Empty;
	private string incremntMaxString		= string.Empty;
	
	/// <summary>
	/// Repeat count for the preview text. With add 5 and max 60 it goes 1, 6, …, 56, then 61
	/// exceeds 60 and resets to 1.
	/// </summary>
	private int increment					= 1;
	private float interval					= 0.1f;
	private int incrementAdd				= 5;
	private int incrementMax				= 60;
	
	private bool isDone						= false;
	public SpeechManager manager;
	public Transform speechHolder;
	public GUIStyle[] gage;
	
	public void Start () {
		
		SetSpeech();
		
		SetGageColor();
		
		phase.Add(StartUp);
		phase.Add(Width);
		phase.Add(Result);
		
		intervalString = interval.ToString();
		incremntAddString = incrementAdd.ToString();
		incremntMaxString = incrementMax.ToString();
		
		StartCoroutine(Interval());
		
		manager.fadeInDuration = manager.fadeOutDuration = 0;
		
	}
	
	public void Update () {
	
		// Recomputed every frame so the main window stays centred at the bottom edge and the
		// progress window stays at the top right after a resize.
		windowRect.width = 250;
		windowRect.height = 100;
		windowRect.x = Screen.width / 2 - windowRect.width / 2;
		windowRect.y = Screen.height - windowRect.height;
		
		popupRect.width = 118;
		popupRect.height = 126;
		
		progressRect.width = 118;
		progressRect.height = 45;
		progressRect.x = Screen.width - progressRect.width;
		
	}
	
	public void SetGageColor() {
			
		// The 2x2 solid textures make gage[0] a black track and gage[1] a white fill, so gage
		// needs at least two styles.
		Texture2D texWhite = new Texture2D(2, 2, TextureFormat.ARGB32, false);
		texWhite.SetPixel(0, 0, Color.white); texWhite.SetPixel(1, 0, Color.white); 
		texWhite.SetPixel(0, 1, Color.white); texWhite.SetPixel(1, 1, Color.white);
		texWhite.Apply();
		
		gage[1].normal.background = texWhite;
		
		Texture2D texBlack = new Texture2D(2, 2, TextureFormat.ARGB32, false);
		texBlack.SetPixel(0, 0, Color.black); texBlack.SetPixel(1, 0, Color.black); 
		texBlack.SetPixel(0, 1, Color.black); texBlack.SetPixel(1, 1, Color.black);
		texBlack.Apply();
		
		gage[0].normal.background = texBlack;
		
	}
	
	public void SetSpeech() {
		
		speech = ((GameObject)Instantiate(SpeechManager.bubble, Vector3.zero, Quaternion.identity)).GetComponent<Speech>();
		speech.holder = speechHolder;
		speech.Stop();
		
	}
	
	public IEnumerator Interval() {
		
		while (true) {
		
			// interval is read again on each loop, so a value applied with Ok takes effect from
			// the next wait.
			yield return new WaitForSeconds(interval);
		
			if (index == 1) speech.Say(GetTextIncreasedWidth(increment));
			
			increment += incrementAdd;
			
			if (increment > incrementMax) increment = 1;
			
		}
	
	}
	
	public string GetTextIncreasedWidth(int count) {
		
		string text = null;
		
		// Only the space character is bracketed, so its otherwise invisible width shows. A count
		// of 3 gives "[   ]".
		if (asciiDec == asciiMin) text = "[";
		
		for (int i = 0; i < count; i++) text += ascii;
		
		if (asciiDec == asciiMin) text += "]";
		
		return text;
		
	}
	
	public void DoMyWindow(int windowID) {
		
		if (index < phase.Count) phase[index]();
		
	}
	
	public void DoMyPopup(int windowID) {
	
		GUILayout.BeginVertical();
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Label("Interval : ");
		
		intervalString = GUILayout.TextField(intervalString, 4);
		intervalString = Regex.Replace(intervalString, "[^0-9. ]", string.Empty);
		
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Label("Add : ");
		
		incremntAddString = GUILayout.TextField(incremntAddString, 2);
		incremntAddString = Regex.Replace(incremntAddString, "[^0-9 ]", string.Empty);
		
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Label("Max : ");
		
		incremntMaxString = GUILayout.TextField(incremntMaxString, 3);
		incremntMaxString = Regex.Replace(incremntMaxString, "[^0-9 ]", string.Empty);
		
		GUILayout.EndHorizontal();
		
		if (GUILayout.Button("Ok")) {
			
			// A field that fails to parse becomes 0, because ParseFloat and ParseInt return the
			// TryParse default.
			interval = ParseFloat(intervalString);
			incrementAdd = ParseInt(incremntAddString);
			incrementMax = ParseInt(incremntMaxString);
		
		}
		
		GUILayout.EndVertical();
		
	}
	
	public void DoMyProgress(int windowID) {
	
		GUILayout.BeginVertical();
		
		for (int i = 0; i < gage.Length; i++) GUILayout.Label(string.Empty, gage[i]);
		
		// Counts the current character as done. At code 42 the range is 11, and the fill is 11 /
		// characterWidth.Length of the track width.
		float range = asciiDec - asciiMin + 1;
		gage[1].fixedWidth = range / manager.characterWidth.Length * gage[0].fixedWidth;
		
		GUILayout.EndVertical();
		
	}
	
	public void OnGUI () {
	
		GUI.Window(0, windowRect, DoMyWindow, "Bubbly Wizard");
		
		if (index == 1 || index == 2) GUI.Window(1, popupRect, DoMyPopup, "Settings");
		
		if (index == 1) GUI.Window(2, progressRect, DoMyProgress, (asciiDec - asciiMin + 1) + " / " + manager.characterWidth.Length);
		
	}
	
	public void StartUp() {
			
		GUILayout.BeginVertical();
		
		GUILayout.Label("I'll help you find widths of about 90 characters in no time! (3D does not need this)");	
			
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button("Proceed")) {
			
			// The step advances before SetExistingWidth, which fills the field with the stored
			// width of the space character.
			index ++;
			SetExistingWidth();
			
		}
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
		
	}
	
	public void SetExistingWidth() {
		
		// For a code past the table's end, newWidth keeps the previous value.
		if (asciiDec - asciiMin < manager.characterWidth.Length) newWidth = manager.characterWidth[asciiDec - asciiMin].ToString();
			
	}
	
	public void Width() {
		
		// Set on every GUI pass; GetTextIncreasedWidth repeats this character.
		ascii = (char)asciiDec;
		
		GUILayout.BeginVertical();
		
		// The char is compared against 32 directly, so the "(space)" note appears only for code
		// 32.
		GUILayout.Label("Let's set width of < " + ascii + " >" + (ascii != asciiMin ? string.Empty : " (space)"));
		
		GUILayout.FlexibleSpace();
		
		newWidth = GUILayout.TextField(newWidth, 2);
		newWidth = Regex.Replace(newWidth, "[^0-9 ]", string.Empty);
		
		// Stored every GUI pass so the repeating bubble uses the typed width at once; a character
		// past the stored table's end has no entry to store into.
		if (asciiDec - asciiMin < manager.characterWidth.Length) manager.characterWidth[asciiDec - asciiMin] = ParseInt(newWidth);
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button("Set")) Next();
		
		GUILayout.FlexibleSpace();
	
		GUILayout.EndHorizontal();
			
		GUILayout.EndVertical();
		
	}
	
	public void Next() {
	
		// This is the same parsed value that Width has already written into the table.
		width.Add(ParseInt(newWidth));
		
		// After code 126, asciiDec becomes 127 and the wizard moves to Result; the bounds check in
		// SetExistingWidth covers that code.
		if (++asciiDec > asciiMax) index ++;
		
		SetExistingWidth();
		
		// The preview for the new character restarts from a single copy.
		increment = 1;
		
	}
	
	public void Result () {
		
		// Result runs on every GUI pass, so isDone limits the file write to the first pass.
		if (!isDone) WriteFileWidth();
		
		GUILayout.BeginVertical();
		
		GUILayout.Label("Done! <Bubble Width.txt> have been generated and replaced the old ones successfully! Cya!");
		
		GUILayout.FlexibleSpace();
			
		GUILayout.EndVertical();
		
		speech.SayNewLine("Yay! Finished!#Don't forget to reimport the text file~!");
		
	}
	
	public int ParseInt(string text) {
		
		int value;
		int.TryParse(text, out value);
		
		return value;
		
	}
	
	public float ParseFloat(string text) {
		
		float value;
		float.TryParse(text, out value);
		
		return value;
		
	}
	
	public void WriteFileWidth () {
		
		sw = new System.IO.StreamWriter(Application.dataPath + filePathWidth);
		
		for (int i = 0; i < width.Count; i++) {
		
			ascii = (char)(i + asciiMin);
		
			// Each line holds the width, a tab, and "// " followed by the character. The last line
			// has no trailing newline.
			if (i < width.Count - 1) sw.WriteLine(width[i] + "\t// " + ascii);
			else sw.Write(width[i] + "\t// " + ascii);
		
		}
		
		sw.Close();
		
		isDone = true;
		
	}
	
}
