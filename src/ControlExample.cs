/*
 * Minimal Control subclass with a zero-size rect and an empty branch for held fingers.
 */
using UnityEngine;


public class ControlExample : Control
{
	
	protected override void Awake ()
	{
		base.Awake ();
	}
	
	void Start ()
	{
		ControlRect = new Rect (0f, 0f, 0f, 0f);
	}
	
	protected override void Update ()
	{		
		base.Update ();
		if (hasTouches)
		{
		}
	}
}
