using UnityEngine;

public class ScatteringState : GhostState
{
    public Transform spot; //scatter back to this place
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Intersections"))
        { //is one of them and the ghost is not dead
            if (enabled)
            { //the goal and the current ghost is as simple as possible: 
                var node = collision.GetComponent<Node>();
                // With no spot set the ghost does not steer at intersections in this state.
                if (node != null && spot != null)
                {
                    var movement = GetComponent<GhostMovement>();
                    Vector2 exclude = Vector2.zero;

                    if (movement != null)
                    {
                        // The reverse of the current direction is excluded so the ghost never
                        // turns back.
                        exclude = movement.direction * -1;
                    }

                    var newDirection = node.GetBestDirection(spot, exclude);
                    movement.SetDirection(newDirection);
                }

            }
        }
    }
    
}
