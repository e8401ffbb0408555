// A plain stand-in of the host CAD program's plug-in API, not the real thing: only the members
// that src/ calls, written from those callers, so that the plug-in builds and runs here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CamBam.CAD;
using CamBam.Geom;
using CamBam.UI;

namespace CamBam
{
    public class ThisApplication
    {
        /// <summary>The host's main window.</summary>
        public static Form TopWindow;
    }
}

namespace CamBam.Geom
{
    public struct Point3F
    {
        public double X, Y;

        public Point3F(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public class Rect2F
    {
        public PointF P1, P2;

        /// <summary>True when both rectangles, each grown by the tolerance, share any point.</summary>
        public bool Overlaps(Rect2F other, double tolerance)
        {
            double t = 2 * tolerance;
            return P1.X <= other.P2.X + t && other.P1.X <= P2.X + t
                && P1.Y <= other.P2.Y + t && other.P1.Y <= P2.Y + t;
        }
    }
}

namespace CamBam.CAD
{
    public class CADFile
    {
        public List<Layer> Layers = new List<Layer>();
    }

    public class Layer
    {
        public bool Visible = true;
        public List<Entity> Entities = new List<Entity>();
    }

    public abstract class Entity
    {
        public abstract void GetExtents(ref PointF min, ref PointF max);

        public abstract void Paint(Graphics g, Pen pen, Func<PointF, Point> toScreen);
    }

    /// <summary>Straight lines through its points, in drawing units.</summary>
    public class Polyline : Entity
    {
        public PointF[] Points;

        public Polyline(params PointF[] points)
        {
            Points = points;
        }

        public override void GetExtents(ref PointF min, ref PointF max)
        {
            min = max = Points[0];
            foreach (PointF p in Points)
            {
                min = new PointF(Math.Min(min.X, p.X), Math.Min(min.Y, p.Y));
                max = new PointF(Math.Max(max.X, p.X), Math.Max(max.Y, p.Y));
            }
        }

        public override void Paint(Graphics g, Pen pen, Func<PointF, Point> toScreen)
        {
            g.DrawLines(pen, Array.ConvertAll(Points, p => toScreen(p)));
        }
    }
}

namespace CamBam.UI
{
    public class CamBamUI
    {
        public static CamBamUI MainUI = new CamBamUI();

        public ICADView ActiveView;
    }

    public interface ICADView
    {
        CADFile CADFile { get; }

        Point3F ScreenToDrawing(Point p);

        void Select(ICollection entities);

        void RefreshView();
    }

    /// <summary>The drawing view: shows the visible layers, the selected entities in red.</summary>
    public class DrawingView : Control, ICADView
    {
        public CADFile CADFile { get; } = new CADFile();

        /// <summary>Pixels per drawing unit; the drawing's origin is the view's lower left corner.</summary>
        public double Zoom = 20;

        public ArrayList Selected = new ArrayList();

        public DrawingView()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
        }

        public Point3F ScreenToDrawing(Point p)
        {
            return new Point3F(p.X / Zoom, (ClientSize.Height - p.Y) / Zoom);
        }

        private Point ToScreen(PointF p)
        {
            return new Point((int)(p.X * Zoom), ClientSize.Height - (int)(p.Y * Zoom));
        }

        public void Select(ICollection entities)
        {
            Selected = new ArrayList(entities);
        }

        public void RefreshView()
        {
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (Layer layer in CADFile.Layers)
            {
                if (!layer.Visible) continue;
                foreach (Entity ent in layer.Entities)
                {
                    ent.Paint(e.Graphics, Selected.Contains(ent) ? Pens.Red : Pens.Black, ToScreen);
                }
            }
        }
    }
}
