/*
 * On-screen steering wheel whose rotation is the static Angle, drawn as a texture rotated about
 * the wheel's center. Drags from touches inside the wheel's span turn it. With no touches at all,
 * it eases back toward zero.
 */
using UnityEngine; 

public class SteeringWheel : MonoBehaviour
{
	private static float _angle;
	public static float Angle
	{
		get
		{
			return _angle;
		}
		set
		{
			// Values outside (-720, 720) are ignored, leaving Angle unchanged, which caps it at
			// two turns either way.
			if (value < 360*2 && value > -360*2)
			{
				_angle=value;
			}
		}
	}
	public static Vector2 Direction;
	public Rect position;
	
	public Texture2D texture;
	
	void Start()
	{
		position=new Rect(Screen.width/2-Interface.defaultButtonSizeX*1.5f,Screen.height-Interface.bannerSizeY-
							Interface.defaultButtonSizeY*3-Interface.defaultButtonSizeY/4,
							Interface.defaultButtonSizeX*3,Interface.defaultButtonSizeY*3);
		
		Input.multiTouchEnabled=true;
	}
	void Update()
	{
		if (Input.touches.Length > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				if(touch.position.x>position.x && touch.position.x<position.x+position.width && 
					touch.position.y>Interface.bannerSizeY && touch.position.y<Interface.bannerSizeY+position.height )
				{
					if(touch.deltaPosition != Vector2.zero)
					{
						// Horizontal drags turn one way above the wheel's middle and the other way
						// below it. Vertical drags do the same by left or right half, so a
						// circular drag keeps turning in one direction.
						if (touch.position.y > Screen.height-position.y-position.height/2)
						{
							Angle=Angle + touch.deltaPosition.x;
						}
						else
						{
							Angle=Angle - touch.deltaPosition.x;
						}
						if (touch.position.x < position.x + position.width/2)
						{
							Angle=Angle + touch.deltaPosition.y;
						}
						else
						{
							Angle=Angle - touch.deltaPosition.y;
						}
					}
				}
			}
		}
		else
		{
			// Each frame this moves Angle a smoothDeltaTime fraction of the way back to 0.
			Angle=Mathf.Lerp(Angle,0,Time.smoothDeltaTime);
		}
		Direction=new Vector2();
	}
	
	
	void OnGUI()
	{
		Matrix4x4 oldMatrix=GUI.matrix;
		
		GUIUtility.RotateAroundPivot(Angle,this.position.center);
		GUI.DrawTexture(this.position,this.texture);
		
		GUI.matrix=oldMatrix;
		
		
	}
}
