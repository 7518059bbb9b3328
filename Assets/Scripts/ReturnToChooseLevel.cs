/*
 * Plays a click and loads the ChooseLevel scene through TransitionManager when the mouse is
 * pressed and released on this collider.
 */
using UnityEngine;

[System.Serializable]
public class ReturnToChooseLevel : MonoBehaviour {
	
	private bool wasClicked = false;
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
	}
	
	public virtual void OnMouseDown() {
		wasClicked = true;
		Activate();	
	}
	
	public virtual void OnMouseUp() {
		if (wasClicked) {
			wasClicked = false;
			SoundEffect.Play(
			Sound.Click
			);
			TransitionManager.instance.LoadScene("ChooseLevel", true);
		}
		
			
	}
	
	public virtual void OnMouseEnter() {
		if (wasClicked) {
			Activate();	
		}
	}
	
	/// <summary>
	/// Leaving the collider cancels the pending press and its load.
	/// </summary>
	public virtual void OnMouseExit() {
		wasClicked = false;
		Deactivate();
	}
	
	public virtual void Activate() {
	}
	
	public virtual void Deactivate() {
	}
}
