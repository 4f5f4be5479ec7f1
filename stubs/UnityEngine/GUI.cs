// A plain stand-in for the Unity engine, not Unity: immediate-mode GUI calls are recorded, one list
// a frame, so that the host part can show and read what was drawn. Buttons answer the host's click.
using System;
using System.Collections.Generic;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal,
        Bold
    }

    public enum TextAnchor
    {
        UpperLeft,
        MiddleCenter
    }

    public enum ScaleMode
    {
        StretchToFill
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            normal.textColor = other.normal.textColor;
            font = other.font;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            alignment = other.alignment;
        }
    }

    public static class GUI
    {
        /// <summary>One recorded GUI call.</summary>
        public class Drawn
        {
            public string Kind, Text;
            public Rect Rect;
            public Texture Image;
            public GUIStyle Style;
            public Color Color;
            public Numerics.Matrix3x2 Matrix;

            /// <summary>The turn, in degrees, that the GUI matrix held.</summary>
            public float Angle { get { return (float)(Math.Atan2(Matrix.M12, Matrix.M11) * 180 / Math.PI); } }

            public override string ToString()
            {
                return string.Format("{0} {1} {2} {3}{4}", Kind, Rect, Image != null ? Image.name : "\"" + Text + "\"", Color,
                    Angle != 0 ? " turned " + Angle.ToString("F1") : "");
            }
        }

        public static readonly List<Drawn> drawn = new List<Drawn>();

        /// <summary>The host's click of this frame, in GUI coordinates (from the top left).</summary>
        public static Vector2? click;

        public static Color contentColor = Color.white;
        public static Matrix4x4 matrix = new Matrix4x4 { m = Numerics.Matrix3x2.Identity };

        static bool Record(string kind, Rect rect, string text, Texture image, GUIStyle style)
        {
            drawn.Add(new Drawn { Kind = kind, Rect = rect, Text = text, Image = image, Style = style, Color = contentColor, Matrix = matrix.m });
            // The click is tested against the rect as given, not put through GUI.matrix, unlike
            // Unity, where a turned or scaled GUI also moves the areas its buttons answer in.
            return click.HasValue && rect.Contains(click.Value);
        }

        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, null, style); }
        public static void Label(Rect position, Texture image, GUIStyle style) { Record("Label", position, null, image, style); }
        public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, null, image, null); }

        /// <summary>
        /// scaleMode and alphaBlend are ignored in this stub, whereas Unity uses them to fit the
        /// image into the rect and to blend it.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
        {
            DrawTexture(position, image);
        }

        public static bool Button(Rect position, string text, GUIStyle style) { return Record("Button", position, text, null, style); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Record("Button", position, null, image, style); }
        public static bool RepeatButton(Rect position, Texture image, GUIStyle style) { return Record("RepeatButton", position, null, image, style); }
    }

    public static class GUIUtility
    {
        /// <summary>Turns the GUI matrix by angle degrees (clockwise on screen) about pivot.</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            var p = new Numerics.Vector2(pivot.x, pivot.y);
            GUI.matrix.m = GUI.matrix.m * Numerics.Matrix3x2.CreateRotation(angle * (float)Math.PI / 180, p);
        }
    }

    public class GUIText : Behaviour
    {
        public string text;
        public int fontSize;
        public Color color;
    }
}
