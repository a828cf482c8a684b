using System.Collections;
using UnityEngine;

/// <summary>
/// Crossfades two sprites back and forth forever, pausing at each end.
/// </summary>
public class SpriteFadeTransition : MonoBehaviour
{
    public SpriteRenderer sprite1;                 // Reference to the first sprite
    public SpriteRenderer sprite2;                 // Reference to the second sprite
    public float transitionSpeed = 1f;             // Speed of the fade transition
    public float delayBetweenTransitions = 1f;     // Delay between transitions

    private float fadeProgress = 0f;
    private bool isFadingToSprite2 = true;         // Indicates whether the transition is currently fading to sprite2

    /// <summary>
    /// Runs in Awake, so the starting alphas are set before the first frame renders.
    /// </summary>
    void Awake()
    {
        // Initialize sprites' visibility at the start
        SetSpriteAlpha(sprite1, 1f); // Start with sprite1 fully visible
        SetSpriteAlpha(sprite2, 0f); // Start with sprite2 fully transparent

        StartCoroutine(FadeLoop()); // Start the coroutine to manage fading
    }

    IEnumerator FadeLoop()
    {
        while (true)
        {
            // Coroutine to handle fading transitions
            yield return FadeSprites();

            // Wait for a moment at each endpoint
            yield return new WaitForSeconds(delayBetweenTransitions);
        }
    }

    IEnumerator FadeSprites()
    {
        // Start the fade transition
        while (fadeProgress < 1f)
        {
            // For example, a speed of 1 at 60 fps takes about 60 frames; a speed of 0 never
            // finishes.
            fadeProgress += Time.deltaTime * transitionSpeed;

            if (isFadingToSprite2)
            {
                // Fading from sprite1 to sprite2
                SetSpriteAlpha(sprite1, 1f - fadeProgress);
                SetSpriteAlpha(sprite2, fadeProgress);
            }
            else
            {
                // Fading from sprite2 to sprite1
                SetSpriteAlpha(sprite1, fadeProgress);
                SetSpriteAlpha(sprite2, 1f - fadeProgress);
            }

            yield return null; // Wait for the next frame
        }

        // Ensure final states are applied
        if (isFadingToSprite2)
        {
            SetSpriteAlpha(sprite1, 0f);
            SetSpriteAlpha(sprite2, 1f);
        }
        else
        {
            SetSpriteAlpha(sprite1, 1f);
            SetSpriteAlpha(sprite2, 0f);
        }

        // Switch fading direction and reset progress
        isFadingToSprite2 = !isFadingToSprite2;
        fadeProgress = 0f;
    }

    // Method to set the alpha value of a sprite
    void SetSpriteAlpha(SpriteRenderer sprite, float alpha)
    {
        Color color = sprite.color;
        color.a = Mathf.Clamp01(alpha); // Ensure alpha is between 0 and 1
        sprite.color = color;
    }
}
