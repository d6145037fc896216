/*
 * Points the ghost's eyes the way it moves, picking one of four sprites each frame from the
 * direction of the GhostMovement on a parent.
 */
using UnityEngine;

public class EyesAnimation : MonoBehaviour
{
    public Sprite up;
    public Sprite down; 
    public Sprite left;
    public Sprite right;

    public SpriteRenderer eyes;
    private GhostMovement movement;


    private void Start()
    {
        eyes = GetComponent<SpriteRenderer>();
        movement = GetComponentInParent<GhostMovement>();
    }
    private void Update()
    {
        // Skipped while the renderer is hidden, as it is while the ghost is frightened.
        if (eyes.enabled)
        {
            // Exact comparisons: a zero or diagonal direction matches none, so the last sprite
            // stays.
            if(movement.direction == Vector2.up)
            {
                eyes.sprite = up;
            }
            else if(movement.direction == Vector2.down)
            {
                eyes.sprite = down;
            }
            else if (movement.direction == Vector2.left)
            {
                eyes.sprite = left;
            }
            else if (movement.direction == Vector2.right)
            {
                eyes.sprite = right;
            }
        }
    }
}
