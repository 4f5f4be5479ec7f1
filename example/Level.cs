// The level as the engine would load it, built from the project's scripts on the stand-in engine.
using System;
using UnityEngine;

public static class Level
{
    public const float FrameLength = 0.02f;

    public static GameObject Player, Monster;
    public static Transform LevelCamera;
    public static Animator PlayerAnimator;

    /// <summary>
    /// The camera looks straight down from a height at which one pixel is 0.05 on the ground, so
    /// pixel (400 + 20x, 240 + 20z) is the point (x, 0, z). The monster wanders in a 2 x 2 square
    /// about (14, 0, -8), pixel (680, 80), away from the items.
    /// </summary>
    public static void Build()
    {
        Screen.SetResolution(800, 480, false);

        var cameraObject = new GameObject("Camera");
        cameraObject.transform.position = new Vector3(0, 12 * (float)Math.Sqrt(3), 0);
        cameraObject.transform.rotation = Quaternion.Euler(90, 0, 0);
        cameraObject.AddComponent<Camera>();
        LevelCamera = cameraObject.transform;

        var controls = new GameObject("TouchController");
        var touchController = controls.AddComponent<TouchController>();
        var tapToGo = controls.AddComponent<TapToGoControl>();
        tapToGo.cameraTransform = cameraObject.transform;
        tapToGo.raycastLayers = -1;
        tapToGo.state = Control.State.World;
        var action = controls.AddComponent<ActionControl>();
        action.priority = Control.Priority.High;
        action.relativeControlRect = new Rect(0.9f, 0.8f, 1, 1);
        var pause = controls.AddComponent<PauseControl>();
        pause.priority = Control.Priority.High;
        touchController.Controls = new Control[] { tapToGo, action, pause };

        Player = new GameObject("Player");
        Player.AddComponent<CharacterController>();
        PlayerAnimator = Player.AddComponent<Animator>();
        Player.AddComponent<CharacterMoveToPoint>();
        new GameObject("Input").AddComponent<InputController>().dude = Player.transform;

        var gui = new GameObject("Interface");
        gui.AddComponent<UserInterface>();
        var items = gui.AddComponent<GUIItems>();
        items.txtAccum = new Texture2D(1, 1) { name = "Akkumulator" };
        items.txtSvecha = new Texture2D(1, 1) { name = "Svecha" };
        items.txtKluch = new Texture2D(1, 1) { name = "Kluch" };
        items.txtKanistra = new Texture2D(1, 1) { name = "Kanistra" };
        items.style = new GUIStyle();

        Monster = new GameObject("Monster");
        Monster.transform.position = new Vector3(14, 0, -8);
        Monster.AddComponent<CharacterController>();
        Monster.AddComponent<Animator>();
        var wandering = Monster.AddComponent<Wandering>();
        wandering.xMin = 13;
        wandering.xMax = 15;
        wandering.zMin = -9;
        wandering.zMax = -7;
        Monster.AddComponent<JumpClause>().target = Player.transform;

        Item("Kanistra", -8, 6);
        Item("Kluch", -4, 8);
        Item("Akkumulator", 0, 8);
        Item("Svecha", 4, 6);
        Item("Svecha", 8, 6);
        Item("Svecha", -8, -4);
        Item("Svecha", -4, -6);

        Engine.Frame(FrameLength);
    }

    public static GameObject Item(string name, float x, float z)
    {
        var item = new GameObject(name);
        item.transform.position = new Vector3(x, 0, z);
        item.layer = LayerMask.NameToLayer("Item");
        item.AddComponent<Collider>();
        return item;
    }

    /// <summary>A touch that begins at the point and ends the next frame.</summary>
    public static void Tap(float x, float y)
    {
        Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Began } };
        Engine.Frame(FrameLength);
        Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Ended } };
        Engine.Frame(FrameLength);
        Input.touches = new Touch[0];
    }

    /// <summary>Runs frames until the player stands still, a minute at the most.</summary>
    public static void WalkToEnd()
    {
        for (int i = 0; i < 3000 && PlayerAnimator.GetFloat("Speed") > 0; i++)
        {
            Engine.Frame(FrameLength);
        }
    }
}
