/*
 * Shows one of two control groups, drive or work: SetMode activates the one matching the mode and
 * deactivates the other.
 */
using UnityEngine;

namespace Constraction
{
    // The vehicle control screen; its mode button calls PlayerController.SwitchCarWorkingMode
    public class ScreenControl : GUIScreen
    {
        public enum DrivingMode
        {
            DRIVEMODE,
            WORKMODE
        }

        public GameObject driveControls;
        public GameObject workControls;

        public void SetMode(DrivingMode mode)
        {
            driveControls.SetActive(mode == DrivingMode.DRIVEMODE);
            workControls.SetActive(mode == DrivingMode.WORKMODE);
        }
    }
}
