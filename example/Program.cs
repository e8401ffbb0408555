// Does the host program's part: builds the main window with a drawing view and a small drawing,
// hands the plug-in the UI, and runs the window.
using System.Drawing;
using System.Windows.Forms;
using CamBam;
using CamBam.CAD;
using CamBam.UI;
using ThisPlugin;

static class Program
{
    static void Main()
    {
        DrawingView view = new DrawingView { Dock = DockStyle.Fill };
        Layer shapes = new Layer(), hidden = new Layer { Visible = false };
        shapes.Entities.Add(new Polyline(new PointF(2, 2), new PointF(6, 2), new PointF(6, 5), new PointF(2, 5), new PointF(2, 2)));
        shapes.Entities.Add(new Polyline(new PointF(7, 3), new PointF(10, 6)));
        shapes.Entities.Add(new Polyline(new PointF(12, 2), new PointF(14, 8), new PointF(16, 2)));
        shapes.Entities.Add(new Polyline(new PointF(20, 12), new PointF(26, 12), new PointF(23, 16), new PointF(20, 12)));
        hidden.Entities.Add(new Polyline(new PointF(8, 8), new PointF(11, 10)));
        view.CADFile.Layers.Add(shapes);
        view.CADFile.Layers.Add(hidden);

        ThisApplication.TopWindow = new Form { Text = "Crossing window", ClientSize = new Size(600, 400) };
        ThisApplication.TopWindow.Controls.Add(view);
        CamBamUI.MainUI.ActiveView = view;
        crossing_window.InitPlugin(CamBamUI.MainUI);
        Application.Run(ThisApplication.TopWindow);
    }
}
