/*
 * Outputs a per-frame drag delta: mouse axes in the editor, the first tracked touch's
 * deltaPosition times sense on device, and zero otherwise.
 */
using UnityEngine;


public class DeltaView : Control
{
	public float sense;
	public Vector2 outDelta;
	
	void Start ()
	{
		ControlRect = new Rect (0f, 0f, Screen.width, Screen.height);
	}
	
	protected override void Update ()
	{		
		base.Update ();		
		if (Application.isEditor)
		{
			outDelta = new Vector2 (Input.GetAxis ("Mouse X"), 
									Input.GetAxis ("Mouse Y"));
		}
		else if (touchCount > 0)
		{
			Touch touch = GetTouch (0);
			outDelta = new Vector2 (touch.deltaPosition.x * sense, 
									touch.deltaPosition.y * sense);
		}
		else
		{
			outDelta = Vector2.zero;
		}
	}
}
