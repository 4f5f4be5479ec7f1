// The start: plays the engine's part. It builds the level, taps each "x,y" given (screen pixels
// from the bottom left), running frames until the player stands still, and prints what came of it.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Level.Build();
foreach (var tap in args)
{
    var xy = tap.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
    Level.Tap(xy[0], xy[1]);
    Level.WalkToEnd();
}

Console.WriteLine("player at " + Level.Player.transform.position);
Console.WriteLine(string.Format("collected: Kanistra {0}, Kluch {1}, Akkumulator {2}, Svecha {3}",
    CharacterMoveToPoint.kanistra, CharacterMoveToPoint.kluch, CharacterMoveToPoint.accum, CharacterMoveToPoint.svecha));
Console.WriteLine("mode: " + UserInterface.Instance.Mode);
Console.WriteLine("sounds played: " + string.Join(", ", AudioSource.played.GroupBy(s => s).Select(g => g.Key + " x" + g.Count())));
Console.WriteLine("last frame drew:");
GUI.drawn.ForEach(d => Console.WriteLine("  " + d));
