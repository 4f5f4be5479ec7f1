/*
 * Covers the screen with a one-pixel black texture for 3 seconds after a level loads, fading its
 * pixel toward clear each frame.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour
{
    Texture2D black;

	// Use this for initialization
	void Start ()
    {
        black = new Texture2D(1, 1);
        black.SetPixels(new Color[] { Color.black });
        black.Apply();
	}
	
	void OnGUI ()
    {
        if(Time.timeSinceLevelLoad < 3)
        {
            GUI.DrawTexture(Interface.FullScreen, black, ScaleMode.StretchToFill, true);

            // The lerp starts from the current pixel, so the fade compounds. At 2 seconds the
            // factor reaches 1 and the pixel is fully clear.
            black.SetPixel(0, 0, Color.Lerp(black.GetPixel(0, 0), Color.clear, Time.timeSinceLevelLoad / 2.0f));
            black.Apply();
        }
	}
}
