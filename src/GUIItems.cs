/*
 * Draws four item icons in a row near the bottom of the screen in Game mode. Each icon is tinted
 * colorYes or colorNo from static state on CharacterMoveToPoint. The svecha slot also prints its
 * count over the icon. GUI.contentColor is saved in Start and restored after drawing, so later
 * OnGUI code is not left tinted.
 */
using UnityEngine;

public class GUIItems : MonoBehaviour
{
	private Rect rectAccum, rectSvecha, rectKluch, rectKanistra;
	
	public Texture2D txtAccum;
	public Texture2D txtSvecha;
	public Texture2D txtKluch;
	public Texture2D txtKanistra;

	public GUIStyle style;
	
	
	public Color colorYes = Color.white;
	public Color colorNo = Color.gray;
	private Color contentColor;
	
	void Start()
	{
		float buttonSizeX = Interface.defaultButtonSizeX;
		float buttonSizeY = Interface.defaultButtonSizeY;
		
		// Slots are one button wide with one-button gaps. Their left edges sit at -3.5, -1.5, 0.5
		// and 2.5 widths from the center, so the row spans seven widths centered on x.
		float x = HelpInterface.FullScreen.width * 0.5f;
		float y = HelpInterface.FullScreen.height - buttonSizeY * 1.5f;
		
		rectAccum = new Rect(x + buttonSizeX * -3.5f, 	y, buttonSizeX, buttonSizeY);
		rectSvecha = new Rect(x + buttonSizeX * -1.5f, 	y, buttonSizeX, buttonSizeY);
		rectKluch = new Rect(x + buttonSizeX * 0.5f, 		y, buttonSizeX, buttonSizeY);
		rectKanistra = new Rect(x +buttonSizeX * 2.5f, 	y, buttonSizeX, buttonSizeY);
		
		contentColor = GUI.contentColor;
	}
	
	void Update()
	{
		
	}
	
	void OnGUI()
	{
		if( UserInterface.Instance.Mode == InterfaceMode.Game )
		{
			if(CharacterMoveToPoint.accum)
			{
				GUI.contentColor = colorYes;
			}
			else
			{
				GUI.contentColor = colorNo;
			}
			GUI.Label(rectAccum, txtAccum, style);
			
			// A svecha count above zero counts as available.
			if(CharacterMoveToPoint.svecha > 0)
			{
				GUI.contentColor = colorYes;
			}
			else
			{
				GUI.contentColor = colorNo;
			}
			GUI.Label(rectSvecha, txtSvecha, style);
			GUI.Label(rectSvecha, CharacterMoveToPoint.svecha.ToString() , style);
			
			if(CharacterMoveToPoint.kluch)
			{
				GUI.contentColor = colorYes;
			}
			else
			{
				GUI.contentColor = colorNo;
			}
			GUI.Label(rectKluch, txtKluch, style);
			
			if(CharacterMoveToPoint.kanistra)
			{
				GUI.contentColor = colorYes;
			}
			else
			{
				GUI.contentColor = colorNo;
			}
			GUI.Label(rectKanistra, txtKanistra, style);
			
			GUI.contentColor = contentColor;
		}
	}
}
