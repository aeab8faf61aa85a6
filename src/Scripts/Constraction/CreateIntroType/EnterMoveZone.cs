using UnityEngine;
using System.Collections.Generic;

namespace Constraction
{
    public class EnterMoveZone : MonoBehaviour
    {
        public string tagBiba;

        public void OnTriggerEnter(Collider collider)
        {
            Task task = MainController.instance.GetController<MissionController>().currentMission.currentTask;
            Debug.Log(1);
            if(task is TaskMoveInside)
            {
                TaskMoveInside task2 = task as TaskMoveInside;
                Debug.Log(2);
                if(task2.rocks.Contains(collider.transform) &&  collider.CompareTag(tagBiba))
                {
                    Debug.Log(3);
                    task2.rocks.Remove(collider.transform);
                    task2.minAmount--;

                    if(task2.minAmount == 0)
                    {
                        Debug.Log(4);
                        task.Progress();
                    }
                }
            }
        }
    }
}
