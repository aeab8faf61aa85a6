/*
 * Unloads the truck for a TaskUnloading; Init caches the current task, the player's car and its
 * VehicleController. A tick can start in Update only when a TrackTag collider is inside, the car
 * is a Track in WORKMODE, and movingPartStates has a "Track" entry set to false. Under those
 * conditions Update starts one-second ticks that count timeLeft down. At zero the task progresses,
 * gameObjectsToOn are shown, the zone leaves the task's list, its container is emptied and the
 * zone turns off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Constraction
{
    public class UnloadingZone : MonoBehaviour
    {
        public float timeLeft;
        public List<Transform> gameObjectsToOn;
        public string TrackTag;

        public EmptyContainer container;

        [SerializeField]
        bool isInside;
        /// <summary>
        /// Lock that lets only one tick run at a time.
        /// </summary>
        bool cr_is_ready = true;
        Task currentTask;
        Vehicle currentCar;
        VehicleController carController;

        public void Init()
        {
            currentTask = MainController.instance.GetController<MissionController>().currentMission.currentTask;
            currentCar = MainController.instance.GetController<PlayerController>().currentCar;
            // TaskUnloading.Init calls this; until then currentTask is null and Update starts
            // nothing.
            carController = currentCar.GetComponent<VehicleController>();
        }

    

        void Update()
        {
            if(cr_is_ready && isInside && currentTask != null && 
                currentTask is TaskUnloading && (currentTask as TaskUnloading).unloadingZones.Contains(this) && 
                currentCar.carType == CarType.Track && currentCar.currentDriveMode == ScreenControl.DrivingMode.WORKMODE && 
                carController != null && VehicleController.movingPartStates.ContainsKey("Track") && 
                !VehicleController.movingPartStates["Track"])
            {
                StartCoroutine(cr_Progress());
            }
        }

        void OnTriggerEnter (Collider other)
        {
            if(other.CompareTag(TrackTag))
            {
                isInside = true;
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (other.CompareTag(TrackTag))
            {
                isInside = false;
            }
        }

        IEnumerator cr_Progress()
        {
            cr_is_ready = false;

            yield return new WaitForSeconds(1.0f);

            // The conditions are not rechecked after the wait; timeLeft 3 needs three ticks.
            timeLeft--;

            if (timeLeft <= 0)
            {
                currentTask.Progress();

                if(gameObjectsToOn.Count > 0)
                {
                    foreach(Transform g in gameObjectsToOn)
                    {
                        g.gameObject.SetActive(true);
                    }
                }

                (currentTask as TaskUnloading).unloadingZones.Remove(this);

                container.Empty();

                gameObject.SetActive(false);
            }

            cr_is_ready = true;
        }
    }
}
