/*
 * Button that, on a completed press, resets GameGUI.globalLevel to 0, leaves relax as the only
 * mode flag set and loads GameScene through TransitionManager.
 */
using System;
using UnityEngine;

[Serializable]
public class GotoRelax
	: MonoBehaviour
	{
		private bool wasClicked;
		
		public virtual void  Start()
		{
		}
		
		public virtual void  Update()
		{
		}
		
		public virtual void  OnMouseDown()
		{
			wasClicked = true;
			Activate();
		}
		
		public virtual void  OnMouseUp()
		{
			if (wasClicked)
			{
				wasClicked = false;
				SoundEffect.Play(Sound.Tap);
				Debug.Log("Clicked");
				GameGUI.globalLevel = 0;
				GameGUI.classicMode = false;
				GameGUI.relaxMode = true;
				GameGUI.rushMode = false;
				TransitionManager.instance.LoadScene("GameScene", true);
			}
		}
		
		public virtual void  OnMouseExit()
		{
			// Leaving cancels the press; with no OnMouseEnter here, coming back does not re-arm
			// it.
			wasClicked = false;
			Deactivate();
		}
		
		public virtual void  Activate()
		{
		}
		
		public virtual void  Deactivate()
		{
		}
		
		public virtual void Main()
		{
		}
		
	}
