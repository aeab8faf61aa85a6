using System.Collections.Generic;
using Constraction;
using UnityEngine;
using Xunit;

namespace Constraction.Tests
{
    public class MissionTests
    {
        [Fact]
        public void MissionStartsBriefsStepsThroughTasksAndWins()
        {
            Game game = new Game();
            MultiMission mission = game.mission;
            mission.discription = new List<string> { "Drive to the crane.", "Then to the gate." };
            GameObject on = game.Add("Fence");
            on.SetActive(false);
            GameObject off = game.Add("Old house");
            mission.activateOnStart = new List<Transform> { on.transform };
            mission.deactivateOnStart = new List<Transform> { off.transform };
            BuildingScript building = game.Add<BuildingScript>("Building");
            GameObject floor = game.Add("Floor", building);
            floor.SetActive(false);
            building.stages = new[] { new BuildingScript.Stage(), new BuildingScript.Stage { objectsToActivate = new[] { floor } } };
            mission.StagesPoints = new List<BuildingStage> { new BuildingStage { buildingStages = building, stageId = 1 } };
            Destroyble target = game.Add<Destroyble>("Target", game.Add("Ruins").transform);
            target.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "ruin" };
            target.gameObject.AddComponent<Rigidbody>();
            AddLighting lighting = mission.gameObject.AddComponent<AddLighting>();
            lighting.Lighting = game.Add("Glow");
            lighting.Lighting.AddComponent<MeshFilter>();
            lighting.Objects = new[] { target.transform.parent.gameObject };
            SetPartStartPos startPos = mission.gameObject.AddComponent<SetPartStartPos>();
            startPos.part = game.Add("Boom").transform;
            startPos.pos = new Vector3(0, 3, 0);
            startPos.needChange = true;
            startPos.axiesToChange = SetPartStartPos.Axies.yAxies;
            TaskReach first = game.Task<TaskReach>();
            first.pointStart = game.Add("Garage").transform;
            first.pointStart.position = new Vector3(5, 0, 0);
            first.finishZone = game.Add<FinishZone>("Crane");
            first.finishZone.tag = "Player";
            TaskReach second = game.Task<TaskReach>();
            second.finishZone = game.Add<FinishZone>("Gate");
            second.finishZone.tag = "Player";
            second.finishZone.gameObject.SetActive(false);
            game.Load();

            Assert.Equal("MISSION 1", mission.missionName);
            Assert.True(on.activeSelf);
            Assert.False(off.activeSelf);
            Assert.True(floor.activeSelf);
            Assert.True(target.isQuestTarget);
            Assert.Equal("ruin", target.transform.FindChild("Glow(Clone)").GetComponent<MeshFilter>().sharedMesh.name);
            Assert.Equal(3, startPos.part.localPosition.y);
            Assert.True(Game.Near(new Vector3(5, 0, 0), game.car.transform.position));
            Assert.Same(first, game.current);
            Assert.Same(first.finishZone.transform, NavigationArrow.Instance.targetPos);
            Assert.True(game.Shows<ScreenMissionText>());
            Assert.Equal("MISSION 1", game.frame.briefing.missionName.text);
            Assert.Equal("Drive to the crane.", game.frame.briefing.slideText.text);
            game.frame.briefing.SetNextSlide();
            Assert.Equal("Then to the gate.", game.frame.briefing.slideText.text);
            game.frame.briefing.SetNextSlide();
            Assert.True(game.Shows<ScreenControl>());

            Game.Enter(first.finishZone, game.body);
            Assert.Same(second, game.current);
            Assert.True(second.finishZone.gameObject.activeSelf);
            Game.Enter(second.finishZone, game.body);
            Assert.True(game.Shows<ScreenVictory>());
            Assert.False(game.frame.arrow.gameObject.activeSelf);
        }

        [Fact]
        public void LoseShowsTheLoseScreen()
        {
            Game game = new Game();
            game.Task<TaskWelding>().repeatAmount = 1;
            game.Load();
            game.mission.Lose();
            Assert.True(game.Shows<ScreenLose>());
            Assert.False(game.frame.arrow.gameObject.activeSelf);
        }

        [Fact]
        public void TaskStepsOnlyWhenItsRepeatsAreDone()
        {
            Game game = new Game();
            TaskWelding task = game.Task<TaskWelding>();
            task.repeatAmount = 2;
            game.Load();
            task.Progress();
            Assert.False(game.Shows<ScreenVictory>());
            task.Progress();
            Assert.True(game.Shows<ScreenVictory>());
        }

        [Fact]
        public void SpawnCarShowsOnlyTheCurrentCarAtThePoint()
        {
            Game game = new Game(CarType.Track);
            game.car.cameraTarget = game.Add("Cabin", game.car).transform;
            Vehicle excavator = game.Add<Vehicle>("Excavator");
            excavator.gameObject.AddComponent<RCCCarControllerV2>();
            game.frame.player.cars.Add(excavator);
            game.mission.startPosition.position = new Vector3(1, 2, 3);
            game.mission.startPosition.rotation = Quaternion.Euler(0, 90, 0);
            game.Task<TaskWelding>().repeatAmount = 1;
            game.Load();

            Assert.True(game.car.gameObject.activeSelf);
            Assert.False(excavator.gameObject.activeSelf);
            Assert.True(Game.Near(new Vector3(1, 2, 3), game.car.transform.position));
            Assert.Equal(90, game.car.transform.eulerAngles.y, 3);
            Assert.Same(game.car.cameraTarget, game.frame.camera.GetComponent<RCCCarCamera>().playerCar);
            Assert.Same(game.car.cameraTarget, game.frame.camera.GetComponent<RCCCameraOrbit>().target);
            Assert.False(game.car.GetComponent<RCCCarControllerV2>().excavator);

            game.frame.player.currentCar = game.frame.player.FindCarByType(CarType.Excavator);
            game.frame.player.SpawnCar(game.mission.startPosition);
            Assert.False(game.car.gameObject.activeSelf);
            Assert.Same(excavator.transform, game.frame.camera.GetComponent<RCCCameraOrbit>().target);
            Assert.True(excavator.GetComponent<RCCCarControllerV2>().excavator);
            Assert.True(game.Shows<ScreenControl>());
        }

        [Fact]
        public void SwitchingModeShowsThatModesControls()
        {
            Game game = new Game();
            game.Task<TaskWelding>().repeatAmount = 1;
            game.Load();
            Assert.True(game.frame.control.driveControls.activeSelf);

            game.frame.player.SwitchCarWorkingMode();
            Assert.Equal(ScreenControl.DrivingMode.WORKMODE, game.car.currentDriveMode);
            Assert.True(game.frame.control.workControls.activeSelf);
            Assert.False(game.frame.control.driveControls.activeSelf);

            game.frame.player.SwitchCarWorkingMode();
            Assert.Equal(ScreenControl.DrivingMode.DRIVEMODE, game.car.currentDriveMode);
            Assert.True(game.frame.control.driveControls.activeSelf);
        }

        [Fact]
        public void OpeningViewShowsTheTargetThenSpawnsTheCar()
        {
            Game game = new Game();
            TaskLookAt look = game.Task<TaskLookAt>();
            look.target = game.Add("Tower").transform;
            look.time = 2;
            game.Task<TaskWelding>().repeatAmount = 1;
            game.car.gameObject.SetActive(false);
            game.mission.startPosition.position = new Vector3(0, 0, 7);
            game.Load();
            Assert.Same(look.target, game.frame.camera.GetComponent<RCCCameraOrbit>().target);
            Assert.False(game.car.gameObject.activeSelf);

            game.Play(2);
            Assert.True(game.car.gameObject.activeSelf);
            Assert.True(Game.Near(new Vector3(0, 0, 7), game.car.transform.position));
            Assert.Same(game.car.transform, game.frame.camera.GetComponent<RCCCameraOrbit>().target);
            Assert.IsType<TaskWelding>(game.current);
        }

        [Fact]
        public void ArrowPointsAtItsTargetUntilTurnedOff()
        {
            Game game = new Game();
            TaskDrill drill = game.Task<TaskDrill>();
            drill.hole = game.Add<Hole>("Hole");
            drill.hole.transform.position = new Vector3(10, 0, 0);
            drill.hole.holeIndicator = game.Add("Indicator").transform;
            drill.hole.drillZone = game.Add<DrillZoneEnter>("DrillZone");
            game.Load();
            game.Play(0.5f);
            Assert.True(Game.Near(Vector3.right, game.frame.arrow.transform.rotation * Vector3.forward));

            game.frame.arrow.OffArrow();
            Assert.False(game.frame.arrow.gameObject.activeSelf);
            Assert.Null(game.frame.arrow.targetPos);
        }
    }
}
