/*
 * Copies its own text and font size onto its first child and colors the child's text black.
 */
using UnityEngine;

public class BackTextMaker : MonoBehaviour
{
	
	void Start()
	{
		transform.GetChild(0).guiText.text = guiText.text;
		transform.GetChild(0).guiText.fontSize = guiText.fontSize;
		transform.GetChild(0).guiText.color = Color.black;
		
	}
	
	
	void Update()
	{
		
	}
	
}
