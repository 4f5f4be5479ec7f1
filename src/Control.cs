/*
 * Base class for touch-driven screen regions. TouchController hands finger ids to a control
 * through AddFinger and RemoveFinger. Each Update rebuilds touches by looking those ids up among
 * the current Input touches, so subclasses must call base.Update before reading them. Positions
 * are flipped to a top-left origin to match ControlRect. ControlComparer orders the controls for
 * dispatch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Control : MonoBehaviour
{
	public enum Priority
	{
		Low,
		Middle,
		High
	}
	
	public enum State
	{
		Control,
		World
	}
	
	public Rect ControlRect { get; set; }
	
	public State state;
	public Priority priority;
	
	protected List<Touch> touches { get; set; }
	
	/// <summary>
	/// Read once when the component is created; GetTouchPosition flips y against this value.
	/// </summary>
	int screenHeight = Screen.height;
	
	List<int> fingers;
	
	protected virtual void Awake ()
	{
		fingers = new List<int> ();
		touches = new List<Touch> ();
	}
	
	protected virtual void Update ()
	{
		touches.Clear ();
		for (int i = 0; i < fingers.Count; i++)
		{
			// A finger id with no matching touch this frame is skipped but stays in fingers until
			// RemoveFinger.
			Touch touch;
			if (FindTouch (fingers [i], out touch))
				touches.Add (touch);
		}
	}
	
	bool FindTouch (int fingerId, out Touch touch)
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.touches [i].fingerId == fingerId)
			{
				touch = Input.touches [i];
				return true;
			}
		}
		touch = new Touch ();
		return false;
	}
	
	protected int touchCount
		{ get { return touches.Count; } }
	
	public bool hasTouches
		{ get { return touchCount > 0; } }
	
	protected Touch GetTouch (int i)
	{
		return touches [i];
	}
	
	protected Vector2 GetTouchPosition (int i)
	{
		// Flips y so the origin is top-left, as Rect and GUI coordinates use.
		return new Vector2 (touches [i].position.x, screenHeight - touches [i].position.y);
	}
	
	protected Vector2 GetRelativeTouchPosition (int i)
	{
		Vector2 pos = GetTouchPosition (i);
		// center.x - width/2 is the left edge, so x runs from 0 at the left edge to 1 at the
		// right; e.g. a rect with x=100, width=200 and a touch at x=150 gives 0.25.
		float x = (pos.x - (ControlRect.center.x - ControlRect.width / 2)) / ControlRect.width;
		float y = (pos.y - (ControlRect.center.y - ControlRect.height / 2)) / ControlRect.height;
		return new Vector2 (x, y);
	}
	
	public void AddFinger (int fingerId)
	{
		fingers.Add (fingerId);
	}

	public void RemoveFinger (int fingerId)
	{
		fingers.Remove (fingerId);
	}
	
	public class ControlComparer : IComparer<Control>
	{
		public int Compare (Control x, Control y)
		{
			// A negative result sorts x first, so Control-state controls come before World-state
			// ones, and ties between equal states fall back to priority.
			if (x.state == State.Control && y.state == State.Control)
				return CheckPriority (x.priority, y.priority);
			
			if (x.state == State.Control && y.state == State.World)
				return -1;
			
			if (x.state == State.World && y.state == State.Control)
				return 1;
			
			if (x.state == State.World && y.state == State.World)
				return CheckPriority (x.priority, y.priority);
			
			return 1;
		}
		
		int CheckPriority (Priority pr1, Priority pr2)
		{
			int p1 = 0;
			switch (pr1)
			{
			case Priority.High:
				p1 = 2;
				break;
			case Priority.Middle:
				p1 = 1;
				break;
			case Priority.Low:
				p1 = 0;
				break;
			}
			int p2 = 0;
			switch (pr2)
			{
			case Priority.High:
				p2 = 2;
				break;
			case Priority.Middle:
				p2 = 1;
				break;
			case Priority.Low:
				p2 = 0;
				break;
			}
			
			// Higher priority returns -1 so it sorts earlier; for High against Low, p1=2 and p2=0,
			// giving -1.
			if (p1 < p2)
				return 1;
			
			if (p1 == p2)
				return 0;

			return -1;
		}
	}
}
