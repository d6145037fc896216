using UnityEngine;

public class FrightenedState : GhostState
{
    public SpriteRenderer body; 
    public SpriteRenderer eyes;
    public SpriteRenderer scared;
    public SpriteRenderer blinking;
    public WaitingState waiting;
    public Transform backpoint;
    public bool eaten = false;
    public Transform boxinside;
    public override void Enter()
    {
        base.Enter(); //normal ghost's state call to prepare the frame
        body.enabled = false;
        eyes.enabled = false;
        scared.enabled = true;
        blinking.enabled = false;
        eaten = false;
        // Blinking starts halfway through the state, e.g. duration 8 blinks after 4 seconds.
        Invoke(nameof(Blink), duration * 0.5f); //called to start the blinking
    }

    public override void Exit() //exit the frightened state: return back to an initial state
    {
        body.enabled = true;
        eyes.enabled = true;
        scared.enabled = false;
        blinking.enabled = false;
        base.Exit();
    }

    private void Blink() //stop being frightened and start blinking
    {
        eyes.enabled = true;
        scared.enabled = false;
        blinking.enabled = true;
    }

    public void Eaten() //when pacman eats the ghost
    {
        body.enabled = false;
        eyes.enabled = true;
        scared.enabled = false;
        blinking.enabled = false;
        eaten = true;
        // Eaten eyes pass through pacman and other ghosts until they reach home.
        ghost.GetComponent<CircleCollider2D>().excludeLayers = LayerMask.GetMask("PacMan", "Ghosts");
        //change its layer to not colide with pacman anymore and also with other ghosts
        ghost.movement.Multiplier *= 2;
        ghost.movement.SetDirection(pacman.movement.direction);
        // Cancels the pending Exit and Blink, so the eaten ghost stays frightened until it reaches
        // home.
        CancelInvoke(); //calcel any invokation
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Intersections"))
        {
            //is one of them and the ghost is not dead
            Node node = collision.GetComponent<Node>();
            if (node != null && enabled)
            {
                GhostMovement movement = GetComponent<GhostMovement>();
                Vector2 exclude = Vector2.zero;
                if (movement != null)
                {
                    exclude = -1 * movement.direction;
                }

                Vector2 newDirection;
                if (eaten)
                { // if eaten, goal of inside the box
                    newDirection = node.GetBestDirection(backpoint, exclude);
                } else
                {
                    // Mirrors pacman through backpoint so the ghost flees: backpoint (0,0) and
                    // pacman (3,1) give target (-3,-1).
                    Vector2 spot = new Vector2(2 * backpoint.position.x - pacman.gameObject.transform.position.x, 2 * backpoint.position.y - pacman.gameObject.transform.position.y);
                    newDirection = node.GetBestDirection(spot, exclude);
                }
                movement.SetDirection(newDirection);
            }
        }
    }

    public float delta = 0.1f;
    private void Update()
    {
        // Arrival is checked per axis with tolerance delta because positions are floats and never
        // match exactly.
        if (eaten && Mathf.Abs(ghost.gameObject.transform.position.x - backpoint.position.x) < delta &&  Mathf.Abs(ghost.gameObject.transform.position.y - backpoint.position.y) < delta)
        {
            Vector3 v = ghost.gameObject.transform.position;
            v.x = boxinside.transform.position.x;
            v.y = boxinside.transform.position.y;
            ghost.gameObject.transform.position = v;
            // Undoes the doubling from Eaten, restoring the normal speed.
            ghost.movement.Multiplier *= 0.5f;
            ghost.movement.direction = Vector2.zero;
            body.enabled = true;
            eyes.enabled = true;
            scared.enabled = false;
            blinking.enabled = false;
            // Restores the usual mask: collides with pacman again but still ignores ghosts.
            ghost.GetComponent<CircleCollider2D>().excludeLayers = LayerMask.GetMask("Ghosts");
            // Break, not Exit, so frightened does not chain to its nextState; waiting takes over
            // instead.
            Break();
            waiting.Enter();
        }
    }
}
