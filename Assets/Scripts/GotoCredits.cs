/*
 * Title-screen button that, on a press released without the pointer leaving it, plays the tap
 * sound, raises GameGUI.isCreditsScreen and swaps the active camera from title to credits.
 */
using System;
using UnityEngine;

[Serializable]
public class GotoCredits
	: MonoBehaviour
	{
		public GameObject creditsCamera;
		public GameObject titleCamera;
		private bool wasClicked;
		
		public virtual void  Start()
		{
			// The credits camera starts hidden so only the title view shows until the button
			// fires.
			creditsCamera.SetActive(false);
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
				GameGUI.isCreditsScreen = true;
				creditsCamera.SetActive(true);
				titleCamera.SetActive(false);
			}
		}
		
		public virtual void  OnMouseEnter()
		{
			if (wasClicked)
				Activate();
		}
		
		public virtual void  OnMouseExit()
		{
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
