/*
 * Waits for the main window's Load event before creating a myclass and calling MyPlugin to start
 * the selection window.
 */
using CamBam.UI;
using CBMouse;
using System;

namespace ThisPlugin
{
	public class crossing_window
    {
	    public static void InitPlugin(CamBamUI ui)
	    {
		    CamBam.ThisApplication.TopWindow.Load += new System.EventHandler(TopWindow_Load);
		}
		
        private static void TopWindow_Load(object sender, EventArgs e)
		{
            myclass plugin = new myclass();
            plugin.MyPlugin();
        }
    }
}
