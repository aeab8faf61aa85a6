/*
 * Per-vehicle data PlayerController reads: type, drive mode, camera target.
 */
using UnityEngine;
namespace Constraction
{
    public class Vehicle : MonoBehaviour
    {
        public CarType carType;
        public ScreenControl.DrivingMode currentDriveMode;
        public Transform cameraTarget;
    }
}
