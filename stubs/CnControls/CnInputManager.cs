// Stand-in for the CnControls on-screen joystick asset: the axes that the joysticks (a device) now hold.
// The host moves a joystick with SetAxis; the game reads it with GetAxis.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }
    }
}
