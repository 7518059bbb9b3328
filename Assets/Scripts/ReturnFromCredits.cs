/*
 * Leaves the credits view by switching back to the title camera and clearing
 * GameGUI.isCreditsScreen, triggered by Escape or by a press and release on this collider. Either
 * path plays the click sound first.
 */
using UnityEngine;

[System.Serializable]
public class ReturnFromCredits : MonoBehaviour {
	
	public GameObject creditsCamera;
	public GameObject titleCamera;
	private bool wasClicked = false;
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
		// Escape is polled each frame while this component is enabled.
		if (Input.GetKeyDown(KeyCode.Escape))
			{
			SoundEffect.Play(
			Sound.Click
			);
				GameGUI.isCreditsScreen = false;
				creditsCamera.SetActive(false);
				titleCamera.SetActive(true);
			}
					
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
			creditsCamera.SetActive(false);
			titleCamera.SetActive(true);
			GameGUI.isCreditsScreen = false;
		}
		
			
	}
	
	public virtual void OnMouseEnter() {
		if (wasClicked) {
			Activate();	
		}
	}
	
	/// <summary>
	/// Leaving the collider drops the pending press, so a later release does nothing.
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
