// The host: builds one small scene as a scene file would hold it, wakes it, and plays one mission
// with the joystick values and trigger messages that a player and the physics would give.
using System;
using System.Collections.Generic;
using CnControls;
using Constraction;
using UnityEngine;
using UnityEngine.UI;

// The game's frame as the scene holds it: MainController with its controllers, the GUI screens,
// the navigation arrow and the main camera with the car camera scripts
public class Frame
{
    public readonly MissionController missions;
    public readonly PlayerController player;
    public readonly GUIController gui;
    public readonly ScreenMissionText briefing;
    public readonly ScreenControl control;
    public readonly NavigationArrow arrow;
    public readonly Camera camera;

    /// <summary>
    /// Controllers are children of MainController, since its Awake finds them only on its own
    /// object and active children; screens hang under GUIController, and texts and control groups
    /// under their screens.
    /// </summary>
    public Frame(Transform scene)
    {
        MainController main = Program.Add<MainController>("MainController", scene);
        missions = Program.Add<MissionController>("MissionController", main);
        player = Program.Add<PlayerController>("PlayerController", main);
        Program.Add<DataController>("DataController", main);
        arrow = Program.Add<NavigationArrow>("NavigationArrow", main);
        gui = Program.Add<GUIController>("GUIController", main);
        briefing = Program.Add<ScreenMissionText>("ScreenMissionText", gui);
        briefing.missionName = Program.Add<Text>("Name", briefing);
        briefing.slideText = Program.Add<Text>("Slide", briefing);
        control = Program.Add<ScreenControl>("ScreenControl", gui);
        control.driveControls = Program.Add("DriveControls", control);
        control.workControls = Program.Add("WorkControls", control);
        // showScreen<T> toggles only listed screens, so a screen left out would never be shown or
        // hidden.
        gui.screens = new List<GUIScreen> { briefing, control, Program.Add<ScreenVictory>("ScreenVictory", gui), Program.Add<ScreenLose>("ScreenLose", gui) };

        camera = Program.Add<Camera>("Main Camera", scene);
        // Camera.main finds a camera only by this tag; without it, it gives null.
        camera.tag = "MainCamera";
        camera.gameObject.AddComponent<RCCCarCamera>();
        camera.gameObject.AddComponent<RCCCameraOrbit>();
    }
}

public static class Program
{
    static Frame frame;
    /// <summary>
    /// The task last printed as started, and whether its end has been printed yet.
    /// </summary>
    static Task reported;
    static bool finished;

    /// <summary>
    /// SetParent keeps the new object's world position, the origin, so it does not take the
    /// parent's offset.
    /// </summary>
    public static GameObject Add(string name, Component parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    public static T Add<T>(string name, Component parent) where T : Component, new()
    {
        return Add(name, parent).AddComponent<T>();
    }

    static void Main()
    {
        Transform scene = new GameObject("Scene").transform;
        // Deactivated before anything is added, so nothing wakes half-built; all components wake
        // together when the scene is switched on, after every reference is set.
        scene.gameObject.SetActive(false);
        frame = new Frame(scene);
        MissionController missions = frame.missions;
        ScreenMissionText briefing = frame.briefing;

        // the excavator, its scoop opened and closed by the right joystick
        Vehicle excavator = Add<Vehicle>("Excavator", scene);
        excavator.tag = "Player";
        excavator.carType = CarType.Excavator;
        excavator.gameObject.AddComponent<RCCCarControllerV2>();
        excavator.gameObject.AddComponent<ScoopController>();
        Collider excavatorBody = excavator.gameObject.AddComponent<Collider>();
        Scoop scoop = Add<Scoop>("Scoop", excavator);
        Collider scoopCollider = scoop.gameObject.AddComponent<Collider>();
        VehicleController vehicle = excavator.gameObject.AddComponent<VehicleController>();
        vehicle.parts = new List<MovingPart> { new MovingPart {
            // PartName must equal ScoopController.scoopPartName, "Scoop" by default, the key for
            // the scoop's open state; InputAxesName is the axis that CnInputManager.SetAxis drives
            // below.
            part = scoop.transform, speedAngle = 90, current_axis = MovingPart.axisOfRotation.axis_x,
            isLimited = true, minAngle = 0, maxAngle = 60, limitCondition = 10,
            InputAxesName = "Vertical_Right", PartName = "Scoop" } };
        frame.player.cars = new List<Vehicle> { excavator };

        // the truck to load
        Transform truck = Add("Truck", scene).transform;
        FillContainer container = Add<FillContainer>("Container", truck);
        container.scoop = scoop;
        // Two loads for the two openings in the loop below; each opening over the truck during
        // TaskFill calls TurnOnNext.
        container.content = new List<Transform> { Add("Load 1", container).transform, Add("Load 2", container).transform };
        container.zone = Add<Collider>("FillZone", truck);
        container.zone.gameObject.AddComponent<FillZoneTrigger>();
        container.zone.gameObject.SetActive(false);

        // the old wall
        Destroyble wall = Add<Destroyble>("Wall", scene);
        wall.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        wall.isQuestTarget = true;

        // the mission: drive to the site, load the truck, break the wall
        MultiMission mission = Add<MultiMission>("Mission", missions);
        mission.missionName = "Clear the site";
        mission.discription = new List<string> { "Drive the excavator to the site.", "Load the truck, then break down the old wall." };
        missions.missions = new List<MultiMission> { mission };
        TaskReach reach = Add<TaskReach>("Drive to the site", mission);
        reach.car = CarType.Excavator;
        reach.pointStart = Add("Garage", scene).transform;
        reach.finishZone = Add<FinishZone>("Site", scene);
        reach.finishZone.tag = "Player";
        reach.finishZone.transform.position = new Vector3(0, 0, 50);
        reach.finishZone.gameObject.SetActive(false);
        Add<TaskFill>("Load the truck", mission).container = container;
        Add<TaskDestroy>("Break the wall", mission).objects = new List<Destroyble> { wall };

        // the scene loads
        scene.gameObject.SetActive(true);
        Play(0.1f);
        // Each pass prints the texts and asks for the next slide; with two description lines, the
        // third call finds slide equal to the count and shows the control screen, hiding the
        // briefing and ending the loop.
        while (briefing.gameObject.activeSelf)
        {
            Console.WriteLine("Briefing: " + briefing.missionName.text + ": " + briefing.slideText.text);
            briefing.SetNextSlide();
        }
        Play(0.1f);

        // the player drives to the site
        excavator.transform.position = reach.finishZone.transform.position;
        // Sent by hand in place of the physics, with the body's collider as the entering object.
        reach.finishZone.gameObject.SendMessage("OnTriggerEnter", excavatorBody);
        Play(0.1f);

        // switches to work mode, puts the scoop over the truck and opens and closes it, twice
        frame.player.SwitchCarWorkingMode();
        container.zone.gameObject.SendMessage("OnTriggerEnter", scoopCollider);
        // Each Play(1) is ten frames of full stick; ScoopController acts only on a change from
        // closed to open, so holding the scoop open adds nothing more.
        for (int i = 0; i < 2; i++)
        {
            CnInputManager.SetAxis("Vertical_Right", 1);
            Play(1);
            CnInputManager.SetAxis("Vertical_Right", -1);
            Play(1);
        }
        CnInputManager.SetAxis("Vertical_Right", 0);

        // and hits the wall
        wall.gameObject.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 0, 2), gameObject = excavator.gameObject });
        Play(1);
    }

    // Plays frames of 0.1 s and tells what the game did
    static void Play(float seconds)
    {
        // The 0.01 margin absorbs float drift in t: Play(1) runs t = 0 to 0.9, ten frames, and
        // Play(0.1f) runs one.
        for (float t = 0; t < seconds - 0.01f; t += 0.1f)
        {
            Engine.Frame(0.1f);
            Task task = frame.missions.currentMission.currentTask;
            // A reported task counts as finished once the mission moves past it or its
            // repeatAmount reaches zero; finished stops the line repeating while such a task stays
            // current.
            if (reported != null && !finished && (task != reported || task.repeatAmount <= 0))
            {
                finished = true;
                Console.WriteLine("Task finished: " + reported.name);
            }
            // When one task ends and the next begins in the same frame, the end prints first.
            if (task != reported)
            {
                reported = task;
                finished = false;
                Console.WriteLine("Task started: " + task.name);
            }
        }
        // Checked after the last frame only, so a screen shown and hidden within one call is
        // missed, and one left shown prints after every later call.
        foreach (GUIScreen screen in frame.gui.screens)
        {
            if (screen.gameObject.activeSelf && (screen is ScreenVictory || screen is ScreenLose))
            {
                Console.WriteLine("Screen shown: " + screen.name);
            }
        }
    }
}
