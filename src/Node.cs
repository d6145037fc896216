using UnityEngine;

public class Node : MonoBehaviour
{
    public bool up;
    public bool down;
    public bool left;
    public bool right;
    public LayerMask mazeLayer;

    private void Start()
    {
        // Open exits are measured once at Start, so later maze changes are not seen.
        up = IsFree(Vector2.up);
        down = IsFree(Vector2.down);
        left = IsFree(Vector2.left);
        right = IsFree(Vector2.right);
    }

    private bool IsFree(Vector2 direction)
    { //if no colision (obstacle) is found
        // Box cast half a unit wide, 1 unit ahead, against mazeLayer only.
        var hit = Physics2D.BoxCast(transform.position, Vector2.one * .5f, 0f, direction, 1f, mazeLayer);
        return hit.collider == null;
    }

    public Vector2 GetBestDirection(Transform target, Vector2 exclude)
    { //get an option of directions (node excluding) to define the most adequate one according to the ghost goal
        Vector2 mytarget = new Vector2(target.position.x, target.position.y);
        return GetBestDirection(mytarget, exclude);
    }

    public Vector2 GetBestDirection(Vector2 targetPosition, Vector2 exclude)
    { //determine the best oeirtation
        Vector2 currentPosition = new Vector2(transform.position.x, transform.position.y);
        Vector2 spotDirection = targetPosition - currentPosition;
        //for each direction calculate the angle between spotDirection and the direction
        float checkAngleUp = Vector2.Angle(Vector2.up, spotDirection);
        float checkAngleDown = Vector2.Angle(Vector2.down, spotDirection);
        float checkAngleRight = Vector2.Angle(Vector2.right, spotDirection);
        float checkAngleLeft = Vector2.Angle(Vector2.left, spotDirection);

        Vector2 answerDirection = Vector2.zero;
        // Starts at 180, the largest possible angle, so any allowed exit can win.
        float myangle = 180f;

        // Later checks use <=, so on ties the later direction wins: order is up, down, right,
        // left.
        if (up && checkAngleUp <= myangle && exclude != Vector2.up)
        {
            answerDirection = Vector2.up;
            myangle = checkAngleUp;
        }
        if (down && checkAngleDown <= myangle && exclude != Vector2.down)
        {
            answerDirection = Vector2.down;
            myangle = checkAngleDown;
        }
        if (right && checkAngleRight <= myangle && exclude != Vector2.right)
        {
            answerDirection = Vector2.right;
            myangle = checkAngleRight;
        }
        if (left && checkAngleLeft <= myangle && exclude != Vector2.left)
        {
            answerDirection = Vector2.left;
        }
        // Zero if every open exit is the excluded one, such as at a dead end.
        return answerDirection; //return the best one
    }
}
