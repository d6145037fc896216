/*
 * Holds score, lives and the pellet count and runs rounds. Pellets and power pellets report to it
 * when eaten, and ghosts report their contacts with pacman. A new round starts when the pellets
 * run out, and a new game starts on R. Each change to score or lives rewrites the same panel text.
 */
using UnityEngine;
using TMPro;

public class GameModel : MonoBehaviour
{
    public PacMan pacman;
    public Ghost[] ghosts;
    public Transform pellets;
    public int score;
    public int lives;
    /// <summary>
    /// Set by NewRound to the number of pellet children and lowered by one in PelletEaten.
    /// </summary>
    private int remainingpellets;
    public TMP_Text scoreAndLivesPanel;
    public TMP_Text suggestion;

    private void Start()
    {
        NewGame();
    }

    private void HideSuggestion() //suggestion appears then hides with an initial call
    {
        if (suggestion.enabled)
        {
            suggestion.enabled = false;
        }
    }

    private void ShowSuggestion()
    {
        if (!suggestion.enabled)
        {
            suggestion.enabled = true;
        }
    }


    private void NewGame()
    {
        ShowSuggestion();
        SetScore(0);
        SetLives(3);
        NewRound();
        // The suggestion stays visible for 5 seconds after each new game.
        Invoke(nameof(HideSuggestion), 5f);
    }

    private void NewRound()
    {
        remainingpellets = 0;
        // Iterating a Transform visits its direct children, so every pellet is reactivated and
        // counted; 240 children give remainingpellets 240.
        foreach (Transform pellet in pellets)
        {
            pellet.gameObject.SetActive(true);
            remainingpellets++;
        }
        pacman.ResetPosition();
        RepositionCharacters();
        ActivateCharacters();
        Debug.Log("Current score: " + score);
    }

    private void RepositionCharacters()
    {
        for (int i = 0; i < ghosts.Length; i++)
        {
            ghosts[i].ResetState();
        }
    }

    private void ActivateCharacters(bool v = true)
    {
        for (int i = 0; i < ghosts.Length; i++)
        {
            ghosts[i].gameObject.SetActive(v);
        }
    }

    /// <summary>
    /// SetLives and SetScore both rebuild the whole panel text, so the value not being changed
    /// shows its stored number.
    /// </summary>
    private void SetLives(int v)
    {
        lives = v;
        scoreAndLivesPanel.text = "Lives: " + lives + "   Score: " + score;
    }

    private void SetScore(int v)
    {
        score = v;
        scoreAndLivesPanel.text = "Lives: " + lives + "   Score: " + score;
    }

    private void GameOver()
    {
        ActivateCharacters(false);
        Debug.Log("Total score: " + score);
    }

    public void GhostEaten (Ghost g)
    {
        SetScore(score + g.points);
        g.frightened.Eaten();
    }

    public void PacmanEaten()
    {
        // Lives 3 allows three hits that each take a life and reset pacman, and the fourth hit, at
        // 0, calls GameOver, which only deactivates the ghosts.
        if (lives > 0)
        {
            SetLives(lives - 1);
            pacman.ResetPosition();
        } else
        {
            GameOver();
        }
    }

    internal void PelletEaten (Pellet pellet)
    {
        pellet.gameObject.SetActive(false);
        SetScore(score + pellet.points);
        remainingpellets--;
        // The new round starts half a second later via Invoke, and NewRound reactivates the hidden
        // pellets.
        if (remainingpellets <= 0) { 
            Invoke(nameof(NewRound), 0.5f);
        }
    }

    internal void PowerPelletEaten(PowerPellet powerPellet)
    {
        // A power pellet scores and counts like a pellet, then asks every ghost to become
        // frightened; Ghost.SetFrightened ignores ghosts that are waiting.
        PelletEaten(powerPellet);
        for (int i=0; i < ghosts.Length; i++)
        {
            ghosts[i].SetFrightened();
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            NewGame();
        }
    }


}
