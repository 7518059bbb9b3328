using System;
using UnityEngine;

[Serializable]
public class MainMenu
	: MonoBehaviour
	{
		
		private bool wasCreditsScreen;
		
		public virtual void  Awake()
		{
			// A cold start into this scene first sends the game through "startGame", which must be
			// the scene that sets GameGUI.started.
			if(GameGUI.started == false)
			{
				UnityEngine.Application.LoadLevel("startGame");
			}
		}

		public virtual void  Start()
		{
		}

		
		public virtual void  Update()
		{
		    // Escape quits only from the title view; on the credits screen, and in the frame whose
		    // Escape leaves it, it is left to whatever handles GameGUI.isCreditsScreen.
		    if (Input.GetKeyDown(KeyCode.Escape) && GameGUI.isCreditsScreen == false && wasCreditsScreen == false){    
		        Application.Quit();
		    }
		}
		
		// After every Update, so the next frame knows whether it began on the credits screen.
		public virtual void LateUpdate()
		{
		    wasCreditsScreen = GameGUI.isCreditsScreen;
		}
		
		public virtual void Main()
		{
		}
		
	}
