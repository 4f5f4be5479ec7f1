using UnityEngine;

/// <summary>
/// The game screen: LeftUpText at the top left, and the Win or Loose screen.
/// </summary>
public class UserInterface : MonoBehaviour
{
    public static UserInterface Instance;

    public InterfaceMode Mode = InterfaceMode.Game;

    public string LeftUpText = string.Empty;

    void Awake()
    {
        Instance = this;
    }

    void OnGUI()
    {
        Interface.ShadowLabel(new Rect(10, 10, Interface.FullScreen.width / 2, Interface.defaultButtonSizeY), LeftUpText, TextAnchor.UpperLeft);

        if (Mode == InterfaceMode.Win || Mode == InterfaceMode.Loose)
        {
            Interface.ShadowLabel(Interface.FullScreen, Mode.ToString());
        }
    }
}
