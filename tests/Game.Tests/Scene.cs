using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty stand-in engine, an 800 x 480 screen and the shipped resources.
/// </summary>
public abstract class Scene
{
    protected Scene()
    {
        Engine.Reset();
        Interface.Reinit();
        // HelpInterface reads the screen once, on first use: here, 800 x 480 and no banner.
        Assert.Equal(480, HelpInterface.FullScreen.height);
        CharacterMoveToPoint.accum = CharacterMoveToPoint.kluch = CharacterMoveToPoint.kanistra = false;
        CharacterMoveToPoint.svecha = 0;
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(Level.FrameLength);
        }
    }

    protected static T Add<T>(string name = "Object") where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    protected static Touch Finger(int id, float x, float y, TouchPhase phase, float dx = 0, float dy = 0)
    {
        return new Touch { fingerId = id, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase };
    }

    protected static void Touches(params Touch[] touches)
    {
        Input.touches = touches;
    }

    /// <summary>A Resources folder of the test's own, holding the files named, each with its text.</summary>
    protected static void UseResources(params string[] fileAndText)
    {
        Resources.folder = Path.Combine(Path.GetTempPath(), "resources-" + Guid.NewGuid());
        for (int i = 0; i < fileAndText.Length; i += 2)
        {
            var file = Path.Combine(Resources.folder, fileAndText[i]);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, fileAndText[i + 1]);
        }
        Interface.Reinit();
    }

    protected static int Played(string sound)
    {
        return AudioSource.played.Count(s => s == sound);
    }

    protected static GUI.Drawn[] Drawn(string textOrImage)
    {
        return GUI.drawn.Where(d => d.Text == textOrImage || (d.Image != null && d.Image.name == textOrImage)).ToArray();
    }
}
