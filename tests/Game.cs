using System.Collections.Generic;
using Constraction;
using UnityEngine;
using Xunit;

// The engine stand-in, MainController.instance and VehicleController's dictionaries are static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Constraction.Tests
{
    // A scene as the game holds it: the example's frame, the player's car and one mission,
    // built under an inactive root; Load wakes it as a scene loads, Play plays its frames
    public class Game
    {
        public readonly Transform root;
        public readonly Frame frame;
        public readonly Vehicle car;
        public readonly Collider body;
        public readonly MultiMission mission;

        public Game(CarType carType = CarType.Excavator)
        {
            Engine.Unload();
            VehicleController.movingPartStates.Clear();
            VehicleController.conditions.Clear();
            root = new GameObject("Scene").transform;
            root.gameObject.SetActive(false);
            frame = new Frame(root);
            car = Add<Vehicle>("Car");
            car.carType = carType;
            car.tag = "Player";
            car.gameObject.AddComponent<RCCCarControllerV2>();
            body = car.gameObject.AddComponent<Collider>();
            frame.player.cars = new List<Vehicle> { car };
            mission = Add<MultiMission>("Mission", frame.missions);
            mission.startPosition = Add("Start").transform;
            frame.missions.missions = new List<MultiMission> { mission };
        }

        public Task current
        {
            get { return frame.missions.currentMission.currentTask; }
        }

        public GameObject Add(string name, Component parent = null)
        {
            return Program.Add(name, parent ?? root);
        }

        public T Add<T>(string name, Component parent = null) where T : Component, new()
        {
            return Add(name, parent).AddComponent<T>();
        }

        // A task of the mission for the player's car
        public T Task<T>() where T : Task, new()
        {
            T task = Add<T>(typeof(T).Name, mission);
            task.car = car.carType;
            return task;
        }

        // A collider with a tag, as another body that touches a zone
        public Collider Body(string tag, Component parent = null)
        {
            Collider collider = Add<Collider>(tag, parent);
            collider.tag = tag;
            return collider;
        }

        public Game Load()
        {
            root.gameObject.SetActive(true);
            Engine.Frame(0.1f);
            return this;
        }

        // Frames of a tenth of a second
        public void Play(float seconds, float step = 0.1f)
        {
            for (float t = 0; t < seconds - 0.001f; t += step)
            {
                Engine.Frame(step);
            }
        }

        public static void Enter(Component zone, Collider other)
        {
            zone.gameObject.SendMessage("OnTriggerEnter", other);
        }

        public static void Exit(Component zone, Collider other)
        {
            zone.gameObject.SendMessage("OnTriggerExit", other);
        }

        public static bool Near(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude < 0.001f;
        }

        public bool Shows<T>() where T : GUIScreen
        {
            return frame.gui.FindScreen<T>().gameObject.activeSelf;
        }
    }
}
