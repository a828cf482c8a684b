/*
 * Reports FallingSprite-tagged colliders entering this trigger to GameManager as catches, plays an
 * optional sound, and deactivates the sprite.
 */
using UnityEngine;

public class SpriteCatcher : MonoBehaviour
{
    private GameManager gameManager;
    public AudioSource catchSound;

    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        // Falls back to an AudioSource on this object when none is assigned.
        if (catchSound == null)
        {
            catchSound = GetComponent<AudioSource>();
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("FallingSprite"))
        {
            gameManager.SpriteCaught();
            if (catchSound != null)
            {
                catchSound.Play();
            }
            collision.gameObject.SetActive(false); // Set the falling sprite inactive
        }
    }
}
