/*
 * Drop-off trigger for a TaskPlace, switched on by AttachZone once the container hangs on the
 * hook. A tagged collider entering detaches the container, snaps it to this zone's position and
 * rotation, progresses the task and hides the zone.
 */
using UnityEngine;
using Constraction;

namespace Constraction
{
    [RequireComponent(typeof(Collider))]
    public class PlaceZone : MonoBehaviour
    {
        public string tag;

        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag(tag) && MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskPlace)
            {
                TaskPlace task = MainController.instance.GetController<MissionController>().currentMission.currentTask as TaskPlace;

                task.container.transform.parent = null;
                task.container.transform.position = transform.position;
                task.container.transform.rotation = transform.rotation;

                MainController.instance.GetController<MissionController>().currentMission.currentTask.Progress();
                gameObject.SetActive(false);
            }
        }
    }
}
