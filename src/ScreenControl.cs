/*
 * Full-screen gesture control. One finger gives a pan delta scaled by sense, and two or more give
 * a pinch ratio from the first two tracked touches. In the editor, the mouse axes and scroll wheel
 * supply the same outputs.
 */
using UnityEngine;

public class ScreenControl : Control
{
	public float sense = 1;
	
	public Vector2 outDeltaPos;
	public float outDeltaPinch;
	public bool isPinching;
	
	float prevDistance;
	float distance;
	
	void Start ()
	{
		ControlRect = new Rect (0f, 0f, HelpInterface.FullScreen.width, HelpInterface.FullScreen.height);
	}
	
	protected override void Update ()
	{
		base.Update ();
		if (Application.isEditor)
		{
			outDeltaPos = new Vector2 (Input.GetAxis ("Mouse X"), 
										Input.GetAxis ("Mouse Y"));
			outDeltaPinch = Input.GetAxis ("Mouse ScrollWheel");
			if (outDeltaPinch != 0)
			{
				isPinching = true;
			}
			else
			{
				isPinching = false;
			}
		}
		else
		{
			if (touchCount == 1)
			{
				Touch touch = GetTouch (0);
				outDeltaPos = new Vector2 (touch.deltaPosition.x * sense, 
											touch.deltaPosition.y * sense);
				outDeltaPinch = 0f;
				isPinching = false;
			}
			else if (touchCount > 1)
			{
				isPinching = true;
				Touch touch1, touch2;
				
				touch1 = GetTouch (0);
				touch2 = GetTouch (1);
				
				// distance carries over between frames to supply the previous value. On a frame
				// where either finger just began, the old value belongs to another gesture, so it
				// is reset and the ratio is 0.
				prevDistance = distance;
				distance = Vector2.Distance (touch1.position, touch2.position);
				
				if (touch1.phase == TouchPhase.Began || touch2.phase == TouchPhase.Began)
					prevDistance = distance;
				
				// This is the relative change: 110 after 100 gives 0.1.
				outDeltaPinch = (distance - prevDistance) / prevDistance;
				outDeltaPos = Vector2.zero;
			}
			else
			{
				isPinching = false;
				outDeltaPinch = 0f;
				outDeltaPos = Vector2.zero;
			}
		}
	}
}
