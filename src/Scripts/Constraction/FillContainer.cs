/*
 * Shows a container filling piece by piece. Start leaves only the first startAmount items visible,
 * and Init switches on the trigger zone. Each TurnOnNext shows the next hidden item. When none are
 * hidden, the zone turns off and the current task progresses once, which ends a TaskFill because
 * its Init sets one repeat.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Constraction
{
    public class FillContainer : MonoBehaviour
    {
        public Scoop scoop;         //запрещает открывать что-либо над данной зоной(неизвестен внешний вид ее)
        public int size;            //количество частей, что кладутся в данный контейнер
        public int startAmount;     //количество активных частей с самого старта контейнера

        public List<Transform> content; //детали, что будут активны в процессе заполнения контейнера

        public Collider zone;     // триггер-зона, разрешающий запрет открывания "совка"

        public void Start ()
        {
            foreach(var e in content)
            {
                e.gameObject.SetActive(false);
            }
            // With 10 items and startAmount 3, items 0, 1 and 2 are shown.
            for(int i = 0; i < content.Count; i++)
            {
                if (i == startAmount)
                    break;
                else
                    content[i].gameObject.SetActive(true);
            }
        }

        public void Init()
        {
            Debug.Log("Инициализация контейнера " + name + " для миссии");
            zone.gameObject.SetActive(true);
        }

        public void TurnOnNext()
        {
            if (!isFilled())
            {
                foreach(Transform t in content)
                {
                    if (!t.gameObject.activeSelf)
                    {
                        t.gameObject.SetActive(true);
                        break;
                    }
                }

                if(isFilled())
                {
                    zone.gameObject.SetActive(false);
                    MainController.instance.GetController<MissionController>().currentMission.currentTask.Progress();
                }
            }
        }

        /// <summary>
        /// True only when every item is active; an empty content list counts as full.
        /// </summary>
        bool isFilled()
        {
            foreach( Transform t in content)
            {
                if (!t.gameObject.activeSelf)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
