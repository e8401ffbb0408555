/*
 * Drives the crossing-window plug-in through the drawing view's input handlers and checks which
 * entities end up in the view's selection. The static constructor builds one shared view with a
 * shown and a hidden layer, makes it the active view in a shown top window and initialises the
 * plug-in once. Each test therefore resets the selection before its own key and mouse sequence.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CamBam;
using CamBam.CAD;
using CamBam.UI;
using ThisPlugin;
using Xunit;

public class CrossingWindowTests
{
    // The host is set up once: the plug-in's statics and drag state live on in the test process.
    static readonly DrawingView View = new DrawingView { Size = new Size(600, 400) };
    static readonly Entity Box = new Polyline(new PointF(2, 2), new PointF(6, 5));
    static readonly Entity Line = new Polyline(new PointF(7, 3), new PointF(10, 6));
    static readonly Entity Tall = new Polyline(new PointF(12, 0), new PointF(16, 8));
    static readonly Entity Far = new Polyline(new PointF(20, 12), new PointF(26, 16));
    static readonly Entity Hidden = new Polyline(new PointF(8, 4), new PointF(9, 5));

    // (130, 250) to (280, 330) in pixels spans x 6.5 to 14, y 3.5 to 7.5 in drawing units.
    static readonly Point Start = new Point(130, 250), End = new Point(280, 330);

    static CrossingWindowTests()
    {
        Layer shown = new Layer(), hidden = new Layer { Visible = false };
        shown.Entities.AddRange(new[] { Box, Line, Tall, Far });
        hidden.Entities.Add(Hidden);
        View.CADFile.Layers.AddRange(new[] { shown, hidden });
        ThisApplication.TopWindow = new Form();
        ThisApplication.TopWindow.Controls.Add(View);
        CamBamUI.MainUI.ActiveView = View;
        crossing_window.InitPlugin(CamBamUI.MainUI);
        ThisApplication.TopWindow.Show();
    }

    static void Raise(string method, EventArgs e)
    {
        // The On... handlers are protected, so they are invoked by reflection; the call still
        // dispatches to the view's overrides.
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(View, new object[] { e });
    }

    static void Mouse(string method, Point p)
    {
        Raise(method, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
    }

    static void Key(string method)
    {
        Raise(method, new KeyEventArgs(Keys.X));
    }

    [Fact]
    public void DragWithXHeldSelectsOverlappingEntitiesOfVisibleLayers()
    {
        View.Selected = new ArrayList();
        Key("OnKeyDown");
        Mouse("OnMouseDown", Start);
        Mouse("OnMouseMove", End);
        Mouse("OnMouseUp", End);
        Key("OnKeyUp");
        // Box ends at x 6 and Far starts at x 20, so both lie outside the window x 6.5 to 14.
        // Hidden overlaps the window but its layer is invisible. The expected order follows the
        // shown layer's entity order.
        Assert.Equal(new[] { Line, Tall }, View.Selected.ToArray());
    }

    [Fact]
    public void NothingIsSelectedWithoutXHeldAndDragged()
    {
        View.Selected = new ArrayList();
        // Releasing first means X is not held when this drag starts, whatever an earlier test left
        // behind.
        Key("OnKeyUp");
        Mouse("OnMouseDown", Start);
        Mouse("OnMouseMove", End);
        Mouse("OnMouseUp", End);
        Assert.Empty(View.Selected);

        // A key released before the button.
        Key("OnKeyDown");
        Mouse("OnMouseDown", Start);
        Mouse("OnMouseMove", End);
        Key("OnKeyUp");
        Mouse("OnMouseUp", End);
        Assert.Empty(View.Selected);

        // A click with no drag, right after the drag above was dropped.
        Key("OnKeyDown");
        Mouse("OnMouseDown", Start);
        Mouse("OnMouseUp", Start);
        Key("OnKeyUp");
        Assert.Empty(View.Selected);
    }
}
