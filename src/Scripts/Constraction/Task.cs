/*
 * Each Task counts down repeatAmount, and the Progress call that brings it to zero calls
 * MultiMission.Step, which starts the next task or ends the mission. Subclass Init methods set how
 * many Progress calls are needed and switch on that step's zones and targets. Trigger components
 * then call Progress back. The owning mission comes from the serialized field, else the parent
 * object in Awake, else the current mission when Progress first runs.
 */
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
            // Only exactly zero triggers Step; further calls push the count below zero and do not
            // step again.
            repeatAmount--;
            if (repeatAmount == 0)
            {
                mission.Step();
            }
        }

        /// <summary>
        /// MultiMission.Step calls this after setting currentTask; the base version leaves
        /// repeatAmount at its serialized value.
        /// </summary>
        public virtual void Init()
        {
        }
    }

    public class TaskDestroy : Task
    {
        public List<Destroyble> objects;    // Объекты для уничтожения
        public int minToDestroy;            // Минимальное количество

        /// <summary>
        /// With 5 objects and minToDestroy 3, three broken objects end the task; with minToDestroy
        /// 0, all five are needed.
        /// </summary>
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

    public class TaskReach : Task
    {
        public Transform pointStart;    // where the player's car appears
        public FinishZone finishZone;   // the zone to reach

        public override void Init()
        {
            repeatAmount = 1;
            finishZone.gameObject.SetActive(true);
            NavigationArrow.Instance.targetPos = finishZone.transform;
            NavigationArrow.Instance.gameObject.SetActive(true);
        }
    }

    public class TaskPlace : Task
    {
        public GrabContainer container;
        public PlaceZone zone;

        public override void Init()
        {
            // A single Progress call from PlaceZone ends the task; AttachZone and PlaceZone do the
            // moving.
            repeatAmount = 1;
            container.Init();
        }

        // the container hangs on the hook by its hookPosition
        public void SetHookAsParent(Transform hook)
        {
            container.transform.SetParent(hook);
            // Shifts by the gap from hookPosition to the hook: container at (0,0,0), hookPosition
            // at (0,2,0) and hook at (5,10,0) give (5,8,0), which puts hookPosition on the hook.
            container.transform.position = container.transform.position + hook.position - container.hookPosition.position;
        }
    }

    public class TaskMoveInside : Task
    {
        public List<Transform> rocks;
        public int minAmount;

        public override void Init()
        {
            // EnterMoveZone counts rocks with minAmount and makes the single Progress call.
            repeatAmount = 1;
        }
    }

    public class TaskSmooth : Task
    {
        public List<GroundSmooth> groundToSmooth;

        public override void Init()
        {
            // Each listed GroundSmooth reports once, so the task ends when all are smoothed.
            repeatAmount = groundToSmooth.Count;
        }
    }

    public class TaskUnloading : Task
    {
        public List<UnloadingZone> unloadingZones;

        public override void Init()
        {
            repeatAmount = unloadingZones.Count;
            foreach (UnloadingZone zone in unloadingZones)
            {
                // Zones cache the current task and car here, which works because Step has already
                // set currentTask.
                zone.Init();
            }
        }
    }

    /// <summary>
    /// There is no Init override, so repeatAmount comes from the inspector, and each finished
    /// WeldingZone calls Progress once.
    /// </summary>
    public class TaskWelding : Task
    {
    }

    // the mission's opening view: the camera shows the target, then the player's car appears
    public class TaskLookAt : Task
    {
        public Transform target;
        public float time;

        public override void Init()
        {
            repeatAmount = 1;
            Camera.main.GetComponent<RCCCameraOrbit>().target = target;
            // After time seconds the car spawns at the mission's startPosition, a spawn that
            // MultiMission.Step skips for a first TaskLookAt, and the task progresses.
            Invoke("EndLook", time);
        }

        void EndLook()
        {
            MainController.instance.GetController<PlayerController>().SpawnCar(
                MainController.instance.GetController<MissionController>().currentMission.startPosition);
            Progress();
        }
    }
}
