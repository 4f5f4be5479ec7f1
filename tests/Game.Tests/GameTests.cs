/*
 * Plays built levels or single game components frame by frame, then checks movement, sounds,
 * collected items and the interface mode. Level.Build sets up the player, camera and items,
 * Level.Tap sends a screen tap, and Level.WalkToEnd runs until the walk stops. Played counts how
 * often a named sound has been heard. The other tests wire one component onto new game objects and
 * move a target by hand. The ground is the flat plane y = 0: it is the only thing a raycast can
 * hit, and character controllers stop on it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Scene
{
    [Fact]
    public void ATapSendsThePlayerWalkingToThePoint()
    {
        Level.Build();
        var player = Level.Player.transform;
        // A tap right of the screen centre sends the player toward positive x, so after ten frames
        // it walks at speed 1 and faces that way.
        Level.Tap(600, 240);
        Frames(10);
        Assert.Equal(1f, Level.PlayerAnimator.GetFloat("Speed"));
        Assert.True((player.rotation * new Vector3(0, 0, 1)).x > 0.3f);

        Level.WalkToEnd();
        Assert.Equal(0f, Level.PlayerAnimator.GetFloat("Speed"));
        // The walk stops between 0.45 and 0.5 short of (10, 0, 0).
        Assert.InRange(Vector3.Distance(player.position, new Vector3(10, 0, 0)), 0.45f, 0.5f);
        // 9.5 at 2 a second, a step each 0.65 s.
        Assert.InRange(Played("step"), 7, 8);
        var breaths = Played("breath");
        // Standing still, exactly one more breath sounds over 120 frames.
        Frames(120);
        Assert.Equal(breaths + 1, Played("breath"));
    }

    [Fact]
    public void ATapThatHitsNothingLeavesThePlayerGoingWhereItWent()
    {
        Level.Build();
        // With the camera pitched down 20 degrees, one of the two taps is expected to miss the
        // ground plane, so the walk keeps the destination the other tap set, beyond z 15.
        Level.LevelCamera.rotation = Quaternion.Euler(20, 0, 0);
        Level.Tap(600, 10);
        Level.Tap(400, 470);
        Level.WalkToEnd();
        Assert.True(Level.Player.transform.position.z > 15);
    }

    [Fact]
    public void CollectingEveryItemWinsAndThreeSparkPlugsDoNot()
    {
        Level.Build();
        // Seven taps as x, y pairs, each walked out before the next, with the mode staying Game
        // until the last item is taken.
        var taps = new[] { 240, 360, 320, 400, 400, 400, 480, 360, 560, 360, 240, 160, 320, 120 };
        for (int i = 0; i < taps.Length; i += 2)
        {
            Assert.Equal(InterfaceMode.Game, UserInterface.Instance.Mode);
            Level.Tap(taps[i], taps[i + 1]);
            Level.WalkToEnd();
        }
        Assert.Equal(InterfaceMode.Win, UserInterface.Instance.Mode);
        Assert.Equal(7, Played("take"));
        // All seven pickups sound once, svecha ends at 4, and no Untagged object may still be on
        // the Item layer.
        Assert.Equal(4, CharacterMoveToPoint.svecha);
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Untagged"), o => o.layer == LayerMask.NameToLayer("Item"));
    }

    [Fact]
    public void GravelTurnsStepsIntoGravelStepsAndOtherGroundBack()
    {
        Level.Build();
        // Items on the Landscape layer are walked over rather than taken, and only the one tagged
        // gravel changes the step sound.
        var gravel = Level.Item("Gravel", 3, 0);
        gravel.layer = LayerMask.NameToLayer("Landscape");
        gravel.tag = "gravel";
        Level.Item("Grass", 6, 0).layer = LayerMask.NameToLayer("Landscape");
        Level.Tap(600, 240);
        Level.WalkToEnd();

        // Steps before x 3 are plain, a gravel step sounds on the gravel, and plain steps return
        // after the grass at x 6.
        var steps = AudioSource.played.Where(s => s.StartsWith("step")).ToArray();
        Assert.Equal("step", steps.First());
        Assert.Contains("stepGravel", steps);
        Assert.Equal("step", steps.Last());
        Assert.Equal(0, Played("take"));
    }

    [Fact]
    public void TheHudTintsWhatIsCollectedInGameModeOnly()
    {
        Level.Build();
        // This tap collects only Kluch, so the HUD draws it white and the other icons gray.
        Level.Tap(320, 400);
        Level.WalkToEnd();
        Frames(1);
        Assert.Equal(Color.white, Drawn("Kluch")[0].Color);
        Assert.Equal(Color.gray, Drawn("Kanistra")[0].Color);
        // The Akkumulator icon sits at (190, 390) and is 60 pixels square.
        Assert.Equal(new Rect(190, 390, 60, 60), Drawn("Akkumulator")[0].Rect);
        Assert.Equal(Color.gray, Drawn("Akkumulator")[0].Color);
        Assert.Equal(Color.gray, Drawn("0")[0].Color);
        // The tint is set back to white after the HUD draws.
        Assert.Equal(Color.white, GUI.contentColor);

        UserInterface.Instance.Mode = InterfaceMode.Win;
        Frames(1);
        // Outside Game mode the HUD is not drawn.
        Assert.Empty(Drawn("Kluch"));
    }

    [Fact]
    public void TheCollectionerCountsTaggedObjectsAndWinsWhenAllAreIn()
    {
        // Collectioner writes its count into the UserInterface's LeftUpText, so one must exist.
        Add<UserInterface>();
        var collectioner = Add<Collectioner>("Basket");
        collectioner.ObjectTag = "Fruit";
        collectioner.ShowInfo = true;
        collectioner.Explosion = new GameObject("Boom") { tag = "Boom" };
        var fruits = Enumerable.Range(0, 3).Select(i => new GameObject("Fruit") { tag = "Fruit" }).ToArray();
        fruits[0].transform.position = new Vector3(1, 2, 3);
        Frames(1);
        // Three objects carry the Fruit tag, so the count starts at 0/3.
        Assert.Equal("0/3", UserInterface.Instance.LeftUpText);

        // A collision with a stone that lacks the Fruit tag does not count. One with a fruit
        // removes the fruit and spawns an explosion where the fruit was.
        collectioner.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("Stone")));
        collectioner.gameObject.SendMessage("OnCollisionEnter", new Collision(fruits[0]));
        Frames(1);
        Assert.Equal("1/3", UserInterface.Instance.LeftUpText);
        Assert.True(fruits[0] == null);
        // The Explosion template is itself tagged Boom, so the spawned copy is read as the second
        // match.
        Assert.Equal(new Vector3(1, 2, 3), GameObject.FindGameObjectsWithTag("Boom")[1].transform.position);

        collectioner.gameObject.SendMessage("OnCollisionEnter", new Collision(fruits[1]));
        Frames(1);
        Assert.Equal("2/3", UserInterface.Instance.LeftUpText);
        Assert.Equal(InterfaceMode.Game, UserInterface.Instance.Mode);
        // The last fruit brings the count to all three and switches the mode to Win.
        collectioner.gameObject.SendMessage("OnCollisionEnter", new Collision(fruits[2]));
        Frames(1);
        Assert.Equal(InterfaceMode.Win, UserInterface.Instance.Mode);
    }

    /// <summary>
    /// Builds a monster with the controller and animator that JumpClause drives, aimed at target.
    /// </summary>
    static JumpClause Monster(Transform target)
    {
        var monster = new GameObject("Monster");
        monster.AddComponent<CharacterController>();
        monster.AddComponent<Animator>();
        var jump = monster.AddComponent<JumpClause>();
        jump.target = target;
        return jump;
    }

    [Fact]
    public void TheMonsterWarnsThenLeapsAtTheTargetAndTheGameIsLost()
    {
        Add<UserInterface>();
        var target = new GameObject("Target").transform;
        target.position = new Vector3(30, 0, 0);
        var monster = Monster(target);
        // At 30 units the target is out of range and nothing sounds.
        Frames(1);
        Assert.Empty(AudioSource.played);

        target.position = new Vector3(15, 0, 0);
        // At 15 units the stressful sound plays once, then again 650 frames later.
        Frames(100);
        Assert.Equal(1, Played("stressful"));
        Frames(650);
        Assert.Equal(2, Played("stressful"));

        target.position = new Vector3(10, 0, 0);
        Frames(100);
        // At 10 units the near sound plays.
        Assert.Equal(1, Played("near"));

        target.position = new Vector3(4, 0, 0);
        // At 4 units the monster sets the Jump bool and turns its controller off for the leap.
        Frames(1);
        Assert.True(monster.GetComponent<Animator>().GetBool("Jump"));
        Assert.False(monster.ctrl.enabled);
        Frames(50);
        // The leap ends within 1 unit of the target with a scream, and the game is lost.
        Assert.True(monster.distance <= 1);
        Assert.Equal(1, Played("scream"));
        Assert.Equal(InterfaceMode.Loose, UserInterface.Instance.Mode);
    }

    [Fact]
    public void WithEndGameOffTheLeapDoesNotLoseTheGame()
    {
        Add<UserInterface>();
        var target = new GameObject("Target").transform;
        target.position = new Vector3(2, 0, 0);
        // With endGame false, the leap at 2 units leaves the mode at Game.
        Monster(target).endGame = false;
        Frames(50);
        Assert.Equal(InterfaceMode.Game, UserInterface.Instance.Mode);
    }

    [Fact]
    public void TheMonsterWandersInsideItsBoundsAndStaysPutWhenOff()
    {
        var monster = new GameObject("Monster");
        // Starting 3 units above the ground, the controller's Move drops it to y = 0.
        monster.transform.position = new Vector3(0, 3, 0);
        var ctrl = monster.AddComponent<CharacterController>();
        var wandering = monster.AddComponent<Wandering>();
        wandering.xMin = wandering.zMin = -2;
        wandering.xMax = wandering.zMax = 2;
        Frames(20);
        Assert.Equal(0f, monster.transform.position.y);

        // Over 1000 frames it stays inside the -2 to 2 bounds, with 0.1 of slack.
        for (int i = 0; i < 1000; i++)
        {
            Frames(1);
            var position = monster.transform.position;
            Assert.InRange(position.x, -2.1f, 2.1f);
            Assert.InRange(position.z, -2.1f, 2.1f);
        }
        // With the controller disabled, the monster does not move at all.
        ctrl.enabled = false;
        var stopped = monster.transform.position;
        Frames(50);
        Assert.Equal(stopped, monster.transform.position);
    }

    [Fact]
    public void TheMonsterTurnsTowardWhereItGoes()
    {
        var wandering = Add<Wandering>("Monster");
        wandering.gameObject.AddComponent<CharacterController>();
        // Bounds shrunk to the single point (10, 0) make it head toward positive x and face that
        // way.
        wandering.xMin = wandering.xMax = 10;
        wandering.zMin = wandering.zMax = 0;
        Frames(100);
        Assert.True((wandering.transform.rotation * new Vector3(0, 0, 1)).x > 0.95f);
    }

    [Fact]
    public void TheGameScreenShowsTheTextAndTheEnd()
    {
        // LeftUpText is drawn twice, shadow then text, and the second draw is the text at (10, 10)
        // anchored upper left.
        var ui = Add<UserInterface>();
        ui.LeftUpText = "2/5";
        Frames(1);
        var text = Drawn("2/5");
        Assert.Equal(2, text.Length);
        Assert.Equal(10f, text[1].Rect.x);
        Assert.Equal(10f, text[1].Rect.y);
        Assert.Equal(TextAnchor.UpperLeft, text[1].Style.alignment);
        Assert.Empty(Drawn("Win"));

        // Win and Loose each draw their own name over the full screen, with the text as the second
        // draw.
        foreach (var mode in new[] { InterfaceMode.Win, InterfaceMode.Loose })
        {
            ui.Mode = mode;
            Frames(1);
            Assert.Equal(Interface.FullScreen, Drawn(mode.ToString())[1].Rect);
        }
    }

    [Fact]
    public void TheLightFlickersWithASoundEachTime()
    {
        var lamp = new GameObject("Lamp");
        var light = lamp.AddComponent<Light>();
        var flashlight = lamp.AddComponent<Flashlight>();
        // Each frame compares the light before and after to count switches and off frames, and
        // every switch must play on-off exactly once.
        flashlight.frequencyOff = 1;
        int changes = 0, offFrames = 0;
        for (int i = 0; i < 500; i++)
        {
            var wasOn = light.enabled;
            Frames(1);
            changes += wasOn != light.enabled ? 1 : 0;
            offFrames += light.enabled ? 0 : 1;
        }
        Assert.True(changes >= 4);
        Assert.InRange(offFrames, 1, 499);
        Assert.Equal(changes, Played("on-off"));
    }
}
