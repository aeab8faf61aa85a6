/*
 * Spawns and switches the player's vehicle among a fixed list, points the RCC camera scripts at
 * it, and asks GUIController for the screen matching the car's type and drive mode. SpawnCar acts
 * on whatever currentCar holds, so that field has to be chosen first, for instance from the result
 * of FindCarByType.
 */
using System.Collections.Generic;
using UnityEngine;
using CnControls;
namespace Constraction
{
    public class PlayerController : Controller
    {
        public List<Vehicle> cars;
        public Vehicle currentCar;
        public void SpawnCar(Transform position)
        {
            // Every listed car is hidden first, so only currentCar is active afterwards; it is
            // activated even if it is not in cars.
            foreach (var item in cars)
            {
                item.gameObject.SetActive(false);
            }
            currentCar.gameObject.SetActive(true);
            currentCar.transform.position = position.position;
            currentCar.transform.rotation = position.rotation;
            Debug.Log("Car angles: " + currentCar.transform.localEulerAngles);
            Debug.Log("Position angles: " + position.localEulerAngles);
            Debug.Log("Car position: " + currentCar.transform.position);
            Debug.Log("Point pos: " + position.position);
            // The camera follows cameraTarget when set and the car's own transform otherwise;
            // Camera.main needs both RCCCarCamera and RCCCameraOrbit components.
            if (currentCar.cameraTarget == null)
            {
                Camera.main.GetComponent<RCCCarCamera>().playerCar = currentCar.transform;
                Camera.main.GetComponent<RCCCameraOrbit>().target = currentCar.transform;
            }
            else
            {
                Camera.main.GetComponent<RCCCarCamera>().playerCar = currentCar.cameraTarget;
                Camera.main.GetComponent<RCCCameraOrbit>().target = currentCar.cameraTarget;

            }
            MainController.instance.GetController<GUIController>().showScreen(currentCar.carType, currentCar.currentDriveMode);
            // Only these three types set the excavator flag; nothing here clears it for other
            // types.
            if (currentCar.carType == CarType.Excavator || currentCar.carType == CarType.ExcavatorQuarry || currentCar.carType == CarType.PileDriver)
            {
                currentCar.GetComponent<RCCCarControllerV2>().excavator = true;
            }
        }

        public void SwitchCarWorkingMode()
        {
            // Toggles between the two modes; any other mode is left as is, but the screen is still
            // refreshed.
            switch (currentCar.currentDriveMode)
            {
                case ScreenControl.DrivingMode.DRIVEMODE:
                    currentCar.currentDriveMode = ScreenControl.DrivingMode.WORKMODE;
                    break;
                case ScreenControl.DrivingMode.WORKMODE:
                    currentCar.currentDriveMode = ScreenControl.DrivingMode.DRIVEMODE;
                    break;
                default:
                    break;
            }
            MainController.instance.GetController<GUIController>().showScreen(currentCar.carType, currentCar.currentDriveMode);
        }

        public void CarsBeheivor()
        {
            var crane = currentCar.GetComponent<CraneController>();
            if (currentCar.currentDriveMode == ScreenControl.DrivingMode.DRIVEMODE)
            {
                if (currentCar.carType == CarType.AutoCraneWithSphere)
                {
                }
            }
            else if (currentCar.currentDriveMode == ScreenControl.DrivingMode.WORKMODE)
            {

                if (currentCar.carType == CarType.AutoCraneWithSphere)
                {
                }
            }
        }

        public Vehicle FindCarByType(CarType carType)
        {
            // Returns the first car in list order with the given type, or null when none matches.
            foreach (var item in cars)
            {
                if (item.carType.Equals(carType))
                {
                    return item;
                }
            }
            return null;
        }
    }
}
