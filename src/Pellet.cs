/*
 * A pellet that reports itself to GameModel for scoring and hiding when something on the PacMan
 * layer enters its trigger.
 */
using UnityEngine;

public class Pellet : MonoBehaviour
{
    public int points = 10;
    protected virtual void Eat()
    {
        FindObjectOfType<GameModel>().PelletEaten(this);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("PacMan"))
        {
            Eat();
        }
    }
}
