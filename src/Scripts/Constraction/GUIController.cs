/*
 * Holds the GUI screens and shows them by type: showScreen<T> activates each listed screen of type
 * T and deactivates the rest, and FindScreen<T> gives the first match or null. The mode overload
 * shows the control screen and sets its mode.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Constraction
{
    public class GUIController : Controller
    {
        public List<GUIScreen> screens;

        public void showScreen<T>() where T : GUIScreen
        {
            foreach (GUIScreen screen in screens)
            {
                screen.gameObject.SetActive(screen is T);
            }
        }

        public GUIScreen FindScreen<T>() where T : GUIScreen
        {
            return screens.Find(s => s is T);
        }

        // the control screen with the controls of the car's mode
        public void showScreen(CarType carType, ScreenControl.DrivingMode mode)
        {
            showScreen<ScreenControl>();
            (FindScreen<ScreenControl>() as ScreenControl).SetMode(mode);
        }
    }
}
