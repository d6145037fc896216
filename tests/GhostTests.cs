using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static StartTests;

public class GhostTests
{
    // Steps frames until the condition holds, at most limit frames
    private static void StepUntil(Func<bool> condition, int limit)
    {
        for (int frames = 0; !condition(); frames++)
        {
            Assert.True(frames < limit, "not within " + limit + " frames");
            Engine.Step();
        }
    }

    private static void Shows(FrightenedState ghost, bool body, bool eyes, bool scared, bool blinking)
    {
        Assert.Equal(new[] { body, eyes, scared, blinking }, new[] { ghost.body.enabled, ghost.eyes.enabled, ghost.scared.enabled, ghost.blinking.enabled });
    }

    // Lets the first ghost out of the box, then puts pacman on the power pellet at the bottom left
    private static Ghost EatPowerPelletOnceOut(GameModel model)
    {
        var ghost = model.ghosts[0];
        Engine.Step();
        StepUntil(() => ghost.scattering.enabled, 200);
        model.pacman.transform.position = new Vector3(1, -7, 0);
        Engine.Step();
        return ghost;
    }

    [Fact]
    public void WaitingGhostBobsThenLeavesThroughTheDoor()
    {
        var model = Scene.Build();
        var ghost = model.ghosts[0];
        var start = ghost.startingPosition.position;
        Engine.Step();
        Assert.Equal(start.y + 0.1, ghost.transform.position.y, 0.001);
        Engine.Step(25);
        Assert.Equal(start.y, ghost.transform.position.y, 0.001);
        Engine.Step(25);
        Assert.Equal(start.y - 0.1, ghost.transform.position.y, 0.001);
        Engine.Step(60);
        Assert.InRange(ghost.transform.position.x, start.x + 0.1, ghost.waiting.outside.position.x - 0.1);
        Assert.Equal(start.y, ghost.transform.position.y, 0.11);
        StepUntil(() => !ghost.waiting.enabled, 100);
        At(ghost.waiting.outside, ghost, 0.06);
        Assert.Equal(Vector2.left, ghost.movement.direction);
        Assert.True(ghost.scattering.enabled);
    }

    [Fact]
    public void GhostScattersToItsCornerThenChasesPacman()
    {
        var model = Scene.Build();
        var ghost = model.ghosts[0];
        Engine.Step();
        StepUntil(() => ghost.scattering.enabled, 200);
        Engine.Step(300);
        Assert.InRange(ghost.transform.position.x, 0, 4.5);
        Assert.InRange(ghost.transform.position.y, -3.5, 0);
        StepUntil(() => ghost.chasing.enabled, 60);
        Assert.False(ghost.scattering.enabled);
        StepUntil(() => model.lives == 2, 500);
        Assert.True(Mathf.Abs(ghost.transform.position.x - model.pacman.transform.position.x) < 1.5);
    }

    [Fact]
    public void PowerPelletFrightensGhostsOutOfTheBoxForTheirDuration()
    {
        var model = Scene.Build();
        var ghost = EatPowerPelletOnceOut(model);
        Assert.Equal("Lives: 3   Score: 10", model.scoreAndLivesPanel.text);
        Assert.True(ghost.frightened.enabled);
        Shows(ghost.frightened, false, false, true, false);
        Assert.True(model.ghosts[1].waiting.enabled);
        Assert.False(model.ghosts[1].frightened.enabled);
        Engine.Step(199);
        Shows(ghost.frightened, false, false, true, false);
        Engine.Step();
        Shows(ghost.frightened, false, true, false, true);
        Engine.Step(200);
        Shows(ghost.frightened, true, true, false, false);
        Assert.False(ghost.frightened.enabled);
        Assert.True(ghost.chasing.enabled);
    }

    [Fact]
    public void EatenGhostGoesBackToTheBoxAsEyesAndLeavesAgain()
    {
        var model = Scene.Build();
        var ghost = EatPowerPelletOnceOut(model);
        model.pacman.movement.direction = Vector2.up;
        model.pacman.transform.position = ghost.transform.position;
        int pellets = Pellets(model).Count(pellet => pellet.gameObject.activeSelf);
        Engine.Step();
        // 10 for the power pellet, 200 for the ghost, 10 for each pellet where it was eaten
        Assert.Equal(10 + 200 + 10 * (pellets - Pellets(model).Count(pellet => pellet.gameObject.activeSelf)), model.score);
        Shows(ghost.frightened, false, true, false, false);
        Assert.Equal(2, ghost.movement.Multiplier);
        model.pacman.transform.position = ghost.transform.position;
        Engine.Step();
        Assert.Equal(3, model.lives);
        Assert.Equal(2, ghost.movement.Multiplier);
        StepUntil(() => ghost.waiting.enabled, 500);
        Assert.Equal(ghost.frightened.boxinside.position.x, ghost.transform.position.x, 0.001);
        Assert.Equal(1, ghost.movement.Multiplier);
        Shows(ghost.frightened, true, true, false, false);
        StepUntil(() => ghost.scattering.enabled, 200);
    }

    [Fact]
    public void BestDirectionNeverReversesAndBreaksTiesTowardTheLater()
    {
        var node = new GameObject("Node").AddComponent<Node>();
        node.up = node.down = node.left = node.right = true;
        Assert.Equal(Vector2.left, node.GetBestDirection(new Vector2(0, -5), Vector2.down));
        Assert.Equal(Vector2.right, node.GetBestDirection(new Vector2(5, 5), Vector2.zero));
        node.down = node.left = node.right = false;
        Assert.Equal(Vector2.zero, node.GetBestDirection(new Vector2(0, 5), Vector2.up));
    }
}
