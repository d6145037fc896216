/*
 * Owns a ghost's four state components and its GhostMovement. ResetState puts the ghost back at
 * its start with every state stopped, undoes the speed, collision and sprite changes made while
 * frightened, and then enters initialState. A contact with pacman goes to GameModel as a ghost
 * eaten if the frightened state is enabled, or otherwise as pacman eaten.
 */
using UnityEngine;

[RequireComponent(typeof(ScatteringState))]
[RequireComponent(typeof(ChasingState))]
[RequireComponent(typeof(FrightenedState))]
[RequireComponent(typeof(WaitingState))]
public class Ghost : MonoBehaviour
{
    public ScatteringState scattering;
    public ChasingState chasing;
    public FrightenedState frightened;
    public WaitingState waiting;
    public GhostState initialState;
    public Transform startingPosition;
    public GhostMovement movement;
    public int points = 200;

    private void Start()
    {
        scattering = GetComponent<ScatteringState>();
        chasing = GetComponent<ChasingState>();
        frightened = GetComponent<FrightenedState>();
        waiting = GetComponent<WaitingState>();
        ResetState();
    }

    public void ResetState()
    {
        // Clearing both direction and the buffered nextDirection means the ghost starts still,
        // with no queued turn.
        GetComponent<Rigidbody2D>().transform.position = startingPosition.position;
        movement.direction = Vector2.zero;
        movement.nextDirection = Vector2.zero;
        // Break cancels pending Invokes, so no timed Exit from before the reset can chain into a
        // nextState.
        scattering.Break();
        chasing.Break();
        frightened.Break();
        waiting.Break();
        // Undoes what frightened and eaten changed, as the eyes' arrival in the box does.
        movement.Multiplier = 1f;
        GetComponent<CircleCollider2D>().excludeLayers = LayerMask.GetMask("Ghosts");
        frightened.body.enabled = true;
        frightened.eyes.enabled = true;
        frightened.scared.enabled = false;
        frightened.blinking.enabled = false;
        if (initialState != null)
        {
            initialState.Enter();
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("PacMan"))
        {
            if (frightened.enabled)
            {
                FindObjectOfType<GameModel>().GhostEaten(this);
            }
            else
            {
                FindObjectOfType<GameModel>().PacmanEaten();
            }
        }
    }
    public void SetFrightened()
    {
        // A ghost still in the box ignores power pellets. Otherwise its running states stop, and
        // frightened is entered only if it is not already on, so a second power pellet does not
        // restart its timer.
        if (!waiting.enabled)
        {
            scattering.Break();
            chasing.Break();
            waiting.Break();
            if (!frightened.enabled)
            {
                frightened.Enter();
            }
        } //else it's still waiting and can't be afraid
    }
}
