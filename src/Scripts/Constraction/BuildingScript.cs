/*
 * Moves a building through construction stages, where each Stage lists objects to switch on and
 * objects to switch off. SetStage moves forward by applying every stage from the current one up to
 * the target. It moves back by undoing stages from the current one down to just above the target.
 * Passing -1 undoes every stage and then rebuilds stage 0. The other public methods only pick a
 * target index for SetStage, which MultiMission also calls at mission start.
 */
using UnityEngine;

[System.Serializable]
[SelectionBase]
public class BuildingScript : MonoBehaviour 
{
	public bool useDebug;
	[HideInInspector]
	public int currentStage;    //текущая стадия строительства

    [Header("Стадии строительства")]
    public Stage[] stages; //полный список стадий стройки

    /// <summary>
    /// Reaching a stage turns objectsToActivate on and objectsToDeactivate off, and undoing it
    /// reverses both; unassigned entries are skipped.
    /// </summary>
    [System.Serializable]
    public struct Stage
    {
        public string description;

        [Header("Объекты ВКЛЮЧАЮТСЯ")]
        public GameObject[] objectsToActivate;

        [Header("Объекты ВЫКЛЮЧАЮТСЯ")]
        public GameObject[] objectsToDeactivate;
    }

    //продвинуть здание на следующую стадию
    public void NextStage()
    {
        // Clamped so the last stage stays final: with 5 stages at stage 4, Clamp(5, 0, 4) gives 4
        // and nothing changes.
        int t = Mathf.Clamp(currentStage + 1, 0, stages.Length - 1);
        SetStage(t);
    }

    //продвинуть здание на предыдущую  стадию
    public void PreviousStage()
    {
        int t = Mathf.Clamp(currentStage - 1, 0, stages.Length - 1);
        SetStage(t);
    }

    //сбросить на самое начало
    public void ResetStage()
    {
        SetStage(-1);
    }

    //показать полностью готовое здание
    public void FullStage()
    {
        SetStage(stages.Length-1);
    }

    //задать то же самое значение
    public void SetStage()
    {
        // With a nonzero current stage neither direction branch runs, so this only clamps
        // currentStage; at stage 0 it re-applies stage 0's objects.
        SetStage(currentStage);
    }

    //задать определенную стадию
    public void SetStage(int _stage)
    {
        // currentStage is clamped before anything else, but _stage is not, so callers pass -1
        // through stages.Length - 1.
        int old_stage = currentStage = Mathf.Clamp(currentStage, 0, stages.Length - 1);
        if (useDebug)
        {
            Debug.Log(string.Format("Попытка текущей стадии {0} замененить на {1}!", old_stage, _stage));
        }

        //Если значение стадий равно -1, то выключаем все стадии и возвращаем нулевую
        if (_stage == -1)
        {
            // Walks from the last stage down, undoing each one, so all objects end up as if no
            // stage had been applied.
            for (int i = stages.Length - 1; i >= 0; i--)
            {
                if (stages[i].objectsToActivate.Length > 0)
                {
                    for (int s = 0; s < stages[i].objectsToActivate.Length; s++)
                    {
                        if (stages[i].objectsToActivate[s])
							stages[i].objectsToActivate[s].SetActive(false);
                    }
                }
                if (stages[i].objectsToDeactivate.Length > 0)
                {
                    for (int s = 0; s < stages[i].objectsToDeactivate.Length; s++)
                    {
                        if (stages[i].objectsToDeactivate[s])
							stages[i].objectsToDeactivate[s].SetActive(true);
                    }
                }
            }

            // currentStage may still be higher here, so this call also undoes the stages above 0
            // again before storing 0.
            SetStage(0);

            return;
        }

        //Если мы меняем стадию на ноль, то включаются объекты ноля, а предыдущая стадия выключается
        if (_stage == 0)
        {
            //включаем объекты первой стадии
            if (stages[0].objectsToActivate.Length > 0)
            {
                for (int s = 0; s < stages[0].objectsToActivate.Length; s++)
                {
                    if (stages[0].objectsToActivate[s])
						stages[0].objectsToActivate[s].SetActive(true);
                }
            }
            //отключаем объекты первой стадии
            if (stages[0].objectsToDeactivate.Length > 0)
            {
                for (int s = 0; s < stages[0].objectsToDeactivate.Length; s++)
                {
                    if (stages[0].objectsToDeactivate[s])
						stages[0].objectsToDeactivate[s].SetActive(false);
                }
            }
        }
        //если мы меняем стадию вперед
        else if (currentStage < _stage)
        {
            // Starts at the current stage, so it is re-applied too; from 1 to 3, stages 1, 2 and 3
            // are applied in that order.
            for (int i = currentStage; i <= _stage; i++)
            {
                if (stages[i].objectsToActivate.Length > 0)
                {
                    for (int s = 0; s < stages[i].objectsToActivate.Length; s++)
                    {
                        if (stages[i].objectsToActivate[s])
							stages[i].objectsToActivate[s].SetActive(true);
                    }
                }
                if (stages[i].objectsToDeactivate.Length > 0)
                {
                    for (int s = 0; s < stages[i].objectsToDeactivate.Length; s++)
                    {
                        if (stages[i].objectsToDeactivate[s])
							stages[i].objectsToDeactivate[s].SetActive(false);
                    }
                }
            }
        }
        // A separate if rather than else-if, so it also runs after the stage 0 branch: going from
        // 3 to 0 applies stage 0, then undoes stages 3, 2 and 1.
        if (currentStage > _stage)
        {
            // Stops above _stage, so the target stage stays applied.
            for (int i = currentStage; i > _stage; i--)
            {
                if (stages[i].objectsToActivate.Length > 0)
                {
                    for (int s = 0; s < stages[i].objectsToActivate.Length; s++)
                    {
                        if (stages[i].objectsToActivate[s])
							stages[i].objectsToActivate[s].SetActive(false);
                    }
                }
                if (stages[i].objectsToDeactivate.Length > 0)
                {
                    for (int s = 0; s < stages[i].objectsToDeactivate.Length; s++)
                    {
                        if (stages[i].objectsToDeactivate[s])
							stages[i].objectsToDeactivate[s].SetActive(true);
                    }
                }
            }
        }
        // Only a change of stage is stored and logged.
        if (currentStage < _stage || currentStage > _stage || currentStage == -1)
        {
            currentStage = _stage;

            if (useDebug)
            {
                Debug.Log(string.Format("Текущая стадия {0} заменена {1}!", old_stage, _stage));
            }
        }
    }
}
