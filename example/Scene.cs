// Does the engine's part of loading the game's scene: builds the maze's objects from a text map
// and sets their public fields as the inspector would.
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public static class Scene
{
    // - is the box's door, < and > the warp ends
    public static readonly string[] map =
    {
        "###############",
        "#o.....#.....o#",
        "#.##.#.#.#.##.#",
        "#.............#",
        "#.##.##-##.##.#",
        "<....#G G#....>",
        "#.##.#####.##.#",
        "#o.....P.....o#",
        "###############",
    };

    // The map's row r, column c is at x = c, y = -r
    public static GameModel Build()
    {
        Engine.Reset();
        int maze = LayerMask.GetMask("Maze");
        var pellets = new GameObject("Pellets").transform;
        var ghostCells = new List<Vector2>();
        Vector2 pacmanCell = Vector2.zero, door = Vector2.zero;
        for (int row = 0; row < map.Length; row++)
        {
            for (int column = 0; column < map[row].Length; column++)
            {
                char cell = map[row][column];
                var at = new Vector2(column, -row);
                if (cell == '#' || cell == '-')
                {
                    Show(Make("Wall", at, "Maze"), cell).gameObject.AddComponent<BoxCollider2D>();
                    door = cell == '-' ? at : door;
                }
                else if (cell == '.' || cell == 'o')
                {
                    var pellet = Trigger(Make("Pellet", at, "Default", pellets), 0.1f);
                    Show(pellet, cell);
                    if (cell == 'o')
                    {
                        pellet.AddComponent<PowerPellet>();
                    }
                    else
                    {
                        pellet.AddComponent<Pellet>();
                    }
                }
                else if (cell == '<' || cell == '>')
                {
                    Trigger(Make("Warp", at, "Default"), 0.25f).AddComponent<WarpLogic>().destination = Spot(new Vector2(cell == '<' ? map[row].Length - 2 : 1, -row));
                }
                else if (cell == 'P')
                {
                    pacmanCell = at;
                }
                else if (cell == 'G')
                {
                    ghostCells.Add(at);
                }
                // A node where a turn is possible
                if (!Wall(row, column) && (!Wall(row - 1, column) || !Wall(row + 1, column)) && (!Wall(row, column - 1) || !Wall(row, column + 1)))
                {
                    Trigger(Make("Node", at, "Intersections"), 0.1f).AddComponent<Node>().mazeLayer = maze;
                }
            }
        }

        var pacmanObject = Make("PacMan", pacmanCell, "PacMan");
        pacmanObject.AddComponent<Rigidbody2D>();
        pacmanObject.AddComponent<CircleCollider2D>().radius = 0.45f;
        var movement = pacmanObject.AddComponent<Movement>();
        movement.obstacleLayer = maze;
        var pacman = pacmanObject.AddComponent<PacMan>();
        pacman.startingPoint = Spot(pacmanCell);
        Animate(pacmanObject, 'C', 'c');
        Make("Camera", pacmanCell, "Default", pacmanObject.transform);

        var outside = Spot(door + Vector2.up);
        var boxinside = Spot(door + Vector2.down);
        var ghosts = new List<Ghost>();
        foreach (var cell in ghostCells)
        {
            int i = ghosts.Count;
            var ghostObject = Make("Ghost", cell, "Ghosts");
            ghostObject.AddComponent<Rigidbody2D>();
            var collider = ghostObject.AddComponent<CircleCollider2D>();
            collider.radius = 0.4f;
            collider.excludeLayers = LayerMask.GetMask("Ghosts");
            var ghostMovement = ghostObject.AddComponent<GhostMovement>();
            ghostMovement.obstacleLayer = maze;
            var waiting = ghostObject.AddComponent<WaitingState>();
            var scattering = ghostObject.AddComponent<ScatteringState>();
            var chasing = ghostObject.AddComponent<ChasingState>();
            var frightened = ghostObject.AddComponent<FrightenedState>();
            var ghost = ghostObject.AddComponent<Ghost>();
            foreach (var state in new GhostState[] { waiting, scattering, chasing, frightened })
            {
                state.pacman = pacman;
            }
            waiting.duration = i == 0 ? 2 : 6;
            waiting.nextState = scattering;
            waiting.current = WaitingState.Step.MidUp;
            waiting.defaultdirection = i == 0 ? Vector2.left : Vector2.right;
            waiting.inside = ghost.startingPosition = Spot(cell);
            waiting.outside = frightened.backpoint = outside;
            scattering.duration = 7;
            scattering.nextState = chasing;
            scattering.spot = Spot(new Vector2(i == 0 ? 0 : map[0].Length - 1, 0));
            chasing.duration = 20;
            chasing.nextState = scattering;
            chasing.offset = i * 2;
            frightened.duration = 8;
            frightened.nextState = chasing;
            ghost.initialState = frightened.waiting = waiting;
            frightened.boxinside = boxinside;
            ghost.movement = ghostMovement;

            // Drawn in this order, so the eyes show alone only when no other is on
            var eyes = Make("Eyes", cell, "Default", ghostObject.transform).AddComponent<EyesAnimation>();
            frightened.eyes = eyes.eyes = Show(eyes.gameObject, '<');
            eyes.up = Sprite('^');
            eyes.down = Sprite('v');
            eyes.left = Sprite('<');
            eyes.right = Sprite('>');
            frightened.body = Animate(Make("Body", cell, "Default", ghostObject.transform), 'G', 'g');
            frightened.scared = Show(Make("Scared", cell, "Default", ghostObject.transform), 'F');
            frightened.blinking = Show(Make("Blinking", cell, "Default", ghostObject.transform), 'f');
            frightened.scared.enabled = frightened.blinking.enabled = false;
            ghosts.Add(ghost);
        }

        var model = new GameObject("GameModel").AddComponent<GameModel>();
        model.pacman = pacman;
        model.ghosts = ghosts.ToArray();
        model.pellets = pellets;
        model.scoreAndLivesPanel = new GameObject("Panel").AddComponent<TMP_Text>();
        model.suggestion = new GameObject("Suggestion").AddComponent<TMP_Text>();
        model.suggestion.text = "Arrows move, R restarts, Ctrl+C quits";
        return model;
    }

    private static bool Wall(int row, int column) =>
        row < 0 || row >= map.Length || column < 0 || column >= map[row].Length || map[row][column] == '#' || map[row][column] == '-';

    private static GameObject Make(string name, Vector2 at, string layer, Transform parent = null)
    {
        var made = new GameObject(name);
        made.layer = LayerMask.NameToLayer(layer);
        made.transform.parent = parent;
        made.transform.position = at;
        return made;
    }

    private static Transform Spot(Vector2 at) => Make("Spot", at, "Default").transform;

    private static GameObject Trigger(GameObject owner, float radius)
    {
        var trigger = owner.AddComponent<CircleCollider2D>();
        trigger.radius = radius;
        trigger.isTrigger = true;
        return owner;
    }

    private static Sprite Sprite(char look) => new Sprite { name = look.ToString() };

    private static SpriteRenderer Show(GameObject owner, char look)
    {
        var renderer = owner.AddComponent<SpriteRenderer>();
        renderer.sprite = Sprite(look);
        return renderer;
    }

    private static SpriteRenderer Animate(GameObject owner, char first, char second)
    {
        var animated = owner.AddComponent<AnimatedSprite>();
        animated.spriterenderer = Show(owner, first);
        animated.frames = new[] { animated.spriterenderer.sprite, Sprite(second) };
        return animated.spriterenderer;
    }
}
