using UnityEngine;
using System.Text.RegularExpressions;

[System.Serializable]
public class Speech : MonoBehaviour {

	[HideInInspector]
	public Transform holder ;
	[HideInInspector]
	public bool isPrinting ;

	private SpeechManager manager ;
	private float startTime
	;
	private int width
	;
	private int second;
	private bool isInfinity;
	private int initialBubbleHeight;
	private Color curTextCol;
	private float preTextAlpha;
	private int lineCount
	;
	public Transform selfTransform ;
	public GameObject @object;
	public GUIText @string;
	public GUITexture[] gui;
	
	public virtual void Awake() {
		manager=SpeechManager.reference;
		// Needs SpeechManager.reference, so the manager must wake first.
		Settings();
	}
	
	public virtual void Update() {
		
		//Stop speech when time == 0 
		if( !IsPresentable() || (Time.time-startTime > second && !isInfinity) ) {
			Stop();
		}

		Fade();
	}
	
	public virtual void Fade() {
		//When we have to go fade out process?
		if(Time.time-startTime <= ( second - manager.fadeOutDuration ) || isInfinity) { //Not in fade out yet
			//Do fade in process if it's not done yet
			if( manager.fadeInDuration != 0 && curTextCol.a != preTextAlpha ) {
				FadeIn();
			}
		} else { //Start fade out process
			if( manager.fadeOutDuration != 0 ) {
				FadeOut();
			}
		}
	}
	
	///////////////////////////////////////////////////////
	//PREP
	///////////////////////////////////////////////////////
	
	//Sets up the necessary data before presenting speech bubble
	public virtual void Settings() {
		// The prefab's height is the one-line height restored before each message.
		initialBubbleHeight = (int)(gui[0].pixelInset.height);
		@string.font = manager.font;
		@string.material = manager.fontMat;
		// The first bubble to wake records the prefab alphas for all bubbles; the zero check keeps
		// later ones from overwriting them.
		if(manager.initialAlpha[0]==0) {
			manager.SetInitialAlpha(gui[0].color.a, gui[1].color.a, manager.textColor.a);
		}
		ResetColor();
	}
	
	
	public virtual string GetLongestLine() {
		// Turns the manager's marker into real line breaks before counting lines.
		@string.text = Regex.Replace(@string.text, manager.newLineChar, "\n");
		string[] lines = @string.text.Split("\n"[0]);
		this.lineCount = lines.Length;
		string longest = lines[0];
		// Picks the line with the most characters, not the widest in pixels; ties keep the first.
		for(int i=1 ; i<lines.Length ; i++)	if(longest.Length < lines[i].Length)	longest = lines[i];
		return longest;
	}
	
	
	//Compute the string's width according to the pre-defined character width data
	public virtual int GetWidth(bool newline) {
		this.width=0;
		int ascii;
		// Without newline the whole text, breaks included, is measured as one line.
		char[] chars = (!newline ? @string.text : GetLongestLine()).ToCharArray();
		for(int i=0 ; i<chars.Length ; i++ ) {
			// Table index is the character code minus asciiMin; e.g. 'A' (65) with asciiMin 32
			// uses entry 33.
			ascii=chars[i];
			// Characters outside the width table take the width at index 7.
			if((ascii-manager.asciiMin)<0 || (ascii-manager.asciiMin)>=manager.characterWidth.Length) {
				this.width+=manager.characterWidth[7];
			} else {
				this.width+=manager.characterWidth[ascii-manager.asciiMin];
			}
		}
		return this.width;
	}
	
	
	//Calculates and set the appropriate width for the speech bubble
	public virtual void AdjustSize(bool newline) {
		int padding ;
		int rightWidth ;
		this.width=GetWidth(newline);
		// heightRevision adds to the height once per line.
		float addHeight = lineCount*manager.heightRevision;
		// Centres the bubble: left edge at minus half the text width, less one padding unit.
		padding = -(this.width/2) - manager.characterWidth[2];
		Rect tmpRect1 = gui[0].pixelInset;
		tmpRect1.x = padding;
		gui[0].pixelInset = tmpRect1;
		// Width is the text plus a padding of characterWidth[2] on each side; e.g. text 100 with
		// padding 8 gives 116.
		rightWidth = this.width+manager.characterWidth[2]*2;
		Rect tmpRect3 = gui[0].pixelInset;
		tmpRect3.width = rightWidth;
		gui[0].pixelInset = tmpRect3;
		// Grows from the height left by OnSayEnter by one lineHeight per extra line; the integer
		// division characterWidth[2]/10 drops any remainder.
		Rect tmpRect5 = gui[0].pixelInset;
		tmpRect5.height = gui[0].pixelInset.height + ((float)(lineCount-1)*manager.lineHeight+manager.characterWidth[2]/10+addHeight);
		gui[0].pixelInset = tmpRect5;
	}
	
	
	
	//Essential jobs when say() has been called.
	public virtual void OnSayEnter(string text) {
		@string.alignment = TextAlignment.Left;
		this.@string.text=text;
		// Resets to one-line height so a previous long message doesn't keep the bubble tall.
		Rect tmpRect1 = gui[0].pixelInset;
		tmpRect1.height = initialBubbleHeight;
		gui[0].pixelInset = tmpRect1;
		// GetLongestLine overwrites lineCount only when newline sizing is used.
		lineCount=1;
		isPrinting=false;
	}

	///////////////////////////////////////////////////////
	//SAY
	///////////////////////////////////////////////////////
	//Type 1 : Shows text above the holder for 'second' seconds.
	//Type 2 : Shows text above the holder for infinity.
	//Most of the jobs are done in the above three functions. Check it out them :)
	//* 'newline' parameter seperates character width of '\n'. (e.g. "\n" and other text)
	public virtual void Say(string text, float second) {
		if(IsPresentable()) {
			isInfinity=false;
			this.startTime=Time.time;
			// Fractional seconds are truncated; a duration under 1 becomes 0 and stops at once.
			this.second=(int)second;
			OnSayEnter(text);
			AdjustSize(false);
			Present();
		}
	}
	/// <summary>
	/// No startTime is set; isInfinity keeps Update from ending it.
	/// </summary>
	public virtual void Say(string text) {
		if(IsPresentable()) {
			isInfinity=true;
			OnSayEnter(text);
			AdjustSize(false);
			Present();
		}
	}
	public virtual void SayNewLine(string text, float second) {
		if(IsPresentable()) {
			isInfinity=false;
			this.startTime=Time.time;
			this.second=(int)second;
			OnSayEnter(text);
			AdjustSize(true);
			Present();
		}
	}
	public virtual void SayNewLine(string text) {
		if(IsPresentable()) {
			isInfinity=true;
			OnSayEnter(text);
			AdjustSize(true);
			Present();
		}
	}
	/*
	Type 3 : Shows name above the holder.
	Except for displaying in the center, notice that bubble won't auto-adjust its height and width
	and will be kept in infinity mode until you enter Stop().
	*/
	public virtual void Print(string text) {
		if(IsPresentable()) {
			@string.alignment = TextAlignment.Center ;
			// Hidden first so it shows again only after text and alphas are set.
			@object.SetActiveRecursively(false);
			// Printing counts as infinite, so only Stop or leaving view ends it.
			isPrinting=isInfinity=true;
			@string.text=text;
			Rect tmpRect1 = gui[0].pixelInset;
			tmpRect1.height = initialBubbleHeight;
			gui[0].pixelInset = tmpRect1;
			if(manager.fadeInDuration != 0) {
				OnFadeInEnter();
			} else {
				ResetAlphas();
			}
			@object.active = true ;
		}
	}
	
	
	//Make speech bubble final preparation and bring it on!
	public virtual void Present() {
		// With no fade-in the full alphas are set at once.
		if(manager.fadeInDuration != 0) {
			OnFadeInEnter();
		} else {
			ResetAlphas();
		}
		@object.SetActiveRecursively(true);
	}
	
	
	//Make speech bubble disappear!
	public virtual void Stop() {
		this.second=0;
		isInfinity=isPrinting=false;
		// While visible with fade out on and text alpha above 0, the bubble stays up so Fade can
		// finish; second 0 moves it into the fade-out branch.
		if(selfTransform.position.z>0 && manager.fadeOutDuration != 0 && curTextCol.a > 0)	return;
		if(@object.active)	@object.SetActiveRecursively(false);
	}
	
	

	///////////////////////////////////////////////////////
	//CONDITIONS
	///////////////////////////////////////////////////////
	

	
	//Determin if the holder is in camera viewport and is in specified visible range relative to main camera
	public virtual bool IsPresentable() {
		// Stores the viewport point in its own position; z above 0 means the holder is in front of
		// the camera.
		selfTransform.position = manager.cam.WorldToViewportPoint(holder.position);
		// Compares squared distances to skip a square root, from the holder to the camera.
		return selfTransform.position.z > 0 && (holder.position-manager.camT.position).sqrMagnitude < manager.visibleRange*manager.visibleRange;
	}
	
	
	///////////////////////////////////////////////////////
	//FADE
	///////////////////////////////////////////////////////
	
	//Reset gui element's color to transparent
	public virtual void ResetColor() {
		int i = 0;
		Color tmpColor1;
		for(;i<gui.Length;i++)	{
			Color tmpColor2 = gui[i].color;
			tmpColor2.a = 0;
			gui[i].color = tmpColor2;
		}
		tmpColor1=new Color(manager.textColor.r, manager.textColor.g, manager.textColor.b, 0);
		// The text alpha lives on the shared font material, so every bubble using it changes
		// together.
		@string.material.SetColor("_Color", tmpColor1);
		curTextCol=tmpColor1;
	}
	
	
	//According to fadeInDuration thingy, making 'only FadeIn in once' condition by Reset it's color
	public virtual void OnFadeInEnter() {
		// Zeroing first makes fade in start from transparent every time.
		ResetColor();
		FadeIn();
	}
	
	
	//FadeIn until target alpha has been achieved
	public virtual void FadeIn() {
		preTextAlpha=curTextCol.a;
		for(int i = 0;i<gui.Length;i++) {
			// Adds target alpha times deltaTime over duration, so it reaches the target after
			// fadeInDuration seconds.
			Color tmpColor1 = gui[i].color;
			tmpColor1.a = gui[i].color.a+(manager.initialAlpha[i]*Time.deltaTime/manager.fadeInDuration);
			gui[i].color = tmpColor1;
			// Clamped so overshoot from a long frame doesn't pass the prefab alpha.
			if(gui[i].color.a > manager.initialAlpha[i]) {
				Color tmpColor3 = gui[i].color;
				tmpColor3.a = manager.initialAlpha[i];
				gui[i].color = tmpColor3;
			}
		}
		curTextCol.a=curTextCol.a+(manager.initialAlpha[2]*Time.deltaTime/manager.fadeInDuration);
		@string.material.SetColor("_Color", curTextCol);
		if(curTextCol.a > manager.initialAlpha[2]) {
			curTextCol.a=manager.initialAlpha[2];
			@string.material.SetColor("_Color", curTextCol);
		}
	}
	
	
	//FadeOut until gui element's alpha reaches 0
	public virtual void FadeOut() {
		for(int i = 0;i<gui.Length;i++) {
			// Same rate down; after fadeOutDuration seconds alpha is 0 and clamped there.
			Color tmpColor1 = gui[i].color;
			tmpColor1.a = gui[i].color.a-(manager.initialAlpha[i]*Time.deltaTime/manager.fadeOutDuration);
			gui[i].color = tmpColor1;
			if(gui[i].color.a < 0) {
				Color tmpColor4 = gui[i].color;
				tmpColor4.a = 0;
				gui[i].color = tmpColor4;
			}
		}
		curTextCol.a=curTextCol.a-(manager.initialAlpha[2]*Time.deltaTime/manager.fadeOutDuration);
		if(curTextCol.a < 0)	curTextCol.a=0;
		@string.material.SetColor("_Color", curTextCol);
	}
	
	
	//Resets all gui elements' alpha to their initial values (no fade mode)
	public virtual void ResetAlphas() {
		for(int i = 0;i<gui.Length;i++) {
			Color tmpColor1 = gui[i].color;
			tmpColor1.a = manager.initialAlpha[i];
			gui[i].color = tmpColor1;
		}
		// Index 2 holds the text alpha; the gui loop assumes at most two textures.
		curTextCol.a=manager.initialAlpha[2];
		@string.material.SetColor("_Color", curTextCol);
	}
}
