/*
 * Base for clickable icons: click and help hooks do nothing unless overridden, and hovering sets
 * Control.cursorHover once on entry and clears it on exit.
 */
using UnityEngine;

public abstract class myIcon : MonoBehaviour 
{
	bool startOver;
	
	public virtual bool OnClickIcon()
	{
		return false;
	}
	
	public virtual void OnClickIcon(myDecor prt) {}
	
	public virtual void StartHelping(ScrMan myDoctor) {}
	
	void OnMouseOver()
	{
		if(ControlTouch.ModeHand) return;

		// OnMouseOver fires every frame while hovered, so startOver limits the flag change to once
		// per hover.
		if(!startOver)
		{
			startOver = true;
			Control.cursorHover = true;
		}
	}
	
	void OnMouseExit()
	{
		if(startOver)
		{
			startOver = false;
			Control.cursorHover = false;
		}	
	}
}
