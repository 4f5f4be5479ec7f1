/*
 * Dispatches touches to Control regions. Start gathers the inspector-assigned Controls into a list
 * kept sorted by ControlComparer. Update gives each newly begun finger to the first control whose
 * rect contains it. Ended or canceled fingers are then removed from every control.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchController : MonoBehaviour
{
	public static TouchController Instance;
	
	public Control[] Controls;
	
	List<Control> controls;
	
	int screenHeight;
	
	void Awake ()
	{
		Instance = this;
	}
	
	void Start ()
	{
		screenHeight = Screen.height;
		controls = new List<Control> ();
		for (int i = 0; i < Controls.Length; i++)
		{
			AddControl (Controls [i]);
		}
		
		if (Application.isEditor)
		{
			for (int i = 0; i < Controls.Length; i++)
			{
				Debug.Log (i+": "+controls [i].state);
				Debug.Log (i+": "+controls [i].priority);
			}
		}
	}
	
	void Update ()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.touches [i];
			switch (touch.phase)
			{
			case TouchPhase.Began:
				AddTouch (touch);
				break;
			case TouchPhase.Ended:
				RemoveTouch (touch);
				break;
			case TouchPhase.Canceled:
				RemoveTouch (touch);
				break;
			}
		}
	}
	
	public void AddControl (Control control)
	{
		controls.Add (control);
		controls.Sort (new Control.ControlComparer ());
	}
	
	void AddTouch (Touch touch)
	{
		// Flips to a top-left origin to match ControlRect; because the list is sorted, a
		// Control-state or higher-priority control wins an overlap.
		Vector2 position = new Vector2 (touch.position.x, screenHeight - touch.position.y);
		int i;
		for (i = 0; i < controls.Count; i++)	
		{
			if (controls [i].ControlRect.Contains (position))
			{
				controls [i].AddFinger (touch.fingerId);
				break;					
			}
		}
	}
	
	void RemoveTouch (Touch touch)
	{
		for (int i = 0; i < controls.Count; i++)
		{
			// Every control is told, since removing an id a control does not hold leaves its list
			// unchanged.
			controls [i].RemoveFinger (touch.fingerId);
		}
	}
}
