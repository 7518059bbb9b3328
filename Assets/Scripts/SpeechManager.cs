/*
 * Holds the shared bubble setup that each Speech reads through the static reference: font and
 * material, bubble prefab, per-character widths, fade timings and initial alphas. Awake runs
 * Settings, Load and GetWidth in that order because the 4G flag set in Settings picks doubled
 * assets and widths. Speech later fills initialAlpha from the first bubble's colours through
 * SetInitialAlpha.
 */
using UnityEngine;

[System.Serializable]
public class SpeechManager : MonoBehaviour {

    [System.NonSerialized]
    static public SpeechManager reference ;
    [System.NonSerialized]
    static public GameObject bubble ;

    [HideInInspector]
    public Font font ;
    [HideInInspector]
    public Material fontMat ;
    [HideInInspector]
    public bool is4G = false ;
    [HideInInspector]
    public int[] characterWidth ;
    [HideInInspector]
    public float[] initialAlpha ;
    [HideInInspector]
    public int lineHeight ;
    [HideInInspector]
    public int asciiMin = 32 ;

    public Camera cam ;
    public Transform camT ;
    public GUISkin helperSkin ;
    public BubbleSkin skin ;
    public Color textColor ;
    public string fontName;
    public int visibleRange;
    public string newLineChar;
    public float fadeInDuration;
    public float fadeOutDuration;
    public float heightRevision;
    public bool test4G = false ;
	public virtual void Awake() {
		reference=this;
		Settings();
		Load();
		GetWidth();
	}

	public virtual void Settings() {
		this.is4G = Is4G() || test4G;
		// heightRevision is doubled in place on each Settings call.
		if(is4G)	heightRevision*=2;
		initialAlpha = new float[3];
	}

    public virtual void SetInitialAlpha(float top, float bottom, float text) {
        initialAlpha[0] = top;
        initialAlpha[1] = bottom;
        initialAlpha[2] = text;
    }

    public virtual void Load() {
        // The " x2" suffix picks the larger font on the 4G display, e.g. fontName "Body" loads
        // Font/Body x2.
        font = (Font)Resources.Load("Font/" + fontName + (!is4G ? string.Empty : " x2"), typeof(Font));
        fontMat = font.material;
        fontMat.SetColor("_Color", textColor);
        helperSkin.label.font = font;
        lineHeight = (int)(helperSkin.label.lineHeight);
        // The skin value's string form names the folder under 2D/Skin.
        bubble = (GameObject)Resources.Load("2D/Skin/" + skin + "/Bubble" + (!is4G ? string.Empty : " x2"), typeof(GameObject));
    }

	public virtual void GetWidth() {
		int result;
		TextAsset data = (TextAsset)Resources.Load("Data/Bubble Width" , typeof(TextAsset)) ;
		string[] uncategorized = data.text.Split("\n"[0]);
		this.characterWidth = new int[uncategorized.Length];
		for(int i=0 ; i<this.characterWidth.Length ; i++) {
			string[] units = uncategorized[i].Split("\t"[0]);
		    // A line whose first column is not an integer keeps width 0; on 4G a width of 6
		    // becomes 12.
		    if(int.TryParse(units[0] , out result))	this.characterWidth[i]=result * (!is4G ? 1 : 2);
		}
		data = null;
	}

	//Detects Iphone 4G
	public virtual bool Is4G() {
		// True only for an iPhone build at exactly 960 by 640 pixels.
		return Application.platform == RuntimePlatform.IPhonePlayer && Screen.width == 960f && Screen.height == 640f;
	}
}
