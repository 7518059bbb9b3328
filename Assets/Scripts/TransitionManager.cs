/*
 * Loads scenes either at once or after a fade: a coroutine raises alpha from 0 to 1, and OnGUI
 * draws a one-pixel black texture over the whole screen while alpha is above zero. Awake must
 * build that texture before OnGUI can draw it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Loads scenes, with the screen first darkening over fadeDuration seconds when asked to fade.
/// </summary>
[System.Serializable]
public class TransitionManager : MonoBehaviour {

	private static TransitionManager current;
	public float fadeDuration = 0.5f;
	private float alpha;
	private Texture2D black;

	// Made on first use, and kept across scenes.
	public static TransitionManager instance {
		get {
			if (current == null) {
				GameObject holder = new GameObject("TransitionManager");
				DontDestroyOnLoad(holder);
				current = holder.AddComponent<TransitionManager>();
			}
			return current;
		}
	}

	public virtual void Awake() {
		black = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		black.SetPixel(0, 0, Color.black);
		black.Apply();
	}

	public virtual void LoadScene(string scene, bool fade) {
		if (fade) StartCoroutine(FadeOut(scene));
		else Application.LoadLevel(scene);
	}

	public virtual IEnumerator FadeOut(string scene) {
		// alpha grows by deltaTime / fadeDuration each frame, so 0.5 s at 0.02 s frames takes
		// about 25 frames to reach 1.
		for (alpha = 0; alpha < 1; alpha += Time.deltaTime / fadeDuration) yield return null;
		// The holder survives scene loads, so without this reset the overlay would keep covering
		// the new scene.
		alpha = 0;
		Application.LoadLevel(scene);
	}

	public virtual void OnGUI() {
		if (alpha <= 0) return;
		GUI.color = new Color(0, 0, 0, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), black);
		GUI.color = Color.white;
	}
}
