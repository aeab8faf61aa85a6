/*
 * Tests VehicleController by adding it to the test car, setting its part lists before Load, and
 * then either holding a joystick axis through CnInputManager for a set time or reading the pose
 * right after Load. The expected angles and positions come from speed times held seconds, clamped
 * by each part's limits. VehicleController.movingPartStates and VehicleController.conditions are
 * static dictionaries, so values written in one test are shared with others in the same process.
 */
using System.Collections.Generic;
using CnControls;
using Constraction;
using UnityEngine;
using Xunit;

namespace Constraction.Tests
{
    public class VehicleTests
    {
        static VehicleController Vehicle(Game game)
        {
            return game.car.gameObject.AddComponent<VehicleController>();
        }

        /// <summary>
        /// Holds an axis for the given time and then releases it to 0, so each call moves a part
        /// only by its own duration.
        /// </summary>
        static void Stick(Game game, string axis, float value, float seconds)
        {
            CnInputManager.SetAxis(axis, value);
            game.Play(seconds);
            CnInputManager.SetAxis(axis, 0);
        }

        /// <summary>
        /// At 90 degrees per second, 0.3 s gives 27 degrees with no state recorded yet; one more
        /// second is stopped at 60 and records true, and a second back at -1 returns to 0 and
        /// records false.
        /// </summary>
        [Fact]
        public void JoystickTurnsThePartUpToItsLimitsAndSetsItsState()
        {
            Game game = new Game();
            Transform boom = game.Add("Boom", game.car).transform;
            Vehicle(game).parts = new List<MovingPart> { new MovingPart {
                part = boom, speedAngle = 90, isLimited = true, minAngle = 0, maxAngle = 60, limitCondition = 10,
                InputAxesName = "Boom", PartName = "Boom" } };
            game.Load();

            Stick(game, "Boom", 1, 0.3f);
            Assert.Equal(27, boom.localEulerAngles.x, 3);
            Assert.False(VehicleController.movingPartStates.ContainsKey("Boom"));
            Stick(game, "Boom", 1, 1);
            Assert.Equal(60, boom.localEulerAngles.x, 3);
            Assert.True(VehicleController.movingPartStates["Boom"]);
            Stick(game, "Boom", -1, 1);
            Assert.Equal(0, boom.localEulerAngles.x, 3);
            Assert.False(VehicleController.movingPartStates["Boom"]);
        }

        [Fact]
        public void PartIgnoresASmallTiltAndAnUnlimitedPartTurnsPastItsAngles()
        {
            Game game = new Game();
            Transform limited = game.Add("Arm", game.car).transform;
            Transform free = game.Add("Cabin", game.car).transform;
            Vehicle(game).parts = new List<MovingPart> {
                new MovingPart { part = limited, speedAngle = 90, isLimited = true, maxAngle = 60, limitCondition = 10, InputAxesName = "Arm" },
                new MovingPart { part = free, speedAngle = 100, current_axis = MovingPart.axisOfRotation.axis_y, maxAngle = 60, limitCondition = 10, InputAxesName = "Cabin" } };
            game.Load();

            // A 0.4 tilt on the limited arm leaves it at 0 degrees, while the cabin, which has no
            // limit, turns 100 degrees in one second, past its maxAngle of 60.
            Stick(game, "Arm", 0.4f, 1);
            Assert.Equal(0, limited.localEulerAngles.x, 3);
            Stick(game, "Cabin", 1, 1);
            Assert.Equal(100, free.localEulerAngles.y, 3);
        }

        [Fact]
        public void SlidingPartMovesOnlyWhenItsConditionHoldsAndStaysInsideItsLimits()
        {
            Game game = new Game();
            Transform leg = game.Add("Leg", game.car).transform;
            Vehicle(game).movingParts = new List<MovingPartInSpace> { new MovingPartInSpace {
                part = leg, maxPos = new Vector3(0, 2, 0), speed = 1, moveBy = MovingPartInSpace.Axis.yAxis,
                InputAxesName = "Leg", condition = new Condition { condition = "Outriggers", state = true } } };
            game.Load();

            // The leg needs conditions["Outriggers"] to be true; until it is set, a second at full
            // tilt leaves it at 0.
            Stick(game, "Leg", 1, 1);
            Assert.Equal(0, leg.localPosition.y);
            VehicleController.conditions["Outriggers"] = true;
            Stick(game, "Leg", 1, 1);
            Assert.Equal(1, leg.localPosition.y, 3);
            // At speed 1: one second up gives 1; a -0.6 tilt leaves it there; two seconds up would
            // reach 3 but stop at maxPos y 2; three seconds down stop at 0.
            Stick(game, "Leg", -0.6f, 1);
            Assert.Equal(1, leg.localPosition.y, 3);
            Stick(game, "Leg", 1, 2);
            Assert.Equal(2, leg.localPosition.y);
            Stick(game, "Leg", -1, 3);
            Assert.Equal(0, leg.localPosition.y);
        }

        [Fact]
        public void PistonLooksAtItsEndStretchesBetweenThemAndDrawsItsLines()
        {
            Game game = new Game();
            Piston piston = new Piston { part = game.Add("Piston", game.car).transform, updatePistonSize = true };
            piston.pos1 = game.Add("Base", game.car).transform;
            piston.pos2 = game.Add("Rod", game.car).transform;
            piston.pos2.position = new Vector3(3, 4, 0);
            LineRenderer line = game.Add<LineRenderer>("Hose", game.car);
            piston.activePistonParts = new List<ActivePistonPart> { new ActivePistonPart { line = line, pos1 = piston.pos1, pos2 = piston.pos2 } };
            Vehicle(game).pistons = new List<Piston> { piston };
            game.Load();

            // With the base at the origin and the rod at (3, 4, 0), the distance is 5, so scale x
            // is 5, the piston sits at the midpoint (1.5, 2, 0) and faces (0.6, 0.8, 0).
            Assert.Equal(5, piston.part.localScale.x, 3);
            Assert.True(Game.Near(new Vector3(1.5f, 2, 0), piston.part.position));
            Assert.True(Game.Near(new Vector3(0.6f, 0.8f, 0), piston.part.rotation * Vector3.forward));
            // The hose line is drawn between the two ends, so its second point is the rod's
            // position.
            Assert.True(Game.Near(new Vector3(3, 4, 0), line.GetPosition(1)));
        }

        [Fact]
        public void PartKeepsLookingAtItsPointOnTheCopiedAxes()
        {
            Game game = new Game();
            PartAlwaysLookOneDirection look = new PartAlwaysLookOneDirection { part = game.Add("Stick", game.car).transform, copy_pos_y = true };
            look.part.position = new Vector3(0, 1, 0);
            look.objectToLook = game.Add("Point", game.car).transform;
            look.objectToLook.position = new Vector3(3, 7, 0);
            Vehicle(game).oneDirectionParts = new List<PartAlwaysLookOneDirection> { look };
            game.Load();

            // copy_pos_y moves the point from (3, 7, 0) to the part's height, giving (3, 1, 0), so
            // the part, at (0, 1, 0), looks straight along +x.
            Assert.True(Game.Near(new Vector3(3, 1, 0), look.objectToLook.position));
            Assert.True(Game.Near(Vector3.right, look.part.rotation * Vector3.forward));
        }

        [Fact]
        public void BladeTurnsOnlyWhileStarted()
        {
            Game game = new Game();
            VehicleController vehicle = Vehicle(game);
            RotatingPart blade = new RotatingPart { bladeName = "Drum", part = game.Add("Drum", game.car).transform, axisOfRotation = MovingPart.axisOfRotation.axis_y, speed = 10 };
            blade.bladeParent = game.Add("Mixer", game.car).transform;
            vehicle.blades = new List<RotatingPart> { blade };
            game.Load();
            // findBladeParent returns the parent for a known blade name and null for an unknown
            // one.
            Assert.Same(blade.bladeParent, vehicle.findBladeParent("Drum"));
            Assert.Null(vehicle.findBladeParent("Saw"));

            // At 10 degrees per second, 0.3 s turns the drum 30 degrees; after stopping, another
            // 0.3 s leaves it at 30.
            vehicle.findAndStartBlade("Drum");
            game.Play(0.3f);
            Assert.Equal(30, blade.part.localEulerAngles.y, 3);
            vehicle.findAndStopBlade("Drum");
            game.Play(0.3f);
            Assert.Equal(30, blade.part.localEulerAngles.y, 3);
        }

        [Fact]
        public void TrainMovesOnceEnabledAndHornsEveryThreeToFourSeconds()
        {
            Game game = new Game();
            // The train starts inactive, so a second of play after Load must leave its velocity z
            // at 0.
            Train train = game.Add<Train>("Train");
            train.gameObject.SetActive(false);
            train.train = train.gameObject.AddComponent<Rigidbody>();
            train.carriages = new[] { game.Add<Rigidbody>("Carriage") };
            train.carriages[0].mass = 2;
            train.speed = 1;
            train.horn = train.gameObject.AddComponent<AudioSource>();
            game.Load();
            game.Play(1);
            Assert.Equal(0, train.train.velocity.z);

            train.gameObject.SetActive(true);
            game.Play(0.5f);
            // Half a second after enabling, the train is expected at velocity (z 5, y -5) and the
            // carriage of mass 2 at (z 2.5, y -0.5).
            Assert.Equal(5, train.train.velocity.z, 3);
            Assert.Equal(-5, train.train.velocity.y, 3);
            Assert.Equal(2.5f, train.carriages[0].velocity.z, 3);
            Assert.Equal(-0.5f, train.carriages[0].velocity.y, 3);
            // At 3 s after enabling the horn is not playing; by 4.2 s it is.
            game.Play(2.5f);
            Assert.False(train.horn.isPlaying);
            game.Play(1.2f);
            Assert.True(train.horn.isPlaying);
        }
    }
}
