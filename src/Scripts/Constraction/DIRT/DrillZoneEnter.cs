/*
 * A tagged collider entering the drill zone of the current TaskDrill's hole calls Progress and
 * swaps the hole's indicator for its blackHole; the Debug.Log lines print each part of that test.
 */
using UnityEngine;

namespace Constraction
{
    public class DrillZoneEnter : MonoBehaviour
    {
        public string tag;

        void OnTriggerEnter(Collider col)
        {
            Task currentTask = MainController.instance.GetController<MissionController>().currentMission.currentTask;
            Debug.Log("Tag enter to hole: " + col.tag);
            Debug.Log("col.CompareTag(tag): " + col.CompareTag(tag));
            Debug.Log("currentTask is TaskDrill: " + (currentTask is TaskDrill));
            Debug.Log("(currentTask as TaskDrill).hole.drillZone.Equals(this): " + (currentTask as TaskDrill)?.hole.drillZone.Equals(this));
            if (col.CompareTag(tag) && currentTask is TaskDrill && (currentTask as TaskDrill).hole.drillZone.Equals(this))
            {
                currentTask.Progress();
                
                // The task was read into a local before Progress, so these lines still reach the
                // drilled hole even after Progress has moved the mission on.
                Hole h = (currentTask as TaskDrill).hole;
                h.holeIndicator.gameObject.SetActive(false);
                h.blackHole.gameObject.SetActive(true);

            }
        }
    }
}
