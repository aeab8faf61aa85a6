/*
 * Start picks the mission whose index DataController holds and calls Step to set up its first
 * task. When the mission has a description, it also shows the mission text screen at its first
 * slide.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Constraction
{
    public class MissionController : Controller
    {
        GUIController gui;
        NavigationArrow navigation;

        public List<MultiMission> missions;
        public MultiMission currentMission;

        void Start()
        {
            currentMission = missions[MainController.instance.GetController<DataController>().currentMission];
            currentMission.Step();
            if (currentMission.discription.Count > 0)
            {
                MainController.instance.GetController<GUIController>().showScreen<ScreenMissionText>();
                (MainController.instance.GetController<GUIController>().FindScreen 
                    <ScreenMissionText>() as ScreenMissionText).SetNextSlide();
            }
        }
    }
}
