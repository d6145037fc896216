using UnityEngine;

public class GhostState : MonoBehaviour
{
    protected Ghost ghost; 
    public float duration;
    public GhostState nextState;
    public PacMan pacman;

    private void Start()
    {
        ghost = GetComponent<Ghost>();
    }
    public virtual void Enter()
    {
        // Enabling the component lets its trigger and Update handlers act.
        enabled = true; // make this active before a next tick
        CancelInvoke();
        // Exit fires after duration seconds unless Break or another Enter cancels it.
        Invoke(nameof(Exit), duration); //prepare the exit
    }

    public virtual void Exit()
    {
        enabled = false;
        CancelInvoke(); //call again cancelinvoke just in case
        if (nextState != null)
        { // if there are other states, prepare to enter another state
            // States chain through nextState; a null nextState leaves the ghost with no active
            // state.
            nextState.Enter();
        }
    }

    public virtual void Break()
    {
        enabled = false;
        CancelInvoke();
    }

}
