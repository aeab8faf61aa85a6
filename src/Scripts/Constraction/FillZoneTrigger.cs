/*
 * Tells the excavator's ScoopController whether its scoop is over the truck. During a TaskFill,
 * when the container's scoop enters or leaves the container's own zone while the player drives an
 * Excavator, scoopOverTruck is set to true or false.
 */
using UnityEngine;

namespace Constraction
{
    public class FillZoneTrigger : MonoBehaviour
    {
        MissionController missionController;
        PlayerController playerController;

        /// <summary>
        /// Controllers are looked up once here, so MainController.instance must exist before this
        /// object wakes.
        /// </summary>
        void Awake()
        {
            missionController = MainController.instance.GetController<MissionController>();
            playerController = MainController.instance.GetController<PlayerController>();
        }

        void OnTriggerEnter(Collider other)
        {
            if (missionController.currentMission.currentTask is TaskFill)
            {
                TaskFill task = missionController.currentMission.currentTask as TaskFill;
                // Comparing transforms means that other containers' zones, and colliders other
                // than this container's scoop, never change the flag.
                if (task.container.zone.transform.Equals(transform) &&
                    other.transform.Equals(task.container.scoop.transform) &&
                    playerController.currentCar.carType == CarType.Excavator)
                {
                        playerController.currentCar.GetComponent<ScoopController>().scoopOverTruck = true;
                }
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (missionController.currentMission.currentTask is TaskFill)
            {
                TaskFill task = missionController.currentMission.currentTask as TaskFill;
                if (task.container.zone.transform.Equals(transform) &&
                    other.transform.Equals(task.container.scoop.transform) &&
                    playerController.currentCar.carType == CarType.Excavator)
                {
                    playerController.currentCar.GetComponent<ScoopController>().scoopOverTruck = false;
                }
            }
        }
    }
}
