using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Movement : MonoBehaviour
{
    private Rigidbody2D body;
    public Vector2 direction  = Vector2.zero; //start not moving
    public Vector2 nextDirection = Vector2.zero; //if the path is not free, stay in the same position
    public LayerMask obstacleLayer;
    public float speed = 5f; 
    private PacMan pacman;

    private void Start()
    {
        body = GetComponent<Rigidbody2D>();
        pacman = GetComponent<PacMan>();
    }

    private void Move()
    {
        Vector2 position = body.position; //instead of transform.position
        // Scaled by the physics step time, so speed is distance per second.
        Vector2 translation = direction * speed * Time.fixedDeltaTime;
        body.MovePosition(position + translation); //instead of transform.position
    }

    private void FixedUpdate() //physics sync after N updates
    {
        Move();
    }

    private void Update() //to implement the buffer
    {
        // Retries a buffered turn each frame so pressing early turns at the next opening.
        if (nextDirection != Vector2.zero)
        {
            SetDirection(nextDirection);
        }
    }

    public void SetDirection(Vector2 newDirection)
    {
        //also to buffer
        if (isFree(newDirection))
        {
            direction = newDirection;
            nextDirection = Vector2.zero;
            // Rotation only happens when the turn is actually taken.
            pacman.Rotate();
        } else
        {
            nextDirection = newDirection;
        }
    }

    public bool isFree(Vector2 direction)
    { //if no collider (obstacle) is in ahead
        // Probes 1 unit ahead with a 0.45 radius circle; blocked if any obstacleLayer collider is
        // hit.
        var hit = Physics2D.CircleCast(transform.position, 0.45f, direction, 1f, obstacleLayer);
        return hit.collider == null;
    }

    public void ResetDirection()
    {
        nextDirection = Vector2.zero;
        direction = Vector2.zero;
    }

}
