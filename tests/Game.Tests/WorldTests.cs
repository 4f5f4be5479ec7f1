using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Scene
{
    static SplineMove Arc(int spheres)
    {
        var arc = Add<SplineMove>("Arc");
        arc.target = new GameObject("Target").transform;
        arc.target.position = new Vector3(10, 0, 0);
        arc.SpheresCount = spheres;
        arc.spherePrefab = new GameObject("Sphere") { tag = "Sphere" };
        return arc;
    }

    static Transform[] Spheres()
    {
        // The prefab made in Arc carries the same tag and is created before any sphere, so the
        // first object found is skipped to leave only the spawned spheres.
        return GameObject.FindGameObjectsWithTag("Sphere").Skip(1).Select(s => s.transform).ToArray();
    }

    [Fact]
    public void TheArcRisesHalfItsSpanAndThePreviewLiesOnIt()
    {
        var arc = Arc(15);
        Frames(1);
        arc.HidePreview();
        // A span of 10 gives a midpoint height of 2.5, whichever axis the target lies along.
        Assert.Equal(new Vector3(5, 2.5f, 0), arc.curve.GetPoint(0.5f));

        arc.target.position = new Vector3(0, 0, 10);
        Frames(1);
        Assert.Equal(new Vector3(0, 2.5f, 5), arc.curve.GetPoint(0.5f));

        arc.ShowPreview();
        arc.target.position = new Vector3(10, 0, 10);
        Frames(1);
        var spheres = Spheres();
        Assert.Equal(15, spheres.Length);
        for (int i = 0; i < spheres.Length; i++)
        {
            // Sphere i sits at parameter i/15, so the first is at the start and the last at 14/15,
            // short of the target.
            Assert.Equal(arc.curve.GetPoint(i / 15f), spheres[i].position);
        }

        arc.HidePreview();
        // Hiding parks the same sphere objects far away at -9999 on every axis rather than
        // removing them.
        Assert.All(spheres, s => Assert.Equal(new Vector3(-9999, -9999, -9999), s.position));
    }

    [Fact]
    public void LoadingALevelTakesTheNextIndexAndLevelFiveUsesFortySpheres()
    {
        // The ten frames make time since load non-zero, so the check below shows that loading
        // resets it to 0.
        Frames(10);
        LevelLoader.LoadLevel(4);
        Assert.Equal(5, Application.loadedLevel);
        Assert.Equal(0f, Time.timeSinceLevelLoad);

        var arc = Arc(5);
        arc.displayPreview = true;
        Frames(1);
        // On level 5 the arc's own count of 5 is replaced by 40 after one frame.
        Assert.Equal(40, arc.SpheresCount);
        Assert.Equal(40, Spheres().Length);
        arc.target.position = new Vector3(0, 0, 10);
        Frames(1);
        // With 40 spheres, sphere 20 sits at parameter 20/40 = 0.5, the curve's midpoint.
        Assert.Equal(arc.curve.GetPoint(0.5f), Spheres()[20].position);
    }

    [Fact]
    public void AnObjectGoesOnceItsLifetimeHasPassed()
    {
        var destroyer = Add<LifetimeDestroyer>();
        destroyer.LifeTime = 1;
        // The object is still there after 45 frames and gone after 55, pinning the lifetime from
        // both sides.
        Frames(45);
        Assert.True(destroyer.gameObject != null);
        Frames(10);
        Assert.True(destroyer.gameObject == null);
    }

    [Fact]
    public void RotatorsSpinInPlaceOrAboutTheBoundsCentreAndOrbiters()
    {
        var pivot = Add<RotatorScript>();
        pivot.Speed = 90;
        pivot.transform.position = new Vector3(1, 0, 0);
        var centred = Add<RotatorScript>();
        centred.Speed = 90;
        centred.BoundsCenterMode = true;
        centred.gameObject.AddComponent<Renderer>().localBounds = new Bounds { center = new Vector3(1, 0, 0) };
        var orbiter = Add<RotateAroundScript>();
        orbiter.Speed = 90;
        orbiter.RotatePoint = new GameObject("Centre").transform;
        orbiter.transform.position = new Vector3(2, 0, 0);
        // The 50 frames give a quarter turn at Speed 90: forward (0,0,1) turns towards x = 1, the
        // centred rotator swings about its bounds centre (1,0,0) so its origin moves to (1,0,1),
        // and the orbiter at (2,0,0) ends at (0,0,-2).
        Frames(50);

        Assert.Equal(new Vector3(1, 0, 0), pivot.transform.position);
        var forward = pivot.transform.rotation * new Vector3(0, 0, 1);
        Assert.Equal(1f, forward.x, 3);
        Assert.Equal(new Vector3(1, 0, 1), centred.transform.position);
        Assert.Equal(new Vector3(1, 0, 0), centred.renderer.bounds.center);
        Assert.Equal(new Vector3(0, 0, -2), orbiter.transform.position);
    }

    [Fact]
    public void WaterScrollsItsTextureEachFixedUpdate()
    {
        var water = Add<WaterSimpleScript>();
        water.gameObject.AddComponent<Renderer>();
        water.offestValue = new Vector2(0.1f, 0.05f);
        Frames(3);
        // Three frames add the offset three times: 3 × (0.1, 0.05) = (0.3, 0.15).
        Assert.Equal(new Vector2(0.3f, 0.15f), water.renderer.material.mainTextureOffset);
    }

    [Fact]
    public void RandomPicksAreAlwaysAmongTheItems()
    {
        var objects = new[] { new GameObject("a"), new GameObject("b"), new GameObject("c") };
        var factory = new RandomFactory { Objects = objects };
        Assert.Same(objects[1], factory.Get(1));
        // Get returns null for an index outside 0 to 2 instead of throwing.
        Assert.Null(factory.Get(3));
        Assert.Null(factory.Get(-1));
        var numbers = new List<int> { 4, 5 };
        for (int i = 0; i < 50; i++)
        {
            Assert.Contains(factory.GetRandom(), objects);
            Assert.Contains(objects.Rnd(), objects);
            Assert.Contains(numbers.Rnd(), numbers);
        }
    }

    [Fact]
    public void XmlPathsWalkListsByIndex()
    {
        var items = new XMLNodeList();
        var first = new XMLNode { { "name", "first" } };
        var second = new XMLNode { { "name", "second" } };
        items.Push(first);
        // Push returns the list's new count.
        Assert.Equal(2, items.Push(second));
        var root = new XMLNode { { "items", items } };

        Assert.Equal("second", root.GetValue("items>1>name"));
        Assert.Same(first, root.GetNode("items>0"));
        Assert.Same(items, root.GetNodeList("items"));

        var third = new XMLNode();
        items.Push(third);
        // Pop hands back the last item pushed, which brings the count back to 2.
        Assert.Same(third, items.Pop());
        Assert.Equal(2, items.Count);
    }
}
