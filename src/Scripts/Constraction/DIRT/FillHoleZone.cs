/*
 * Fills a Hole over time during a TaskFillHole. While a tagged object is inside, Update starts one
 * coroutine at a time, which waits a second and takes one unit off hole.freeSpaceInZone. When the
 * space runs out, the task progresses, the effect is hidden, and the hole shows whiteHole instead
 * of the indicator and blackHole. The zone then turns itself off.
 */
using UnityEngine;
using System.Collections;

namespace Constraction
{
    public class FillHoleZone : MonoBehaviour
    {
        public bool isFilling;
        public bool isDone;
        GameObject effects;
        public string tag = "Drainer";

        bool timeToFill = true;

        void Update()
        {
            if (timeToFill && !isDone && isFilling)
            {
                StartCoroutine(cr_fillingHole());
            }
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag(tag) && MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskFillHole)
            {
                if (effects == null)
                {
                    // The effect is the entering object's child named "Liquid", cached on first
                    // entry.
                    effects = other.transform.FindChild("Liquid").gameObject;
                }

                isFilling = true;

                if (!isDone)
                {
                    effects.SetActive(true);
                }
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (other.CompareTag(tag) && MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskFillHole)
            {
                isFilling = false;
                effects.SetActive(false);
            }
        }

        IEnumerator cr_fillingHole()
        {
            if (MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskFillHole)
            {
                TaskFillHole currentTask = MainController.instance.GetController<MissionController>().currentMission.currentTask as TaskFillHole;
                // Cleared before the wait so Update starts no other tick each frame;
                // freeSpaceInZone 5 takes about five seconds.
                timeToFill = false;
                yield return new WaitForSeconds(1f);
                timeToFill = true;
                currentTask.hole.freeSpaceInZone--;

                if (currentTask.hole.freeSpaceInZone <= 0)
                {
                    MainController.instance.GetController<MissionController>().currentMission.currentTask.Progress();
                    effects.SetActive(false);
                    isDone = true;

                    currentTask.hole.holeIndicator.gameObject.SetActive(false);
                    currentTask.hole.blackHole.gameObject.SetActive(false);
                    currentTask.hole.whiteHole.gameObject.SetActive(true);
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
