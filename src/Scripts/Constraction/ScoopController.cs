using UnityEngine;

namespace Constraction
{
    // On the excavator: opening the scoop over the truck puts a load into the truck's container
    public class ScoopController : MonoBehaviour
    {
        public string scoopPartName = "Scoop";  // PartName of the scoop's MovingPart
        public bool scoopOverTruck;             // set by the truck's FillZoneTrigger

        bool wasOpen;

        void Update()
        {
            bool isOpen = VehicleController.movingPartStates.ContainsKey(scoopPartName) && VehicleController.movingPartStates[scoopPartName];
            if (isOpen && !wasOpen && scoopOverTruck)
            {
                Task task = MainController.instance.GetController<MissionController>().currentMission.currentTask;
                if (task is TaskFill)
                {
                    (task as TaskFill).container.TurnOnNext();
                }
            }
            wasOpen = isOpen;
        }
    }
}
