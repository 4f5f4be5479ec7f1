/*
 * Drives touch controls through a TouchController on an 800 by 480 screen: each test sets the
 * touches, runs frames, then checks what the controls output and draw. Touches count from the
 * bottom left, but drawn rects use GUI coordinates from the top left, so a touch at y 220 is GUI y
 * 260. Controlled puts the controller and one control of the asked type on the same host, with
 * that control as the only entry in Controls.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ControlTests : Scene
{
    /// <summary>
    /// Returns the control so a test can set its fields before the first frame runs.
    /// </summary>
    static T Controlled<T>() where T : Control
    {
        var host = new GameObject("TouchController");
        var controller = host.AddComponent<TouchController>();
        var control = host.AddComponent<T>();
        controller.Controls = new Control[] { control };
        return control;
    }

    [Fact]
    public void ATouchGoesToTheFirstControlHoldingItUntilItEndsOrIsCancelled()
    {
        var host = new GameObject("TouchController");
        var controller = host.AddComponent<TouchController>();
        var view = host.AddComponent<DeltaView>();
        view.state = Control.State.World;
        view.priority = Control.Priority.High;
        var action = host.AddComponent<ActionControl>();
        // With 60 pixel buttons this is GUI rect (400, 240, 60, 60). The touch at (420, 220) is
        // GUI (420, 260), inside it, so the action control takes the touch even though the world
        // view is listed first with high priority.
        action.relativeControlRect = new Rect(0.5f, 0.5f, 1, 1);
        var pause = host.AddComponent<PauseControl>();
        controller.Controls = new Control[] { view, action, pause };

        Touches(Finger(1, 420, 220, TouchPhase.Began));
        Frames(1);
        Assert.True(action.hasTouches);
        Assert.False(view.hasTouches);
        // Moving well outside the button still leaves the touch with the action control, because
        // the same finger id keeps it until Ended.
        Touches(Finger(1, 100, 100, TouchPhase.Moved));
        Frames(1);
        Assert.True(action.hasTouches);
        Touches(Finger(1, 100, 100, TouchPhase.Ended));
        Frames(1);
        Assert.False(action.hasTouches);

        // GUI y 40 in the top-right corner, where the pause control answers before the world-state
        // view.
        Touches(Finger(2, 760, 440, TouchPhase.Began));
        Frames(1);
        Assert.True(pause.hasTouches);
        Assert.False(view.hasTouches);
        // Canceled releases the touch just as Ended does.
        Touches(Finger(2, 760, 440, TouchPhase.Canceled));
        Frames(1);
        Assert.False(pause.hasTouches);
    }

    [Fact]
    public void ControlsSortControlStateFirstThenHighMiddleLow()
    {
        // Each new control goes to the front, so order ends as Control High, Middle, Low, then
        // World High, Middle, Low. The comparer must produce that order from the reversed list.
        var order = new List<Control>();
        foreach (var state in new[] { Control.State.World, Control.State.Control })
        {
            foreach (var priority in new[] { Control.Priority.Low, Control.Priority.Middle, Control.Priority.High })
            {
                var control = Add<ControlExample>();
                control.state = state;
                control.priority = priority;
                order.Insert(0, control);
            }
        }
        var sorted = new List<Control>(order);
        sorted.Reverse();
        sorted.Sort(new Control.ControlComparer());
        Assert.Equal(order, sorted);
    }

    [Fact]
    public void TheJoystickGivesTheOffsetOverItsRadiusClampedAndDrawsItsTexture()
    {
        var joystick = Controlled<JoystickControl>();
        // The centre is at (400, 240) and the radius is 0.1 of the 480 pixel height, 48 pixels,
        // which also gives the drawn 96 by 96 square from (352, 192).
        joystick.initCenter = new Vector2(0.5f, 0.5f);
        joystick.initRadius = 0.1f;
        joystick.drawTexture = true;
        joystick.joyTexture = new Texture2D(1, 1) { name = "joy" };

        Touches(Finger(0, 430, 240, TouchPhase.Began));
        Frames(1);
        // A touch 30 pixels right of the centre gives 30 / 48 = 0.625.
        Assert.Equal(0.625f, joystick.outPosition.x, 4);
        Assert.Equal(0f, joystick.outPosition.y, 4);
        Assert.Equal(new Rect(352, 192, 96, 96), Drawn("joy")[0].Rect);

        Touches(Finger(0, 730, 0, TouchPhase.Moved));
        Frames(1);
        // The offset (330, -240) exceeds the radius on both axes, and each axis is clamped on its
        // own, giving (1, -1) rather than a unit vector.
        Assert.Equal(new Vector2(1, -1), joystick.outPosition);

        // With no touches the output falls back to zero.
        Touches();
        Frames(1);
        Assert.Equal(Vector2.zero, joystick.outPosition);
    }

    [Fact]
    public void OneFingerPansAndTwoFingersPinch()
    {
        var screen = Controlled<ScreenControl>();
        // sense scales the pan, so the delta (5, -3) becomes (10, -6).
        screen.sense = 2;

        Touches(Finger(0, 300, 240, TouchPhase.Began));
        Frames(1);
        Touches(Finger(0, 300, 240, TouchPhase.Moved, 5, -3));
        Frames(1);
        Assert.Equal(new Vector2(10, -6), screen.outDeltaPos);
        Assert.False(screen.isPinching);

        // A second finger starts a pinch with zero change on its first frame.
        Touches(Finger(0, 300, 240, TouchPhase.Stationary), Finger(1, 500, 240, TouchPhase.Began));
        Frames(1);
        Assert.True(screen.isPinching);
        Assert.Equal(0f, screen.outDeltaPinch);

        // The fingers spread from 200 to 220 pixels apart, which reads as a pinch of 0.1, and
        // while pinching the pan output is zero.
        Touches(Finger(0, 290, 240, TouchPhase.Moved), Finger(1, 510, 240, TouchPhase.Moved));
        Frames(1);
        Assert.Equal(0.1f, screen.outDeltaPinch, 4);
        Assert.Equal(Vector2.zero, screen.outDeltaPos);

        Touches();
        Frames(1);
        Assert.False(screen.isPinching);
        Assert.Equal(0f, screen.outDeltaPinch);
    }

    [Fact]
    public void TheDragViewFollowsTheFirstTouch()
    {
        var view = Controlled<DeltaView>();
        // The first frame's delta (8, 4) times sense 0.5 gives (4, 2).
        view.sense = 0.5f;

        Touches(Finger(0, 100, 100, TouchPhase.Began, 8, 4));
        Frames(1);
        Assert.Equal(new Vector2(4, 2), view.outDelta);

        Touches();
        Frames(1);
        Assert.Equal(Vector2.zero, view.outDelta);
    }

    [Fact]
    public void InTheEditorTheAxesStandInForTouches()
    {
        // With isEditor set, the joystick reads Horizontal and Vertical, the pan and the drag view
        // both read Mouse X and Y, and a non-zero scroll wheel counts as a pinch.
        Application.isEditor = true;
        var joystick = Controlled<JoystickControl>();
        var screen = Controlled<ScreenControl>();
        var view = Controlled<DeltaView>();
        Input.axes["Horizontal"] = 0.3f;
        Input.axes["Vertical"] = -0.2f;
        Input.axes["Mouse X"] = 4;
        Input.axes["Mouse Y"] = -1;
        Input.axes["Mouse ScrollWheel"] = 0.5f;
        Frames(1);

        Assert.Equal(new Vector2(0.3f, -0.2f), joystick.outPosition);
        Assert.Equal(new Vector2(4, -1), screen.outDeltaPos);
        Assert.Equal(new Vector2(4, -1), view.outDelta);
        Assert.True(screen.isPinching);
        Assert.Equal(0.5f, screen.outDeltaPinch);

        Input.axes["Mouse ScrollWheel"] = 0;
        Frames(1);
        Assert.False(screen.isPinching);
    }

    [Fact]
    public void TheActionButtonIsOnWhileAFingerIsOnIt()
    {
        var action = Controlled<ActionControl>();
        // x 0.1 of 800 is 80 and y 0.5 of 480 is 240, while width 2 and height 1 in 60 pixel
        // buttons give 120 by 60. The touch (100, 200) is GUI (100, 280), inside it.
        action.relativeControlRect = new Rect(0.1f, 0.5f, 2, 1);
        action.drawTexture = true;
        action.aTexture = new Texture2D(1, 1) { name = "fire" };

        Touches(Finger(0, 100, 200, TouchPhase.Began));
        Frames(1);
        Assert.True(action.outAction);
        Assert.Equal(new Rect(80, 240, 120, 60), Drawn("fire")[0].Rect);

        Touches(Finger(0, 100, 200, TouchPhase.Ended));
        Frames(1);
        Assert.False(action.outAction);
    }

    [Fact]
    public void DraggingTheWheelTurnsItAndLettingGoEasesItBack()
    {
        UseResources("banner.txt", "true");
        SteeringWheel.Angle = 0;
        var wheel = Add<SteeringWheel>();
        wheel.texture = new Texture2D(1, 1) { name = "wheel" };

        // Dragging up on the left of the centre turns the wheel to 10 degrees, and the drawn
        // rotation uses the same angle and keeps the centre (400, 300) fixed.
        Touches(Finger(0, 350, 100, TouchPhase.Moved, 0, 10));
        Frames(1);
        Assert.Equal(10f, SteeringWheel.Angle);
        var drawn = Drawn("wheel")[0];
        Assert.Equal(10f, drawn.Angle, 3);
        // The wheel sits above the 75 high banner: GUI y 210 to 390, touch y 90 to 270.
        var center = new System.Numerics.Vector2(400, 300);
        Assert.True((System.Numerics.Vector2.Transform(center, drawn.Matrix) - center).Length() < 1e-3f);

        // The same drag on the right of the centre turns it the other way, back to 0.
        Touches(Finger(0, 450, 100, TouchPhase.Moved, 0, 10));
        Frames(1);
        Assert.Equal(0f, SteeringWheel.Angle);
        // Touch y 200 is GUI y 280, above the centre, so a drag to the right turns it by 10 again.
        Touches(Finger(0, 400, 200, TouchPhase.Moved, 10, 0));
        Frames(1);
        Assert.Equal(10f, SteeringWheel.Angle);
        // Touch y 280 is GUI y 200, outside the wheel's 210 to 390, so the angle stays.
        Touches(Finger(0, 400, 280, TouchPhase.Moved, 10, 0));
        Frames(1);
        Assert.Equal(10f, SteeringWheel.Angle);

        // At 715 the drag of 10 is not applied at all, not even in part.
        SteeringWheel.Angle = 715;
        Touches(Finger(0, 350, 100, TouchPhase.Moved, 0, 10));
        Frames(1);
        Assert.Equal(715f, SteeringWheel.Angle);
        SteeringWheel.Angle = 90;

        // Once released, the wheel eases back toward zero, from 90 to 88.2 after one frame.
        Touches();
        Frames(1);
        Assert.Equal(88.2f, SteeringWheel.Angle, 3);
    }
}
