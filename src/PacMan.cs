/*
 * Turns arrow key presses into direction requests on Movement and rotates pacman to face the
 * direction it moves. After each turn the first child is set back to no rotation, so it does not
 * spin with pacman.
 */
using UnityEngine;

public class PacMan : MonoBehaviour
{
    public Movement movement;
    private Transform cameraTransform;
    public Transform startingPoint;
    private void Start()
    {
        movement = GetComponent<Movement>();
        cameraTransform = transform.GetChild(0);
    }

    private void Update()
    {
        // Because of the else-if chain, only one key is handled per frame, checked in the order
        // up, down, left, right.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            movement.SetDirection(Vector2.up);
        } else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            movement.SetDirection(Vector2.down);
        } else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            movement.SetDirection(Vector2.left);
        } else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            movement.SetDirection(Vector2.right);
        }
    }

    public void Rotate()
    { //if pacman changes direction, rotate pacman
        // Atan2 gives the angle from the x axis: right 0, up 90, left 180 and down -90 degrees.
        float angle = Mathf.Atan2(movement.direction.y, movement.direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        cameraTransform.rotation = Quaternion.Euler(0, 0, 0);

    }

    public void ResetPosition()
    {
        transform.position = startingPoint.position;
        movement.ResetDirection();
    }

}
