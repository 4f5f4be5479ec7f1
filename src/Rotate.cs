/*
 * Draws a background texture, then a second texture rotated about mainRect's center plus
 * rotateOffset. The angle is interpolated between minAngle and maxAngle, and drawing also happens
 * in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Rotate : MonoBehaviour
{
	public float currentValue;
	public float minAngle;
	public float maxAngle;
	
	public Rect mainRect;
	public Rect backgroundRect;
	
	public Texture rotatingObjectTexture;
	public Texture2D backgroundTexture;
	
	public Vector2 rotateOffset;
	
	private Vector3 centerRotateOfGUI;
	
	void OnGUI()
	{
		centerRotateOfGUI=new Vector2(mainRect.x+mainRect.width/2+this.rotateOffset.x,mainRect.y+mainRect.height/2+this.rotateOffset.y);
	
		GUI.DrawTexture(backgroundRect,backgroundTexture);
		
		if(this.currentValue>=0 && this.currentValue<=1)
		{
			Matrix4x4 oldGUIMatrix=GUI.matrix;
		
		// With currentValue 0.5, min -90 and max 90, the angle is 0; values outside [0,1] skip the
		// rotating texture.
		float angle=((maxAngle-minAngle)*currentValue+minAngle);
		
		GUIUtility.RotateAroundPivot(angle,this.centerRotateOfGUI);
		GUI.DrawTexture(mainRect,rotatingObjectTexture);
		
		GUI.matrix=oldGUIMatrix;
		}
		
	}
}
