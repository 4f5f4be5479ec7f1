// The start: plays the engine's part. It builds the level from the project's scripts on the
// stand-in engine, then taps each "x,y" given (screen pixels from the bottom left), running frames
// until the player stands still, and prints what came of it.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

const float frame = 0.02f;
Screen.SetResolution(800, 480, false);

// The camera looks straight down from a height at which one pixel is 0.05 on the ground, so
// pixel (400 + 20x, 240 + 20z) is the point (x, 0, z).
var cameraObject = new GameObject("Camera");
cameraObject.transform.position = new Vector3(0, 12 * (float)Math.Sqrt(3), 0);
cameraObject.transform.rotation = Quaternion.Euler(90, 0, 0);
cameraObject.AddComponent<Camera>();

var controls = new GameObject("TouchController");
var touchController = controls.AddComponent<TouchController>();
var tapToGo = controls.AddComponent<TapToGoControl>();
tapToGo.cameraTransform = cameraObject.transform;
tapToGo.raycastLayers = -1;
var action = controls.AddComponent<ActionControl>();
action.state = Control.State.Control;
action.priority = Control.Priority.High;
action.relativeControlRect = new Rect(0.9f, 0.8f, 1, 1);
var pause = controls.AddComponent<PauseControl>();
pause.state = Control.State.Control;
pause.priority = Control.Priority.High;
tapToGo.state = Control.State.World;
touchController.Controls = new Control[] { tapToGo, action, pause };

var player = new GameObject("Player");
player.AddComponent<CharacterController>();
var animator = player.AddComponent<Animator>();
var mover = player.AddComponent<CharacterMoveToPoint>();
new GameObject("Input").AddComponent<InputController>().dude = player.transform;

var gui = new GameObject("Interface");
gui.AddComponent<UserInterface>();
var items = gui.AddComponent<GUIItems>();
items.txtAccum = Icon("Akkumulator");
items.txtSvecha = Icon("Svecha");
items.txtKluch = Icon("Kluch");
items.txtKanistra = Icon("Kanistra");
items.style = new GUIStyle();

// The monster wanders in a 2 x 2 square about (14, 0, -8), pixel (680, 80), away from the items.
var monster = new GameObject("Monster");
monster.transform.position = new Vector3(14, 0, -8);
monster.AddComponent<CharacterController>();
monster.AddComponent<Animator>();
var wandering = monster.AddComponent<Wandering>();
wandering.xMin = 13;
wandering.xMax = 15;
wandering.zMin = -9;
wandering.zMax = -7;
monster.AddComponent<JumpClause>().target = player.transform;

Item("Kanistra", -8, 6);
Item("Kluch", -4, 8);
Item("Akkumulator", 0, 8);
Item("Svecha", 4, 6);
Item("Svecha", 8, 6);
Item("Svecha", -8, -4);
Item("Svecha", -4, -6);

Engine.Frame(frame);
foreach (var tap in args)
{
    var xy = tap.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
    Input.touches = new[] { new Touch { fingerId = 0, position = new Vector2(xy[0], xy[1]), phase = TouchPhase.Began } };
    Engine.Frame(frame);
    Input.touches = new[] { new Touch { fingerId = 0, position = new Vector2(xy[0], xy[1]), phase = TouchPhase.Ended } };
    Engine.Frame(frame);
    Input.touches = new Touch[0];
    for (int i = 0; i < 3000 && animator.GetFloat("Speed") > 0; i++)
    {
        Engine.Frame(frame);
    }
}

Console.WriteLine("player at " + player.transform.position);
Console.WriteLine(string.Format("collected: Kanistra {0}, Kluch {1}, Akkumulator {2}, Svecha {3}",
    CharacterMoveToPoint.kanistra, CharacterMoveToPoint.kluch, CharacterMoveToPoint.accum, CharacterMoveToPoint.svecha));
Console.WriteLine("mode: " + UserInterface.Instance.Mode);
Console.WriteLine("sounds: " + string.Join(", ", AudioSource.played.GroupBy(s => s).Select(g => g.Key + " x" + g.Count())));
Console.WriteLine("last frame drew:");
GUI.drawn.ForEach(d => Console.WriteLine("  " + d));

static Texture2D Icon(string name)
{
    return new Texture2D(1, 1) { name = name };
}

static void Item(string name, float x, float z)
{
    var item = new GameObject(name);
    item.transform.position = new Vector3(x, 0, z);
    item.layer = LayerMask.NameToLayer("Item");
    item.AddComponent<Collider>();
}
