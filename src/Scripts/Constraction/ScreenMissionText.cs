/*
 * Shows the current mission's name and one description line per SetNextSlide call, counting lines
 * in slide. After the last line, the next call shows the current car's control screen in its
 * current drive mode, which hides this screen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Constraction
{
    // The briefing: the mission's name and its description, one line a slide
    public class ScreenMissionText : GUIScreen
    {
        public Text missionName;
        public Text slideText;

        int slide;

        // the "next" button
        public void SetNextSlide()
        {
            MultiMission mission = MainController.instance.GetController<MissionController>().currentMission;
            if (slide < mission.discription.Count)
            {
                missionName.text = mission.missionName;
                slideText.text = mission.discription[slide++];
            }
            else
            {
                Vehicle car = MainController.instance.GetController<PlayerController>().currentCar;
                MainController.instance.GetController<GUIController>().showScreen(car.carType, car.currentDriveMode);
            }
        }
    }
}
