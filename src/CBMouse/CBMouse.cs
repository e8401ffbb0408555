using System;
using System.Collections;
using System.Windows.Forms;
using CamBam.UI;
using CamBam.CAD;
using System.Drawing;
using CamBam.Geom;

namespace CBMouse
{
    public class CBMouse
    {
        /// <summary>
        /// Static fields are evaluated once, when the type is first used. MouseDown reads the active
        /// view again, and MouseUp the view and its file before it selects anything.
        /// </summary>
        public static ICADView view = CamBamUI.MainUI.ActiveView;
        public static CADFile myfile = view.CADFile;


        /// <summary>
        /// Hook up to the form and its controls.
        /// </summary>
        public void CB_Init()
        {

            // Hooking starts at the top window so that every control under it reports mouse and
            // key events here.
            HookControl(CamBam.ThisApplication.TopWindow);
        }

        /// <summary>
        /// Recursively hook up all controls, because we need
        /// to grab the mouse and key messages destined for the 
        /// drawing view control.
        /// </summary>
        private void HookControl(Control controlToHook)
        {
            controlToHook.MouseDown += new MouseEventHandler(controlToHook_MouseDown);
            controlToHook.MouseUp += new MouseEventHandler(controlToHook_MouseUp);
            controlToHook.MouseMove += new MouseEventHandler(controlToHook_MouseMove);
            controlToHook.KeyDown += new KeyEventHandler(controlToHook_KeyDown);
            controlToHook.KeyUp += new KeyEventHandler(controlToHook_KeyUp);


            // The recursion reaches nested children too. Controls added after this call are not
            // hooked.
            foreach (Control child in controlToHook.Controls)
            {
                HookControl(child);
            }

        }

        private static bool Modkey = false;

        private static void controlToHook_KeyDown(object sender, KeyEventArgs e)
        {
            // Only this key value sets the modifier flag.
            if (e.KeyCode == Keys.X)
            {
                Modkey = true;
            }


        }

        private static void controlToHook_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing any key clears the modifier, not just the one that set it.
            Modkey = false;
        }
        bool _mousedown = false;
        Point3F? endPoint = null;
        Point3F? startPoint = null;
        ArrayList entlist = new ArrayList();
        PointF extmin, extmax;

        /// <summary>
        /// Process MouseDown messages. A left button press on the drawing view
        /// while the modifier key is held starts the selection window.
        /// </summary>
        private void controlToHook_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && Modkey)
            {

                view = CamBamUI.MainUI.ActiveView;
                _mousedown = sender == view;
                startPoint = view.ScreenToDrawing(e.Location);
                endPoint = null;

            }
        }

        private void controlToHook_MouseMove(object sender, MouseEventArgs e)
        {
            // The end point only follows the cursor while the left button drag began with the
            // modifier held and the modifier is still down.
            if (_mousedown == true && Modkey == true && e.Button == MouseButtons.Left)
            {

                endPoint = view.ScreenToDrawing(e.Location);

            }
        }

        private void controlToHook_MouseUp(object sender, MouseEventArgs e)
        {
            _mousedown = false;

            // A click with no movement leaves endPoint null, so nothing is selected.
            if (e.Button == MouseButtons.Left && Modkey == true && startPoint != null && endPoint != null)
            {
                view = CamBamUI.MainUI.ActiveView;
                myfile = view.CADFile;


                // The corners are normalised so that P1 is the minimum and P2 the maximum. For
                // example, start (5,2) and end (1,7) give P1 (1,2) and P2 (5,7).
                float X1 = startPoint.Value.X < endPoint.Value.X ? (float)(startPoint.Value.X) : (float)(endPoint.Value.X);
                float Y1 = startPoint.Value.Y < endPoint.Value.Y ? (float)(startPoint.Value.Y) : (float)(endPoint.Value.Y);
                float X2 = startPoint.Value.X > endPoint.Value.X ? (float)(startPoint.Value.X) : (float)(endPoint.Value.X);
                float Y2 = startPoint.Value.Y > endPoint.Value.Y ? (float)(startPoint.Value.Y) : (float)(endPoint.Value.Y);
                Rect2F window = new Rect2F();
                Rect2F extents = new Rect2F();



                window.P1.X = X1;
                window.P1.Y = Y1;
                window.P2.X = X2;
                window.P2.Y = Y2;
                // The list is cleared before filling and again after Select, so no entity carries
                // over between drags.
                entlist.Clear();

                //select all entities overlapping with the window
                foreach (CamBam.CAD.Layer layer in myfile.Layers)
                {
                    if (layer.Visible)
                    {
                        foreach (CamBam.CAD.Entity ent in layer.Entities)
                        {

                            // The extents go into shared fields that are overwritten for each
                            // entity.
                            ent.GetExtents(ref extmin, ref extmax);
                            extents.P1.X = extmin.X;
                            extents.P1.Y = extmin.Y;
                            extents.P2.X = extmax.X;
                            extents.P2.Y = extmax.Y;
                            // A tolerance of zero means the bounds must truly overlap the window.
                            if (window.Overlaps(extents, 0d)) entlist.Add(ent);
                        }
                    }
                }
                CamBamUI.MainUI.ActiveView.Select(entlist);
                view.RefreshView();
                entlist.Clear();

                // These resets mean the next selection needs a fresh press, drag and modifier key
                // down.
                startPoint = null;
                endPoint = null;
                Modkey = false;

            }
        }


    }
}
