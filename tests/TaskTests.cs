/*
 * Builds small scenes with the test Game helper, wires one or more task components to the zones
 * and props they watch, and drives them by simulated trigger entries, collision messages, joystick
 * axes and timed play. Each test sets up objects and task fields before game.Load(), because the
 * assertions right after Load check which objects the tasks have turned on. Victory is read
 * through game.Shows<ScreenVictory>(), and most tests check which helper objects each task hides
 * once it is done. Several helpers, such as Wall, Hole, Truck and Dump, build the same props for
 * more than one test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CnControls;
using Constraction;
using UnityEngine;
using Xunit;

namespace Constraction.Tests
{
    /// <summary>
    /// Each test creates its own Game and configures every task field before Load, so a test never
    /// depends on state left in another test's scene objects.
    /// </summary>
    public class TaskTests
    {
        /// <summary>
        /// The finish zone starts hidden and is tagged "Player", so the test can show that Load
        /// reveals it and that only the player's body, not another body, ends the task.
        /// </summary>
        [Fact]
        public void ReachingTheZoneWithTheCarFinishesTheTask()
        {
            Game game = new Game();
            TaskReach reach = game.Task<TaskReach>();
            reach.pointStart = game.mission.startPosition;
            reach.finishZone = game.Add<FinishZone>("Finish");
            reach.finishZone.tag = "Player";
            reach.finishZone.gameObject.SetActive(false);
            game.Load();
            Assert.True(reach.finishZone.gameObject.activeSelf);

            // A body named "Rock" entering the zone must not win; game.body entering does, and the
            // zone is hidden again afterwards.
            Game.Enter(reach.finishZone, game.Body("Rock"));
            Assert.False(game.Shows<ScreenVictory>());
            Game.Enter(reach.finishZone, game.body);
            Assert.True(game.Shows<ScreenVictory>());
            Assert.False(reach.finishZone.gameObject.activeSelf);
        }

        /// <summary>
        /// Makes a breakable quest target that starts kinematic with its Meshinator disabled, so a
        /// test can tell a broken wall by the component state flipping.
        /// </summary>
        static Destroyble Wall(Game game, string name)
        {
            Destroyble wall = game.Add<Destroyble>(name);
            wall.gameObject.AddComponent<Rigidbody>().isKinematic = true;
            wall.gameObject.AddComponent<Meshinator>().enabled = false;
            wall.isQuestTarget = true;
            return wall;
        }

        /// <summary>
        /// Simulates an impact by sending OnCollisionEnter with the given speed as the relative
        /// velocity along z, and the hitting object as the collision's gameObject.
        /// </summary>
        static void Hit(Destroyble wall, GameObject by, float speed)
        {
            wall.gameObject.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 0, speed), gameObject = by });
        }

        /// <summary>
        /// A single quest target hit by the car at speed 2 breaks; victory is expected only after
        /// half a second of play, not in the same frame as the hit.
        /// </summary>
        [Fact]
        public void BreakingTheQuestTargetsFinishesTheTask()
        {
            Game game = new Game();
            Destroyble wall = Wall(game, "Wall");
            game.Task<TaskDestroy>().objects = new List<Destroyble> { wall };
            game.Load();
            Hit(wall, game.car.gameObject, 2);

            Rigidbody rb = wall.GetComponent<Rigidbody>();
            Assert.False(rb.isKinematic);
            Assert.True(wall.GetComponent<Meshinator>().enabled);
            Assert.Equal("destrbrick", wall.tag);
            // The test expects a z velocity of 10 from a hit whose relative speed is 2.
            Assert.Equal(10, rb.velocity.z, 3);
            Assert.False(game.Shows<ScreenVictory>());
            game.Play(0.5f);
            Assert.True(game.Shows<ScreenVictory>());
        }

        /// <summary>
        /// Four walls under one TaskDestroy needing two breaks: "plain" is not a quest target, and
        /// "loose" is made non-kinematic after Load so it no longer counts as a standing wall.
        /// </summary>
        [Fact]
        public void OnlyAFastEnoughPlayerHitBreaksAKinematicWallAndOnlyQuestTargetsCount()
        {
            Game game = new Game();
            Destroyble wall = Wall(game, "Wall");
            Destroyble other = Wall(game, "Other");
            Destroyble loose = Wall(game, "Loose");
            Destroyble plain = Wall(game, "Plain");
            plain.isQuestTarget = false;
            TaskDestroy task = game.Task<TaskDestroy>();
            task.objects = new List<Destroyble> { wall, other, loose, plain };
            task.minToDestroy = 2;
            game.Load();
            // Setting kinematic on and then off after Load leaves "loose" as a non-kinematic body
            // while the other walls stay kinematic.
            loose.GetComponent<Rigidbody>().isKinematic = true;
            loose.GetComponent<Rigidbody>().isKinematic = false;

            // Three hits that must not break anything: the car at 0.05 is too slow, the "Truck"
            // object is not the car, and "loose" is not kinematic, so both walls keep the tag
            // "Brick".
            Hit(wall, game.car.gameObject, 0.05f);
            Hit(wall, game.Add("Truck"), 2);
            Hit(loose, game.car.gameObject, 2);
            Assert.Equal("Brick", wall.tag);
            Assert.Equal("Brick", loose.tag);

            // The non-target breaks (tag "destrbrick") but leaves repeatAmount at 1 after the one
            // quest target "wall" also broke; only breaking "other" brings the task to victory.
            Hit(plain, game.car.gameObject, 2);
            Hit(wall, game.car.gameObject, 2);
            game.Play(1);
            Assert.Equal("destrbrick", plain.tag);
            Assert.Equal(1, task.repeatAmount);
            Hit(other, game.car.gameObject, 2);
            game.Play(1);
            Assert.True(game.Shows<ScreenVictory>());
        }

        /// <summary>
        /// Builds a hole with an indicator, black and white visuals, a "Drill"-tagged drill zone
        /// and a fill zone, all inactive, so the tests can see which parts TaskDrill and
        /// TaskFillHole turn on.
        /// </summary>
        static Hole Hole(Game game)
        {
            Hole hole = game.Add<Hole>("Hole");
            hole.holeIndicator = game.Add("Indicator", hole).transform;
            hole.blackHole = game.Add("Black", hole).transform;
            hole.whiteHole = game.Add("White", hole).transform;
            hole.drillZone = game.Add<DrillZoneEnter>("DrillZone", hole);
            hole.drillZone.tag = "Drill";
            hole.fillZone = game.Add<FillHoleZone>("FillZone", hole);
            foreach (Transform part in new[] { hole.holeIndicator, hole.blackHole, hole.whiteHole, hole.drillZone.transform, hole.fillZone.transform })
            {
                part.gameObject.SetActive(false);
            }
            return hole;
        }

        /// <summary>
        /// TaskDrill and TaskFillHole share one hole; after Load the indicator is shown and the
        /// navigation arrow points at the hole.
        /// </summary>
        [Fact]
        public void DrillingTheHoleFinishesTheTask()
        {
            Game game = new Game(CarType.PileDriver);
            TaskDrill drill = game.Task<TaskDrill>();
            drill.hole = Hole(game);
            game.Task<TaskFillHole>().hole = drill.hole;
            game.Load();
            Assert.True(drill.hole.holeIndicator.gameObject.activeSelf);
            Assert.Same(drill.hole.transform, NavigationArrow.Instance.targetPos);

            // A "Drill" body in the drill zone moves the game on to TaskFillHole, hides the
            // indicator and shows the black hole.
            Game.Enter(drill.hole.drillZone, game.Body("Drill"));
            Assert.IsType<TaskFillHole>(game.current);
            Assert.False(drill.hole.holeIndicator.gameObject.activeSelf);
            Assert.True(drill.hole.blackHole.gameObject.activeSelf);

            // the drainer passes the drill zone on its way into the hole
            TextWriter output = Console.Out;
            // Console output is captured while the drainer enters, and the original writer is put
            // back before the assertion so later output goes to the real console.
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            Game.Enter(drill.hole.drillZone, game.Body("Drainer"));
            Console.SetOut(output);
            Assert.DoesNotContain("Error", log.ToString());
        }

        /// <summary>
        /// With 2 units of free space, a drainer in the fill zone lowers it by one per second: 1
        /// after the first 1.1 s, victory after the second, with at least one whole second in each
        /// step.
        /// </summary>
        [Fact]
        public void DrainerFillsTheHoleOneUnitASecond()
        {
            Game game = new Game();
            TaskFillHole fill = game.Task<TaskFillHole>();
            fill.hole = Hole(game);
            fill.hole.freeSpaceInZone = 2;
            Collider drainer = game.Body("Drainer");
            // The drainer's inactive "Liquid" child must show while it fills and be hidden again
            // once the hole is full.
            GameObject liquid = game.Add("Liquid", drainer);
            liquid.SetActive(false);
            game.Load();

            Game.Enter(fill.hole.fillZone, drainer);
            Assert.True(liquid.activeSelf);
            game.Play(1.1f);
            Assert.Equal(1, fill.hole.freeSpaceInZone);
            Assert.False(game.Shows<ScreenVictory>());
            game.Play(1.1f);
            Assert.True(game.Shows<ScreenVictory>());
            Assert.False(liquid.activeSelf);
            // When the task ends the white hole is shown, and the black hole and the fill zone are
            // hidden.
            Assert.True(fill.hole.whiteHole.gameObject.activeSelf);
            Assert.False(fill.hole.blackHole.gameObject.activeSelf);
            Assert.False(fill.hole.fillZone.gameObject.activeSelf);
        }

        // The excavator's scoop on the right joystick, and the truck's container with its zone
        static FillContainer Truck(Game game, out Collider scoop)
        {
            // The scoop's moving part turns at 90 degrees per second on the "Scoop" axis, limited
            // to 0–60 degrees.
            game.car.gameObject.AddComponent<ScoopController>();
            scoop = game.Add<Collider>("Scoop", game.car);
            game.car.gameObject.AddComponent<VehicleController>().parts = new List<MovingPart> { new MovingPart {
                part = scoop.transform, speedAngle = 90, isLimited = true, minAngle = 0, maxAngle = 60, limitCondition = 10,
                InputAxesName = "Scoop", PartName = "Scoop" } };
            // The container has two load transforms, one shown per unit, and an inactive zone with
            // a FillZoneTrigger that TaskFill is expected to show at Load.
            FillContainer container = game.Add<FillContainer>("Truck");
            container.scoop = scoop.gameObject.AddComponent<Scoop>();
            container.content = new List<Transform> { game.Add("Load 1", container).transform, game.Add("Load 2", container).transform };
            container.zone = game.Add<Collider>("Zone", container);
            container.zone.gameObject.AddComponent<FillZoneTrigger>();
            container.zone.gameObject.SetActive(false);
            game.Task<TaskFill>().container = container;
            return container;
        }

        /// <summary>
        /// One full scoop cycle: axis 1 for a second (90 degrees asked, stopped at the 60 limit),
        /// then -1 for a second back to 0, then the stick is released.
        /// </summary>
        static void OpenAndCloseScoop(Game game)
        {
            CnInputManager.SetAxis("Scoop", 1);
            game.Play(1);
            CnInputManager.SetAxis("Scoop", -1);
            game.Play(1);
            CnInputManager.SetAxis("Scoop", 0);
        }

        /// <summary>
        /// Each scoop cycle over the truck shows one more load: after the first, load 1 is shown
        /// and load 2 is not; the second fills the container, wins and hides the zone.
        /// </summary>
        [Fact]
        public void OpeningTheScoopOverTheTruckLoadsItUntilFull()
        {
            Game game = new Game();
            FillContainer container = Truck(game, out Collider scoop);
            game.Load();
            Assert.True(container.zone.gameObject.activeSelf);
            Assert.False(container.content[0].gameObject.activeSelf);

            Game.Enter(container.zone, scoop);
            OpenAndCloseScoop(game);
            Assert.True(container.content[0].gameObject.activeSelf);
            Assert.False(container.content[1].gameObject.activeSelf);
            OpenAndCloseScoop(game);
            Assert.True(game.Shows<ScreenVictory>());
            Assert.False(container.zone.gameObject.activeSelf);
        }

        /// <summary>
        /// startAmount 1 shows the first load already at Load, and a scoop that has entered and
        /// then left the zone adds nothing, so load 2 stays hidden.
        /// </summary>
        [Fact]
        public void ScoopLoadsNothingAwayFromTheTruckAndTheContainerStartsWithItsStartAmount()
        {
            Game game = new Game();
            FillContainer container = Truck(game, out Collider scoop);
            container.startAmount = 1;
            game.Load();
            Assert.True(container.content[0].gameObject.activeSelf);
            Assert.False(container.content[1].gameObject.activeSelf);

            Game.Enter(container.zone, scoop);
            Game.Exit(container.zone, scoop);
            OpenAndCloseScoop(game);
            Assert.False(container.content[1].gameObject.activeSelf);
        }

        /// <summary>
        /// The road spawner and the asphalt prefab start hidden; minAmount 2 means two laid pieces
        /// at about one per second are needed to win.
        /// </summary>
        [Fact]
        public void PaverLaysAsphaltUntilTheMinimum()
        {
            Game game = new Game();
            TaskFillConcrete concrete = game.Task<TaskFillConcrete>();
            concrete.minAmount = 2;
            concrete.zoneSpawner = game.Add<AsphaltZoneSpawner>("Road");
            concrete.zoneSpawner.asphalt = game.Add("Asphalt");
            concrete.zoneSpawner.asphalt.SetActive(false);
            concrete.zoneSpawner.gameObject.SetActive(false);
            Collider paver = game.Body("Paver");
            paver.transform.position = new Vector3(4, 0, 0);
            game.Load();
            Assert.True(concrete.zoneSpawner.gameObject.activeSelf);

            Game.Enter(concrete.zoneSpawner, paver);
            game.Play(1.1f);
            // After 1.1 s one piece is laid, and its clone (Unity names it "Asphalt(Clone)") sits
            // at the paver's position (4, 0, 0).
            Assert.Equal(1, concrete.zoneSpawner.laid);
            Assert.True(Game.Near(paver.transform.position, GameObject.Find("Asphalt(Clone)").transform.position));
            Assert.False(game.Shows<ScreenVictory>());
            game.Play(1.1f);
            Assert.True(game.Shows<ScreenVictory>());
            Assert.False(concrete.zoneSpawner.gameObject.activeSelf);
        }

        /// <summary>
        /// The container's eye is 1 unit above its origin, its attach zone accepts the "Hook" tag,
        /// and the place zone at (20, 0, 0) starts hidden until the container is hooked.
        /// </summary>
        [Fact]
        public void CraneHangsTheContainerOnTheHookAndSetsItInThePlace()
        {
            Game game = new Game(CarType.AutoCraneWithSphere);
            TaskPlace place = game.Task<TaskPlace>();
            place.container = game.Add<GrabContainer>("Container");
            place.container.gameObject.AddComponent<Collider>().tag = "Container";
            place.container.hookPosition = game.Add("Eye", place.container).transform;
            place.container.hookPosition.localPosition = new Vector3(0, 1, 0);
            place.container.attach = game.Add<AttachZone>("Attach", place.container);
            place.container.attach.HookTag = "Hook";
            place.container.attach.gameObject.SetActive(false);
            place.zone = game.Add<PlaceZone>("Place");
            place.zone.tag = "Container";
            place.zone.transform.position = new Vector3(20, 0, 0);
            place.zone.gameObject.SetActive(false);
            Collider hook = game.Body("Hook");
            hook.transform.position = new Vector3(0, 10, 0);
            game.Load();
            Assert.True(place.container.attach.gameObject.activeSelf);

            // Hooking parents the container to the hook so that the eye lines up with the hook,
            // shows the place zone and hides the attach zone.
            Game.Enter(place.container.attach, hook);
            Assert.Same(hook.transform, place.container.transform.parent);
            Assert.True(Game.Near(hook.transform.position, place.container.hookPosition.position));
            Assert.True(place.zone.gameObject.activeSelf);
            Assert.False(place.container.attach.gameObject.activeSelf);

            // Entering the place zone with the container's collider unparents it, sets it at the
            // zone's position (20, 0, 0) and wins.
            Game.Enter(place.zone, place.container.GetComponent<Collider>());
            Assert.Null(place.container.transform.parent);
            Assert.True(Game.Near(new Vector3(20, 0, 0), place.container.transform.position));
            Assert.True(game.Shows<ScreenVictory>());
        }

        /// <summary>
        /// Two listed rocks and minAmount 2: entering rock1 twice and an unlisted "Rock" body
        /// together lower minAmount only to 1, so repeats and unlisted rocks do not count.
        /// </summary>
        [Fact]
        public void PushingTheListedRocksInsideFinishesTheTask()
        {
            Game game = new Game();
            TaskMoveInside move = game.Task<TaskMoveInside>();
            Collider rock1 = game.Body("Rock");
            Collider rock2 = game.Body("Rock");
            move.rocks = new List<Transform> { rock1.transform, rock2.transform };
            move.minAmount = 2;
            EnterMoveZone zone = game.Add<EnterMoveZone>("Pit");
            zone.rockTag = "Rock";
            game.Load();

            Game.Enter(zone, rock1);
            Game.Enter(zone, rock1);
            Game.Enter(zone, game.Body("Rock"));
            Assert.Equal(1, move.minAmount);
            Game.Enter(zone, rock2);
            Assert.True(game.Shows<ScreenVictory>());
        }

        [Fact]
        public void LevellingEveryGroundFinishesTheTask()
        {
            // A one-second TaskLookAt is registered before TaskSmooth, so the smoothing task
            // starts only after that phase.
            Game game = new Game();
            game.Task<TaskLookAt>().time = 1;
            TaskSmooth smooth = game.Task<TaskSmooth>();
            smooth.groundToSmooth = new List<GroundSmooth>();
            for (int i = 0; i < 2; i++)
            {
                // Each ground gets 90 vertices in a row along x, all at height 1, and a zone
                // marker that is hidden once that ground counts as levelled.
                GroundSmooth ground = game.Add<GroundSmooth>("Ground");
                Vector3[] vertices = new Vector3[90];
                for (int v = 0; v < vertices.Length; v++)
                {
                    vertices[v] = new Vector3(v, 1, 0);
                }
                ground.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = vertices };
                ground.correctZone = game.Add("Zone", ground).transform;
                smooth.groundToSmooth.Add(ground);
            }
            GroundSmooth first = smooth.groundToSmooth[0], second = smooth.groundToSmooth[1];
            game.Load();

            // levelled while the site is still shown: it counts once the task starts
            Vector3[] flat = second.GetComponent<MeshFilter>().sharedMesh.vertices;
            flat[45].y = flat[60].y = flat[85].y = -1;
            game.Play(1.5f);
            Assert.Equal(1, smooth.repeatAmount);
            Assert.False(second.correctZone.gameObject.activeSelf);
            // Lowering only vertices 45 and 60 of the first ground is not enough; lowering 85 as
            // well finishes the task and hides its zone.
            Vector3[] level = first.GetComponent<MeshFilter>().sharedMesh.vertices;
            level[45].y = level[60].y = -1;
            game.Play(1);
            Assert.Equal(1, smooth.repeatAmount);
            level[85].y = -1;
            game.Play(1);
            Assert.True(game.Shows<ScreenVictory>());
            Assert.False(first.correctZone.gameObject.activeSelf);
        }

        // A dump truck whose body, on the right joystick, is lowered from 5 degrees
        static UnloadingZone Dump(Game game)
        {
            // The body starts at 5 degrees and turns at 30 degrees per second within 0–50; its
            // part state is stored under the name "Track".
            Transform tipper = game.Add("Body", game.car).transform;
            tipper.localEulerAngles = new Vector3(5, 0, 0);
            game.car.gameObject.AddComponent<VehicleController>().parts = new List<MovingPart> { new MovingPart {
                part = tipper, speedAngle = 30, isLimited = true, minAngle = 0, maxAngle = 50, limitCondition = 10,
                InputAxesName = "Body", PartName = "Track" } };
            // The zone waits for a "Player"-tagged body for timeLeft 2 seconds, then should show
            // the pile and hide the sand in the car's container.
            UnloadingZone zone = game.Add<UnloadingZone>("Dump");
            zone.TrackTag = "Player";
            zone.timeLeft = 2;
            zone.gameObjectsToOn = new List<Transform> { game.Add("Pile").transform };
            zone.gameObjectsToOn[0].gameObject.SetActive(false);
            zone.container = game.Add<EmptyContainer>("Load", game.car);
            zone.container.content = new List<Transform> { game.Add("Sand", zone.container).transform };
            game.Task<TaskUnloading>().unloadingZones = new List<UnloadingZone> { zone };
            return zone;
        }

        /// <summary>
        /// Half a second at -1 asks for 15 degrees of travel, more than the 5 needed, so the body
        /// ends on its 0 limit.
        /// </summary>
        static void LowerBody(Game game)
        {
            CnInputManager.SetAxis("Body", -1);
            game.Play(0.5f);
            CnInputManager.SetAxis("Body", 0);
        }

        [Fact]
        public void TruckUnloadsInTheZone()
        {
            // In working mode, with the body down and inside the zone, 2.2 s of play runs past the
            // 2-second timer: victory, pile shown, sand and zone hidden.
            Game game = new Game(CarType.Track);
            UnloadingZone zone = Dump(game);
            game.Load();
            game.frame.player.SwitchCarWorkingMode();
            LowerBody(game);
            Game.Enter(zone, game.body);
            game.Play(2.2f);

            Assert.True(game.Shows<ScreenVictory>());
            Assert.True(zone.gameObjectsToOn[0].gameObject.activeSelf);
            Assert.False(zone.container.content[0].gameObject.activeSelf);
            Assert.False(zone.gameObject.activeSelf);
        }

        [Fact]
        public void UnloadingWaitsForTheTruckInWorkModeWithItsBodyDown()
        {
            Game game = new Game(CarType.Track);
            UnloadingZone zone = Dump(game);
            game.Load();
            // Not in working mode: the timer stays at 2.
            Game.Enter(zone, game.body);
            LowerBody(game);
            game.Play(2);
            Assert.Equal(2, zone.timeLeft);

            game.frame.player.SwitchCarWorkingMode();
            // movingPartStates is static, so forcing "Track" to true here marks the body as not
            // down, and the timer still does not run.
            VehicleController.movingPartStates["Track"] = true;
            game.Play(2);
            Assert.Equal(2, zone.timeLeft);

            // With the body down again but the car type changed to Excavator, the timer still
            // stays at 2, so all three conditions must hold at once.
            game.car.carType = CarType.Excavator;
            VehicleController.movingPartStates["Track"] = false;
            game.Play(2);
            Assert.Equal(2, zone.timeLeft);
        }

        [Fact]
        public void WelderWeldsTheRailsUntilTheTimeIsUp()
        {
            Game game = new Game();
            // Welding needs 2 seconds in the zone; the welder's child is named "Liquid" like the
            // drainer's and must show only while welding.
            game.Task<TaskWelding>().repeatAmount = 1;
            WeldingZone zone = game.Add<WeldingZone>("Rails");
            zone.needTimeToWeld = 2;
            Collider welder = game.Body("Welder");
            GameObject sparks = game.Add("Liquid", welder);
            sparks.SetActive(false);
            game.Load();

            Game.Enter(zone, welder);
            Assert.True(sparks.activeSelf);
            game.Play(1.1f);
            // After 1.1 s one second of welding is left; after the next 1.1 s the task is won and
            // both the sparks and the zone are hidden.
            Assert.Equal(1, zone.needTimeToWeld);
            game.Play(1.1f);
            Assert.True(game.Shows<ScreenVictory>());
            Assert.False(sparks.activeSelf);
            Assert.False(zone.gameObject.activeSelf);
        }
    }
}
