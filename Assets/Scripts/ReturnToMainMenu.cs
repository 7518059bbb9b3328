/*
 * Returns to the MainMenu scene through TransitionManager with a click sound, either on Escape or
 * on a press and release over this collider.
 */
using UnityEngine;

[System.Serializable]
public class ReturnToMainMenu : MonoBehaviour {
	
	private bool wasClicked = false;
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
		if (Input.GetKeyDown(KeyCode.Escape))
			{
			SoundEffect.Play(
			Sound.Click
			);
				TransitionManager.instance.LoadScene("MainMenu", true);
			}
	}
	
	public virtual void OnMouseDown() {
		wasClicked = true;
		Activate();	
	}
	
	public virtual void OnMouseUp() {
		// True only if the press began here and the pointer never left, since OnMouseExit clears
		// it.
		if (wasClicked) {
			wasClicked = false;
			SoundEffect.Play(
			Sound.Click
			);
			TransitionManager.instance.LoadScene("MainMenu", true);
		}
		
			
	}
	
	public virtual void OnMouseEnter() {
		if (wasClicked) {
			Activate();	
		}
	}
	
	public virtual void OnMouseExit() {
		wasClicked = false;
		Deactivate();
	}
	
	public virtual void Activate() {
	}
	
	public virtual void Deactivate() {
	}
}
