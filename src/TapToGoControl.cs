/*
 * Turns a tap on the full screen into a world point. Each frame, the first tracked touch is
 * raycast from the camera against raycastLayers, and outTarget takes the hit point.
 */
using UnityEngine;

public class TapToGoControl : Control
{
	public Transform cameraTransform;
	
	public LayerMask raycastLayers;
	
	public Vector3 outTarget;
	public bool outTapped;
	
	Camera cameraObject;
	
	protected override void Awake ()
	{
		base.Awake ();
	}
	
	void Start ()
	{ 
		ControlRect = new Rect (0f, 0f, HelpInterface.FullScreen.width, HelpInterface.FullScreen.height);
		cameraObject = cameraTransform.camera;
	}
	
	protected override void Update ()
	{
		base.Update ();
		
		// Outputs reset every frame, so outTapped is true only on frames with a finger down and a
		// hit.
		outTarget = Vector3.zero;
		outTapped = false;
		
		Vector3 position = Vector3.zero;
		if (hasTouches)
		{
			outTapped = true;
			position = GetTouch (0).position;
		}
		if (outTapped)
		{
			Ray ray = cameraObject.ScreenPointToRay (position);
			RaycastHit hitInfo;
			// On a miss the tap is dropped, so the player keeps the destination it had.
			if (Physics.Raycast (ray, out hitInfo, 9999, raycastLayers))
			{
				outTarget = hitInfo.point;
			}
			else
			{
				outTapped = false;
			}
		}
	}
}
