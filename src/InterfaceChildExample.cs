/*
 * Draws a "TEST" button with Interface.TextStyle in a centered third-of-screen rect computed by
 * Init.
 */
using UnityEngine;

public class InterfaceChildExample : ParentInterface
{
    private Rect myRect;

    public override void Init()
    {
        myRect = new Rect(Screen.width / 3, Screen.height / 3, Screen.width / 3, Screen.height / 3);
    }

    public void OnGUI()
    {
        GUI.Button(myRect, "TEST", Interface.TextStyle);
    }
}
