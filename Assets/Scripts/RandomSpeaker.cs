/*
 * Spawns a speech bubble for this object and has it say a random canned line every one to four
 * seconds for as long as the object exists.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RandomSpeaker : MonoBehaviour {
	private Speech speech;
	public Transform speechHolder;
	
	// Use this for initialization
	public virtual void Start() {
			SetSpeech();
		// SetSpeech runs first so speech is assigned before the coroutine's first SayNewLine.
		StartCoroutine(UpdateManaged());
	}

	public virtual IEnumerator UpdateManaged() {
		while(true) {
			// Integer Range excludes its maximum, so the wait is 1, 2, 3 or 4 whole seconds.
			int interval  = UnityEngine.Random.Range(1,5);
			yield return new WaitForSeconds(interval);
			// With no duration the bubble stays up until the next line replaces it; SayNewLine
			// breaks text wherever the manager's newLineChar pattern matches.
			speech.SayNewLine(Bulabula());
		}
	}

	public virtual string Bulabula() {
		// Range(0,10) gives 0 to 9, each with equal chance, so every case is covered.
		switch(Random.Range(0,10)) {
			case 9:
			return "I'm here!#here!";
			case 8:
			return "I can't see you with all these cubes!#Where are you!";
			case 7:
			return "This is hilarious";
			case 6:
			return "This is so loud#You guys need to quiet down";
			case 5:
			return "Get this speech bubble off of me!#You want a piece of me?!?!";
			case 4:
			return "I don't know maybe it's just me#but whenever I say something#there's a speech bubble above my head";
			case 3:
			return "Who's there!#I know you are watching there!#Come out this instance!";
			case 2:
			return "Hello?#Is anybody there?";
			case 1:
			return "What are you looking at!";
			case 0:
			return "Huh?";
		}
		return null;
		
	}
	
	public virtual void SetSpeech() {
		// Uses the prefab SpeechManager loads in its Awake; Stop hides the new bubble until its
		// first line.
		speech = (Speech)((GameObject)Object.Instantiate(SpeechManager.bubble, speechHolder.localPosition, Quaternion.identity)).GetComponent(typeof(Speech));
		speech.holder=speechHolder;
		speech.Stop();
	}
}
