/*
 * Reports as outAction whether any tracked finger is on a button-sized region, and can draw a
 * texture over that region.
 */
using UnityEngine;


public class ActionControl : Control
{
	public bool drawTexture;
	public Texture2D aTexture;
	
	public Rect relativeControlRect;
	
	public bool outAction;
	
	void Start()
	{
		// Position is a fraction of the full screen, and size is a multiple of the default button
		// size.
		ControlRect = new Rect(HelpInterface.FullScreen.width 	* relativeControlRect.x,
							HelpInterface.FullScreen.height * relativeControlRect.y,
							Interface.defaultButtonSizeX * relativeControlRect.width,
							Interface.defaultButtonSizeY * relativeControlRect.height
							);
	}
	
	protected override void Update()
	{		
		base.Update();
		
		outAction = hasTouches;
	}
	
	void OnGUI()
	{
		if(drawTexture){
		GUI.DrawTexture(ControlRect, aTexture);
	}
		
	}
}
