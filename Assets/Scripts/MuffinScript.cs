/*
 * Acts as a level button: a press then release on this collider plays a click, stores level in
 * GameGUI.globalLevel and loads GameScene.
 */
using UnityEngine;

[System.Serializable]
public class MuffinScript : MonoBehaviour {
	
	private bool wasClicked = false;
	public int level;
	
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
			GameGUI.globalLevel = level;
			TransitionManager.instance.LoadScene("GameScene", true);
		}
		
			
	}
	
	public virtual void OnMouseEnter() {
		if (wasClicked) {
			Activate();	
		}
	}
	
	/// <summary>
	/// Clearing the press here means a release after leaving the collider loads nothing.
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
