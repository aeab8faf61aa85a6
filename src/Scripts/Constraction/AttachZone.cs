/*
 * When a collider tagged HookTag enters this zone during a TaskPlace whose container uses this
 * zone, the zone hides itself, switches on the task's PlaceZone and hangs the container on the
 * hook.
 */
using UnityEngine;

namespace Constraction
{
    public class AttachZone : MonoBehaviour
    {
        public string HookTag;

        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag(HookTag) && MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskPlace)
            {
                TaskPlace task = MainController.instance.GetController<MissionController>().currentMission.currentTask as TaskPlace;

                if (task.container.attach == this)
                {
                    task.container.attach.gameObject.SetActive(false);
                    task.zone.gameObject.SetActive(true);
                    task.SetHookAsParent(other.transform);
                }
            }
        }
    }
}
