/*
 * Checks Interface's static layout and drawing helpers, plus small GUI components, on the default
 * 800 by 480 screen. UseResources supplies named resource files such as banner.txt.
 * Interface.Reinit recomputes the layout after the screen, language or font changes. Drawn and
 * GUI.drawn list what was drawn, with rect, style, colour, angle and matrix, and GUI.click or a
 * touch acts as the pointer.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Helpers;
using UnityEngine;
using Xunit;

public class InterfaceTests : Scene
{
    [Fact]
    public void TheGaugeTurnsItsNeedleAboutTheCentreOnlyWithinZeroToOne()
    {
        var gauge = Add<Rotate>();
        gauge.minAngle = -90;
        gauge.maxAngle = 90;
        // The pivot is the centre of mainRect, (125, 125), moved by rotateOffset to (130, 125).
        gauge.mainRect = new Rect(100, 100, 50, 50);
        gauge.backgroundRect = new Rect(90, 90, 70, 70);
        gauge.rotateOffset = new Vector2(5, 0);
        gauge.rotatingObjectTexture = new Texture2D(1, 1) { name = "needle" };
        gauge.backgroundTexture = new Texture2D(1, 1) { name = "dial" };

        // The test expects 0.5 to give 0 and 1 to give 90, the middle and the end of the -90 to 90
        // range.
        gauge.currentValue = 0.5f;
        Frames(1);
        Assert.Equal(0f, Drawn("needle")[0].Angle, 3);

        gauge.currentValue = 1;
        Frames(1);
        var needle = Drawn("needle")[0];
        Assert.Equal(90f, needle.Angle, 3);
        var pivot = new System.Numerics.Vector2(130, 125);
        // The rotation matrix must leave the pivot where it is.
        Assert.True((System.Numerics.Vector2.Transform(pivot, needle.Matrix) - pivot).Length() < 1e-3f);

        // A value outside 0 to 1 skips the needle but still draws the dial once.
        gauge.currentValue = 1.5f;
        Frames(1);
        Assert.Empty(Drawn("needle"));
        Assert.Single(Drawn("dial"));
    }

    [Fact]
    public void TheLayoutFollowsTheScreenAndTheBanner()
    {
        // At 800 by 480 buttons are 60 pixels, and the top-right button sits 10 pixels in from the
        // edges: 800 - 60 - 10 = 730.
        Assert.Equal(60f, Interface.defaultButtonSizeX);
        Assert.Equal(new Rect(0, 0, 800, 480), Interface.FullScreen);
        Assert.Equal(new Rect(730, 10, 60, 60), HelpInterface.RightTopButton);
        Assert.Equal(new Rect(0, 0, 800, 480), HelpInterface.FullScreen);

        // banner.txt set to true reserves a 75 pixel strip at the bottom, 480 - 75 = 405, and
        // shortens FullScreen to match, while bundle.txt gives BundleID.
        UseResources("banner.txt", "true", "bundle.txt", "test.bundle");
        Assert.Equal(new Rect(0, 405, 800, 75), Interface.bannerRect);
        Assert.Equal(new Rect(0, 0, 800, 405), Interface.FullScreen);
        Assert.Equal("test.bundle", Interface.BundleID);

        // Any other banner value turns the banner off and restores the whole screen.
        UseResources("banner.txt", "no");
        Assert.False(Interface.BannerShow);
        Assert.Equal(new Rect(0, 0, 800, 480), Interface.FullScreen);

        // The layout changes only after Reinit: 60 scaled by 768 / 480 gives 96.
        Screen.SetResolution(1024, 768, false);
        Interface.Reinit();
        Assert.Equal(96f, Interface.defaultButtonSizeY);
        Assert.Equal(new Rect(0, 0, 1024, 768), Interface.FullScreen);
    }

    [Fact]
    public void TextStylesFollowTheScreenColoursAndFonts()
    {
        // Font size is 40 at 480 pixels high, with white text and a black shadow until the colour
        // settings change.
        Assert.Equal(40, Interface.TextStyle.fontSize);
        Assert.Equal(40, Interface.ShadowTextStyle.fontSize);
        Assert.Equal(Color.white, Interface.TextStyle.normal.textColor);
        Assert.Equal(Color.black, Interface.ShadowTextStyle.normal.textColor);

        var red = new Color(1, 0, 0, 1);
        Interface.FontColor = red;
        Interface.ShadowColor = red;
        Assert.Equal(red, Interface.TextStyle.normal.textColor);
        Assert.Equal(red, Interface.ShadowTextStyle.normal.textColor);
        Interface.FontColor = Color.white;
        Interface.ShadowColor = Color.black;

        // With English no font is set. Korean loads Fonts/font, and UserFontName picks its own
        // font from Fonts.
        UseResources("Fonts/font.ttf", "", "Fonts/Mine.ttf", "");
        Assert.Null(Interface.TextStyle.font);
        Localizator.defaultLanguage = SystemLanguage.Korean;
        Interface.Reinit();
        Assert.Equal("font", Interface.TextStyle.font.name);
        Interface.UserFontName = "Mine";
        Interface.Reinit();
        Assert.Equal("Mine", Interface.ShadowTextStyle.font.name);
        // These statics outlive the test, so they go back to their defaults.
        Interface.UserFontName = string.Empty;
        Localizator.defaultLanguage = SystemLanguage.English;
    }

    [Fact]
    public void ShadowLabelsDrawTheShadowShiftedThenTheText()
    {
        var rect = new Rect(100, 50, 200, 40);
        var style = new GUIStyle();
        var shadowStyle = new GUIStyle();
        // Three overloads: default styles, a given anchor, and given styles.
        Interface.ShadowLabel(rect, "a");
        Interface.ShadowLabel(rect, "b", TextAnchor.UpperLeft);
        Interface.ShadowLabel(rect, "c", style, shadowStyle);

        var drawn = GUI.drawn;
        Assert.Equal(new[] { "a", "a", "b", "b", "c", "c" }, drawn.Select(d => d.Text));
        // The shadow is drawn first, shifted by 0.003 of the screen: 800 * 0.003 = 2.4 and 480 *
        // 0.003 = 1.44.
        Assert.Equal(102.4f, drawn[0].Rect.x, 3);
        Assert.Equal(51.44f, drawn[0].Rect.y, 3);
        Assert.Equal(rect, drawn[1].Rect);
        Assert.Same(Interface.ShadowTextStyle, drawn[0].Style);
        Assert.Same(Interface.TextStyle, drawn[1].Style);
        // The anchored overload uses its own styles with that alignment but keeps the shadow black
        // and the text white.
        Assert.Equal(TextAnchor.UpperLeft, drawn[2].Style.alignment);
        Assert.Equal(Color.black, drawn[2].Style.normal.textColor);
        Assert.Equal(Color.white, drawn[3].Style.normal.textColor);
        // Given styles are used exactly as passed.
        Assert.Same(shadowStyle, drawn[4].Style);
        Assert.Same(style, drawn[5].Style);
    }

    [Fact]
    public void UiTexturesAreFoundByNameAndPrefix()
    {
        UseResources("Images/Interface/UI/btn_play.png", "", "Images/Interface/UI/btn_stop.png", "", "Images/Interface/UI/icon.png", "");
        // A texture is found by its file name under Images/Interface/UI, a set by name prefix, and
        // an unknown name throws KeyNotFoundException.
        Assert.Equal("icon", Interface.GetTexture("icon").name);
        Assert.Equal(new[] { "btn_play", "btn_stop" }, Interface.GetTextures("btn_").Select(t => t.name).OrderBy(n => n));
        Assert.Throws<KeyNotFoundException>(() => Interface.GetTexture("missing"));
    }

    [Fact]
    public void ButtonsAnswerClicksAndTouches()
    {
        var rect = new Rect(100, 100, 50, 50);
        var texture = new Texture2D(1, 1);
        // A click inside the rect fires both kinds of button, and one outside fires neither.
        GUI.click = new Vector2(120, 120);
        Assert.True(Interface.Button(rect, texture));
        Assert.True(Interface.RepeatButton(rect, texture));
        GUI.click = new Vector2(20, 20);
        Assert.False(Interface.Button(rect, texture));
        Assert.False(Interface.RepeatButton(rect, texture));

        // RepeatButton also answers a touch: touch y 350 is GUI y 130, inside, while touch y 120
        // is GUI y 360, outside. Turning the banner on leaves this unchanged.
        Touches(Finger(0, 120, 350, TouchPhase.Stationary));
        Assert.True(Interface.RepeatButton(rect, texture));
        Touches(Finger(0, 120, 120, TouchPhase.Stationary));
        Assert.False(Interface.RepeatButton(rect, texture));
        UseResources("banner.txt", "true");
        Touches(Finger(0, 120, 350, TouchPhase.Stationary));
        Assert.True(Interface.RepeatButton(rect, texture));
    }

    [Fact]
    public void APartedButtonDrawsThreePartsAndTakesClicksOverTheWhole()
    {
        var parts = new[] { "left", "right", "centre" }.Select(n => new Texture2D(1, 1) { name = n }).ToArray();
        GUI.click = new Vector2(150, 120);
        // Sides of width 90 go either side of the centre rect, left from 200 - 90 = 110 and right
        // from 300. The click at x 150 lands on the left part and counts, while x 50 misses all
        // three. The label is drawn with its shadow, so twice.
        Assert.True(Interface.DrawPartedButton(new Rect(200, 100, 100, 40), parts[0], parts[1], parts[2], "Play", 90));
        Assert.Equal(new Rect(110, 100, 90, 40), Drawn("left")[0].Rect);
        Assert.Equal(new Rect(300, 100, 90, 40), Drawn("right")[0].Rect);
        Assert.Equal(new Rect(200, 100, 100, 40), Drawn("centre")[0].Rect);
        Assert.Equal(2, Drawn("Play").Length);

        GUI.click = new Vector2(50, 120);
        Assert.False(Interface.DrawPartedButton(new Rect(200, 100, 100, 40), parts[0], parts[1], parts[2], "Play", 90));
    }

    [Fact]
    public void OnlyAnIPhoneCannotCloseAndTheAccelerometerIsOnUnlessTurnedOff()
    {
        // The default platform can close, and IPhonePlayer cannot.
        Assert.True(Interface.IsClosable());
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.False(Interface.IsClosable());

        // With no saved value the accelerometer is on, and a saved 0 turns it off.
        Interface.LoadControlsSettings();
        Assert.True(Interface.UseAccelerometer);
        PlayerPrefs.SetInt("UseAccelerometer", 0);
        Interface.LoadControlsSettings();
        Assert.False(Interface.UseAccelerometer);
    }

    [Fact]
    public void TheSampleInterfaceInitsAtStartAndDrawsItsTestButton()
    {
        Add<InterfaceChildExample>();
        Frames(1);
        // The TEST button is a third of the screen each way, 800 / 3 truncated to 266 and 480 / 3
        // = 160, placed at that same offset.
        Assert.Equal(new Rect(266, 160, 266, 160), Drawn("TEST")[0].Rect);
    }

    [Fact]
    public void TheFadeInClearsOverTheScreenForThreeSeconds()
    {
        Add<FadeIn>();
        Frames(1);
        // The overlay is a full-screen texture whose pixel alpha drops frame by frame.
        var overlay = Drawn(null).Single(d => d.Kind == "DrawTexture");
        Assert.Equal(Interface.FullScreen, overlay.Rect);
        var black = (Texture2D)overlay.Image;
        var alpha = black.GetPixel(0, 0).a;
        Frames(10);
        Assert.True(black.GetPixel(0, 0).a < alpha);
        // After 101 frames it is almost clear but still drawn, and 60 frames later nothing is
        // drawn.
        Frames(90);
        Assert.True(black.GetPixel(0, 0).a < 0.01f);
        Assert.NotEmpty(GUI.drawn);
        Frames(60);
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void FadingTextFadesBySpeedAndGoesAtZero()
    {
        var blinker = Add<TextBlinker>();
        blinker.Text = "Hi";
        blinker.TextRect = new Rect(10, 20, 100, 30);
        blinker.Style = new GUIStyle();
        blinker.Style.normal.textColor = Color.white;
        // At Speed 0.5 the alpha falls from 1 to 0.5 over 50 frames, and the blinker is destroyed
        // on reaching zero within the next 53.
        blinker.Speed = 0.5f;
        Frames(50);
        Assert.Equal(blinker.TextRect, Drawn("Hi")[0].Rect);
        Assert.Equal(0.5f, blinker.Style.normal.textColor.a, 3);
        Frames(53);
        Assert.True(blinker == null);
    }

    [Fact]
    public void AScorePopupShowsItsSignedScoreRisesAndGoes()
    {
        // A positive score shows with a plus sign, and the child named Back shows the same text.
        var popup = Add<ScoresTextScript>("Popup");
        popup.Scores = 5;
        popup.Speed = 1;
        popup.Lifetime = 1;
        var back = Add<ScoresTextScript>("Back");
        back.transform.parent = popup.transform;
        Frames(50);
        Assert.Equal("+5", popup.guiText.text);
        Assert.Equal("+5", back.guiText.text);
        // Rising at Speed 1, it is 1 unit up after 50 frames, and past Lifetime 1 both it and its
        // child are gone.
        Assert.Equal(1f, popup.transform.position.y, 2);
        Frames(2);
        Assert.True(popup.gameObject == null);
        Assert.True(back.gameObject == null);

        var alone = Add<ScoresTextScript>();
        alone.Scores = -3;
        // Lifetime 0 keeps the popup alive, and a negative score keeps its minus sign.
        alone.Lifetime = 0;
        Frames(2);
        Assert.Equal("-3", alone.guiText.text);
        Assert.True(alone != null);
    }

    [Fact]
    public void TheBackTextCopiesTheTextInBlack()
    {
        var text = Add<GUIText>();
        text.text = "+7";
        text.fontSize = 20;
        var child = Add<GUIText>();
        child.transform.parent = text.transform;
        // BackTextMaker copies the parent's text and font size into the child and colours it
        // black.
        text.gameObject.AddComponent<BackTextMaker>();
        Frames(1);
        Assert.Equal("+7", child.text);
        Assert.Equal(20, child.fontSize);
        Assert.Equal(Color.black, child.color);
    }
}
