/*
 * MyPlugin hooks its CBMouse into the main window and every child control.
 */
using CBMouse;

namespace ThisPlugin
{
    public class myclass
    {

        CBMouse.CBMouse MyMouse = new CBMouse.CBMouse();

        public void MyPlugin()
        {
            MyMouse.CB_Init();
        }

    }
}
