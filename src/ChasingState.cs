using UnityEngine;

public class ChasingState : GhostState
{
    public float offset;
    /*To determine the goal of the ghost, it chooses a spot in the labyrinth that does not match exactly the pacman position.
    It will be 'offset' distance from it along its direction.*/
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Intersections"))
        { //is one of them and the ghost is not dead
            if (enabled)
            { //the goal and the current ghost is as simple as possible: 
                var node = collision.gameObject.GetComponent<Node>();
                if (node != null && pacman != null)
                {
                    // Target is offset units ahead of pacman along its direction, e.g. pacman at
                    // (3,2) moving right with offset 4 aims at (7,2).
                    var spot = new Vector2(pacman.transform.position.x, pacman.transform.position.y) + offset * pacman.movement.direction;

                    var movement = GetComponent<GhostMovement>();
                    Vector2 exclude = Vector2.zero;

                    if (movement != null)
                    {
                        // Excluding the reverse direction stops the ghost from turning back at an
                        // intersection.
                        exclude = -1 * movement.direction;
                    }

                    var newDirection = node.GetBestDirection(spot, exclude);
                    // movement is used here even if it was null above, so the ghost needs a
                    // GhostMovement.
                    movement.SetDirection(newDirection);
                }

            }
        }
    }
}
