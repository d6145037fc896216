/*
 * Moves a ghost through its rigidbody at each physics step and buffers turns: a blocked direction
 * waits in nextDirection and is retried on every FixedUpdate until the way opens.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class GhostMovement : MonoBehaviour
{
    public Vector2 direction = Vector2.zero;
    public Vector2 nextDirection = Vector2.zero;
    public LayerMask obstacleLayer;
    public float speed = 12f;
    private float multiplier = 1f;

    public float Multiplier
    {
        get { return multiplier; }
        set { multiplier = value; }
    }

    public Rigidbody2D body;

    private void Start()
    {
        body = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        if (nextDirection != Vector2.zero)
        {
            SetDirection(nextDirection);
        }
        Vector2 position = body.position; //instead of transform.position
        // A fixed distance per physics step, not scaled by time: speed 12 and multiplier 1 give
        // 12/250 = 0.048 units per step.
        Vector2 translation = direction * speed * multiplier / 250; 
        body.MovePosition(position + translation); //instead of transform.position
    }

    public void SetDirection(Vector2 newDirection)
    {
        if (isFree(newDirection))
        {
            direction = newDirection;
            nextDirection = Vector2.zero;
        }
        else
        {
            nextDirection = newDirection;
        }
    }

    public bool isFree(Vector2 direction)
    {
        // Sweeps a circle of radius 0.45 one unit ahead against obstacleLayer; any hit counts as
        // blocked.
        var hit = Physics2D.CircleCast(transform.position, 0.45f, direction, 1f, obstacleLayer);
        return hit.collider == null;
    }

}
