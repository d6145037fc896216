/*
 * Checks how a game starts and restarts, how sprites animate and how ghost eyes follow direction.
 * Each test builds a scene, advances frames with Engine.Step and reads the model. Its two helpers,
 * which read the pellets and compare positions with a tolerance, are shared with PhysicsTests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's loop is one for the whole process
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    /// <summary>
    /// The pellets object is a Transform, and enumerating a Transform yields its children, so this
    /// lists each pellet.
    /// </summary>
    internal static Transform[] Pellets(GameModel model) => model.pellets.Cast<Transform>().ToArray();

    // Within tolerance of the spot; ghosts in the box bob 0.1 up and down
    internal static void At(Transform spot, Component thing, double tolerance = 0.001)
    {
        Assert.Equal(spot.position.x, thing.transform.position.x, tolerance);
        Assert.Equal(spot.position.y, thing.transform.position.y, tolerance);
    }

    [Fact]
    public void NewGameShowsPanelAndStartsAndHidesTheSuggestionAfterFiveSeconds()
    {
        var model = Scene.Build();
        Engine.Step();
        Assert.Equal("Lives: 3   Score: 0", model.scoreAndLivesPanel.text);
        Assert.All(Pellets(model), pellet => Assert.True(pellet.gameObject.activeSelf));
        At(model.pacman.startingPoint, model.pacman);
        Assert.All(model.ghosts, ghost => At(ghost.startingPosition, ghost, 0.11));
        Assert.Contains("Current score: 0", Engine.log);
        Assert.True(model.suggestion.enabled);
        // With the first step, 250 steps make five seconds at 50 a second; the suggestion is still
        // shown after 249 and gone on the 250th.
        Engine.Step(249);
        Assert.True(model.suggestion.enabled);
        Engine.Step();
        Assert.False(model.suggestion.enabled);
    }

    [Fact]
    public void RStartsANewGame()
    {
        var model = Scene.Build();
        // Running 300 steps hides the suggestion first, so seeing it again proves the restart
        // shows it.
        Engine.Step(300);
        // Score, lives, a pellet, pacman's place and an eaten ghost are all changed so the single
        // R press must undo each.
        model.score = 40;
        model.lives = 1;
        Pellets(model)[0].gameObject.SetActive(false);
        model.pacman.transform.position = new Vector3(1, -1, 0);
        var ghost = model.ghosts[0];
        ghost.SetFrightened();
        model.GhostEaten(ghost);
        Engine.Press(KeyCode.R);
        Engine.Step();
        // The eaten ghost is whole again, at its speed, and hits pacman
        Assert.True(ghost.frightened.body.enabled);
        Assert.Equal(1f, ghost.movement.Multiplier);
        Assert.Equal(LayerMask.GetMask("Ghosts"), (int)ghost.GetComponent<CircleCollider2D>().excludeLayers);
        Assert.Equal("Lives: 3   Score: 0", model.scoreAndLivesPanel.text);
        Assert.True(Pellets(model)[0].gameObject.activeSelf);
        At(model.pacman.startingPoint, model.pacman);
        Assert.All(model.ghosts, ghost => At(ghost.startingPosition, ghost, 0.11));
        Assert.True(model.suggestion.enabled);
    }

    [Fact]
    public void SpritesCycleEveryRefreshtimeWhileShown()
    {
        var model = Scene.Build();
        Engine.Step();
        var pacman = model.pacman.GetComponent<AnimatedSprite>();
        var body = model.ghosts[0].frightened.body.GetComponent<AnimatedSprite>();
        // The frame changes every 10 steps, giving "c" and "g" after the first 10.
        Engine.Step(10);
        Assert.Equal("c", pacman.spriterenderer.sprite.name);
        Assert.Equal("g", body.spriterenderer.sprite.name);
        Engine.Step(10);
        Assert.Equal("C", pacman.spriterenderer.sprite.name);
        // Hiding the body's renderer stops it cycling, so it keeps showing "G" after 10 more
        // steps.
        body.spriterenderer.enabled = false;
        Engine.Step(10);
        Assert.Equal("G", body.spriterenderer.sprite.name);
    }

    [Fact]
    public void EyesLookWhereTheGhostGoes()
    {
        var model = Scene.Build();
        var ghost = model.ghosts[1];
        // This ghost starts still, so steps run until it first moves before its eyes are checked.
        while (ghost.movement.direction == Vector2.zero)
        {
            Engine.Step();
        }
        Assert.Equal(">", ghost.frightened.eyes.sprite.name);
        ghost.movement.direction = Vector2.up;
        Engine.Step();
        Assert.Equal("^", ghost.frightened.eyes.sprite.name);
    }
}
