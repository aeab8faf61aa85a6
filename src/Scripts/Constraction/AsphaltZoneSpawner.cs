/*
 * Copies the asphalt piece to the paver's position, at most one a second, while a collider tagged
 * with paverTag is inside this trigger, and progresses the current TaskFillConcrete once enough
 * pieces are laid. Trigger enter and exit set isLaying. Update starts the laying coroutine
 * whenever timeToLay is set, and the coroutine clears timeToLay during its one-second wait, so
 * only one runs at a time.
 */
using UnityEngine;
using System.Collections;

namespace Constraction
{
    // Lays asphalt under the paver while it is inside the zone, one piece a second
    public class AsphaltZoneSpawner : MonoBehaviour
    {
        public string paverTag = "Paver";
        public GameObject asphalt;  // the piece that is copied
        public bool isLaying;
        public int laid;

        Transform paver;
        bool timeToLay = true;

        void Update()
        {
            if (timeToLay && isLaying)
            {
                StartCoroutine(cr_layAsphalt());
            }
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag(paverTag))
            {
                paver = other.transform;
                isLaying = true;
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (other.CompareTag(paverTag))
            {
                isLaying = false;
            }
        }

        IEnumerator cr_layAsphalt()
        {
            if (MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskFillConcrete)
            {
                TaskFillConcrete currentTask = MainController.instance.GetController<MissionController>().currentMission.currentTask as TaskFillConcrete;
                timeToLay = false;
                yield return new WaitForSeconds(1f);
                timeToLay = true;

                GameObject piece = Instantiate(asphalt);
                piece.transform.position = paver.position;
                piece.SetActive(true);
                laid++;

                // With minAmount 3, the third piece calls Progress and switches the spawner's
                // object off, which ends further laying.
                if (laid >= currentTask.minAmount)
                {
                    currentTask.Progress();
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
