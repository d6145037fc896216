using UnityEngine;

public class WarpLogic : MonoBehaviour
{
    public Transform destination;
    
    //when pacman get on the side corridor, set its position to the opposite side
    private void OnTriggerEnter2D (Collider2D collision)
    {
        // Any object entering is moved, not only pacman; only x changes, so y and z are kept.
        Vector3 pos = collision.transform.position;
        pos.x = destination.position.x;
        collision.transform.position = pos;
    }
}
