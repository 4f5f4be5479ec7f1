/*
 * Claims fingers on the shared top-right button rect; its branch for held fingers is empty.
 */
using UnityEngine;

public class PauseControl : Control
{
	
	protected override void Awake ()
	{
		base.Awake ();
	}
	
	void Start ()
	{
		ControlRect = HelpInterface.RightTopButton;
	}
	
	protected override void Update ()
	{		
		base.Update ();
		if (hasTouches)
		{
		}
	}
}
