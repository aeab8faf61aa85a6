/*
 * While an object tagged ObjectTag stays inside during a TaskWelding, Update starts one coroutine
 * at a time, which waits a second and takes one off needTimeToWeld. At zero the task progresses
 * once, the effect is hidden, and the zone marks itself done and turns off.
 */
using UnityEngine;
using System.Collections;

namespace Constraction
{
    public class WeldingZone : MonoBehaviour
    {
        public string ObjectTag = "Welder";
        public bool isWelding;
        public bool isDone;
        public GameObject effects;
        public float needTimeToWeld;

        bool timeToWeld = true;

        void Update()
        {
            if (timeToWeld && !isDone && isWelding)
            {
                StartCoroutine(cr_weldingRails());
            }
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag(ObjectTag) && MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskWelding)
            {
                // An effect set in the inspector is kept; otherwise the entering object's child
                // "Liquid" is used.
                if (effects == null)
                {
                    effects = other.transform.FindChild("Liquid").gameObject;
                }

                isWelding = true;

                if (!isDone)
                {
                    effects.SetActive(true);
                }
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (other.CompareTag(ObjectTag) && MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskWelding)
            {
                isWelding = false;
                effects.SetActive(false);
            }
        }

        IEnumerator cr_weldingRails()
        {
            if (MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskWelding)
            {
                // Cleared before the wait so Update starts no second tick; needTimeToWeld 4 means
                // about four seconds inside.
                timeToWeld = false;
                yield return new WaitForSeconds(1f);
                timeToWeld = true;
                needTimeToWeld--;

                if (needTimeToWeld <= 0)
                {
                    MainController.instance.GetController<MissionController>().currentMission.currentTask.Progress();
                    effects.SetActive(false);
                    isDone = true;
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
