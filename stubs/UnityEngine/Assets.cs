// A plain stand-in for the Unity engine, not Unity: assets read from the Resources folder beside the
// running program, and the renderer, light, camera and audio components. Nothing is drawn or heard:
// AudioSource records and logs the clips it plays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        readonly int width;
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            pixels = new Color[width * height];
        }

        public void SetPixels(Color[] colors) { colors.CopyTo(pixels, 0); }
        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }

        /// <summary>There is no graphics card to upload to.</summary>
        public void Apply()
        {
        }
    }

    public class Font : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
    }

    public static class Resources
    {
        internal static readonly string programFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The Resources folder; the host part may point it elsewhere.</summary>
        public static string folder = programFolder;

        /// <summary>The asset at path, without its extension; null if there is none.</summary>
        public static Object Load(string path)
        {
            var directory = Path.GetDirectoryName(Path.Combine(folder, path));
            return Directory.Exists(directory)
                ? Directory.GetFiles(directory, Path.GetFileName(path) + ".*").Select(Read).FirstOrDefault(a => a != null)
                : null;
        }

        public static Object[] LoadAll(string path)
        {
            var directory = Path.Combine(folder, path);
            return Directory.Exists(directory)
                ? Directory.GetFiles(directory).OrderBy(f => f).Select(Read).Where(a => a != null).ToArray()
                : new Object[0];
        }

        static Object Read(string file)
        {
            Object asset;
            switch (Path.GetExtension(file))
            {
                case ".txt":
                    asset = new TextAsset { text = File.ReadAllText(file) };
                    break;
                case ".png":
                    asset = new Texture2D(1, 1);
                    break;
                case ".ttf":
                    asset = new Font();
                    break;
                case ".wav":
                    asset = new AudioClip();
                    break;
                default:
                    return null;
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>The names of the clips played, by every source, in order.</summary>
        public static readonly List<string> played = new List<string>();

        public void PlayOneShot(AudioClip clip)
        {
            var clipName = clip == null ? "(no clip)" : clip.name;
            played.Add(clipName);
            Debug.Log("sound: " + clipName);
        }
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        /// <summary>Set by the host part: the bounds in the object's own space.</summary>
        public Bounds localBounds;

        public Bounds bounds
        {
            get { return new Bounds { center = transform.position + transform.rotation * localBounds.center }; }
        }
    }

    public class Light : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>A perspective ray from the camera through a screen point (pixels from the bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            var tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            var local = new Vector3((2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height,
                (2 * position.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
