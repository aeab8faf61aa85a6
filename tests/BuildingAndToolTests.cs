using Constraction;
using UnityEngine;
using Xunit;

namespace Constraction.Tests
{
    public class BuildingAndToolTests
    {
        // Stage 0 puts up the scaffold, stage 1 the walls in its place, stage 2 the roof
        static BuildingScript Building(Game game, out GameObject scaffold, out GameObject walls, out GameObject roof)
        {
            BuildingScript building = game.Add<BuildingScript>("House");
            scaffold = game.Add("Scaffold", building);
            walls = game.Add("Walls", building);
            roof = game.Add("Roof", building);
            building.stages = new[] {
                new BuildingScript.Stage { objectsToActivate = new[] { scaffold } },
                new BuildingScript.Stage { objectsToActivate = new[] { walls }, objectsToDeactivate = new[] { scaffold } },
                new BuildingScript.Stage { objectsToActivate = new[] { roof } } };
            scaffold.SetActive(false);
            walls.SetActive(false);
            roof.SetActive(false);
            game.Load();
            return building;
        }

        [Fact]
        public void StagesTurnTheirObjectsOnAndOff()
        {
            BuildingScript building = Building(new Game(), out GameObject scaffold, out GameObject walls, out GameObject roof);
            building.SetStage();
            Assert.True(scaffold.activeSelf);
            building.NextStage();
            Assert.False(scaffold.activeSelf);
            Assert.True(walls.activeSelf);
            Assert.False(roof.activeSelf);
            building.FullStage();
            Assert.True(roof.activeSelf);
            Assert.Equal(2, building.currentStage);
        }

        [Fact]
        public void GoingBackUndoesTheLaterStagesAndResetLeavesTheFirst()
        {
            BuildingScript building = Building(new Game(), out GameObject scaffold, out GameObject walls, out GameObject roof);
            building.FullStage();
            building.PreviousStage();
            Assert.False(roof.activeSelf);
            Assert.True(walls.activeSelf);
            building.PreviousStage();
            Assert.False(walls.activeSelf);
            Assert.True(scaffold.activeSelf);
            Assert.Equal(0, building.currentStage);

            building.FullStage();
            building.ResetStage();
            Assert.True(scaffold.activeSelf);
            Assert.False(walls.activeSelf);
            Assert.False(roof.activeSelf);
            Assert.Equal(0, building.currentStage);
        }

        static MeshFilter Part(Game game, string name, Component parent, bool renderer)
        {
            MeshFilter filter = game.Add<MeshFilter>(name, parent);
            filter.sharedMesh = new Mesh { name = name + " old" };
            if (renderer)
            {
                filter.gameObject.AddComponent<MeshRenderer>();
            }
            return filter;
        }

        [Fact]
        public void ChangeMeshMakesTheChildMeshesBreakable()
        {
            Game game = new Game();
            AddScripts tool = game.Add<AddScripts>("House");
            MeshFilter wall = Part(game, "Wall_01", tool, true);
            MeshFilter roof = Part(game, "Roof", tool, true);
            MeshFilter glass = Part(game, "Glass", tool, false);
            tool.newMeshes = new[] { new Mesh { name = "Wall broken" }, new Mesh { name = "Rail broken" } };
            game.Load();
            tool.ChangeMesh();

            Assert.Same(tool.newMeshes[0], wall.sharedMesh);
            Assert.Same(tool.newMeshes[0], wall.GetComponent<MeshCollider>().sharedMesh);
            Assert.Equal("Roof old", roof.GetComponent<MeshCollider>().sharedMesh.name);
            Assert.True(roof.GetComponent<MeshCollider>().convex);
            Assert.Equal(LayerMask.NameToLayer("Destroyer"), roof.gameObject.layer);
            Assert.Equal("Player", roof.GetComponent<Destroyble>().breakObjTag);
            Rigidbody rb = roof.GetComponent<Rigidbody>();
            Assert.True(rb.isKinematic);
            Assert.Equal(500, rb.mass);
            Assert.Equal(2, rb.drag);
            Assert.False(roof.GetComponent<Meshinator>().enabled);
            Assert.Null(glass.GetComponent<MeshCollider>());
        }

        [Fact]
        public void MeshCollidersGetTheMeshNamedLikeThem()
        {
            Game game = new Game();
            AddScripts tool = game.Add<AddScripts>("House");
            MeshCollider door = game.Add<MeshCollider>("Door1", tool);
            MeshCollider pipe = game.Add<MeshCollider>("Pipe", tool);
            pipe.sharedMesh = new Mesh();
            tool.newMeshes = new[] { new Mesh { name = "Window" }, new Mesh { name = "Door big" } };
            game.Load();
            tool.gameObject.SendMessage("AddMeshToMeshCollider", null);

            Assert.Same(tool.newMeshes[1], door.sharedMesh);
            Assert.Null(pipe.sharedMesh);
        }
    }
}
