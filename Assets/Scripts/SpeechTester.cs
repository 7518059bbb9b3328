/*
 * Draws a test panel for one speech bubble: text fields set the message and fade durations, and
 * buttons call each Say variant, Stop and Print on the bubble tied to speechHolder. The fade
 * values are written into the SpeechManager on the object named "Speech Manager" on every OnGUI
 * pass.
 */
using UnityEngine;

[System.Serializable]
public class SpeechTester : MonoBehaviour {
	private Speech speech;
	public Transform speechHolder;

	private string @string = "What to say";
	private string fadeInDuration = "0.25";
	private string fadeOutDuration = "0.25";

	// Use this for initialization
	public virtual void Start() {
			SetSpeech();
	}

	public virtual void SetSpeech() {
		// The bubble spawns at the origin; IsPresentable later moves it to the holder's viewport
		// point.
		speech = (Speech)((GameObject)Object.Instantiate(SpeechManager.bubble, Vector3.zero, Quaternion.identity)).GetComponent(typeof(Speech));
		speech.holder=speechHolder;
		speech.Stop();
	}

	// Create example GUI
	public virtual void OnGUI() {
		// 250 caps the message length.
		@string = GUI.TextField(new Rect(25, 15, 120, 30), @string , 250);
		fadeInDuration = GUI.TextField(new Rect(25, 245, 35, 30), fadeInDuration , 250);
		fadeOutDuration = GUI.TextField(new Rect(25, 277, 35, 30), fadeOutDuration , 250);
		float f;
		// TryParse leaves f at 0 on bad input and negatives clamp to 0, which Speech treats as no
		// fade.
		float.TryParse(fadeInDuration, out f);
		((SpeechManager)GameObject.Find("Speech Manager").GetComponent(typeof(SpeechManager))).fadeInDuration = f >= 0 ? f : 0;
		float.TryParse(fadeOutDuration, out f);
		((SpeechManager)GameObject.Find("Speech Manager").GetComponent(typeof(SpeechManager))).fadeOutDuration = f >= 0 ? f : 0;
		GUI.Label(new Rect(65, 242, 150, 35), "Fade in duration\n(in second)");
		GUI.Label(new Rect(65, 274, 160, 35), "Fade out duration\n(0 sec won't start fade process)");
		GUI.Label(new Rect(25, 50, 150, 30), "Current new line is #");
		// Empty messages are ignored; the 3 is the display time in seconds.
		if(GUI.Button(new Rect(25, 75, 120, 30), "Say for 3 seconds!") && @string!=string.Empty)  speech.Say(@string , 3);
		if(GUI.Button(new Rect(25, 105, 120, 30), "Just Say! (infinity)") && @string!=string.Empty)  speech.Say(@string);
		if(GUI.Button(new Rect(25, 135, 120, 30), "3 sec (new line)") && @string!=string.Empty)  speech.SayNewLine(@string, 3);
		if(GUI.Button(new Rect(25, 165, 120, 30), "endless (new line)") && @string!=string.Empty)  speech.SayNewLine(@string);
		if(GUI.Button(new Rect(25, 205, 120, 30), "Stop"))  speech.Stop();
		// This text uses a real newline rather than the newLineChar marker, and Print centres it.
		if(GUI.Button(new Rect(150, 15, 120, 30), "Name Print"))  speech.Print("Treefriend\n< NPC >");
	}
}
