/*
 * Checks movement and collision rules of the game by building a fresh scene with Scene.Build,
 * feeding key presses through Engine.Press and advancing frames with Engine.Step before asserting
 * positions, directions, panel text and log lines. At one step per frame and a speed of 5 units a
 * second, each step moves 0.1, which the distance checks rely on. The Pellets and At helpers come
 * from StartTests through the static import.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static StartTests;

public class PhysicsTests
{
    [Fact]
    public void PacmanTurnsWhereTheWayIsFreeAndWallsStopIt()
    {
        var model = Scene.Build();
        var pacman = model.pacman;
        // The first step starts the game so pacman sits at its starting point before any key is
        // read.
        Engine.Step();
        Engine.Press(KeyCode.UpArrow);
        Engine.Step(5);
        // Up is walled at the start, so the press leaves pacman still and the later asserts can
        // measure from the starting point.
        Assert.Equal(Vector2.zero, pacman.movement.direction);
        At(pacman.startingPoint, pacman);
        Engine.Press(KeyCode.LeftArrow);
        Engine.Step(5);
        Assert.Equal(Vector2.left, pacman.movement.direction);
        // 5 units a second, the default speed: 0.1 in each of the 4 frames since the turn
        Assert.Equal(pacman.startingPoint.position.x - 0.4, pacman.transform.position.x, 0.001);
        Engine.Press(KeyCode.UpArrow);
        Engine.Step();
        // Up is blocked here too, so pacman keeps going left; the press is still remembered, since
        // after 100 steps pacman faces up and has stopped at (4, -1).
        Assert.Equal(Vector2.left, pacman.movement.direction);
        Engine.Step(100);
        Assert.Equal(4, pacman.transform.position.x, 0.001);
        Assert.Equal(-1, pacman.transform.position.y, 0.001);
        // Faces up; its camera does not turn
        Assert.Equal(0.7071, pacman.transform.rotation.z, 0.001);
        Assert.Equal(1, pacman.transform.GetChild(0).rotation.w, 0.001);
    }

    [Fact]
    public void EatingAllPelletsScoresAndStartsANewRoundWhileGhostsPassOverThem()
    {
        var model = Scene.Build();
        Engine.Step();
        var pellets = Pellets(model);
        foreach (var pellet in pellets)
        {
            model.pacman.transform.position = pellet.position;
            Engine.Step();
            Assert.False(pellet.gameObject.activeSelf);
        }
        // Each pellet is worth 10, and no life is lost while eating.
        Assert.Equal("Lives: 3   Score: " + pellets.Length * 10, model.scoreAndLivesPanel.text);
        Engine.Step(24);
        // The board stays cleared for 24 more steps and refills on the 25th.
        Assert.False(pellets[0].gameObject.activeSelf);
        Engine.Step();
        Assert.All(pellets, pellet => Assert.True(pellet.gameObject.activeSelf));
        At(model.pacman.startingPoint, model.pacman);
        // The wider tolerance covers ghosts bobbing in the box.
        Assert.All(model.ghosts, ghost => At(ghost.startingPosition, ghost, 0.11));
        Assert.Equal("Current score: " + pellets.Length * 10, Engine.log.Last());

        // The first ghost leaves the box to the left, over the pellet beside the door
        Engine.Step(200);
        Assert.True(pellets.Single(pellet => pellet.position.x == 6 && pellet.position.y == -3).gameObject.activeSelf);
    }

    [Fact]
    public void GhostsCostLivesUntilTheGameIsOver()
    {
        var model = Scene.Build();
        Engine.Step();
        for (int lives = 2; lives >= 0; lives--)
        {
            // Moving onto the first ghost forces a hit; two steps are given before the lost life
            // and the return to the start are checked.
            model.pacman.transform.position = model.ghosts[0].transform.position;
            Engine.Step(2);
            Assert.Equal("Lives: " + lives + "   Score: 0", model.scoreAndLivesPanel.text);
            At(model.pacman.startingPoint, model.pacman);
        }
        // With no lives left the next hit ends the game: the ghosts are switched off and the total
        // is logged, until R starts again.
        model.pacman.transform.position = model.ghosts[0].transform.position;
        Engine.Step();
        Assert.All(model.ghosts, ghost => Assert.False(ghost.gameObject.activeSelf));
        Assert.Equal("Total score: 0", Engine.log.Last());
        Engine.Press(KeyCode.R);
        Engine.Step();
        Assert.Equal("Lives: 3   Score: 0", model.scoreAndLivesPanel.text);
        Assert.All(model.ghosts, ghost => Assert.True(ghost.gameObject.activeSelf));
    }

    [Fact]
    public void TunnelPutsPacmanOnTheOtherSideGoingTheSameWay()
    {
        var model = Scene.Build();
        Engine.Step();
        model.pacman.transform.position = new Vector3(2, -5, 0);
        Engine.Press(KeyCode.LeftArrow);
        // Thirty steps at 0.1 cover 3 units, taking pacman from x 2 past the left edge, so it must
        // come out near the right side.
        Engine.Step(30);
        Assert.Equal(Vector2.left, model.pacman.movement.direction);
        Assert.InRange(model.pacman.transform.position.x, 11, 12.5f);
        Assert.Equal(-5, model.pacman.transform.position.y, 0.001);
    }

    [Fact]
    public void NodesOpenOnlyTheExitsWithoutAWall()
    {
        Scene.Build();
        Engine.Step();
        var nodes = Engine.components.OfType<Node>().ToList();
        Assert.NotEmpty(nodes);
        foreach (var node in nodes)
        {
            // The map is indexed by row then column, with rows growing downward, so the row is the
            // negated y.
            int row = -(int)node.transform.position.y, column = (int)node.transform.position.x;
            // A cell counts as open unless it holds '#' or '-'; up is the row above and down the
            // row below.
            bool Open(int r, int c) => "#-".IndexOf(Scene.map[r][c]) < 0;
            Assert.Equal(new[] { Open(row - 1, column), Open(row + 1, column), Open(row, column - 1), Open(row, column + 1) },
                new[] { node.up, node.down, node.left, node.right });
        }
    }
}
