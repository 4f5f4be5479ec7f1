/*
 * Draws Text in TextRect with Style, lowers the style's text alpha by Speed per second, and
 * destroys its GameObject once alpha reaches zero.
 */
using UnityEngine; 

public class TextBlinker : MonoBehaviour
{
	public string Text;
	public Rect TextRect;
	
	public GUIStyle Style;
		
	public float Speed;
	
	void Start()
	{
		
	}
	
	void Update()
	{
		if (Style != null )
		{
			if (Style.normal.textColor.a>0)
			{
				Style.normal.textColor = new Color(	Style.normal.textColor.r,
												Style.normal.textColor.g,
												Style.normal.textColor.b,
												Style.normal.textColor.a-Speed*Time.deltaTime);
			}
			else
			{
				Destroy(this.gameObject);
			}
		}
	}
	
	void OnGUI()
	{
		if (Style != null)
		{
			GUI.Label(TextRect,Text,Style);
		}
	}
}
