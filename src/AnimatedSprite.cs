/*
 * Swaps the sprite on a timer, looping through frames to animate it; a hidden renderer keeps its
 * current frame and index until it is shown again.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class AnimatedSprite : MonoBehaviour
{
    public SpriteRenderer spriterenderer;
    public Sprite[] frames;
    public float refreshtime = 0.2f;
    public int frameindex = 0;

    private void Start()
    {
        spriterenderer = GetComponent<SpriteRenderer>();
        InvokeRepeating(nameof(NextFrame), refreshtime, refreshtime);
    }

    private void NextFrame() //cycle the sprite in order to animate
    {
        if (spriterenderer.enabled)
        {
            // With 4 frames the index goes 1, 2, 3, 0, 1, so the modulo wraps back to the first
            // frame.
            frameindex = (frameindex + 1) % frames.Length;
            spriterenderer.sprite = frames[frameindex];
        }
    }

}
