/*
 * Static GUI helper holding screen-based sizes, text styles and a texture cache. The static
 * constructor runs Init on first use: it reads the "banner" and "bundle" text resources, sizes
 * buttons and the banner from the smaller screen side, reserves the bottom strip for the banner,
 * builds the styles and caches UI textures by name. Drawing helpers use these values, so they
 * reflect the screen at first use until Reinit runs. Setting FontColor or ShadowColor rebuilds
 * every style.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Scripts.Helpers;

public static class Interface
{
    //Static attributes
    public static bool Inited = false;

    /// <summary>
    /// Keyed by asset name and filled by LoadResources on each Init.
    /// </summary>
    private static Dictionary<String, Texture2D> textures;

    public static bool BannerShow = false;
    public static bool UseAccelerometer = false;

    public static string BundleID = null;

    /// <summary>
    /// Font constants
    /// </summary>
    public static float ShadowShift = 0.003f;

    private static Color fontColor = Color.white;
    private static Color shadowColor = Color.black;

    public static GUIStyle defaultStyle;
    public static GUIStyle TextStyle;
    public static GUIStyle ShadowTextStyle;
	/// <summary>
	/// The font size is the smaller screen side divided by this value: 1080 / 12 gives 90.
	/// </summary>
	public static float FontCoeff = 12f;

    public static string UserFontName = string.Empty;
    public static string KoreanFontName = "font";

    //Static constructor
    static Interface()
    {
        Init();
    }

    private static float _defaultButtonSizeX;
    public static float defaultButtonSizeX
    {
        get
        {
            return _defaultButtonSizeX;
        }
    }

    private static float _defaultButtonSizeY;
    public static float defaultButtonSizeY
    {
        get
        {
            return _defaultButtonSizeY;
        }
    }

    private static float _bannerSizeX;
    public static float bannerSizeX
    {
        get
        {
            return _bannerSizeX;
        }
    }

    private static float _bannerSizeY;
    public static float bannerSizeY
    {
        get
        {
            return _bannerSizeY;
        }
    }

    /// <summary>
    /// This stays all zero when BannerShow is false.
    /// </summary>
    private static Rect _bannerRect = new Rect(0, 0, 0, 0);
    public static Rect bannerRect
    {
        get
        {
            return _bannerRect;
        }
    }

    private static Rect fullScreen;
    public static Rect FullScreen
    {
        get
        {
            return fullScreen;
        }
    }

    public static Color FontColor
    {
        get { return fontColor; }
        set
        {
            fontColor = value;
            // The style objects are rebuilt, so code still holding the old GUIStyle references
            // keeps the old colors.
            InitStyles();
        }
    }

    public static Color ShadowColor
    {
        get { return shadowColor; }
        set
        {
            shadowColor = value;
            InitStyles();
        }
    }

    //Static methods
    private static void Init()
    {
        Inited = true;

        BannerShow = GetBannerFromFile();
        SetBundleFromFile();

        float fMin = Math.Min(Screen.width, Screen.height);

        // Buttons are square and one eighth of the smaller side: 1080 gives 135.
        _defaultButtonSizeX = fMin / 8;
        _defaultButtonSizeY = fMin / 8;

        if (BannerShow)
        {
            _bannerSizeX = Screen.width;
            // The banner height is 50 per 320 of the smaller side: 1080 gives 168.75, and
            // FullScreen loses that height at the bottom.
            _bannerSizeY = fMin * 50 / 320;

            _bannerRect = new Rect(0, Screen.height - _bannerSizeY, _bannerSizeX, _bannerSizeY);
            fullScreen = new Rect(0, 0, Screen.width, Screen.height - _bannerSizeY);
        }
        else
        {
            fullScreen = new Rect(0, 0, Screen.width, Screen.height);
        }

        InitStyles();

        // A fresh dictionary on each Init keeps Reinit from adding names twice. Two assets with
        // the same name in the folder still make Add throw.
        textures = new Dictionary<String, Texture2D>();
        LoadResources();
    }

    private static void InitStyles()
    {
        var minSize = (float)Math.Min(Screen.width, Screen.height);

        defaultStyle = new GUIStyle();

        TextStyle = new GUIStyle();
        TextStyle.normal.textColor = FontColor;
        TextStyle.fontStyle = FontStyle.Bold;
        TextStyle.alignment = TextAnchor.MiddleCenter;
        TextStyle.fontSize = (int)(minSize / FontCoeff);

        ShadowTextStyle = new GUIStyle();
        ShadowTextStyle.fontStyle = FontStyle.Bold;
        ShadowTextStyle.alignment = TextAnchor.MiddleCenter;
        ShadowTextStyle.fontSize = (int)(minSize / FontCoeff);
        ShadowTextStyle.normal.textColor = ShadowColor;

        // UserFontName takes precedence over the Korean font. A font that fails to load leaves the
        // styles without a font set.
        if (UserFontName != String.Empty)
        {
            var userFont = Resources.Load("Fonts/" + UserFontName) as Font;
            if (userFont != null)
            {
                TextStyle.font = userFont;
                ShadowTextStyle.font = userFont;
                defaultStyle.font = userFont;
            }
        }
        else if (Localizator.defaultLanguage == SystemLanguage.Korean)
        {
            var koreanFont = Resources.Load("Fonts/" + KoreanFontName) as Font;
            if (koreanFont != null)
            {
                TextStyle.font = koreanFont;
                ShadowTextStyle.font = koreanFont;
                defaultStyle.font = koreanFont;
            }
        }
    }

    /// <summary>
    /// Boolean.Parse accepts "true" or "false", ignoring case and surrounding whitespace. A missing
    /// asset or any other text lands in the catch and gives false.
    /// </summary>
    private static bool GetBannerFromFile()
    {
        try
        {
            TextAsset t = Resources.Load("banner") as TextAsset;
            return Boolean.Parse(t.text);
        }
        catch
        {
            Debug.LogError("Banner file not found");
            return false;
        }
    }

    /// <summary>
    /// On failure BundleID keeps its previous value, which is null at first.
    /// </summary>
    private static void SetBundleFromFile()
    {
        try
        {
            TextAsset t = Resources.Load("bundle") as TextAsset;
            BundleID = t.text;
        }
        catch
        {
            Debug.Log("Can't read bundle id!");
        }
    }

    /// <summary>
    /// This reruns every Init step, recomputing sizes and styles for the current screen and
    /// reloading the textures.
    /// </summary>
    public static void Reinit()
    {
        Init();
    }

    //Resources
    private static void LoadResources()
    {
        // Each asset is cast to Texture2D, so a non-texture asset in this folder makes the cast
        // throw.
        var interfaceResources = Resources.LoadAll("Images/Interface/UI");
        foreach (var tex in interfaceResources)
        {
            textures.Add(tex.name, (Texture2D)tex);
        }
    }

    /// <summary>
    /// This is a prefix match over all cached names. The result follows the dictionary's
    /// enumeration order, which is not sorted, and is empty when nothing matches.
    /// </summary>
    public static Texture2D[] GetTextures(String firstLetters)
    {
        var texList = new List<Texture2D>();

        foreach (var name in textures.Keys)
        {
            if (name.StartsWith(firstLetters))
            {
                texList.Add(textures[name]);
            }
        }

        return texList.ToArray();
    }

    /// <summary>
    /// An unknown name throws KeyNotFoundException.
    /// </summary>
    public static Texture2D GetTexture(String name)
    {
        return textures[name];
    }

    public static bool IsClosable()
    {
        // Returns false only on the iPhone player.
        return (Application.platform != RuntimePlatform.IPhonePlayer);
    }

    public static void LoadControlsSettings()
    {
        // A missing key counts as 1, so the accelerometer is on by default. Any nonzero stored
        // value turns it on.
        var accelerometerState = PlayerPrefs.GetInt("UseAccelerometer", 1);

        if (accelerometerState == 0)
        {
            UseAccelerometer = false;
        }
        else
        {
            UseAccelerometer = true;
        }
    }

    //Drawing
    private static Rect GetShadowRect(Rect rect)
    {
        return new Rect(
          rect.x + ShadowShift * Screen.width,
          rect.y + ShadowShift * Screen.height,
          rect.width,
          rect.height
        );
    }

    /// <summary>
    /// The shadow is drawn first so the text lands on top. Copies of the styles change only the
    /// alignment and leave the shared styles untouched.
    /// </summary>
    public static void ShadowLabel(Rect rect, String text, TextAnchor anchor)
    {
        GUI.Label(GetShadowRect(rect), text, new GUIStyle(ShadowTextStyle) { alignment = anchor });
        GUI.Label(rect, text, new GUIStyle(TextStyle) { alignment = anchor });
    }

    public static void ShadowLabel(Rect rect, String text)
    {
        GUI.Label(GetShadowRect(rect), text, ShadowTextStyle);
        GUI.Label(rect, text, TextStyle);
    }

    public static void ShadowLabel(Rect rect, String text, GUIStyle style, GUIStyle shadow_style)
    {
        GUI.Label(GetShadowRect(rect), text, shadow_style);
        GUI.Label(rect, text, style);
    }

    public static bool DrawPartedButton(Rect centerRect, Texture2D leftPart, Texture2D rightPart, Texture2D centerPart, String text, float rightWidth)
    {
        // The left part has a fixed width of 1.5 button sizes left of centerRect. The right part
        // is rightWidth wide on its right.
        GUI.DrawTexture(new Rect(centerRect.x - defaultButtonSizeX * 1.5f, centerRect.y, defaultButtonSizeX * 1.5f, centerRect.height), leftPart);
        GUI.DrawTexture(new Rect(centerRect.x + centerRect.width, centerRect.y, rightWidth, centerRect.height), rightPart);

        GUI.DrawTexture(centerRect, centerPart);

        Interface.ShadowLabel(centerRect, text);

        // The clickable area covers both side parts.
        var rect = new Rect(centerRect.x - defaultButtonSizeX * 1.5f, centerRect.y, centerRect.width + defaultButtonSizeX * 1.5f + rightWidth, centerRect.height);

        // This is an invisible button drawn over the textures. With a center 100 wide, a button
        // size of 135 and rightWidth 50, it spans 202.5 + 100 + 50 = 352.5 pixels.
        return GUI.Button(rect, "", defaultStyle);
    }

    public static bool RepeatButton(Rect rect, Texture2D texture)
    {
        // Any current touch inside the rect also counts as pressed, even when the GUI button
        // reports nothing.
        if (GUI.RepeatButton(rect, texture, defaultStyle))
        {
            return true;
        }
        else
        {
            // Touch y runs bottom-up while GUI y runs top-down, so the rect is flipped using the
            // screen height.
            foreach (var touch in Input.touches)
            {
                if(touch.position.x >= rect.x)
                {
                    if(touch.position.x <= rect.x + rect.width)
                    {
                        // For example, a rect at y 0 with height 100 on a 1080-high screen accepts
                        // touch y from 980 to 1080.
                        if(touch.position.y >= Screen.height - rect.y - rect.height)
                        {
                            if(touch.position.y <= Screen.height - rect.y)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    public static bool Button(Rect rect, Texture2D texture, bool onEnd = true)
    {
        return GUI.Button(rect, texture, defaultStyle);
    }
}
