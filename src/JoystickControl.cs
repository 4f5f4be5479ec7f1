/*
 * Virtual joystick that sets outPosition, each axis in [-1,1], from the first tracked touch's
 * offset from the stick center. In the editor it uses the Horizontal and Vertical axes instead.
 */
using UnityEngine;


public class JoystickControl : Control
{
	public bool drawTexture;
	public Texture2D joyTexture;
	
	public Vector2 initCenter;
	public float initRadius;
	
	public Vector2 outPosition;
	
	Vector2 jCenter;
	
	float rad;
	
	void Start ()
	{
		int h, w;
		h = (int)HelpInterface.FullScreen.height;
		w = (int)HelpInterface.FullScreen.width;
		// jCenter uses bottom-left touch coordinates, and ControlRect flips back to top-left for
		// hit testing and drawing.
		jCenter = new Vector2 (w * initCenter.x, Screen.height - h * initCenter.y);
		rad = (h >= w ? w : h) * initRadius;
		
		ControlRect = new Rect (jCenter.x - rad, Screen.height - jCenter.y - rad, 2 * rad, 2 * rad);
	}
	
	protected override void Update ()
	{		
		base.Update ();
		if (Application.isEditor)
		{
			outPosition = new Vector2 (Input.GetAxis ("Horizontal"), 
										Input.GetAxis ("Vertical"));
		}
		else if (touchCount > 0)
		{
			Touch touch1;
			float x, y;
			touch1 = GetTouch (0);
			
			// Dividing by rad*0.01 and then multiplying by 0.01 equals offset/rad. For example,
			// with rad=100 a touch 50 px right gives 0.5, and any touch past the radius clamps to
			// 1.
			x = ((touch1.position.x - jCenter.x) / (rad * 0.01f)) * 0.01f;
			y = ((touch1.position.y - jCenter.y) / (rad * 0.01f)) * 0.01f;
			
			x = Mathf.Clamp (x, -1f, 1f);
			y = Mathf.Clamp (y, -1f, 1f);
			
			outPosition = new Vector2 (x, y);
		}
		else
		{
			outPosition = Vector2.zero;
		}
	}
	
	void OnGUI ()
	{
		if (drawTexture)
			GUI.DrawTexture (ControlRect, joyTexture);
	}
}
