/*
 * Counts rocks pushed into this trigger for a TaskMoveInside. Each listed rock with rockTag leaves
 * the task's list, so it counts once, and minAmount drops by one. When minAmount reaches zero, the
 * single Progress call that TaskMoveInside.Init allows finishes the task.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Serialization;

namespace Constraction
{
    public class EnterMoveZone : MonoBehaviour
    {
        [FormerlySerializedAs("tagBiba")]
        public string rockTag;

        public void OnTriggerEnter(Collider collider)
        {
            Task task = MainController.instance.GetController<MissionController>().currentMission.currentTask;
            Debug.Log(1);
            if(task is TaskMoveInside)
            {
                TaskMoveInside moveInside = task as TaskMoveInside;
                Debug.Log(2);
                if(moveInside.rocks.Contains(collider.transform) &&  collider.CompareTag(rockTag))
                {
                    Debug.Log(3);
                    moveInside.rocks.Remove(collider.transform);
                    moveInside.minAmount--;

                    if(moveInside.minAmount == 0)
                    {
                        Debug.Log(4);
                        task.Progress();
                    }
                }
            }
        }
    }
}
