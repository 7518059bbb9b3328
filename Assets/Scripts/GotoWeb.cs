/*
 * Button that opens a web page picked by the GamePlay.androidversion store flavour when pressed
 * and released without the pointer leaving it; in the Standard flavour it hides itself at Start.
 */
using System;
using UnityEngine;

[Serializable]
public class GotoWeb
	: MonoBehaviour
	{
		private bool wasClicked;
		
		public virtual void  Start()
		{
			// An inactive GameObject gets no mouse events, so the link cannot be followed in that
			// flavour.
			if(GamePlay.androidversion == AndroidVersion.Standard)
				this.gameObject.SetActive(false);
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
				// Each of the three named flavours has its own page; every other flavour falls
				// through to the final branch.
				if(GamePlay.androidversion == AndroidVersion.amazon)
				{
					Application.OpenURL("http://www.gamestudio.example/index.php/products/kindlefireapps");
				}

				else if(GamePlay.androidversion == AndroidVersion.BarnesNoble)
				{
					Application.OpenURL("http://www.gamestudio.example/index.php/products/nookapps");
				}

				else if(GamePlay.androidversion == AndroidVersion.OUya)
				{
					Application.OpenURL("http://www.gamestudio.example/");
				}

				else
				{
					Application.OpenURL("http://www.gamestudio.example/index.php/products/androidapps");
				}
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
