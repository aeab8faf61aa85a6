using UnityEngine;
using System.Collections.Generic;

namespace Constraction
{
    public class MultiMission : MonoBehaviour
    {
        public List<Task> tasks;    // Подзадания
        public string missionName;  // Название миссии
        public List<string> discription;    // Описание миссии
        public Task currentTask;    // Текущее подзадания
        public Transform startPosition; // Стартовая позиция игрока

        int currentTaskId = 0;      // Индекс текущего подзадания
        MissionController controller;

        public List<BuildingStage> StagesPoints;    // Этапы строительства
        public List<Transform> activateOnStart;       // Объекты которые будут активрованы
        public List<Transform> deactivateOnStart;       // Объекты которые будут деактивированы

        /// <summary>
        /// Runs once at start and once per completed task. Each call moves currentTaskId on by one,
        /// so list order is task order.
        /// </summary>
        public void Step()
        {
            //если подзадачи еще не подгружены, то подгружаем
            if (tasks.Count == 0)
            {
                // With no tasks listed, child Task components are used in hierarchy order.
                tasks = new List<Task>(transform.GetComponentsInChildren<Task>());
            }

            //если миссия только начинается, то производится первоначальная настройка
            if (currentTaskId == 0)
            {
                var partStartPos = GetComponent<SetPartStartPos>();
                Debug.Log("Part start position: " + partStartPos);
                if (partStartPos != null)
                {
                    partStartPos.Init();
                }

                //если задание не имеет имени, то оно назначилось порядковым номером
                if (missionName.Equals(string.Empty))
                {
                    // The data index is zero-based, so mission 0 is named MISSION 1.
                    missionName = "MISSION " + (MainController.instance.GetController<DataController>().currentMission + 1).ToString();
                }

                //получение объектов, которые надо включить в начале миссии
                foreach (Transform obj in activateOnStart)
                {
                    obj.gameObject.SetActive(true);
                }

                //получение объектов, которые надо выключить в начале миссии
                foreach (Transform obj in deactivateOnStart)
                {
                    obj.gameObject.SetActive(false);
                }

                //Стадии строительства для зданий
                //найти здания и задать им указанный этап
                foreach (BuildingStage bf in StagesPoints)
                {
                    // stageId must be -1 or a valid stage of that building.
                    bf.buildingStages.SetStage(bf.stageId);
                    Debug.Log("Change stage");
                }

                //для зданий, которые нужно подсвечивать, чтобы обратить на них внимание
                if (GetComponent<AddLighting>())
                {
                    GetComponent<AddLighting>().AddLight();
                }



                GMHZ_Show.Instance.ShowNow();
            }

            //если подзадания закончились, то вызывается окончание миссии
            if (isLast())
            {
                // currentTask here is still the task just finished.
                if (currentTask is TaskReach)
                {
                    MainController.instance.GetController<NavigationArrow>().OffArrow();
                }

                Victory();
            }
            //иначе идет продолжение подзадания
            else
            {
                // The arrow goes off between tasks; tasks that need it switch it back on in Init.
                if (currentTaskId > 0)
                {
                    //отключаем указатель направления
                    MainController.instance.GetController<NavigationArrow>().OffArrow();
                }

                //задается текущее задание
                currentTask = tasks[currentTaskId];
                //Если выполняется первое задание, то настраивается первоначальный вид игрока
                //Задается машина игрока и его местоположение
                var pc = MainController.instance.GetController<PlayerController>();
                // The first task picks the car. TaskReach spawns it at pointStart and TaskLookAt
                // in its own EndLook. All others spawn it at startPosition.
                if (currentTaskId == 0)
                {
                    pc.currentCar = pc.FindCarByType(currentTask.car);

                    if (currentTask is TaskReach)
                    {
                        pc.SpawnCar((currentTask as TaskReach).pointStart.transform);
                    }
                    else if (currentTask is TaskLookAt)
                    {

                    }
                    else
                    {
                        pc.SpawnCar(startPosition);
                    }
                }

                //запускается первоначальная настройка подзадания
                currentTask.Init();
            }

            // Also incremented on the final call.
            currentTaskId++;
        }

        //проверка, является ли текущее задание - последним
        bool isLast()
        {
            return currentTaskId >= tasks.Count;
        }

        //при успешном выполнении
        public void Victory()
        {
            if(NavigationArrow.Instance)
            {
                NavigationArrow.Instance.gameObject.SetActive(false);
                NavigationArrow.Instance.targetPos = null;
            }
            MainController.instance.GetController<GUIController>().showScreen<ScreenVictory>();

            GMHZ_Show.Instance.ShowNow();
        }

        //при провале
        public void Lose()
        {
            if (NavigationArrow.Instance)
            {
                NavigationArrow.Instance.gameObject.SetActive(false);
                NavigationArrow.Instance.targetPos = null;
            }
            MainController.instance.GetController<GUIController>().showScreen<ScreenLose>();
        }
    }

}

[System.Serializable]
public class BuildingStage
{
    public BuildingScript buildingStages;
    public int stageId;
}
