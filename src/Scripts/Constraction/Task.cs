using System;
using System.Collections.Generic;
using UnityEngine;
using Constraction;

namespace Constraction
{
    [Serializable]
    public class Task : MonoBehaviour
    {
        [SerializeField]
        MultiMission mission;
        public int repeatAmount = 0;        // сколько раз нужно выполнить до завершения задания
        public CarType car;

        public void Awake()
        {
            if (mission == null)
            {
                mission = transform.parent.GetComponent<MultiMission>();
            }
        }

        public void Progress()
        {
            if (!mission)
            {
                mission = MainController.instance.GetController<MissionController>().currentMission;
            }
            repeatAmount--;
            if (repeatAmount == 0)
            {
                mission.Step();
            }
        }

        public virtual void Init()
        {
        }
    }

    public class TaskDestroy : Task
    {
        public List<Destroyble> objects;    // Объекты для уничтожения
        public int minToDestroy;            // Минимальное количество

        public override void Init()
        {
            if (minToDestroy != 0)
            {
               repeatAmount = minToDestroy;
            }
            else
            {
                repeatAmount = objects.Count;
            }
        }

        public bool isAllObjectDestroyed()
        {
            return objects.Count <= 0;
        }
    }

    public class TaskDrill : Task
    {
        public Hole hole;

        public override void Init()
        {
            NavigationArrow.Instance.targetPos = hole.transform;
            NavigationArrow.Instance.gameObject.SetActive(true);
            repeatAmount = 1;
            hole.gameObject.SetActive(true);
            hole.holeIndicator.gameObject.SetActive(true);
            hole.drillZone.gameObject.SetActive(true);
        }
    }

    public class TaskFill : Task
    {
        public FillContainer container;

        public override void Init()
        {
            container.Init();
            repeatAmount = 1;
        }
    }

    public class TaskFillConcrete : Task
    {
        public float minAmount;
        public AsphaltZoneSpawner zoneSpawner;

        public override void Init()
        {
            repeatAmount = 1;
            zoneSpawner.gameObject.SetActive(true);
        }
    }

    public class TaskFillHole : Task
    {
        public Hole hole;

        public override void Init()
        {
            repeatAmount = 1;
            hole.holeIndicator.gameObject.SetActive(true);
            hole.blackHole.gameObject.SetActive(true);
            hole.whiteHole.gameObject.SetActive(true);
            hole.fillZone.gameObject.SetActive(true);
            NavigationArrow.Instance.targetPos = hole.transform;
            NavigationArrow.Instance.gameObject.SetActive(true);
        }
    }
}
