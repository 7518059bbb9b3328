/*
 * Menu button that, when pressed and released without the pointer leaving its collider, plays the
 * tap sound, leaves classic as the only GameGUI mode flag set and loads the ChooseLevel scene
 * through TransitionManager.
 */
using System;
using UnityEngine;

[Serializable]
public class GotoChooseLevel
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
				GameGUI.classicMode = true;
				GameGUI.relaxMode = false;
				GameGUI.rushMode = false;
				TransitionManager.instance.LoadScene("ChooseLevel", true);
			}
		}
		
		public virtual void  OnMouseEnter()
		{
			if (wasClicked)
				Activate();
		}
		
		public virtual void  OnMouseExit()
		{
			// Leaving the collider cancels the pending press, so a release that follows does
			// nothing.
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
