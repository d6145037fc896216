using UnityEngine;

public class PowerPellet : Pellet
{
    public float duration = 5f; //time of the state weakness of ghosts


    protected override void Eat()
    {
        // PowerPelletEaten also does the normal pellet scoring and counting.
        FindObjectOfType<GameModel>().PowerPelletEaten(this);
    }
}
