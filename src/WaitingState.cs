/*
 * Keeps a ghost in the box. Enter starts the timed exit and a bobbing motion. The first Exit,
 * fired after duration, stops the bobbing and starts the ghost leaving. FixedUpdate walks the
 * ghost out horizontally, then vertically, and calls Exit again on arrival, which sets the move
 * direction and hands over to nextState.
 */
using UnityEngine;

public class WaitingState : GhostState
{
    public float delay = 0.5f;
    public float offset = 0.1f;
    public float leavingsteps = 20;
    public Vector2 defaultdirection = Vector2.zero;
    public Transform inside;
    public Transform outside;

    public enum Step { Up, MidUp, Down, MidDown };
    public Step current;
    private bool leaving = false;
    private bool left = false;

    /// <summary>
    /// The four-step cycle Down, MidUp, Up, MidDown returns to its start: with offset 0.1 the moves
    /// are +0.1, +0.1, -0.1, -0.1.
    /// </summary>
    void StepMove() { //interpolation between steps to generate movement
        if (current == Step.MidUp)
        {
            ghost.transform.Translate(Vector3.up * offset);
            current = Step.Up;
        } else if (current == Step.Up)
        {
            ghost.transform.Translate(-Vector3.up * offset);
            current = Step.MidDown;
        }else if (current == Step.MidDown)
        {
            ghost.transform.Translate(-Vector3.up * offset);
            current = Step.Down;
        } else if (current == Step.Down)
        {
            ghost.transform.Translate(Vector3.up * offset);
            current = Step.MidUp;
        }
    }
    public override void Enter() //when enters, change vars and move up and down steps to the delay
    {
        leaving = false;
        left = false;
        base.Enter();
        // Runs StepMove at once and then every delay seconds; base.Enter runs first, so its
        // CancelInvoke does not cancel this.
        InvokeRepeating(nameof(StepMove), 0f, delay);
    }

    public override void Exit()
    {
        if (!leaving)
        {
            leaving = true;
            // CancelInvoke also drops any pending timed Exit, so the second Exit only comes from
            // FixedUpdate on arrival.
            CancelInvoke(); //stop bobbing while leaving
        }
        else
        {
            leaving = false;
            left = true;
            GetComponent<GhostMovement>().direction = defaultdirection;
            base.Exit();
        }
    }

    private void FixedUpdate()
    {
        if (leaving && !left)
        {
            var v = ghost.transform.position;
            // The arrival tolerance is 1.01 divided by leavingsteps, so 20 steps give 0.0505.
            var delta = 1.01f / leavingsteps;
            if (Mathf.Abs(v.x - outside.position.x) > delta )
            {   //fixed in horizontal axis, so we can calculate step to leave
                v.x += (outside.position.x - inside.position.x) / leavingsteps;
                ghost.transform.position = v;
            } else if (Mathf.Abs(v.y - outside.position.y) > delta)
            {
                v.y += (outside.position.y - inside.position.y) / leavingsteps;
                ghost.transform.position = v;
            } else { Exit(); }
            
        }
    }
}
